/*
 * Query helpers for the table linking ARBOIGED ids to ARBOGED ids. Each method runs
 * SQLSelectEnregistrements with a condition built from its ids, then returns what the base class
 * loaded into enregistrements.
 */
using BRIDATO.SQL;
using System.Linq;
using BRIDATO.DiaClient.Gestion.GED.Modele;
using BRIDATO.DiaClient.Gestion.GED.Filtre;
using System;

namespace BRIDATO.DiaClient.Gestion
{
    class BRIDATOTableArboiged_arboged : BRIDATOTable<BRIDATOEnrArboiged_arboged>
    {
        public BRIDATOEnrArboiged_arboged[] recupAiaFromArboigedid(long arboigedid)
        {
            this.SQLSelectEnregistrements("ARBOIGED_ID=" + arboigedid, "", "");
            return enregistrements;
        }
        public BRIDATOEnrArboiged_arboged[] recupAiaFromArboigedid(long[] arboigedid)
        {
            // The array overload builds one IN condition on ARBOIGED_ID through
            // construitConditionIn.
            this.SQLSelectEnregistrements(outilSQL.construitConditionIn(arboigedid, "ARBOIGED_ID"), "", "");
            return enregistrements;
        }
        public BRIDATOEnrArboiged_arboged recupAia(long arbogedid, long arboigedid)
        {
            this.SQLSelectEnregistrements("ARBOIGED_ID=" + arboigedid + " AND ARBOGED_ID=" + arbogedid, "", "");
            // A single match is returned; zero matches and several matches both give null.
            return (enregistrements.Count() == 1) ? enregistrements[0] : null;
        }
        public BRIDATOTableArboiged_arboged(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        }
        internal BRIDATOTableArboiged_arboged(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }
        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrArboiged_arboged);
        }
    }
}
