/*
 * Loads PLANNING_CORRESP rows whose PLA_ID is in the given list and keeps those with a non-null
 * oCorresp; corresps exposes the linked BRIDATOEnrCorresp records.
 */
using System;
using System.Linq;
using BRIDATO.SQL;

#pragma warning disable 1591

namespace BRIDATO.DiaClient.Gestion
{
    [BRIDATOAttributTableBdd("PLANNING_CORRESP", false, false)]
    internal class BRIDATOTablePlanning_corresp : BRIDATOTable<BRIDATOEnrPlanning_corresp>
    {
        public BRIDATOEnrPlanning_corresp[] RecupererPlanningCorresps(long[] identifiants)
        {
            SQLSelectEnregistrements(outilSQL.construitConditionIn(identifiants, "PLA_ID"));
            // Rows with a null oCorresp are left out of the result, though the inherited
            // enregistrements field still holds them.
            return enregistrements.Where(T => !(T.oCorresp is null)).ToArray();
            
        }

        public BRIDATOTablePlanning_corresp(BRIDATOBddCnx bddcnx): base(bddcnx, false) { }
        internal BRIDATOTablePlanning_corresp(BRIDATOBddCnx bddcnx, bool barchive = false): base(bddcnx, barchive) {}
        protected override Type getTypeEnregistrement() { return typeof(BRIDATOEnrPlanning_corresp); }

        /// <summary>
        /// Reads the linked "corresps" collection; the cast throws if an item is not a
        /// BRIDATOEnrCorresp.
        /// </summary>
        public BRIDATOEnrCorresp[] corresps { get { return getArrayTableLie("corresps").Cast<BRIDATOEnrCorresp>().ToArray(); } }        
    }    
}
#pragma warning restore 1591
