/*
 * Looks up a view's root tree node id and declares archive variants of three table classes, each
 * passing true as the archive flag to its base.
 */
using System;
using System.Linq;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    class BRIDATOTableVueiged : BRIDATOTable<BRIDATOEnrVueiged>
    {
        /// <summary>
        /// Returns idArboigedRoot of the first row with this view id, or 0 when there is none.
        /// </summary>
        public long getIdRootVue(long idvue)
        {
            SQLSelectEnregistrements("VUEIGED_ID=" + idvue);
            if (enregistrements.Count() > 0)
                return enregistrements[0].idArboigedRoot;
            return 0;
        }

        // Init du pool vers la base DIRGED
        public BRIDATOTableVueiged(BRIDATOBddCnx bddcnx) : base(bddcnx,false) { }
        internal BRIDATOTableVueiged(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive) { }
        //retourne le type du record
        protected override Type getTypeEnregistrement() => typeof(BRIDATOEnrVueiged);
    }
    /// <summary>
    /// Same table as its base, always opened on the archive variant.
    /// </summary>
    class BRIDATOTableDoc_critLight_Archive : BRIDATOTableDoc_critLight
    {
        public BRIDATOTableDoc_critLight_Archive(BRIDATOBddCnx bddcnx) : base(bddcnx, true)
        {
        }
    }
    class BRIDATOTableDoc_arbo_adrMemo_Archive : BRIDATOTableDoc_arbo_adrMemo
    {
        public BRIDATOTableDoc_arbo_adrMemo_Archive(BRIDATOBddCnx bddcnx) : base(bddcnx, true)
        {
        }
    }
    class BRIDATOTableDoc_critMemo_Archive : BRIDATOTableDoc_critMemo
    {
        public BRIDATOTableDoc_critMemo_Archive(BRIDATOBddCnx bddcnx) : base(bddcnx, true)
        {
        }
    }

}
