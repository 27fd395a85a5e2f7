/*
 * Queries JOURS_FERIES, either listing rows in an optional date range for an optional company or
 * testing whether a given date is listed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
#pragma warning disable 1591
    
#region Table Jours_feries


    [BRIDATOAttributTableBdd("JOURS_FERIES", false, false)]
    internal class BRIDATOTableJours_feries : BRIDATOTable<BRIDATOEnrJours_feries>
    {
        public BRIDATOEnrJours_feries[] RecupererJoursFeries(DateTime? debut, DateTime? fin, string codeCabinet = null)
        {
            var conditions = new List<string>();
            // Each bound is converted only when given; with one bound missing, the between
            // condition receives null for that side.
            string dateDebut = debut != null ? BRIDATODate.DateTimeVersDateChaine(debut.Value, BRIDATODate.Format.dateIso) : null;
            string dateFin = fin != null ? BRIDATODate.DateTimeVersDateChaine(fin.Value, BRIDATODate.Format.dateIso) : null;

            if (!string.IsNullOrEmpty(dateDebut) || !string.IsNullOrEmpty(dateFin))
                conditions.Add(outilSQL.construitConditionBetween(dateDebut, dateFin, "JOURF_DATE"));

            // Null skips the company filter, while an empty string adds an equality test on "".
            if (codeCabinet != null)
                conditions.Add(outilSQL.construitConditionEgal(codeCabinet, "SOC_CODE"));
            string condition = string.Join(" AND ", conditions);

            // Results land in the inherited enregistrements field, which is returned as is, so a
            // later query on this table replaces it.
            SQLSelectEnregistrements(condition);
            return enregistrements;
        }

        public bool EstUnJourFerie(DateTime jour, string codeSociete = "")
        {
            var jourSt = BRIDATODate.DateTimeVersDateChaine(jour, BRIDATODate.Format.dateIso);
            string condition = outilSQL.construitConditionEgal(jourSt, "JOURF_DATE");
            if (!string.IsNullOrEmpty(codeSociete))
                condition = outilSQL.ajouteCondition(condition, outilSQL.construitConditionIn(new string[] { "", codeSociete }, "SOC_CODE"), "AND");

            return SQLCompte(condition) > 0;
        }

        public BRIDATOTableJours_feries(BRIDATOBddCnx bddcnx): base(bddcnx, false) {}
        internal BRIDATOTableJours_feries(BRIDATOBddCnx bddcnx, bool barchive = false): base(bddcnx, barchive) {}
        protected override Type getTypeEnregistrement() { return typeof(BRIDATOEnrJours_feries); }
    }
#endregion Table Jours_feries

#pragma warning restore 1591
}
