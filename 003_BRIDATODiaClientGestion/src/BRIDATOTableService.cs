using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Table SERVICE : services du cabinet (lus en entier par le planning).
    /// </summary>
    internal class BRIDATOTableService : BRIDATOTable<BRIDATOEnrService>
    {
        public BRIDATOTableService(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
        }

        internal BRIDATOTableService(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrService);
        }
    }
}
