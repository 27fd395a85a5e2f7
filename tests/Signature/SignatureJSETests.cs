/*
 * Drives ProxySignJSE against the in-process stub ServeurJSE. It covers OAuth consent per office,
 * the collaborator's office list, building a batch of documents and signers, signing a stored
 * document and writing the signed file back, sealing a local file, and the size, format and token
 * rules. Each test calls Ouvrir, which starts the stub on a free port and registers a client and
 * two offices. Ouvrir also builds a fresh client database that points at the stub, stores two
 * documents, and returns a Contexte whose Dispose quits the connection and stops the stub.
 * Consentir plays the browser step, and Compter reads counts straight from the database.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Metier;
using BRIDATO.Stubs.SignatureJSE;
using Newtonsoft.Json.Linq;
using ProxyWdl;
using Xunit;

namespace BRIDATO.Tests.Signature
{
    /// <summary>Signature électronique JSE (ProxySignJSE) contre le service de remplacement stubs/SignatureJSE.</summary>
    public class SignatureJSETests
    {
        /// <summary>
        /// The same email is stored on ADMIN in the base, listed as a member of the first office,
        /// and sent with each consent request, so the three must match.
        /// </summary>
        private const string Email = "jean@cabinet.fr";

        /// <summary>
        /// Holds one test's stub, connection, signing proxy, office id and base name; Dispose quits
        /// the connection before stopping the stub.
        /// </summary>
        private sealed class Contexte : IDisposable
        {
            public ServeurJSE Service;
            public ProxyCnx Cnx;
            public ProxySignJSE Jse;
            public string Office, Base;
            public void Dispose() { Cnx.Quit(); Service.Dispose(); }
        }

        /// <summary>
        /// Binding to port 0 lets the system pick a free port, which is read and then released for
        /// the stub to use.
        /// </summary>
        private static int PortLibre()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// POSTs JSON and returns the body. A client given as id:secret is sent as Basic
        /// authorization, base64 of its UTF-8 bytes, and a failed status fails the test with the
        /// response body as message.
        /// </summary>
        private static string Poster(string url, string json, string client = null)
        {
            using (HttpClient http = new HttpClient())
            {
                if (client != null)
                    http.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(client)));
                // A null json is sent as an empty body.
                HttpResponseMessage r = http.PostAsync(url, new StringContent(json ?? "")).Result;
                Assert.True(r.IsSuccessStatusCode, r.Content.ReadAsStringAsync().Result);
                return r.Content.ReadAsStringAsync().Result;
            }
        }

        /// <summary>Un PDF de <paramref name="pages"/> pages, grossi d'un flux de <paramref name="octets"/> octets aléatoires.</summary>
        private static string Pdf(string nom, int pages = 1, int octets = 0)
        {
            // The file name depends only on nom, so a later call with the same name overwrites the
            // file.
            string f = Path.Combine(Path.GetTempPath(), "bridato_jse_" + nom + ".pdf");
            using (PdfSharp.Pdf.PdfDocument d = new PdfSharp.Pdf.PdfDocument())
            {
                for (int i = 0; i < pages; i++) d.AddPage();
                if (octets > 0)
                {
                    byte[] b = new byte[octets];
                    // Seeding with the size makes the filler bytes repeatable. The stream is added
                    // as an object and referenced from the catalog under /Lest, so it is written
                    // with the document and counts toward its size.
                    new Random(octets).NextBytes(b);
                    PdfSharp.Pdf.PdfDictionary lest = new PdfSharp.Pdf.PdfDictionary(d);
                    lest.CreateStream(b);
                    d.Internals.AddObject(lest);
                    d.Internals.Catalog.Elements["/Lest"] = lest.Reference;
                }
                d.Save(f);
            }
            return f;
        }

        /// <summary>Base neuve (dossier 10, documents GED 1 en PDF et 2 en xlsx), service JSE avec un office dont Jean est membre.</summary>
        private static Contexte Ouvrir(string suffixe)
        {
            // The stub starts on a free port, and the client is registered first because the
            // office calls authenticate with it.
            Contexte c = new Contexte { Service = new ServeurJSE(PortLibre()) };
            Poster(c.Service.Url + "clients", "{\"client_id\":\"diaclient\",\"client_secret\":\"s3cret\"}");
            // The first office's id is read from the JSON reply. The second office has another
            // member, so the collaborator's office list holds only the first.
            c.Office = (string)JObject.Parse(Poster(c.Service.Url + "offices", "{\"nom\":\"Cabinet Dupont\",\"membres\":[\"" + Email + "\"]}", "diaclient:s3cret"))["id"];
            Poster(c.Service.Url + "offices", "{\"nom\":\"Autre cabinet\",\"membres\":[\"autre@x.fr\"]}", "diaclient:s3cret");
            c.Base = Serveur.NouvelleBaseClient("bridato_test_jse_" + suffixe);
            // Seeds ADMIN's email, folder 10, one GED tree node, and two documents, a pdf and an
            // xlsx, linked to folder 10 by DOC_ARBO_ADR rows 1 and 2. It also sets JSE parameters
            // pointing at the stub and its client.
            Serveur.Executer(c.Base,
                "INSERT INTO COLLAB (COL_CODE, COL_NOM, COL_EMAIL) VALUES ('ADMIN', 'Administrateur', '" + Email + "')",
                "INSERT INTO ADRESSE (ADR_ID, ADR_CODE, ADR_NOM) VALUES (10, 'DUPONT', 'Dupont SARL')",
                "INSERT INTO ARBOGED (ARBOGED_ID, ARBOGED_ID_PARENT, ADR_ID, ARBOGED_LIBELLE, ARBOGED_B_DIFFUSABLE, GENRE_CODE, ARBOGED_I_SYSTEME, ARBOGED_I_SELEXERCICE) VALUES (1, 0, 0, 'Contrats', 1, '', 0, 0)",
                "INSERT INTO DOCUMENT (DOC_ID, DOC_NOM, DOC_TYPE, DOC_DATE_CREAT, DOC_B_DIFFUSABLE, COL_CODE) VALUES (1, 'lettre de mission', 'pdf', '202401150930', 1, 'ADMIN'), (2, 'tableau', 'xlsx', '202401150930', 1, 'ADMIN')",
                "INSERT INTO DOC_ARBO_ADR (DAA_ID, ADR_ID, ARBOGED_ID, DOCBLOB_ID, EXO_CODE, DAA_ID_VERSIONNING, DOC_ID) VALUES (1, 10, 1, 1, '', 0, 1), (2, 10, 1, 2, '', 0, 2)",
                "INSERT INTO PARAMETRE (PAR_SECTION, PAR_ENTREE, PAR_VAL) VALUES ('JSE', 'URL', '" + c.Service.Url + "'), ('JSE', 'CLIENT_ID', 'diaclient'), ('JSE', 'CLIENT_SECRET', 's3cret')");
            c.Cnx = new ProxyCnx();
            Assert.True(c.Cnx.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, c.Base), c.Cnx.errDernierMessageErreur);
            // Folder 10 is made current before documents are added to it.
            c.Cnx.SetAdrId(10);
            // Stores a real PDF for DOC_ARBO_ADR row 1. The file for row 2 is plain text, so
            // adding document 2 later fails the PDF check.
            new BRIDATOTableDocblob(c.Cnx.Cnx).AjouterDocumentGed(10, 1, new FileInfo(Pdf("ged1")));
            File.WriteAllText(Path.Combine(Path.GetTempPath(), "bridato_jse_tableau.xlsx"), "PK pas un pdf");
            new BRIDATOTableDocblob(c.Cnx.Cnx).AjouterDocumentGed(10, 2, new FileInfo(Path.Combine(Path.GetTempPath(), "bridato_jse_tableau.xlsx")));
            // The signing proxy is built on the connected ProxyCnx, after the documents exist.
            c.Jse = new ProxySignJSE(c.Cnx);
            return c;
        }

        /// <summary>L'utilisateur ouvre l'adresse d'autorisation dans son navigateur, se connecte et choisit l'office.</summary>
        private static void Consentir(Contexte c, string office)
        {
            // The authorization URL must point at the stub's oauth/authorize, with errmsg left
            // empty.
            string url = c.Jse.recupereUrlAuthentification();
            Assert.Equal("", c.Jse.errmsg);
            Assert.StartsWith(c.Service.Url + "oauth/authorize?", url);
            // Appending the email and office id plays the user's choice in the browser; the stub
            // answers with success once consent is recorded.
            using (HttpClient http = new HttpClient())
                Assert.True(http.GetAsync(url + "&email=" + Uri.EscapeDataString(Email) + "&office_id=" + office).Result.IsSuccessStatusCode);
        }

        private static int Compter(string nom, string sql)
        {
            // Opens its own connection, keeps the first column of the last row read (enough for a
            // COUNT(*) query), and disconnects even if the query fails.
            int n = 0;
            BRIDATO.SQL.BRIDATOBddMySQLCnx cnx = new BRIDATO.SQL.BRIDATOBddMySQLCnx();
            cnx.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, nom);
            try
            {
                using (var r = new BRIDATO.SQL.ACDSQL(cnx)) { Assert.True(r.Exec(sql)); while (r.Suivant()) n = int.Parse(r.Col(0)); }
            }
            finally { cnx.Deconnect(); }
            return n;
        }

        [Fact]
        public void J1_authentification_OAuth_par_office()
        {
            using (Contexte c = Ouvrir("j1"))
            {
                // With no consent yet, fetching the URL alone does not produce tokens.
                Assert.False(c.Jse.verifieAuthentification(c.Office));
                string url = c.Jse.recupereUrlAuthentification();
                // pas encore de consentement : toujours pas de jetons
                Assert.False(c.Jse.verifieAuthentification(c.Office));
                using (HttpClient http = new HttpClient())
                    Assert.True(http.GetAsync(url + "&email=" + Uri.EscapeDataString(Email) + "&office_id=" + c.Office).Result.IsSuccessStatusCode);
                // After the browser step the office is authenticated, and a LIAISON_EXTERNE row
                // links that office to ADMIN.
                Assert.True(c.Jse.verifieAuthentification(c.Office), c.Jse.errmsgComplet);
                Assert.Equal(1, Compter(c.Base, "SELECT COUNT(*) FROM LIAISON_EXTERNE WHERE LEXT_RUBRIQUE_EXT = 'OFFICE:" + c.Office + "' AND LEXT_VALEUR = 'ADMIN'"));
                // supprimeTokens succeeds once; a second call for the same office returns false.
                Assert.True(c.Jse.supprimeTokens(c.Office), c.Jse.errmsgComplet);
                Assert.False(c.Jse.verifieAuthentification(c.Office));
                Assert.False(c.Jse.supprimeTokens(c.Office));
                Consentir(c, c.Office);
                Assert.True(c.Jse.verifieAuthentification(c.Office));
                // reinitialiseTokens clears the consent of every office, leaving LIAISON_EXTERNE
                // empty.
                Assert.True(c.Jse.reinitialiseTokens());
                Assert.False(c.Jse.verifieAuthentification(c.Office));
                Assert.Equal(0, Compter(c.Base, "SELECT COUNT(*) FROM LIAISON_EXTERNE"));
            }
        }

        [Fact]
        public void J2_liste_des_offices_du_collaborateur()
        {
            using (Contexte c = Ouvrir("j2"))
            {
                // Only offices that list the collaborator as a member are returned, with
                // bAuthentifie false until consent.
                BRIDATOCabinetJSE o = Assert.Single(c.Jse.recupereListeCabinet());
                Assert.Equal(c.Office, o.id);
                Assert.Equal("Cabinet Dupont", o.nom);
                Assert.False(o.bAuthentifie);
                Consentir(c, c.Office);
                Assert.True(Assert.Single(c.Jse.recupereListeCabinet()).bAuthentifie);
            }
        }

        [Fact]
        public void J3_constitution_du_lot_documents_GED_et_locaux_signataires()
        {
            using (Contexte c = Ouvrir("j3"))
            {
                // An empty batch does not pass the size check.
                Assert.False(c.Jse.isDocumentsTailleTotaleConformes());
                Assert.True(c.Jse.ajouteDocument(1), c.Jse.errmsg + c.Jse.errmsgComplet);
                // Document 2 is rejected for its content, and 99 is rejected because no
                // DOC_ARBO_ADR row has that id; each reason is left in errmsg.
                Assert.False(c.Jse.ajouteDocument(2));
                Assert.StartsWith("Le document n'est pas au format PDF", c.Jse.errmsg);
                Assert.False(c.Jse.ajouteDocument(99));
                Assert.Equal("Le daaid ne correspond à aucun document", c.Jse.errmsg);
                // A local file is added with its output path and a label.
                Assert.True(c.Jse.ajouteDocument(Pdf("local"), Path.Combine(Path.GetTempPath(), "bridato_jse_sortie.pdf"), "local"));
                Assert.True(c.Jse.isDocumentsTailleTotaleConformes(), c.Jse.errmsgComplet);
                Assert.True(c.Jse.ajouteSignataire("Paul", "Martin", "paul@client.fr", "0600000000"));
                // The same signer is refused a second time. A different email with an empty mobile
                // is then refused because of the mobile.
                Assert.False(c.Jse.ajouteSignataire("Paul", "Martin", "paul@client.fr", "0600000000"));
                Assert.Equal("Le signataire a déjà été ajouté", c.Jse.errmsg);
                Assert.False(c.Jse.ajouteSignataire("Paul", "Martin", "p@c.fr", ""));
                Assert.Equal("Le mobile n'est pas défini", c.Jse.errmsg);
                // videDocument empties the batch, so the size check fails again, as it did at the
                // start.
                c.Jse.videDocument();
                Assert.False(c.Jse.isDocumentsTailleTotaleConformes());
            }
        }

        [Fact]
        public void J4_J5_signature_puis_mise_a_jour_du_document_GED()
        {
            using (Contexte c = Ouvrir("j4"))
            {
                Consentir(c, c.Office);
                Assert.True(c.Jse.ajouteDocument(1), c.Jse.errmsg + c.Jse.errmsgComplet);
                Assert.True(c.Jse.ajouteSignataire("Paul", "Martin", "paul@client.fr", "0600000000"));
                c.Jse.definiPositionTampon(2, (int)BRIDATOEnumPositionJSE.HAUT_A_GAUCHE);
                // One document gives one result. With false the transaction is sent rather than
                // kept as a draft, as the sealing test shows with true, and it is left pending
                // with the signer.
                BRIDATORetourSignature r = Assert.Single(c.Jse.signeDocuments(false, "LM-2024"));
                Assert.Equal("", c.Jse.errmsg + c.Jse.errmsgComplet);
                Assert.True(r.bSucces, r.message);
                Assert.Equal("en_cours", r.statut);
                // Signing records a DAA_SIGNATURE row for document 1, with type 1 and the id
                // office/transactionId.
                Assert.Equal(1, Compter(c.Base, "SELECT COUNT(*) FROM DAA_SIGNATURE WHERE DAA_ID = 1 AND DAA_SIG_I_TYPE_TRANSACTION = 1 AND DAA_SIG_TRANSACTION_ID = '" + c.Office + "/" + r.transactionId + "'"));

                // en attente : rien à mettre à jour
                Assert.Equal(0, c.Jse.miseAJourTransactionAttente());
                // le signataire signe chez JSE
                byte[] signe = File.ReadAllBytes(Pdf("signe", 2));
                // With nothing signed yet, miseAJourTransactionAttente returns 0. This request
                // posts a 2-page PDF as the signer's signature, with the email URL-encoded in the
                // path, so the next update finds the transaction finished.
                using (HttpClient http = new HttpClient())
                    Assert.True(http.PostAsync(c.Service.Url + "transactions/" + r.transactionId + "/signataires/paul%40client.fr/signature", new ByteArrayContent(signe)).Result.IsSuccessStatusCode);
                // The update returns 1, removes the pending DAA_SIGNATURE row and replaces the GED
                // content, so the stored document's bytes equal the signed PDF.
                Assert.Equal(1, c.Jse.miseAJourTransactionAttente(1));
                Assert.Equal("", c.Jse.errmsg + c.Jse.errmsgComplet);
                Assert.Equal(0, Compter(c.Base, "SELECT COUNT(*) FROM DAA_SIGNATURE"));
                var daa = new BRIDATOTableDoc_arbo_adr(c.Cnx.Cnx).recupDocument(1, new BRIDATOGedFiltre());
                Assert.Equal(signe, File.ReadAllBytes(new BRIDATOMetierGed(c.Cnx.Cnx).recupereDocument(daa, false, false, true).FullName));
            }
        }

        [Fact]
        public void J4_scellement_d_un_fichier_local()
        {
            using (Contexte c = Ouvrir("j4s"))
            {
                Consentir(c, c.Office);
                string sortie = Path.Combine(Path.GetTempPath(), "bridato_jse_scelle.pdf");
                // The output is deleted first, so its presence after sealing proves that sealing
                // wrote it.
                File.Delete(sortie);
                Assert.True(c.Jse.ajouteDocument(Pdf("a_sceller", 3), sortie, "attestation"));
                // Sealing a local file finishes at once: the status is termine, fichierResultat is
                // the output path, and all 3 pages are kept.
                BRIDATORetourSignature r = Assert.Single(c.Jse.scelleDocuments(false, "ATT"));
                Assert.Equal("termine", r.statut);
                Assert.Equal(sortie, r.fichierResultat);
                using (var d = PdfSharp.Pdf.IO.PdfReader.Open(sortie, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import))
                    Assert.Equal(3, d.PageCount);
                // brouillon : la transaction reste chez JSE, aucun fichier écrit
                File.Delete(sortie);
                // With true the transaction stays as a draft at the stub and no file is written.
                Assert.Equal("brouillon", Assert.Single(c.Jse.scelleDocuments(true, "ATT")).statut);
                Assert.False(File.Exists(sortie));
            }
        }

        [Fact]
        public void Regles_sans_autorisation_lot_trop_gros_et_fichier_non_PDF()
        {
            using (Contexte c = Ouvrir("regles"))
            {
                Assert.True(c.Jse.ajouteDocument(1));
                Assert.True(c.Jse.ajouteSignataire("Paul", "Martin", "paul@client.fr", "0600000000"));
                // Without consent, signeDocuments returns null and gives the reason in
                // errmsgComplet.
                Assert.Null(c.Jse.signeDocuments(false, "X"));
                Assert.Contains("Aucune authentification JSE", c.Jse.errmsgComplet);

                string faux = Path.Combine(Path.GetTempPath(), "bridato_jse_faux.pdf");
                File.WriteAllText(faux, "pas un pdf");
                // The PDF check reads the content, so a .pdf name alone does not pass it.
                Assert.False(c.Jse.ajouteDocument(faux, faux + ".out", "faux"));
                Assert.Contains("n'est pas au format PDF", c.Jse.errmsg);

                // 10 Mo par document, 20 Mo par lot
                string trop = Pdf("trop", 1, 10 * 1024 * 1024);
                // 10 MiB of filler plus the PDF structure reaches the per-document limit, so the
                // add fails with this message.
                Assert.False(c.Jse.ajouteDocument(trop, trop + ".out", "trop"));
                Assert.StartsWith("Le document a une taille égale ou supérieur à 10Mo", c.Jse.errmsg);
                c.Jse.videDocument();
                // Two 8 MiB documents stay under the 20 Mo batch limit. A third is still accepted
                // by ajouteDocument; only the total check fails and reports the excess.
                for (int i = 0; i < 2; i++)
                {
                    string gros = Pdf("gros" + i, 1, 8 * 1024 * 1024);
                    Assert.True(c.Jse.ajouteDocument(gros, gros + ".out", "gros" + i), c.Jse.errmsg);
                    Assert.True(c.Jse.isDocumentsTailleTotaleConformes(), c.Jse.errmsgComplet);
                }
                string dernier = Pdf("gros2", 1, 8 * 1024 * 1024);
                Assert.True(c.Jse.ajouteDocument(dernier, dernier + ".out", "gros2"));
                Assert.False(c.Jse.isDocumentsTailleTotaleConformes());
                Assert.Contains("dépasse", c.Jse.errmsgComplet);
            }
        }

        [Fact]
        public void Regles_jeton_expire_renouvele_et_jeton_revoque()
        {
            using (Contexte c = Ouvrir("jetons"))
            {
                // A zero lifetime makes the tokens issued at consent already expired.
                c.Service.DureeJeton = TimeSpan.Zero;
                Consentir(c, c.Office);
                // jetons obtenus (à la lecture des offices) déjà expirés : renouvelés par le jeton de rafraîchissement
                Assert.True(Assert.Single(c.Jse.recupereListeCabinet()).bAuthentifie);
                // Reading the office list renewed the expired tokens with the refresh token.
                // Restoring an hour lets the next check use a valid token.
                c.Service.DureeJeton = TimeSpan.FromHours(1);
                Assert.True(c.Jse.verifieAuthentification(c.Office), c.Jse.errmsgComplet);
                // autre office, dont Jean n'est pas membre : le consentement est refusé
                using (HttpClient http = new HttpClient())
                    Assert.Equal(HttpStatusCode.Forbidden, http.GetAsync(c.Jse.recupereUrlAuthentification() + "&email=" + Uri.EscapeDataString(Email) + "&office_id=inconnu").Result.StatusCode);
                // For an office the collaborator does not belong to, the stub answers Forbidden at
                // consent, so no tokens exist for it.
                Assert.False(c.Jse.verifieAuthentification("inconnu"));
            }
        }
    }
}
