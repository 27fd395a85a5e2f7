/*
 * Gives access to PANIERE_PDP rows through the generic base table, with BRIDATOEnrPaniere_pdp as
 * the record type and no queries of its own.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Table PANIERE_PDP
    /// </summary>
    internal class BRIDATOTablePaniere_pdp : BRIDATOTable<BRIDATOEnrPaniere_pdp>
    {
        public BRIDATOTablePaniere_pdp(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrPaniere_pdp);
        }
    }
}
