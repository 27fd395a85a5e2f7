/*
 * Gives access to MISSTYPE rows through the generic base table, with BRIDATOEnrMisstype as the
 * record type and no queries of its own.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Table MISSTYPE
    /// </summary>
    internal class BRIDATOTableMisstype : BRIDATOTable<BRIDATOEnrMisstype>
    {
        public BRIDATOTableMisstype(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrMisstype);
        }
    }
}
