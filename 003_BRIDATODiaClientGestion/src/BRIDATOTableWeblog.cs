/*
 * Table class for BRIDATOEnrWeblog rows. getLogs reads the rows that match a BRIDATOFiltreLog.
 * EpurerWebLogs deletes every row whose WLOG_UUID is one of the given tokens, in a single DELETE
 * statement.
 */
using BRIDATO.SQL;
using BRIDATO.Util;
using System;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableWeblog : BRIDATOTable<BRIDATOEnrWeblog>
    {
        public BRIDATOEnrWeblog[] getLogs(BRIDATOFiltreLog filtre)
        {
            // The filter builds its condition text from the same connection, and WLOG_TIMESTP is
            // passed as the second argument of the select.
            this.SQLSelectEnregistrements(filtre.ToSqlQuery(cnx), "WLOG_TIMESTP");

            return this.enregistrements;
        }

        /// <summary>
        /// Permet d'effacer les logs web du jeton de service web 
        /// </summary>
        /// <param name="jetonsIdentification">La liste des jetons</param>
        public void EpurerWebLogs(string[] jetonsIdentification)
        {
            // An empty array ends the method here, so a DELETE with an empty IN () list is never
            // sent. A null array throws on the Length check.
            if (jetonsIdentification.Length == 0)
            {
                return;
            }

            using (ACDSQL cmd = new ACDSQL(cnx))
            {
                BRIDATOChaineSQL outilSQL = new BRIDATOChaineSQL(cnx);
                // On converti chaque valeur en chaine SQL
                string jetons = String.Join(",",
                    jetonsIdentification.Select(e => outilSQL.Quote(e)).ToArray());
                cmd.ExecClose("DELETE FROM WEBLOG WHERE WLOG_UUID IN (" + jetons + ")");
            }
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrWeblog);
        }

        public BRIDATOTableWeblog(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        } // constructeur
        internal BRIDATOTableWeblog(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }  // constructeur
    }
}
