/*
 * Tests the administration helper BRIDATOOutilsMySql. It covers which account names the
 * constructor accepts, how databases are created, listed and dropped, how the header of a gzipped
 * backup is read, and how a partial restore fails. Backups are built on the fly by Sauvegarde,
 * which gzips the given lines into a temporary file. The header parser and the restore scan
 * therefore both read through the same compression.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using BRIDATO.SQL;
using BRIDATO.Util;
using Xunit;

namespace BRIDATO.Tests.SQL
{
    public class OutilsMySqlTests
    {
        [Fact]
        public void SQL1_compte_admin_accepte_et_autres_refuses()
        {
            // The admin and acdsysadmin accounts are accepted; constructing and disposing each one
            // shows the connection opens.
            using (new BRIDATOOutilsMySql("admin", Serveur.Pass, Serveur.Hote)) { }
            using (new BRIDATOOutilsMySql("acdsysadmin", Serveur.Pass, Serveur.Hote)) { }
            // Other account names, acd included, are refused with BRIDATOException and this
            // message. An accepted name with a wrong password is refused too, but carries the
            // server's message instead.
            Assert.Contains("Une connexion ADMIN est necessaire", Assert.Throws<BRIDATOException>(() => new BRIDATOOutilsMySql("utilisateur", Serveur.Pass, Serveur.Hote)).Message);
            Assert.Throws<BRIDATOException>(() => new BRIDATOOutilsMySql("acd", Serveur.Pass, Serveur.Hote));
            // un compte admin au mauvais mot de passe : le message du serveur
            Assert.Contains("Access denied", Assert.Throws<BRIDATOException>(() => new BRIDATOOutilsMySql("root", "faux", Serveur.Hote)).Message);
        }

        [Fact]
        public void SQL2_creation_existence_liste_et_suppression_des_bases()
        {
            using (BRIDATOOutilsMySql outils = new BRIDATOOutilsMySql(Serveur.User, Serveur.Pass, Serveur.Hote))
            {
                // Drops any leftover from an earlier run and ignores the result, so the False
                // below holds on a reused server.
                outils.SuppressionBase("bridato_test_bases");
                Assert.False(outils.IsBaseExiste("bridato_test_bases"));
                Assert.True(outils.CreationBase("bridato_test_bases"));
                Assert.True(outils.IsBaseExiste("bridato_test_bases"));
                Assert.Contains("bridato_test_bases", outils.RecupererBasesServeur());
                Assert.True(outils.SuppressionBase("bridato_test_bases"));
                // Dropping returns true, and dropping again once the database is gone also returns
                // true.
                Assert.False(outils.IsBaseExiste("bridato_test_bases"));
                // supprimer une base absente n'est pas une erreur
                Assert.True(outils.SuppressionBase("bridato_test_bases"));
            }
        }

        /// <summary>
        /// Writes the given lines into a new temporary .gz file. The nested usings dispose the
        /// writer, then the gzip stream, then the file, so the text is flushed and the gzip stream
        /// closed before anything reads it.
        /// </summary>
        private static FileInfo Sauvegarde(params string[] lignes)
        {
            FileInfo gz = BRIDATOFile.getFichierTemporaire(".gz");
            using (FileStream f = gz.OpenWrite())
            using (GZipStream z = new GZipStream(f, CompressionMode.Compress))
            using (StreamWriter w = new StreamWriter(z, Encoding.Default))
                foreach (string l in lignes) w.WriteLine(l);
            return gz;
        }

        [Fact]
        public void SQL3_entete_de_sauvegarde()
        {
            // Header keys are read until -- FIN INFO, so the VERSION=99 line after it is ignored
            // and version stays 12.4; LISTETABLE is split on commas.
            FileInfo gz = Sauvegarde("-- VERSION=12.4", "-- TYPE=DIA", "-- DATE=20261214", "-- LISTETABLE=ADRESSE,COLLAB", "-- FIN INFO", "-- VERSION=99");
            BRIDATOOutilsMySql.BRIDATOInfoSauvegarde info = BRIDATOOutilsMySql.GetInfoSauvegarde(gz);
            Assert.Equal("12.4", info.version);
            Assert.Equal("DIA", info.typeBase);
            Assert.Equal("20261214", info.datetSauvegarde);
            Assert.Equal(new[] { "ADRESSE", "COLLAB" }, info.listeTables);
            // A file without those header lines throws BRIDATOMySQLException.
            Assert.Throws<BRIDATOBddMySQLCnx.BRIDATOMySQLException>(() => BRIDATOOutilsMySql.GetInfoSauvegarde(Sauvegarde("-- SAUVEGARDE BRIDATO --")));
        }

        [Fact]
        public void RestaurationPartielle_sans_table_demandee_ne_restaure_rien()
        {
            FileInfo gz = Sauvegarde("-- MySQL dump", "DROP TABLE IF EXISTS `ADRESSE`;", "CREATE TABLE `ADRESSE` (ADR_ID BIGINT);", "UNLOCK TABLES;");
            using (BRIDATOOutilsMySql outils = new BRIDATOOutilsMySql(Serveur.User, Serveur.Pass, Serveur.Hote))
            {
                // The dump holds only ADRESSE, so asking for COLLAB fails before anything runs.
                // Asking for ADRESSE gets past that check and fails later, with a message naming
                // Mysql.exe.
                Assert.Contains("Aucune tables demandées", Assert.Throws<BRIDATOBddMySQLCnx.BRIDATOMySQLException>(() => outils.RestaurationPartielle(gz, new[] { "COLLAB" }, "bridato_test_partielle")).Message);
                // la table demandée est trouvée : la restauration passe aux outils Windows, absents ici
                Assert.Contains("Mysql.exe", Assert.Throws<BRIDATOBddMySQLCnx.BRIDATOMySQLException>(() => outils.RestaurationPartielle(gz, new[] { "ADRESSE" }, "bridato_test_partielle")).Message);
            }
        }
    }
}
