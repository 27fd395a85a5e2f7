/*
 * Tests ProxyMeg against a local ServeurMeg stub. Each test builds its own client database through
 * Connecter, which stores the stub's URL and token as the cabinet's MEG parameters. It then checks
 * the proxy's return values, its error texts and, through Lire, the rows the proxy writes. The
 * cases are access with a good, wrong or empty key, SSO links, creating, renaming, reusing and
 * unlinking a company, an unreachable port, and listing sites. The current address is chosen with
 * SetAdrId before company calls, and unlinking one address leaves another linked.
 */
using System;
using System.Net.Http;
using BRIDATO.Stub.Meg;
using Newtonsoft.Json.Linq;
using ProxyWdl;
using Xunit;

namespace BRIDATO.Tests.Communication
{
    /// <summary>MEG (Mon Expert en Gestion) : lien et service, SSO, entreprise du dossier, sites (stubs/Meg)</summary>
    public class MegTests
    {
        /// <summary>
        /// Token the stub is started with and that Connecter stores by default; the stub refuses
        /// any other value, as G1 shows.
        /// </summary>
        private const string Cle = "cle-cabinet";

        /// <summary>Dossiers 1 et 2 (même SIREN) du cabinet CAB ; MEG/URL et MEG/TOKEN au niveau du cabinet.</summary>
        private static ProxyMeg Connecter(string nom, string url, string cle = Cle, string emailCollab = "admin@cab.fr")
        {
            // Each test passes a distinct database name, so its rows are its own. url, cle and
            // emailCollab are pasted into the SQL text, so they must not contain quotes.
            Serveur.NouvelleBaseClient(nom);
            Serveur.Executer(nom,
                "INSERT INTO SOCIETE (SOC_CODE, SOC_NOM) VALUES ('CAB', 'Cabinet')",
                "INSERT INTO COLLAB (COL_CODE, COL_NOM, SOC_CODE, COL_EMAIL) VALUES ('ADMIN', 'Administrateur', 'CAB', '" + emailCollab + "')",
                "INSERT INTO ADRESSE (ADR_ID, ADR_CODE, ADR_NOM, ADR_SIRET, ADR_VILLE, SOC_CODE) VALUES " +
                "(1, 'D1', 'DUPONT MENUISERIE', '55210055400015', 'PARIS', 'CAB'), (2, 'D2', 'DUPONT LYON', '55210055400023', 'LYON', 'CAB')",
                "INSERT INTO PARAMETRE (PAR_SECTION, PAR_ENTREE, SOC_CODE, PAR_VAL) VALUES ('MEG', 'URL', 'CAB', '" + url + "'), ('MEG', 'TOKEN', 'CAB', '" + cle + "')");
            ProxyCnx p = new ProxyCnx();
            // A failed connection fails the test with the proxy's last error message as the
            // reason.
            Assert.True(p.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, nom), p.errDernierMessageErreur);
            // Address 1 (D1, SIRET 55210055400015) becomes the current folder of the new proxy.
            p.SetAdrId(1);
            return new ProxyMeg(p);
        }

        private static string Lire(string nom, string sql)
        {
            var cnx = new BRIDATO.SQL.BRIDATOBddMySQLCnx();
            cnx.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, nom);
            var req = new BRIDATO.SQL.ACDSQL(cnx);
            // Returns the first column of the first row, or null when the query fails or returns
            // no row.
            string v = req.Exec(sql) && req.Suivant() ? req.Col(0) : null;
            cnx.Deconnect();
            return v;
        }

        [Fact]
        public void G1_lien_et_service_verifies()
        {
            using (ServeurMeg meg = new ServeurMeg(0, Cle))
            {
                ProxyMeg proxy = Connecter("bridato_test_meg_g1", meg.Url);
                Assert.True(proxy.isWebServiceMegAccessible(), proxy.errmsg);
                Assert.False(proxy.isEntrepriseExiste());
                Assert.True(proxy.creeModifEntreprise(), proxy.errmsg);
                Assert.True(proxy.isEntrepriseExiste(), proxy.errmsg);

                // With a wrong key, access is refused but errmsg stays empty, unlike the
                // missing-configuration case below.
                ProxyMeg refuse = Connecter("bridato_test_meg_g1b", meg.Url, "mauvaise-cle");
                Assert.False(refuse.isWebServiceMegAccessible());
                Assert.Equal("", refuse.errmsg);
            }
        }

        [Fact]
        public void G1_sans_configuration_le_service_est_refuse()
        {
            // Empty URL and token are stored as is.
            ProxyMeg proxy = Connecter("bridato_test_meg_g1c", "", "");
            Assert.False(proxy.isWebServiceMegAccessible());
            Assert.Contains("Verifier les valeurs meg", proxy.errmsg);
        }

        [Fact]
        public void G2_url_sso_pour_un_email()
        {
            using (ServeurMeg meg = new ServeurMeg(0, Cle))
            {
                ProxyMeg proxy = Connecter("bridato_test_meg_g2", meg.Url);
                // The SSO link sits under the stub's /sso/ path, and fetching it returns JSON
                // carrying the requested email.
                string url = proxy.getUrlSso("jean@cab.fr");
                Assert.StartsWith(meg.Url + "/sso/", url);
                using (HttpClient http = new HttpClient())
                    Assert.Equal("jean@cab.fr", (string)JObject.Parse(http.GetStringAsync(url).Result)["email"]);
                // Two calls for the same email yield different links, and an empty email yields ""
                // with an error that says it is mandatory.
                Assert.NotEqual(url, proxy.getUrlSso("jean@cab.fr"));
                Assert.Equal("", proxy.getUrlSso(""));
                Assert.Contains("obligatoire", proxy.errmsg);

                // Here the connected collaborator has no email, so the link is refused even though
                // a target email is given.
                ProxyMeg sansEmail = Connecter("bridato_test_meg_g2b", meg.Url, Cle, "");
                Assert.Equal("", sansEmail.getUrlSso("jean@cab.fr"));
                Assert.Contains("est obligatoire", sansEmail.errmsg);
            }
        }

        [Fact]
        public void G3_creation_mise_a_jour_et_suppression_du_lien()
        {
            using (ServeurMeg meg = new ServeurMeg(0, Cle))
            {
                const string nom = "bridato_test_meg_g3";
                ProxyMeg proxy = Connecter(nom, meg.Url);
                Assert.True(proxy.creeModifEntreprise(), proxy.errmsg);
                Assert.Equal(1, meg.NombreEntreprises);
                // 552100554 is the first nine digits of the SIRET 55210055400015 of address 1.
                Assert.Equal("552100554", (string)meg.Entreprise(1)["siren"]);
                // The link row maps address 1 to the stub's company id 1, and the next check
                // expects a sync timestamp set within the last hour.
                Assert.Equal("1", Lire(nom, "SELECT LEXT_VALEUR_EXT FROM LIAISON_EXTERNE WHERE LEXT_I_TABLE = 1 AND LEXT_I_TYPE_EXT = 1 AND LEXT_VALEUR = '1'"));
                Assert.Equal("1", Lire(nom, "SELECT COUNT(*) FROM ADRESSE WHERE ADR_ID = 1 AND ADR_TIMESTP_MEG_SYNC > NOW() - INTERVAL 1 HOUR"));

                Serveur.Executer(nom, "UPDATE ADRESSE SET ADR_NOM = 'DUPONT BOIS' WHERE ADR_ID = 1");
                // Address 1 is selected again after the rename; the next call must update the one
                // company in place, not add a second.
                proxy.RecupererCnx().SetAdrId(1);
                Assert.True(proxy.creeModifEntreprise(), proxy.errmsg);
                Assert.Equal(1, meg.NombreEntreprises);
                Assert.Equal("DUPONT BOIS", (string)meg.Entreprise(1)["nom"]);

                // même SIREN : l'entreprise existante est reprise, son site ajouté
                proxy.RecupererCnx().SetAdrId(2);
                // Address 2 has SIRET 55210055400023 and so the same SIREN 552100554. The company
                // count stays at 1 and a second site appears.
                Assert.True(proxy.creeModifEntreprise(), proxy.errmsg);
                Assert.Equal(1, meg.NombreEntreprises);
                Assert.Equal(2, proxy.recupereSites().Length);

                // Unlinks address 2. A second attempt fails with "pas lié à MEG", while address 1
                // still reports its company.
                Assert.True(proxy.supprimeLienMeg(), proxy.errmsg);
                Assert.False(proxy.isEntrepriseExiste());
                Assert.False(proxy.supprimeLienMeg());
                Assert.Contains("pas lié à MEG", proxy.errmsg);
                proxy.RecupererCnx().SetAdrId(1);
                Assert.True(proxy.isEntrepriseExiste(), proxy.errmsg);
            }
        }

        [Fact]
        public void G3_service_injoignable()
        {
            int port;
            // The stub is disposed at once, so its port no longer answers when the proxy tries to
            // reach it.
            using (ServeurMeg ferme = new ServeurMeg(0, Cle)) port = ferme.Port;
            ProxyMeg proxy = Connecter("bridato_test_meg_g3b", "http://127.0.0.1:" + port);
            Assert.False(proxy.creeModifEntreprise());
            Assert.Contains("injoignable", proxy.errmsg);
        }

        [Fact]
        public void G4_sites_de_l_entreprise()
        {
            using (ServeurMeg meg = new ServeurMeg(0, Cle))
            {
                ProxyMeg proxy = Connecter("bridato_test_meg_g4", meg.Url);
                // Before any link, recupereSites returns null and its message goes to
                // errDernierMessageErreur rather than errmsg.
                Assert.Null(proxy.recupereSites());
                Assert.Contains("pas lié à MEG", proxy.errDernierMessageErreur);

                Assert.True(proxy.creeModifEntreprise(), proxy.errmsg);
                ProxyMeg.InfoSites site = Assert.Single(proxy.recupereSites());
                Assert.Equal("DUPONT MENUISERIE", site.nom);
                Assert.Equal("55210055400015", site.siret);
                Assert.True(site.id > 0);
                // Repeating the creation for the same address must not add a second site.
                Assert.True(proxy.creeModifEntreprise(), proxy.errmsg);
                Assert.Single(proxy.recupereSites());
            }
        }
    }
}
