/*
 * Gives access to OBLIGATION rows through the generic base table, with BRIDATOEnrObligation as the
 * record type and no queries of its own.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Table OBLIGATION
    /// </summary>
    internal class BRIDATOTableObligation : BRIDATOTable<BRIDATOEnrObligation>
    {
        public BRIDATOTableObligation(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrObligation);
        }
    }
}
