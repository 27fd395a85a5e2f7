/*
 * Stores, reads, replaces and deletes blob 1 of record 10 through the document blob table, on each
 * storage engine in turn: a separate blob database on the server, a local folder used as the share
 * of a localisation, and an FTP server. Each test creates a new client database and registers the
 * engine, either as a PARAMETRE row naming the blob server or as a LOCALISATION row whose settings
 * are serialised and then encrypted. It then opens a system session and checks where the bytes
 * land and that they are not stored in clear. Helpers read a blob back through a temporary file,
 * count rows over a separate connection and build shares and localisation rows. The last test
 * checks the messages for a localisation that cannot be read and for one that does not exist.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.Secu.Windev;
using BRIDATO.SQL;
using ProxyWdl;
using Xunit;

namespace BRIDATO.Tests.Ged
{
    /// <summary>
    /// J2 : stockage des blobs GED (BRIDATOMoteurStockageGed) sur ses moteurs, appelé comme le fait BRIDATOTableDocblob :
    /// base DBLOB_&lt;base&gt; du serveur de blobs (PARAMETRE DIVERS/SERVEUR_DBLOB), partage UNC (dossier local) d'une LOCALISATION.
    /// Le dossier 10 ; le blob 1.
    /// </summary>
    public class StockageGedTests
    {
        /// <summary>
        /// Default key for LigneLocalisation. A row encrypted with any other key is rejected, as
        /// the last test shows.
        /// </summary>
        private const string CleLocalisation = "CLE_CRYPTAGE_A_DEFINIR";

        private static ProxyCnx Connecter(string nom)
        {
            // session système : le serveur de blobs est ouvert avec le compte système de la session (UserSystem/PassSystem)
            ProxyCnx p = new ProxyCnx();
            // On failure, the session's error message becomes the assertion message.
            Assert.True(p.ConnectSystem(Serveur.User, Serveur.Pass, Serveur.Hote, nom), p.errDernierMessageErreur);
            return p;
        }

        /// <summary>
        /// The blob is written to a unique temporary file and read back as text, and the file is
        /// deleted even when the read throws. Passing false for decrypte returns the stored bytes
        /// as they are.
        /// </summary>
        private static string Lire(BRIDATOTableDocblob t, long adr, long blob, bool decrypte = true)
        {
            FileInfo f = new FileInfo(Path.Combine(Path.GetTempPath(), "pl_" + Guid.NewGuid().ToString("N")));
            try
            {
                t.RecupererDocumentGed(adr, blob, f, decrypte);
                return File.ReadAllText(f.FullName);
            }
            finally { if (File.Exists(f.FullName)) File.Delete(f.FullName); }
        }

        /// <summary>
        /// UTF-8 bytes, which match what File.ReadAllText decodes by default in Lire.
        /// </summary>
        private static MemoryStream Flux(string texte) => new MemoryStream(Encoding.UTF8.GetBytes(texte));

        /// <summary>
        /// Returns the first column of the first row, as a long, over a connection of its own, so
        /// the databases are inspected without going through the code under test. The connection is
        /// closed even when the query fails.
        /// </summary>
        private static long Compter(string nom, string sql)
        {
            BRIDATOBddMySQLCnx c = new BRIDATOBddMySQLCnx();
            c.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, nom);
            try { using (ACDSQL q = new ACDSQL(c)) { q.Exec(sql); q.Suivant(); return q.ColLong(0); } }
            finally { c.Deconnect(); }
        }

        /// <summary>Ligne LOCALISATION à l'ancien format, comme l'écrit l'hôte : réglages sérialisés puis chiffrés, retours à la ligne en &lt;RC&gt;</summary>
        private static string LigneLocalisation(string code, int type, object reglages, string cle = CleLocalisation)
        {
            // Type 2 rows are used here for shares and type 3 rows for FTP. Replacing line breaks
            // keeps the encrypted text on one SQL line.
            string s = BRIDATOWdCrypt.EncryptBytes(BRIDATOWdUtils.BinarySerialise(reglages), cle, BRIDATOWdCrypt.TypeCryptage.Latin1_General_CI_AS_KS_WS_CI)
                .Replace("\r\n", "<RC>");
            return string.Format("INSERT INTO LOCALISATION (LOCALIS_CODE, LOCALIS_LIBELLE, LOCALIS_I_TYPE, LOCALIS_MEMO_STRUCT) VALUES ('{0}', 'Partage {0}', {1}, '{2}')", code, type, s);
        }

        /// <summary>
        /// A new folder per call ensures that nothing from another run is present; the last test
        /// relies on it staying empty.
        /// </summary>
        private static string NouveauPartage()
        {
            string d = Path.Combine(Path.GetTempPath(), "bridato_partage_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(d);
            return d;
        }

        [Fact]
        public void J2_base_DBLOB_stocke_lit_remplace_supprime()
        {
            // The blob database is named DBLOB_ followed by the client database name. Its docblob
            // table is copied from the client's own docblob, and the PARAMETRE row points the blob
            // server at the same host.
            string nom = Serveur.NouvelleBaseClient("bridato_test_stged_dblob");
            string dblob = "DBLOB_" + nom;
            Serveur.Executer(nom, "DROP DATABASE IF EXISTS " + dblob, "CREATE DATABASE " + dblob,
                "CREATE TABLE " + dblob + ".docblob LIKE docblob",
                "INSERT INTO PARAMETRE (PAR_SECTION, PAR_ENTREE, PAR_VAL) VALUES ('DIVERS', 'SERVEUR_DBLOB', '" + Serveur.Hote + "')");
            ProxyCnx p = Connecter(nom);
            BRIDATOTableDocblob t = new BRIDATOTableDocblob(p.Cnx);

            // With no localisation code, the blob goes to the blob server.
            t.AjouterDocumentGed(10, 1, Flux("contrat signé"));
            // le blob est sur le serveur de blobs, chiffré, et pas dans la base de gestion
            Assert.Equal(1, Compter(dblob, "SELECT COUNT(*) FROM docblob_10 WHERE DOCBLOB_ID=1"));
            Assert.Equal(0, Compter(dblob, "SELECT COUNT(*) FROM docblob_10 WHERE DOCBLOB_BLOB LIKE '%contrat%'"));
            Assert.Equal(0, Compter(nom, "SELECT COUNT(*) FROM information_schema.TABLES WHERE TABLE_SCHEMA=DATABASE() AND TABLE_NAME='docblob_10'"));
            Assert.Equal("contrat signé", Lire(t, 10, 1));

            t.ModifierDocumentGed(10, 1, Flux("avenant au contrat"));
            Assert.Equal("avenant au contrat", Lire(t, 10, 1));

            Assert.True(t.SupprimerDocumentGed(10, 1));
            Assert.Equal(0, Compter(dblob, "SELECT COUNT(*) FROM docblob_10"));
            // Once the blob is deleted, reading it must throw.
            Assert.ThrowsAny<Exception>(() => Lire(t, 10, 1));
        }

        [Fact]
        public void J2_partage_UNC_stocke_lit_remplace_supprime_et_G14_dechiffre_le_fichier()
        {
            string partage = NouveauPartage();
            string nom = Serveur.NouvelleBaseClient("bridato_test_stged_unc");
            // A type 2 localisation with the share path and empty credentials.
            Serveur.Executer(nom, LigneLocalisation("UNC1", 2, new { sNomPartage = partage, sUser = "", sPass = "" }));
            ProxyCnx p = Connecter(nom);
            BRIDATOTableDocblob t = new BRIDATOTableDocblob(p.Cnx);

            // Code UNC1 sends the blob to the share, under a folder for the record and a file
            // named after the blob id.
            t.AjouterDocumentGed(10, 1, Flux("bilan 2024"), "UNC1");
            string fichier = Path.Combine(partage, "10", "1");
            Assert.True(File.Exists(fichier));
            // la base ne garde que le code de la localisation
            Assert.Equal(1, Compter(nom, "SELECT COUNT(*) FROM docblob_10 WHERE DOCBLOB_ID=1 AND DOCBLOB_BLOB='UNC1'"));
            Assert.Equal("bilan 2024", Lire(t, 10, 1));
            // Record 10 is listed as a record relocated to UNC1.
            Assert.Equal(new[] { 10L }, new BRIDATOTableLocalisation(p.Cnx).getListeDossierDelocalisation(new BRIDATOTableLocalisation(p.Cnx).RecupererLocalisation("UNC1")));

            // G14 : le fichier chiffré du partage se déchiffre par ProxyGed, et se rechiffre en un blob relisible
            string clair = fichier + ".txt", rechiffre = fichier + ".crypt";
            // The ?? "" also accepts null as success.
            Assert.Equal("", ProxyGed.DecrypterBlob(fichier, clair) ?? "");
            Assert.Equal("bilan 2024", File.ReadAllText(clair));
            File.WriteAllText(clair, "bilan 2024 corrigé");
            Assert.Equal("", ProxyGed.CrypterBlob(clair, rechiffre) ?? "");
            // Overwriting the share file with the re-encrypted copy proves that ProxyGed's format
            // is the one the engine reads.
            File.Copy(rechiffre, fichier, true);
            Assert.Equal("bilan 2024 corrigé", Lire(t, 10, 1));

            // un fichier court du partage porte le code d'une localisation
            File.WriteAllText(Path.Combine(partage, "10", "2"), "UNC2");
            Assert.Equal("UNC2", new BRIDATOMoteurStockageGed(new BRIDATOTableLocalisation(p.Cnx).RecupererLocalisation("UNC1")).RecupererCodeDelocalisation(10, 2));

            // A replace without a code keeps the document on the share, as the deletion below
            // shows by removing the file.
            t.ModifierDocumentGed(10, 1, Flux("bilan 2025"));
            Assert.Equal("bilan 2025", Lire(t, 10, 1));

            Assert.True(t.SupprimerDocumentGed(10, 1));
            Assert.False(File.Exists(fichier));
            Assert.Equal(0, Compter(nom, "SELECT COUNT(*) FROM docblob_10"));
        }

        [Fact]
        public void J2_serveur_DBLOB_garde_le_code_du_partage_UNC()
        {
            string partage = NouveauPartage();
            string nom = Serveur.NouvelleBaseClient("bridato_test_stged_mixte");
            string dblob = "DBLOB_" + nom;
            // Both a blob server and a share are registered, to see which one keeps what.
            Serveur.Executer(nom, "DROP DATABASE IF EXISTS " + dblob, "CREATE DATABASE " + dblob,
                "CREATE TABLE " + dblob + ".docblob LIKE docblob",
                "INSERT INTO PARAMETRE (PAR_SECTION, PAR_ENTREE, PAR_VAL) VALUES ('DIVERS', 'SERVEUR_DBLOB', '" + Serveur.Hote + "')",
                LigneLocalisation("UNC1", 2, new { sNomPartage = partage, sUser = "", sPass = "" }));
            BRIDATOTableDocblob t = new BRIDATOTableDocblob(Connecter(nom).Cnx);

            // The bytes go to the share, and the blob server row keeps only the code UNC1.
            t.AjouterDocumentGed(10, 1, Flux("liasse"), "UNC1");
            Assert.True(File.Exists(Path.Combine(partage, "10", "1")));
            Assert.Equal(1, Compter(dblob, "SELECT COUNT(*) FROM docblob_10 WHERE DOCBLOB_BLOB='UNC1'"));
            Assert.Equal("liasse", Lire(t, 10, 1));

            // Deletion removes both the file and the blob server row.
            Assert.True(t.SupprimerDocumentGed(10, 1));
            Assert.False(File.Exists(Path.Combine(partage, "10", "1")));
            Assert.Equal(0, Compter(dblob, "SELECT COUNT(*) FROM docblob_10"));
        }

        [Fact]
        public void J2_FTP_stocke_lit_remplace_supprime()
        {
            // serveur FTP local : scripts/ftp (127.0.0.1:2121, bridato/bridato) ; une racine neuve par test
            string racine = "/t" + Guid.NewGuid().ToString("N");
            // A new root directory is created with MKD before the localisation points at it.
            FtpWebRequest mkd = (FtpWebRequest)WebRequest.Create("ftp://127.0.0.1:2121" + racine);
            mkd.Method = "MKD";
            mkd.Credentials = new NetworkCredential("bridato", "bridato");
            mkd.GetResponse().Close();
            string nom = Serveur.NouvelleBaseClient("bridato_test_stged_ftp");
            // A type 3 localisation with server, port, root, timeout and passive mode settings.
            Serveur.Executer(nom, LigneLocalisation("FTP1", 3, new { sServeur = "127.0.0.1", sUser = "bridato", sPass = "bridato", iPort = 2121, sRacine = racine, iTimeOut = 30, bModePassif = true }));
            BRIDATOTableDocblob t = new BRIDATOTableDocblob(Connecter(nom).Cnx);

            t.AjouterDocumentGed(10, 1, Flux("déclaration TVA"), "FTP1");
            // No blob server is configured here, so the client database keeps the code.
            Assert.Equal(1, Compter(nom, "SELECT COUNT(*) FROM docblob_10 WHERE DOCBLOB_ID=1 AND DOCBLOB_BLOB='FTP1'"));
            Assert.Equal("déclaration TVA", Lire(t, 10, 1));

            // un fichier résultat plus long déjà présent est remplacé
            FileInfo resultat = new FileInfo(Path.GetTempFileName());
            // The 5000 characters are longer than the blob, so any leftover tail would show in the
            // comparison.
            File.WriteAllText(resultat.FullName, new string('x', 5000));
            t.RecupererDocumentGed(10, 1, resultat);
            Assert.Equal("déclaration TVA", File.ReadAllText(resultat.FullName));
            // un fichier court du FTP porte le code d'une localisation
            BRIDATOMoteurStockageGed ftp = new BRIDATOMoteurStockageGed(new BRIDATOTableLocalisation(t.cnx).RecupererLocalisation("FTP1"));
            // Stored through the engine directly, bypassing the table, to place a short file on
            // the FTP server.
            ftp.AjouterDocumentGed(10, 2, Flux("FTP2"), false);
            Assert.Equal("FTP2", ftp.RecupererCodeDelocalisation(10, 2));

            // un document remplacé sur le FTP reste lisible
            t.ModifierDocumentGed(10, 1, Flux("déclaration TVA rectifiée"));
            Assert.Equal("déclaration TVA rectifiée", Lire(t, 10, 1));

            Assert.True(t.SupprimerDocumentGed(10, 1));
            Assert.Equal(0, Compter(nom, "SELECT COUNT(*) FROM docblob_10"));
            // After deletion, the blob is no longer readable.
            Assert.ThrowsAny<Exception>(() => Lire(t, 10, 1));
        }

        [Fact]
        public void Localisation_illisible_ou_absente_refusee()
        {
            string partage = NouveauPartage();
            string nom = Serveur.NouvelleBaseClient("bridato_test_stged_err");
            // Written with a different key, so the settings cannot be read back.
            Serveur.Executer(nom, LigneLocalisation("MAUVAISE", 2, new { sNomPartage = partage }, "autre cle"));
            BRIDATOTableDocblob t = new BRIDATOTableDocblob(Connecter(nom).Cnx);

            Exception e = Assert.ThrowsAny<Exception>(() => t.AjouterDocumentGed(10, 1, Flux("x"), "MAUVAISE"));
            // The unreadable row is reported as an unhandled type 2.
            Assert.Contains("type 2 n'est pas gérée", e.Message);
            e = Assert.ThrowsAny<Exception>(() => t.AjouterDocumentGed(10, 2, Flux("x"), "ABSENTE"));
            // An unknown code is reported by name.
            Assert.Contains("ABSENTE n'existe pas", e.Message);
            // Neither failure may write anything to the share.
            Assert.Empty(Directory.GetFileSystemEntries(partage));
        }
    }
}
