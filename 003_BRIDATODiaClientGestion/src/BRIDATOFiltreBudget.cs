using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Classe filtre pour les budgets.
    /// </summary>
    public class BRIDATOFiltreBudget
    {
        /// <summary>
        /// Ids des dossiers.
        /// </summary>
        public long[] Dossiers;

        /// <summary>
        /// Code de l'exercice.
        /// </summary>
        public string Exercice;

        /// <summary>
        /// Génère un requête SQL correspondant au filtre courant.
        /// </summary>
        public string ToSqlQuery(BRIDATOBddCnx cnx)
        {
            BRIDATOChaineSQL outil = new BRIDATOChaineSQL(cnx);
            // Starts with "1" so that every criterion can be appended with " AND ". With no
            // criteria, every budget matches.
            string sql = "1";

            if (Dossiers != null && Dossiers.Length > 0)
            {
                sql += " AND " + outil.construitConditionIn(Dossiers, "BUDGET.ADR_ID");
            }

            // A null or empty Exercice adds no filter on the fiscal year.
            if (!string.IsNullOrEmpty(Exercice))
            {
                sql += " AND BUDGET.EXO_CODE=" + outil.Quote(Exercice);
            }

            return sql;
        }
    }
}
