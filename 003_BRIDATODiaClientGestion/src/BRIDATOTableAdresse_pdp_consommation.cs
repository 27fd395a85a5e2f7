/*
 * Table class for ADRESSE_PDP_CONSOMMATION: the constructor passes the connection to the generic
 * base, and getTypeEnregistrement names BRIDATOEnrAdresse_pdp_consommation as the record type.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Table ADRESSE_PDP_CONSOMMATION
    /// </summary>
    internal class BRIDATOTableAdresse_pdp_consommation : BRIDATOTable<BRIDATOEnrAdresse_pdp_consommation>
    {
        public BRIDATOTableAdresse_pdp_consommation(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrAdresse_pdp_consommation);
        }
    }
}
