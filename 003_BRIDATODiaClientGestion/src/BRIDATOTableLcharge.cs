using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Table LCHARGE : lignes de charge dont le planning ajuste la durée planifiée.
    /// </summary>
    internal class BRIDATOTableLcharge : BRIDATOTable<BRIDATOEnrLcharge>
    {
        public BRIDATOTableLcharge(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
        }

        internal BRIDATOTableLcharge(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrLcharge);
        }
    }
}
