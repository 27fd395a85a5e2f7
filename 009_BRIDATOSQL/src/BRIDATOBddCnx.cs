using System;
using System.Collections.Generic;
using System.Data.Common;

namespace BRIDATO.SQL
{
    /// <summary>
    /// Session de base de données partagée par les tables et les curseurs ACDSQL : une seule connexion,
    /// pour que verrous, tables temporaires et variables de session valent pour toutes les requêtes.
    /// </summary>
    public abstract class BRIDATOBddCnx
    {
        internal DbConnection connexion;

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
