/*
 * Exercises SharePoint document sharing, links, permissions, configuration checks and Teams
 * meeting creation through ProxyGed, BRIDATOMetierGedSharepoint and ProxyPlanning against a local
 * Graph server (ServeurGraph). Each test creates that server with Graph(), then Connecter builds a
 * fresh client database whose OAUTH parameters point every Graph and login call at it, and stores
 * the content of document 1. The tests then act through the proxies and check the result on both
 * sides: the server's Chemins, Fichier and Reunions show what reached it, while Lire and the
 * document record show what the GED holds. The using block disposes the server at the end of each
 * test.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Gestion.GED.Enum;
using BRIDATO.DiaClient.Metier;
using BRIDATO.Stub.Graph;
using ProxyWdl;
using Xunit;

namespace BRIDATO.Tests.Ged
{
    /// <summary>
    /// SharePoint (G10-G13) et réunion Teams (L2) par Microsoft Graph, contre stubs/Graph (OAUTH/MICROSOFT_GRAPH_URL) ;
    /// la connexion MSAL (identifiants OAUTH) passe par son remplaçant (OAUTH/MICROSOFT_LOGIN_URL).
    /// </summary>
    public class SharepointTests
    {
        /// <summary>
        /// Same setup for tests that do not need the database name.
        /// </summary>
        private static ProxyCnx Connecter(string suffixe, ServeurGraph graph) => Connecter(suffixe, graph, out _);

        /// <summary>
        /// Creates the database and inserts one company, two collaborators, dossier 10, GED tree
        /// node 1 and document 1, which DOC_ARBO_ADR row 1 links to both. The WEB_PARAMETRE rows
        /// send Graph calls to graph.UrlGraph and login calls to graph.Url. Their client, secret,
        /// tenant name and site must match what Graph() registers, or token generation and site
        /// lookup fail.
        /// </summary>
        private static ProxyCnx Connecter(string suffixe, ServeurGraph graph, out string nom)
        {
            nom = Serveur.NouvelleBaseClient("bridato_test_sp_" + suffixe);
            Serveur.Executer(nom,
                "INSERT INTO SOCIETE (SOC_CODE, SOC_NOM) VALUES ('CAB', 'Cabinet')",
                "INSERT INTO COLLAB (COL_CODE, COL_NOM, COL_EMAIL, SOC_CODE) VALUES ('ADMIN', 'Administrateur', 'admin@cab.fr', 'CAB'), ('MARIE', 'Marie', 'marie@cab.fr', 'CAB')",
                "INSERT INTO ADRESSE (ADR_ID, ADR_CODE, ADR_NOM) VALUES (10, 'DUPONT', 'Dupont SARL')",
                "INSERT INTO ARBOGED (ARBOGED_ID, ARBOGED_ID_PARENT, ADR_ID, ARBOGED_LIBELLE) VALUES (1, 0, 0, 'Comptabilité')",
                "INSERT INTO DOCUMENT (DOC_ID, DOC_NOM, DOC_TYPE, DOC_DATE_CREAT, COL_CODE) VALUES (1, 'bilan', 'txt', '202401150930', 'ADMIN')",
                "INSERT INTO DOC_ARBO_ADR (DAA_ID, ADR_ID, ARBOGED_ID, DOCBLOB_ID, DAA_ID_VERSIONNING, DOC_ID) VALUES (1, 10, 1, 1, 0, 1)",
                "INSERT INTO WEB_PARAMETRE (WPAR_SECTION, WPAR_ENTREE, WPAR_VAL) VALUES ('OAUTH', 'MICROSOFT_GRAPH_URL', '" + graph.UrlGraph + "'), ('OAUTH', 'MICROSOFT_LOGIN_URL', '" + graph.Url + "'), " +
                "('OAUTH', 'MICROSOFT_TENANT_NAME', 'cabinet'), ('OAUTH', 'MICROSOFT_TENANT_SITE', 'ged'), ('OAUTH', 'MICROSOFT_CLIENT_ID', 'client'), " +
                "('OAUTH', 'MICROSOFT_CLIENT_SECRET', 'secret'), ('OAUTH', 'MICROSOFT_TENANT_ID', 'locataire')");
            ProxyCnx p = new ProxyCnx();
            // The last error message is passed as the assertion message, so a failed connection
            // shows its cause.
            Assert.True(p.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, nom), p.errDernierMessageErreur);
            // Gives document 1 of dossier 10 its initial content, "bilan 2024", which every
            // sharing test then expects to find on the server.
            new BRIDATOTableDocblob(p.Cnx).AjouterDocumentGed(10, 1, new MemoryStream(Encoding.UTF8.GetBytes("bilan 2024")));
            return p;
        }

        /// <summary>ProxyGed comme l'hôte l'ouvre (connexion Microsoft par le remplaçant)</summary>
        private static ProxyGed Ged(ProxyCnx p) => new ProxyGed(p);

        /// <summary>
        /// Reads the GED's current version of document 1: getDocument writes it to a file, and the
        /// finally block deletes that file even if reading it throws.
        /// </summary>
        private static string Lire(ProxyCnx p)
        {
            var daa = new BRIDATOTableDoc_arbo_adr(p.Cnx).recupDocument(1, null);
            FileInfo f = new BRIDATOTableDoc_arbo_adr(p.Cnx).getDocument(daa, true);
            try { return File.ReadAllText(f.FullName); } finally { f.Delete(); }
        }

        /// <summary>
        /// Registers the tenant and site ("cabinet", "ged") and the application credentials
        /// ("client", "secret") that Connecter's parameters name. G13 relies on a different secret
        /// not matching them.
        /// </summary>
        private static ServeurGraph Graph()
        {
            var g = new ServeurGraph(0);
            g.AjouterSite("cabinet", "ged");
            g.AjouterApplication("client", "secret");
            return g;
        }

        [Fact]
        public void G10_envoi_modification_en_ligne_puis_rapatriement()
        {
            using (ServeurGraph graph = Graph())
            {
                ProxyCnx p = Connecter("g10", graph);
                ProxyGed g = Ged(p);
                // Sharing uploads the document to the server; the test expects the value 1 back.
                Assert.Equal(1, g.PartagerDocumentEnLigne(1));
                // The uploaded path ends with the document id followed by DOC_NOM and DOC_TYPE
                // from the DOCUMENT row, here "/1/bilan.txt".
                string chemin = graph.Chemins.Single(c => c.EndsWith("/1/bilan.txt"));
                Assert.Equal("bilan 2024", Encoding.UTF8.GetString(graph.Fichier(chemin)));
                // While the document is shared, its record carries a non-empty sColCodeCnx;
                // retrieving or releasing it sets this back to "".
                Assert.False(string.IsNullOrEmpty(new BRIDATOTableDoc_arbo_adr(p.Cnx).recupDocument(1, null).oDocument.sColCodeCnx));

                // modifié en ligne, puis rapatrié : la GED a la nouvelle version, le dossier SharePoint est vidé
                var metier = new BRIDATOMetierGedSharepoint(p.Cnx);
                // Writes new content straight to the same path with the storage engine, which
                // stands for the document being edited online.
                new BRIDATOMoteurStockageSharepoint(p.Cnx, new BRIDATO.DiaClient.Gestion.OAuth.Modeles.BRIDATOIdentifiantsMicrosoft("client", "secret", "locataire"))
                    .EnvoyerDocument(Fichier("bilan 2024 corrigé"), chemin);
                // Retrieval copies the server version into the GED, which the next lines check
                // along with removal of the file from the server.
                Assert.True(g.RecupererDocumentEnLigne(1, false), g.errDernierMessageErreur);
                Assert.Equal("bilan 2024 corrigé", Lire(p));
                Assert.Empty(graph.Chemins.Where(c => c.EndsWith("bilan.txt")));
                Assert.Equal("", new BRIDATOTableDoc_arbo_adr(p.Cnx).recupDocument(1, null).oDocument.sColCodeCnx);
            }
        }

        /// <summary>
        /// Writes the text to a uniquely named file in the temp folder and returns it, for use as
        /// upload or GED input.
        /// </summary>
        private static FileInfo Fichier(string texte)
        {
            string f = Path.Combine(Path.GetTempPath(), "sp_" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(f, texte);
            return new FileInfo(f);
        }

        [Fact]
        public void G10_gros_document_envoye_par_tranches_et_rapatrie()
        {
            // 40000 lines of "ligne N\n": 7 fixed characters per line (280,000) plus 188,890
            // digits for 0 to 39999, so 468,890 characters. All are ASCII, so the UTF-8 byte count
            // is the same, and the test checks the round trip byte for byte.
            string gros = string.Concat(Enumerable.Range(0, 40000).Select(i => "ligne " + i + "\n"));
            using (ServeurGraph graph = Graph())
            {
                ProxyCnx p = Connecter("g10gros", graph);
                // Replaces the small initial content with the large text before sharing, so both
                // upload and download handle it.
                new BRIDATOTableDocblob(p.Cnx).ModifierDocumentGed(10, 1, Fichier(gros));
                ProxyGed g = Ged(p);
                Assert.Equal(1, g.PartagerDocumentEnLigne(1));
                string chemin = graph.Chemins.Single(c => c.EndsWith("/1/bilan.txt"));
                Assert.Equal(gros, Encoding.UTF8.GetString(graph.Fichier(chemin)));
                new BRIDATOMoteurStockageSharepoint(p.Cnx, new BRIDATO.DiaClient.Gestion.OAuth.Modeles.BRIDATOIdentifiantsMicrosoft("client", "secret", "locataire"))
                    .EnvoyerDocument(Fichier(gros + "corrigé"), chemin);
                Assert.True(g.RecupererDocumentEnLigne(1, false), g.errDernierMessageErreur);
                Assert.Equal(gros + "corrigé", Lire(p));
            }
        }

        [Fact]
        public void G10_suppression_du_dossier_du_collaborateur()
        {
            using (ServeurGraph graph = Graph())
            {
                ProxyCnx p = Connecter("g10dos", graph);
                ProxyGed g = Ged(p);
                Assert.Equal(1, g.PartagerDocumentEnLigne(1));
                Assert.True(g.SupprimerDossierPartageEnLigne(), g.errDernierMessageErreur);
                // Deleting the collaborator's shared folder removes it and its contents; only the
                // top "GED" path stays on the server.
                Assert.Equal(new[] { "GED" }, graph.Chemins);
            }
        }

        [Fact]
        public void G10_liberation_garde_la_version_GED_et_nettoie()
        {
            using (ServeurGraph graph = Graph())
            {
                ProxyCnx p = Connecter("g10lib", graph);
                ProxyGed g = Ged(p);
                Assert.Equal(1, g.PartagerDocumentEnLigne(1));
                // Release drops the online copy without importing it: the server file goes away,
                // the GED keeps its original text and the record is marked free again.
                Assert.True(g.LibererDocument(1), g.errDernierMessageErreur);
                Assert.Empty(graph.Chemins.Where(c => c.EndsWith("bilan.txt")));
                Assert.Equal("bilan 2024", Lire(p));
                Assert.Equal("", new BRIDATOTableDoc_arbo_adr(p.Cnx).recupDocument(1, null).oDocument.sColCodeCnx);
            }
        }

        [Fact]
        public void G11_liens_ouvrent_le_document_partage()
        {
            using (ServeurGraph graph = Graph())
            {
                ProxyCnx p = Connecter("g11", graph);
                ProxyGed g = Ged(p);
                // Before sharing there is no online file; the link comes back empty or null, and
                // ErreurRecupererLienEstUnBlob reports that the document is still only stored as a
                // blob.
                Assert.Equal("", g.RecupererLienDocumentEnLigne(1, BRIDATOEnumSharepointUrlAction.Edition) ?? "");
                Assert.True(g.ErreurRecupererLienEstUnBlob);

                g.PartagerDocumentEnLigne(1);
                string lien = g.RecupererLienDocumentEnLigne(1, BRIDATOEnumSharepointUrlAction.LectureSeule);
                Assert.False(string.IsNullOrEmpty(lien), g.errDernierMessageErreur);
                // The read-only link is requested over plain HTTP and must serve the file's
                // content.
                using (var http = new System.Net.Http.HttpClient())
                    Assert.Equal("bilan 2024", http.GetStringAsync(lien).Result);
            }
        }

        [Fact]
        public void G12_permissions_et_liens_de_partage()
        {
            using (ServeurGraph graph = Graph())
            {
                ProxyCnx p = Connecter("g12", graph);
                ProxyGed g = Ged(p);
                g.PartagerDocumentEnLigne(1);
                var metier = new BRIDATOMetierGedSharepoint(p.Cnx);
                // Grants read permission to one mail address; the result lists the added
                // permissions, each with its mail addresses and an identifier.
                var ajoutees = metier.AjouterPermissions(1, new[] { "client@dupont.fr" }, BRIDATOEnumSharepointRole.Lecture, false, "à relire");
                Assert.Equal("client@dupont.fr", ajoutees.Single().Mail.Single());
                // A sharing link that expires in seven days also counts as a permission, so the
                // item then has two.
                var lien = metier.CreerLienPartage(1, BRIDATOEnumSharepointUrlAction.Edition, BRIDATOEnumSharepointScope.Organisation, DateTime.Today.AddDays(7));
                Assert.Equal(2, metier.RecupererPermissions(1).Length);
                metier.SupprimerPermissions(1, ajoutees.Single().Identifiant);
                // Deleting the mail permission by identifier leaves only the link's permission.
                Assert.Equal(lien.Identifiant, metier.RecupererPermissions(1).Single().Identifiant);
            }
        }

        [Fact]
        public void G13_configuration_verifiee_et_identifiants_refuses_rapportes()
        {
            using (ServeurGraph graph = Graph())
            {
                ProxyCnx p = Connecter("g13", graph);
                ProxyGed g = new ProxyGed(p);
                // With the registered credentials all three checks pass; MessageErreur serves as
                // the assertion message if one fails.
                BRIDATOGedConfigurationSharepoint r = g.VerifierConfiguration("client", "secret", "locataire", "cabinet", "ged");
                Assert.True(r.GenerationToken && r.VerificationTemplateSite && r.CreationDossier, r.MessageErreur);
                // A wrong secret still returns a result rather than throwing: token generation is
                // false and the message explains why.
                r = g.VerifierConfiguration("client", "faux", "locataire", "cabinet", "ged");
                Assert.NotNull(r);
                Assert.False(r.GenerationToken);
                Assert.False(string.IsNullOrEmpty(r.MessageErreur));
            }
        }

        [Fact]
        public void G10_dossier_absent_rapporte_une_erreur()
        {
            using (ServeurGraph graph = Graph())
            {
                ProxyCnx p = Connecter("g10abs", graph);
                ProxyGed g = Ged(p);
                // Document 1 was never shared here, so retrieval fails and the error message says
                // so.
                Assert.False(g.RecupererDocumentEnLigne(1, false));
                Assert.Contains("pas partagé", g.errDernierMessageErreur);
            }
        }

        [Fact]
        public void L2_reunion_Teams_creee_par_Graph()
        {
            using (ServeurGraph graph = Graph())
            {
                // The database name is needed to add planning rows after connecting.
                ProxyCnx p = Connecter("l2", graph, out string nom);
                // Planning 5 is created by ADMIN, with MARIE added through PLANNING_COLLAB.
                Serveur.Executer(nom,
                    "INSERT INTO PLANNING (PLA_ID, PLA_OBJET, PLA_DATE_DEB, PLA_HEURE_DEB, PLA_DATE_FIN, PLA_HEURE_FIN, COL_CODE_CREATEUR, ADR_ID) VALUES (5, 'Bilan Dupont', '20250310', '1400', '20250310', '1500', 'ADMIN', 10)",
                    "INSERT INTO PLANNING_COLLAB (PLA_ID, COL_CODE) VALUES (5, 'MARIE')");
                var proxy = new ProxyPlanning(p);
                // Asks Graph to create the meeting and returns its join link; errmsg explains an
                // empty result.
                string lien = proxy.RecupererLienTeams(5);
                Assert.False(string.IsNullOrEmpty(lien), proxy.errmsg);
                var reunion = graph.Reunions.Single();
                // The meeting recorded by the server must carry the returned join URL, the
                // creator's mail as organizer, PLA_OBJET as subject and the collaborator's mail as
                // attendee.
                Assert.Equal(lien, (string)reunion["joinWebUrl"]);
                Assert.Equal("admin@cab.fr", (string)reunion["organizer"]);
                Assert.Equal("Bilan Dupont", (string)reunion["subject"]);
                Assert.Equal("marie@cab.fr", (string)reunion["participants"]["attendees"][0]["upn"]);

                // For an unknown planning id the call returns an empty string and sets errmsg
                // instead of throwing.
                Assert.Equal("", proxy.RecupererLienTeams(99));
                Assert.Contains("n'existe pas", proxy.errmsg);
            }
        }
    }
}
