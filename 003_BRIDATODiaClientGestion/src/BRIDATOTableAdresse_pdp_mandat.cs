/*
 * Table class for ADRESSE_PDP_MANDAT: the constructor passes the connection to the generic base,
 * and getTypeEnregistrement names BRIDATOEnrAdresse_pdp_mandat as the record type.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Table ADRESSE_PDP_MANDAT
    /// </summary>
    internal class BRIDATOTableAdresse_pdp_mandat : BRIDATOTable<BRIDATOEnrAdresse_pdp_mandat>
    {
        public BRIDATOTableAdresse_pdp_mandat(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrAdresse_pdp_mandat);
        }
    }
}
