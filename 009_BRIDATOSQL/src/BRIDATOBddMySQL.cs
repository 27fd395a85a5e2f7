using System;
using System.Data.Common;

namespace BRIDATO.SQL
{
    /// <summary>
    /// Commande MySQL directe, qui garde son lecteur ouvert (dataReader) jusqu'à la commande suivante ou Dispose
    /// </summary>
    public class BRIDATOBddMySQL : IDisposable
    {
        private readonly BRIDATOBddMySQLCnx cnx;
        private readonly ACDSQL curseur;
        private DbCommand commande;
        public DbDataReader dataReader;

        public BRIDATOBddMySQL(BRIDATOBddMySQLCnx cnx)
        {
            this.cnx = cnx;
        }

        internal BRIDATOBddMySQL(BRIDATOBddMySQLCnx cnx, ACDSQL curseur) : this(cnx)
        {
            this.curseur = curseur;
        }

        /// <summary>Dernier identifiant AUTO_INCREMENT (ou LAST_INSERT_ID(x)) de la session</summary>
        public long getLastInsertId()
        {
            return Convert.ToInt64(cnx.litValeur("SELECT LAST_INSERT_ID()"));
        }

        /// <summary>Valeur brute de la colonne de la ligne courante (du lecteur, ou du curseur ACDSQL d'origine)</summary>
        public object readDataReader(int index)
        {
            return curseur != null ? curseur.valeur(index) : dataReader.GetValue(index);
        }

        /// <summary>
        /// Exécute la requête ; en erreur, le message va dans err_DernierMsgErreur de la connexion et false est renvoyé
        /// </summary>
        public bool Exec(string sql)
        {
            Ferme();
            try
            {
                commande = cnx.creeCommande(sql);
                dataReader = commande.ExecuteReader();
                return true;
            }
            catch (Exception e)
            {
                cnx.err_DernierMsgErreur = e.Message;
                Ferme();
                return false;
            }
        }

        public bool Suivant()
        {
            return dataReader != null && !dataReader.IsClosed && dataReader.Read();
        }

        public string Col(int index)
        {
            return ACDSQL.enChaine(dataReader.GetValue(index));
        }

        private void Ferme()
        {
            dataReader?.Dispose();
            dataReader = null;
            commande?.Dispose();
            commande = null;
        }

        public void Dispose()
        {
            Ferme();
        }
    }
}
