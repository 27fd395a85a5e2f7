using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text.RegularExpressions;
using BRIDATO.Log;

namespace BRIDATO.SQL
{
    /// <summary>
    /// Session de base de données partagée par les tables et les curseurs ACDSQL : une seule connexion,
    /// pour que verrous, tables temporaires et variables de session valent pour toutes les requêtes.
    /// </summary>
    public abstract class BRIDATOBddCnx
    {
        /// <summary>
        /// Trace des requêtes de la session : chaque requête passe au log des DLL quand bLogRequetes est vrai
        /// et que la trace n'est pas suspendue (BRIDATOTable.desactiveLogRequete)
        /// </summary>
        public class BRIDATOEvenementsSQL
        {
            public bool bLogRequetes;
            internal bool bSuspendu;
        }

        internal DbConnection connexion;

        public BRIDATOEvenementsSQL evenementsSQL { get; } = new BRIDATOEvenementsSQL();

        /// <summary>
        /// Identifiant du serveur et de la base, utilisable dans un nom de dossier
        /// </summary>
        public string GenererIdentifiantBase()
        {
            return Regex.Replace((connexion?.DataSource ?? "") + "_" + (connexion?.Database ?? ""), "[^A-Za-z0-9_.-]", "_");
        }

        public string IdentifiantBase
        {
            get { return GenererIdentifiantBase(); }
        }

        /// <summary>
        /// Valeur d'une variable du serveur (SHOW VARIABLES), "" si elle n'existe pas
        /// </summary>
        public string getVariable(string nom)
        {
            List<object[]> lignes = lit("SHOW VARIABLES LIKE @nom", new Dictionary<string, object> { { "@nom", nom } }, out _);
            return lignes.Count == 0 ? "" : ACDSQL.enChaine(lignes[0][1]);
        }

        /// <summary>
        /// Identifiant de la réplique de cette base (REP_ID de REP_UID), 0 pour une base non répliquée
        /// </summary>
        public long getRepId()
        {
            return Convert.ToInt64(litValeur("SELECT IFNULL(MAX(REP_ID), 0) FROM REP_UID"));
        }

        /// <summary>
        /// Identifiant de la session web en cours ; "" hors application web
        /// </summary>
        public virtual string getIdentifiantSessionWeb()
        {
            return "";
        }

        /// <summary>Date et heure du serveur</summary>
        public DateTime getDateHeureServer()
        {
            return Convert.ToDateTime(litValeur("SELECT NOW()"));
        }

        /// <summary>
        /// "UPDATE table SET rubrique=valeur WHERE condition" sur la table physique du schéma ; la valeur est une
        /// expression SQL déjà formée
        /// </summary>
        public string construitRequeteUpdate(string rubrique, string valeurSql, string sWhere, BRIDATOAttributTableBdd shema)
        {
            return "UPDATE `" + shema._sNomTable + "` SET " + rubrique + "=" + valeurSql + (string.IsNullOrWhiteSpace(sWhere) ? "" : " WHERE " + sWhere);
        }

        /// <summary>
        /// Remplace dans la requête "TABLE." par "alias." pour la table du schéma et ses tables liées
        /// </summary>
        public static string transformeNomTableEnAlias(BRIDATOAttributTableBdd shema, string sql)
        {
            foreach (BRIDATOAttributTableBdd t in new[] { shema }.Concat(shema.tabTables))
                sql = Regex.Replace(sql, @"\b" + Regex.Escape(t.sNomTableBase) + @"\.", t.sNomAlias + ".", RegexOptions.IgnoreCase);
            return sql;
        }

        /// <summary>
        /// Base de données courante
        /// </summary>
        public string database
        {
            get { return connexion?.Database; }
        }

        public virtual bool isConnecte()
        {
            return connexion != null && connexion.State == System.Data.ConnectionState.Open;
        }

        /// <summary>
        /// Commande SQL sur la session, avec ses paramètres (@nom)
        /// </summary>
        internal virtual DbCommand creeCommande(string sql, IDictionary<string, object> parametres = null)
        {
            if (!isConnecte())
                throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Pas de connexion à la base de données.");
            if (evenementsSQL.bLogRequetes && !evenementsSQL.bSuspendu)
                BRIDATOLog.Log(BRIDATOEnumLogMetier.SQL, BRIDATOEnumLogClasse.TRC, sql);
            DbCommand commande = connexion.CreateCommand();
            commande.CommandText = sql;
            commande.CommandTimeout = 0;
            if (parametres != null)
            {
                foreach (KeyValuePair<string, object> p in parametres)
                {
                    DbParameter parametre = commande.CreateParameter();
                    parametre.ParameterName = p.Key;
                    parametre.Value = p.Value ?? DBNull.Value;
                    commande.Parameters.Add(parametre);
                }
            }
            return commande;
        }

        /// <summary>
        /// Exécute une requête sans résultat, renvoie le nombre de lignes touchées
        /// </summary>
        internal int execute(string sql, IDictionary<string, object> parametres = null)
        {
            using (DbCommand commande = creeCommande(sql, parametres))
                return commande.ExecuteNonQuery();
        }

        /// <summary>
        /// Exécute une requête et lit tout son résultat (le lecteur est refermé aussitôt)
        /// </summary>
        internal List<object[]> lit(string sql, IDictionary<string, object> parametres, out string[] colonnes)
        {
            List<object[]> lignes = new List<object[]>();
            using (DbCommand commande = creeCommande(sql, parametres))
            using (DbDataReader lecteur = commande.ExecuteReader())
            {
                colonnes = new string[lecteur.FieldCount];
                for (int i = 0; i < colonnes.Length; i++)
                    colonnes[i] = lecteur.GetName(i);
                while (lecteur.Read())
                {
                    object[] ligne = new object[lecteur.FieldCount];
                    lecteur.GetValues(ligne);
                    lignes.Add(ligne);
                }
            }
            return lignes;
        }

        /// <summary>
        /// Première valeur du résultat (null si aucune ligne)
        /// </summary>
        internal object litValeur(string sql, IDictionary<string, object> parametres = null)
        {
            using (DbCommand commande = creeCommande(sql, parametres))
            {
                object valeur = commande.ExecuteScalar();
                return valeur is DBNull ? null : valeur;
            }
        }
    }
}
