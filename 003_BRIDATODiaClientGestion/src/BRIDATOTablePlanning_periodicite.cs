/*
 * Table access for planning recurrence rows, looked up by the PLA_ID_REGROUPEMENT group id. One
 * method returns the raw record, the other wraps it in a BRIDATOModelePeriodicite.
 */
using BRIDATO.DiaClient.Gestion.Planning.Modele.Periodicite;
using BRIDATO.SQL;
using System;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTablePlanning_periodicite : BRIDATOTable<BRIDATOEnrPlanning_periodicite>
    {
        public BRIDATOModelePeriodicite RecupererPeriodicite(long regroupementId)
        {
            this.SQLSelectEnregistrements($"PLA_ID_REGROUPEMENT={regroupementId}");
            // A group with no row gives null rather than an empty model.
            if (!this.premierEnregistrementExist())
            {
                return null;
            }
            // Only the first loaded row is used when several share the group id.
            return new BRIDATOModelePeriodicite(this.enregistrements[0]);
        }

        public BRIDATOEnrPlanning_periodicite RecupererEnregistrementPeriodicite(long regroupementId)
        {
            this.SQLSelectEnregistrements($"PLA_ID_REGROUPEMENT={regroupementId}");
            // Same select as above, but it returns the record itself, or null.
            return PremierEnregistrementOuNull();
        }
        #region "Constructeurs/Destructeurs"
        public BRIDATOTablePlanning_periodicite(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        }
        internal BRIDATOTablePlanning_periodicite(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrPlanning_periodicite);
        }
        #endregion
    }
}
