using System;
using System.IO;
using BRIDATO.SQL;

namespace BRIDATO.Tests
{
    /// <summary>
    /// Le MariaDB local des tests (scripts/mariadb) et les bases de test, créées à neuf depuis le modèle livré
    /// </summary>
    internal static class Serveur
    {
        public static readonly string User = Environment.GetEnvironmentVariable("BRIDATO_DB_USER") ?? "root";
        public static readonly string Pass = Environment.GetEnvironmentVariable("BRIDATO_DB_PASS") ?? "bridato";
        public static readonly string Hote = Environment.GetEnvironmentVariable("BRIDATO_DB_SERVER") ?? "127.0.0.1";

        public static string Modele(string nom)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "modele", nom);
        }

        /// <summary>
        /// Base vide nommée, mise à jour depuis les modèles donnés par BRIDATODescriptionModele
        /// </summary>
        public static BRIDATOBddMySQLCnx NouvelleBase(string nom, params string[] modeles)
        {
            using (BRIDATOOutilsMySql outils = new BRIDATOOutilsMySql(User, Pass, Hote))
                outils.SuppressionBase(nom);
            foreach (string ini in modeles.Length == 0 ? new[] { "BRIDATOSQL.ini" } : modeles)
                new BRIDATODescriptionModele(User, Pass, Hote, nom).MiseAJourBDD(Modele(ini), null);
            BRIDATOBddMySQLCnx cnx = new BRIDATOBddMySQLCnx();
            cnx.Connect(User, Pass, Hote, nom);
            return cnx;
        }
    }
}
