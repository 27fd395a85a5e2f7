/*
 * Covers three areas: company registry lookups, portal security rules and views, and chunked blob
 * transfer. Registry tests point the static BRIDATORecupInfoDossier.UrlApi at a local
 * ServeurRegistre stub holding three establishments, two of which share one SIREN. The stub is
 * disposed at the end of each using block. Security and blob tests create a fresh client database
 * and connect through Connecter. They read results back with the Lire overloads, which sort rows
 * so that assertions do not depend on query order.
 */
using System;
using System.IO;
using System.Linq;
using BRIDATO.Stub.Registre;
using BRIDATO.Util;
using Newtonsoft.Json.Linq;
using ProxyWdl;
using Xunit;

namespace BRIDATO.Tests.Portail
{
    /// <summary>Portail et dépôt : registre des entreprises, sécurité, transfert de blobs</summary>
    public class PortailTests
    {
        private static ProxyCnx Connecter(string nom)
        {
            ProxyCnx p = new ProxyCnx();
            Assert.True(p.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, nom), p.errDernierMessageErreur);
            return p;
        }

        /// <summary>
        /// siret is siren followed by nic, and the department is the first two digits of the
        /// postcode. The street fields are fixed, so every establishment has the same address.
        /// </summary>
        private static JObject Etablissement(string siren, string nic, string nom, string cp, string ville)
        {
            return new JObject
            {
                ["siren"] = siren, ["nic"] = nic, ["siret"] = siren + nic, ["denominationunitelegale"] = nom,
                ["numerovoieetablissement"] = "12", ["indicerepetitionetablissement"] = "B", ["typevoieetablissement"] = "AV",
                ["libellevoieetablissement"] = "FOCH", ["codepostaletablissement"] = cp, ["libellecommuneetablissement"] = ville,
                ["codedepartementetablissement"] = cp.Substring(0, 2), ["etablissementsiege"] = "oui",
            };
        }

        /// <summary>
        /// UrlApi is static, so every lookup goes to this stub until it is set again. The caller
        /// owns the returned server and must dispose it.
        /// </summary>
        private static ServeurRegistre Registre()
        {
            ServeurRegistre s = new ServeurRegistre();
            s.Ajouter(Etablissement("552100554", "00015", "DUPONT MENUISERIE", "75008", "PARIS"));
            s.Ajouter(Etablissement("552100554", "00023", "DUPONT MENUISERIE", "69002", "LYON"));
            s.Ajouter(Etablissement("732829320", "00074", "MARTIN TRANSPORTS", "69003", "LYON"));
            BRIDATORecupInfoDossier.UrlApi = s.Url;
            return s;
        }

        [Fact]
        public void R1_recherche_du_registre_par_siret_siren_et_nom()
        {
            using (Registre())
            {
                var r = ProxyRecupInfosDossier.RecupFromSiret("55210055400015", "cle");
                // The error text is a static field, and it is empty after a successful lookup.
                Assert.Equal("", ProxyRecupInfosDossier.errDernierMessageErreur);
                Assert.Equal("DUPONT MENUISERIE", Assert.Single(r).RaisonSociale);
                // Number 12, repetition index B and road type AV are combined into "12B AVENUE
                // FOCH".
                Assert.Equal("12B AVENUE FOCH", r[0].Adr_1);
                // The intra-community number is "FR" followed by CleTva of the SIREN, then the
                // SIREN itself.
                Assert.Equal("FR" + BRIDATORecupInfoDossier.CleTva("552100554") + "552100554", r[0].Num_IntraCom);
                Assert.Equal(2, ProxyRecupInfosDossier.RecupFromSirets(new[] { "55210055400023", "73282932000074" }, "cle").Length);
                // Filtering the SIREN by postcode 69002 keeps only the Lyon establishment out of
                // the two.
                Assert.Equal("69002", Assert.Single(ProxyRecupInfosDossier.RecupFromSiren("552100554", null, "69002", null, "cle")).CodePostal);
                // The name search ignores case, so "dupont" finds both DUPONT MENUISERIE
                // establishments.
                Assert.Equal(2, ProxyRecupInfosDossier.RecupFromNom("dupont", null, null, null, "cle").Length);
                // Counting by city "lyon" finds two establishments from two different companies.
                Assert.Equal(2, ProxyRecupInfosDossier.RecupererNombreResultatRechercheEtablissement(null, null, null, "lyon", null, null, "cle"));
                Assert.Empty(ProxyRecupInfosDossier.RecupFromNom("inconnue", null, null, null, "cle"));
            }
        }

        [Fact]
        public void R2_recherche_par_numero_de_TVA_et_cle_invalide()
        {
            using (Registre())
            {
                string tva = "FR" + BRIDATORecupInfoDossier.CleTva("732829320") + "732829320";
                Assert.Equal("MARTIN TRANSPORTS", Assert.Single(ProxyRecupInfosDossier.RecupFromTVA(tva)).RaisonSociale);
                // A number whose key does not match the SIREN returns null, and the message
                // mentions the key.
                Assert.Null(ProxyRecupInfosDossier.RecupFromTVA("FR00732829320"));
                Assert.Contains("Clé", ProxyRecupInfosDossier.errDernierMessageErreur);
            }
        }

        [Fact]
        public void Y1_regles_de_securite_iSuite_lues_et_enregistrees()
        {
            string nom = Serveur.NouvelleBaseClient("bridato_test_portail_regles");
            ProxyCnx p = Connecter(nom);
            ProxySecurite s = new ProxySecurite(p);
            // sans paramètre : IP contrôlée, aucune IP autorisée, pas de mois d'accès distant en plus
            BRIDATOReglesSecurite regles = s.RecupereReglesSecuIsuite();
            // A tuple compare checks all three defaults in one assertion.
            Assert.Equal((true, "", 0), (regles.bControleIp, regles.sIpAutorisees, regles.iExtensionAccesDistant));
            regles.bControleIp = false;
            // Entries are separated by semicolons, and a bracketed part gives an inclusive range
            // of the last byte.
            regles.sIpAutorisees = "192.168.1.[10-20];203.0.113.9";
            regles.iExtensionAccesDistant = 3;
            Assert.True(s.SauvegardeReglesSecuIsuite(regles), s.errmsg);
            // Rereading through a new connection shows that the rules are stored in the database
            // and not only held by the proxy.
            BRIDATOReglesSecurite relues = new ProxySecurite(Connecter(nom)).RecupereReglesSecuIsuite();
            Assert.Equal((false, "192.168.1.[10-20];203.0.113.9", 3), (relues.bControleIp, relues.sIpAutorisees, relues.iExtensionAccesDistant));
            // la vérification des sessions web lit ces mêmes règles
            Assert.True(new BRIDATO.DiaClient.Gestion.BRIDATOTableWeb_identity(p.Cnx).VerifierJetonIpBlanche("192.168.1.15"));
            Assert.False(s.SauvegardeReglesSecuIsuite(null));
            Assert.Equal("Aucune regles de securité a enregistrer", s.errmsg);
        }

        [Fact]
        public void Y2_vues_de_securite_limitees_aux_dossiers_du_collaborateur()
        {
            string nom = Serveur.NouvelleBaseClient("bridato_test_portail_secu");
            // JEAN is assigned only dossier 2. PARTI has a past exit date, which marks a departed
            // collaborator.
            Serveur.Executer(nom,
                "INSERT INTO ADRESSE (ADR_ID, ADR_CODE, ADR_NOM) VALUES (1, 'A1', 'Un'), (2, 'A2', 'Deux'), (3, 'A3', 'Trois')",
                "INSERT INTO COLLAB (COL_CODE, COL_NOM) VALUES ('ADMIN', 'Administrateur'), ('JEAN', 'Jean'), ('PARTI', 'Parti')",
                "UPDATE COLLAB SET COL_DATE_SORTIE = '20000101' WHERE COL_CODE = 'PARTI'",
                "INSERT INTO ADRCOLLAB (ADR_ID, COL_CODE) VALUES (2, 'JEAN')");
            ProxyCnx p = Connecter(nom);
            ProxySecurite s = new ProxySecurite(p);
            // The per-collaborator view lists the ADR_ID values that collaborator may see, and
            // JEAN sees only 2.
            s.CreerVuesSecurite("JEAN");
            Assert.Equal("", s.errmsg);
            Assert.Equal(new[] { "2" }, Lire(nom, "SELECT ADR_ID_SECU FROM v_adresse_JEAN"));

            // A view for the departed collaborator is created by hand. Rebuilding must drop it and
            // keep JEAN's view unchanged.
            Serveur.Executer(nom, "CREATE VIEW v_adresse_PARTI AS SELECT ADR_ID AS ADR_ID_SECU FROM ADRESSE");
            Assert.True(s.RecreerVuesSecurite(), s.errmsg);
            Assert.Empty(Lire(nom, "SHOW TABLES LIKE 'v_adresse_PARTI'"));
            Assert.Equal(new[] { "2" }, Lire(nom, "SELECT ADR_ID_SECU FROM v_adresse_JEAN"));

            // An empty collaborator code is rejected, and errmsg says it is not valid.
            s.CreerVuesSecurite("");
            Assert.Contains("n'est pas valide", s.errmsg);
        }

        [Fact]
        public void B1_B2_blob_copie_dans_une_colonne_et_relu_par_morceaux()
        {
            string nom = Serveur.NouvelleBaseClient("bridato_test_portail_blob");
            ProxyCnx p = Connecter(nom);
            ProxyTransfertBlob t = new ProxyTransfertBlob(p);
            Assert.True(t.AssignerNetTimeoutSession(600), t.errDernierMessageErreur);
            // The timeout set through the proxy is visible as the session net_read_timeout.
            Assert.Equal(new[] { "600" }, Lire(p, "SELECT @@SESSION.net_read_timeout"));

            string dossier = Path.Combine(Path.GetTempPath(), "bridato_portail_blob");
            Directory.CreateDirectory(dossier);
            // Two full chunks plus 1234 bytes force a transfer over three chunks, the last one
            // partial. The fixed seed keeps the content reproducible.
            byte[] contenu = new byte[BRIDATO.SQL.ACDSQL.TailleMorceauBlob * 2 + 1234];
            new Random(5).NextBytes(contenu);
            string source = Path.Combine(dossier, "source.bin"), relu = Path.Combine(dossier, "relu.bin");
            File.WriteAllBytes(source, contenu);

            Assert.True(t.AjouterBlob("DOCBLOB", "DOCBLOB_BLOB", "DOCBLOB_ID", 41, source), t.errDernierMessageErreur);
            Assert.True(t.RecupererBlob("DOCBLOB", "DOCBLOB_BLOB", "DOCBLOB_ID", 41, relu), t.errDernierMessageErreur);
            Assert.Equal(contenu, File.ReadAllBytes(relu));

            // Replacing with only three bytes checks that none of the larger earlier content is
            // left behind.
            File.WriteAllBytes(source, new byte[] { 1, 2, 3 });
            Assert.True(t.RemplacerBlob("DOCBLOB", "DOCBLOB_BLOB", "DOCBLOB_ID", 41, source), t.errDernierMessageErreur);
            Assert.True(t.RecupererBlob("DOCBLOB", "DOCBLOB_BLOB", "DOCBLOB_ID", 41, relu));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(relu));

            // ligne absente : pas de fichier ; table absente ou nom suspect : erreur
            Assert.False(t.RecupererBlob("DOCBLOB", "DOCBLOB_BLOB", "DOCBLOB_ID", 999, relu));
            // The output file from the previous read no longer exists after a failed read.
            Assert.False(File.Exists(relu));
            Assert.False(t.AjouterBlob("TABLE_ABSENTE", "B", "ID", 1, source));
            Assert.Contains("TABLE_ABSENTE", t.errDernierMessageErreur, StringComparison.OrdinalIgnoreCase);
            // A table name containing a semicolon is rejected with a fixed message before any
            // table lookup.
            Assert.False(t.AjouterBlob("DOCBLOB;DROP", "DOCBLOB_BLOB", "DOCBLOB_ID", 2, source));
            Assert.Equal("Nom de table ou de rubrique invalide", t.errDernierMessageErreur);
        }

        private static string[] Lire(string nom, string sql)
        {
            BRIDATO.SQL.BRIDATOBddMySQLCnx cnx = new BRIDATO.SQL.BRIDATOBddMySQLCnx();
            cnx.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, nom);
            // This overload opens its own connection and always disconnects, even when an
            // assertion fails.
            try { return Lire(cnx, sql); } finally { cnx.Deconnect(); }
        }

        private static string[] Lire(ProxyCnx p, string sql) => Lire(p.Cnx, sql);

        private static string[] Lire(BRIDATO.SQL.BRIDATOBddCnx cnx, string sql)
        {
            using (var r = new BRIDATO.SQL.ACDSQL(cnx))
            {
                Assert.True(r.Exec(sql));
                var l = new System.Collections.Generic.List<string>();
                while (r.Suivant()) l.Add(r.Col(0));
                // Rows are sorted so that callers can compare against a fixed array.
                return l.OrderBy(x => x).ToArray();
            }
        }
    }
}
