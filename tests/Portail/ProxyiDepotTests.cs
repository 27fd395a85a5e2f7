/*
 * Tests the deposit basket proxy against a fresh client database and a sibling database on the
 * same host. The sibling is named "PBLOB_" plus the client database name, and the SERVEUR_PBLOB
 * parameter points there, so deposited blobs are stored in it. Each test instance owns a temporary
 * folder, created in the constructor and removed in Dispose, for its source files. The tests cover
 * deposit, replacement with archive, PDF normalisation, page splitting, blob encryption and
 * dossier deposit info. Compter checks rows in either database over its own connection.
 */
using System;
using System.IO;
using System.Linq;
using BRIDATO.SQL;
using BRIDATO.Tests.PDF;
using ProxyWdl;
using Xunit;

namespace BRIDATO.Tests.Portail
{
    /// <summary>Panière i-Dépôt (ProxyiDepot) : dépôt, remplacement et lecture sur le serveur PBLOB, PDF, découpe, blobs chiffrés, infos du dossier</summary>
    public class ProxyiDepotTests : IDisposable
    {
        /// <summary>
        /// The Guid makes the folder unique per instance. xUnit builds one instance per test, so
        /// tests never share files.
        /// </summary>
        private readonly string _dossier = Path.Combine(Path.GetTempPath(), "BRIDATO.Tests.iDepot", Guid.NewGuid().ToString("N"));

        public ProxyiDepotTests()
        {
            Directory.CreateDirectory(_dossier);
        }

        public void Dispose()
        {
            // The recursive delete removes every file the test wrote into its folder.
            Directory.Delete(_dossier, true);
        }

        private string Fichier(string nom, string contenu)
        {
            string chemin = Path.Combine(_dossier, nom);
            File.WriteAllText(chemin, contenu);
            return chemin;
        }

        /// <summary>Base client neuve avec un dossier, deux types de dépôt et la base PBLOB_ de ses blobs sur le MariaDB local</summary>
        private static ProxyiDepot Ouvrir(string suffixe, out ProxyCnx p, params string[] requetes)
        {
            // The blob database is dropped and recreated, which clears anything left by an earlier
            // run. Only the paniere_blob template table is created. Dossier 10 is flagged AVAC and
            // dossier 11 is not. Type 1 is the default and accepts pdf and txt. Type 2 accepts
            // only pdf. Backup is enabled for society CAB.
            string nom = Serveur.NouvelleBaseClient("bridato_test_idepot_" + suffixe);
            Serveur.Executer(nom,
                "DROP DATABASE IF EXISTS `PBLOB_" + nom + "`",
                "CREATE DATABASE `PBLOB_" + nom + "`",
                "CREATE TABLE `PBLOB_" + nom + "`.paniere_blob (PDOCBLOB_ID BIGINT NOT NULL AUTO_INCREMENT, PDOCBLOB_BLOB LONGBLOB NULL, PRIMARY KEY (PDOCBLOB_ID))",
                "INSERT INTO SOCIETE (SOC_CODE, SOC_NOM, SOC_I_AVAC) VALUES ('CAB', 'Cabinet', 0)",
                "INSERT INTO ADRESSE (ADR_ID, ADR_CODE, ADR_NOM, SOC_CODE, ADR_I_AVAC) VALUES (10, 'DUPONT', 'Dupont SARL', 'CAB', 1), (11, 'MARTIN', 'Martin SAS', 'CAB', 0)",
                "INSERT INTO TYPE_IDEPOT (TIDEPOT_ID, TIDEPOT_LIBELLE, TIDEPOT_I_TYPE, TIDEPOT_B_DEFAUT, TIDEPOT_EXTENSIONS) VALUES (1, 'Achats', 1, 1, '*.pdf;*.txt'), (2, 'Ventes', 2, 0, '*.pdf')",
                "INSERT INTO PARAMETRE (PAR_SECTION, PAR_ENTREE, SOC_CODE, PAR_VAL) VALUES ('DIVERS', 'SERVEUR_PBLOB', '', '" + Serveur.Hote + "'), ('PANIERE', 'BACKUP', 'CAB', '1')");
            if (requetes.Length > 0)
                Serveur.Executer(nom, requetes);
            p = new ProxyCnx();
            Assert.True(p.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, nom), p.errDernierMessageErreur);
            return new ProxyiDepot(p);
        }

        /// <summary>
        /// The database name is a parameter so that the same helper can read the client database
        /// and the PBLOB_ database.
        /// </summary>
        private static long Compter(string baseSql, string sql)
        {
            BRIDATOBddMySQLCnx cnx = new BRIDATOBddMySQLCnx();
            cnx.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, baseSql);
            try
            {
                using (ACDSQL db = new ACDSQL(cnx))
                {
                    db.Exec(sql);
                    db.Suivant();
                    return db.ColLong(0);
                }
            }
            finally
            {
                cnx.Deconnect();
            }
        }

        /// <summary>
        /// The record holds only the dossier id, an optional file name and the deposit type id,
        /// which defaults to the default type 1.
        /// </summary>
        private static BRIDATO.DiaClient.Gestion.BRIDATOEnrPaniere_doc Document(long adrId, long type = 1, string nom = "")
        {
            return new BRIDATO.DiaClient.Gestion.BRIDATOEnrPaniere_doc { idAdr = adrId, sNomFichier = nom, oType_idepot = new BRIDATO.DiaClient.Gestion.BRIDATOEnrType_idepot { idId = type } };
        }

        [Fact]
        public void D1_depot_remplacement_et_lecture_sur_le_serveur_PBLOB_avec_archive()
        {
            ProxyiDepot d = Ouvrir("d1", out ProxyCnx p);
            string nom = "bridato_test_idepot_d1";
            string source = Fichier("facture.txt", "facture de janvier");
            string original = Fichier("original.txt", "version d'origine");

            // The third argument is the original file, kept as the archive that getFichierArchive
            // returns later.
            long id = d.ajouteDocument(Document(10), source, original);
            Assert.True(id > 0, d.errDernierMessageErreur);
            // The blob goes into a per-dossier table, paniere_blob_10, in the PBLOB_ database. The
            // next line checks that no such table appears in the client database.
            Assert.Equal(1, Compter("PBLOB_" + nom, "SELECT COUNT(*) FROM paniere_blob_10"));
            Assert.Equal(0, Compter(nom, "SELECT COUNT(*) FROM information_schema.TABLES WHERE TABLE_SCHEMA = '" + nom + "' AND TABLE_NAME = 'paniere_blob_10'"));
            // With an empty name in the record, the stored file name comes from the source path.
            Assert.Equal(1, Compter(nom, "SELECT COUNT(*) FROM PANIERE_DOC WHERE PDOC_ID = " + id + " AND TIDEPOT_ID = 1 AND PDOC_NOM_FICHIER = 'facture.txt'"));
            // getDocument returns the path of a local copy of the blob, or an empty string on
            // failure.
            string lu = d.getDocument(id); Assert.True(lu != "", d.errDernierMessageErreur); Assert.Equal("facture de janvier", File.ReadAllText(lu));

            Assert.True(d.modifieDocument(id, Fichier("corrige.txt", "facture corrigée"), true), d.errDernierMessageErreur);
            Assert.Equal("facture corrigée", File.ReadAllText(d.getDocument(id)));

            // DOCBACK_ID links the document row to its archive, and the archive keeps the original
            // file's name and content.
            long backup = Compter(nom, "SELECT DOCBACK_ID FROM PANIERE_DOC WHERE PDOC_ID = " + id);
            Assert.True(backup > 0);
            string archive = d.getFichierArchive(backup);
            Assert.Equal("original.txt", Path.GetFileName(archive));
            Assert.Equal("version d'origine", File.ReadAllText(archive));
        }

        [Fact]
        public void D1_regles_du_type_et_document_inconnu()
        {
            ProxyiDepot d = Ouvrir("d1r", out _);
            // A txt file is refused for type 2, which only accepts pdf, and the message names the
            // type. ADR_ID 0 and a missing source file are refused as well, each with a message
            // naming the cause.
            Assert.Equal(0, d.ajouteDocument(Document(10, 2), Fichier("note.txt", "x"), ""));
            Assert.Contains("Ventes", d.errDernierMessageErreur);
            Assert.Equal(0, d.ajouteDocument(Document(0), Fichier("sans.txt", "x"), ""));
            Assert.Contains("adr_id", d.errDernierMessageErreur);
            Assert.Equal(0, d.ajouteDocument(Document(10), Path.Combine(_dossier, "absent.txt"), ""));
            Assert.Contains("absent.txt", d.errDernierMessageErreur);
            Assert.Equal("", d.getDocument(999));
            Assert.Contains("999", d.errDernierMessageErreur);
            Assert.False(d.modifieDocument(999, Fichier("autre.txt", "y")));
            Assert.Equal("", d.getFichierArchive(999));
            Assert.Contains("999", d.errDernierMessageErreur);
        }

        [Fact]
        public void D1_serveur_PBLOB_sans_sa_base_refuse_le_depot()
        {
            ProxyiDepot d = Ouvrir("d1p", out _);
            // The blob database is removed after the proxy opens. The deposit then fails and
            // leaves no PANIERE_DOC row without its blob.
            Serveur.Executer("bridato_test_idepot_d1p", "DROP DATABASE `PBLOB_bridato_test_idepot_d1p`");
            Assert.Equal(0, d.ajouteDocument(Document(10), Fichier("perdu.txt", "x"), ""));
            Assert.Contains("pblob_", d.errDernierMessageErreur.ToLowerInvariant());
            Assert.Equal(0, Compter("bridato_test_idepot_d1p", "SELECT COUNT(*) FROM PANIERE_DOC"));
        }

        [Fact]
        public void D2_normalisation_rend_un_PDF_A_du_nom_de_la_source()
        {
            ProxyiDepot d = Ouvrir("d2", out _);
            // Pdfs.Numerotees writes a two-page PDF under the given path.
            string pdf = Pdfs.Numerotees(Path.Combine(_dossier, "releve.pdf"), 2);
            long id = d.ajouteDocument(Document(10), pdf, "");
            Assert.True(id > 0, d.errDernierMessageErreur);

            // The output keeps the source file name in another folder. Its XMP declares PDF/A part
            // 2, and the page count 2 is stored on the document row.
            string sortie = d.appliqueTraitementPdf(pdf, id);
            Assert.Equal("releve.pdf", Path.GetFileName(sortie));
            Assert.NotEqual(Path.GetFullPath(pdf), Path.GetFullPath(sortie));
            Assert.Contains("<pdfaid:part>2</pdfaid:part>", Pdfs.Xmp(sortie));
            Assert.Equal(2, Compter("bridato_test_idepot_d2", "SELECT PDOC_I_NB_PAGES FROM PANIERE_DOC WHERE PDOC_ID = " + id));

            // With id 0 and a missing file, the result is empty and the message names the file.
            Assert.Equal("", d.appliqueTraitementPdf(Path.Combine(_dossier, "absent.pdf"), 0));
            Assert.Contains("absent.pdf", d.errDernierMessageErreur);
        }

        [Fact]
        public void D3_decoupe_en_pages_et_MIRF_absent()
        {
            ProxyiDepot d = Ouvrir("d3", out _);
            long id = d.ajouteDocument(Document(10), Pdfs.Numerotees(Path.Combine(_dossier, "lot.pdf"), 3), "");
            Assert.True(id > 0, d.errDernierMessageErreur);

            // The split returns the page count: three pages give three one-page rows in the same
            // dossier and type, with three blobs.
            Assert.True(3 == d.DecouperDocumentEnUnePage(id), d.errDernierMessageErreur);
            Assert.Equal(3, Compter("bridato_test_idepot_d3", "SELECT COUNT(*) FROM PANIERE_DOC WHERE ADR_ID = 10 AND TIDEPOT_ID = 1 AND PDOC_I_DECOUPE = 1 AND PDOC_I_NB_PAGES = 1"));
            Assert.Equal(3, Compter("PBLOB_bridato_test_idepot_d3", "SELECT COUNT(*) FROM paniere_blob_10"));
            // The original id now holds the first page. Split pages are named from the source base
            // plus "_decoupe_" and the page number.
            string premiere = d.getDocument(id);
            Assert.Equal(1, new ProxyPDF().getNbPage(premiere));
            long derniere = Compter("bridato_test_idepot_d3", "SELECT PDOC_ID FROM PANIERE_DOC WHERE PDOC_NOM_FICHIER = 'lot_decoupe_3.pdf'");
            Assert.Equal(1, new ProxyPDF().getNbPage(d.getDocument(derniere)));
            // Splitting a document that already has one page returns 1.
            Assert.Equal(1, d.DecouperDocumentEnUnePage(id));

            // The MIRF variant returns 0 here, and its message names MIRF.
            Assert.Equal(0, d.DecouperEtRemplacerDocumentAvecMIRF(id));
            Assert.Contains("MIRF", d.errDernierMessageErreur);
        }

        [Fact]
        public void D4_blob_chiffre_puis_dechiffre()
        {
            string clair = Fichier("clair.txt", "contenu confidentiel");
            string chiffre = Path.Combine(_dossier, "clair.crypt");
            string retour = Path.Combine(_dossier, "retour.txt");
            // Both static methods return an empty string on success and the error text otherwise.
            Assert.Equal("", ProxyiDepot.CrypterBlob(clair, chiffre));
            Assert.DoesNotContain("confidentiel", File.ReadAllText(chiffre));
            Assert.Equal("", ProxyiDepot.DecrypterBlob(chiffre, retour));
            Assert.Equal("contenu confidentiel", File.ReadAllText(retour));

            // Decrypting a file that was never encrypted fails, and so does encrypting a missing
            // source.
            Assert.NotEqual("", ProxyiDepot.DecrypterBlob(clair, retour));
            Assert.NotEqual("", ProxyiDepot.CrypterBlob(Path.Combine(_dossier, "absent.txt"), chiffre));
        }

        [Fact]
        public void D5_infos_de_depot_du_dossier()
        {
            // Dossier 10 has documents 1, 2 and 3 of type 1 and document 5 of type 2. FactureX
            // rows exist for 1, 2, 4 and 5, so dossier 10 counts 1, 2 and 5, which makes 3.
            ProxyiDepot d = Ouvrir("d5", out ProxyCnx p,
                "INSERT INTO PANIERE_DOC (PDOC_ID, ADR_ID, TIDEPOT_ID, PDOC_NOM_FICHIER) VALUES (1, 10, 1, 'a.pdf'), (2, 10, 1, 'b.pdf'), (3, 10, 1, 'c.pdf'), (4, 11, 1, 'd.pdf'), (5, 10, 2, 'e.pdf')",
                "INSERT INTO PANIERE_FACTUREX (PDOC_ID) VALUES (1), (2), (4), (5)",
                "INSERT INTO PARAMETRE (PAR_SECTION, PAR_ENTREE, PAR_VAL, PAR_MEMO) VALUES ('IDEPOT', 'SERVICE_RECUPMAIL', '', '{\"AdresseMail\":\"depot@cabinet.test\",\"PlusAddressing\":true}')");
            // toutes les factures saisies par le client, quel que soit le type de dépôt
            Assert.Equal(3, d.getNbFactureSaiseClient(10));
            // The AVAC answer follows ADR_I_AVAC from the seed: 1 for dossier 10, 0 for dossier
            // 11.
            Assert.True(d.isDossierAVAC(10), d.errDernierMessageErreur);
            Assert.False(d.isDossierAVAC(11));
            // With plus addressing, the mailbox local part gets "+" and the lowercased dossier
            // code. The result is a JSON array, and an unknown dossier gives an empty string.
            Assert.Equal("[\"depot+dupont@cabinet.test\"]", d.RecupererEmailsDeDepot(10));
            Assert.Equal("", d.RecupererEmailsDeDepot(999));
            Assert.Equal("Erreur : Le PDF est protégé", ProxyiDepot.getErreurOcr(16384));


            // Without plus addressing, every dossier gets the plain mailbox. Without the
            // parameter, the result is an empty JSON array.
            ProxyiDepot sansPlus = Ouvrir("d5b", out _, "INSERT INTO PARAMETRE (PAR_SECTION, PAR_ENTREE, PAR_VAL, PAR_MEMO) VALUES ('IDEPOT', 'SERVICE_RECUPMAIL', '', '{\"AdresseMail\":\"depot@cabinet.test\",\"PlusAddressing\":false}')");
            Assert.Equal("[\"depot@cabinet.test\"]", sansPlus.RecupererEmailsDeDepot(11));
            Assert.Equal("[]", Ouvrir("d5c", out _).RecupererEmailsDeDepot(11));
        }
    }
}
