/*
 * Table class for ADRESSE_PDP records: it only passes the connection to the generic base and names
 * BRIDATOEnrAdresse_pdp as its record type.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Table ADRESSE_PDP
    /// </summary>
    internal class BRIDATOTableAdresse_pdp : BRIDATOTable<BRIDATOEnrAdresse_pdp>
    {
        public BRIDATOTableAdresse_pdp(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrAdresse_pdp);
        }
    }
}
