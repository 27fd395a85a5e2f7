using System;
using System.IO;
using BRIDATO.SQL;

// Le callback de log des DLL est unique (le dernier proxy construit le prend) : les tests ne tournent pas en parallèle
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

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

        /// <summary>
        /// Base de gestion DiaClient neuve : modèles du journal et de gestion, puis les lignes de référence
        /// </summary>
        public static string NouvelleBaseClient(string nom)
        {
            NouvelleBase(nom, "BRIDATOSQL.ini").Deconnect();
            new BRIDATODescriptionModele(User, Pass, Hote, nom).MiseAJourBDD(Modele("BRIDATODiaClient.ini"), Modele("BRIDATODiaClient.sql"));
            return nom;
        }

        /// <summary>Exécute des requêtes de préparation sur une base</summary>
        public static void Executer(string nom, params string[] requetes)
        {
            BRIDATOBddMySQLCnx cnx = new BRIDATOBddMySQLCnx();
            cnx.Connect(User, Pass, Hote, nom);
            foreach (string requete in requetes)
                new ACDSQL(cnx).ExecClose(requete);
            cnx.Deconnect();
        }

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
