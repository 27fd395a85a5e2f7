using System;

using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion.Planning.Filtre
{
    /// <summary>
    /// Search filter for planning tasks (BRIDATOTablePlanning.RecupererIdentifiantsPlanning). The
    /// query joins adresse when a dossier criterion is set (societe for the firms, temps for the
    /// missions); ToSql gives the WHERE condition, "1" when no criterion is set.
    /// </summary>
    public class BRIDATOPlanningFiltre
    {
        /// <summary>
        /// Firms of the task's dossier (SOCIETE.SOC_CODE).
        /// </summary>
        public string[] CodesSocietes { get; set; }

        /// <summary>
        /// Category of the task's dossier (ADRESSE.GENRE_CODE).
        /// </summary>
        public string CodeGenre { get; set; }

        /// <summary>
        /// Group of the task's dossier (ADRESSE.GRP_CODE).
        /// </summary>
        public string CodeGroupe { get; set; }

        /// <summary>
        /// Keeps the tasks whose dossier had not left on that date (no exit date, or an exit date
        /// on or after it).
        /// </summary>
        public DateTime? DateSortie { get; set; }

        /// <summary>
        /// Missions of the time entries linked to the task (TEMPS.MISS_CODE).
        /// </summary>
        public string[] CodesMissions { get; set; }

        /// <summary>
        /// Converts the filter to an SQL condition; never empty.
        /// </summary>
        /// <param name="cnx">Database connection.</param>
        public string ToSql(BRIDATOBddCnx cnx)
        {
            var outilSQL = new BRIDATOChaineSQL(cnx);
            string sql = "1";

            if (CodesSocietes?.Length > 0)
                sql += " AND " + outilSQL.construitConditionIn(CodesSocietes, "societe.SOC_CODE");

            if (!string.IsNullOrEmpty(CodeGenre))
                sql += " AND adresse.GENRE_CODE = " + outilSQL.Quote(CodeGenre);

            if (!string.IsNullOrEmpty(CodeGroupe))
                sql += " AND adresse.GRP_CODE = " + outilSQL.Quote(CodeGroupe);

            if (DateSortie.HasValue)
                sql += " AND (adresse.ADR_DATE_SORTIE = '' OR adresse.ADR_DATE_SORTIE >= "
                    + outilSQL.Quote(BRIDATODate.DateTimeVersDateChaine(DateSortie.Value, BRIDATODate.Format.DATE)) + ")";

            if (CodesMissions?.Length > 0)
                sql += " AND " + outilSQL.construitConditionIn(CodesMissions, "temps.MISS_CODE");

            return sql;
        }
    }
}
