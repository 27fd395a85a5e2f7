/*
 * Table class for ADRESSE_PDP_FOURNISSEUR: the constructor passes the connection to the generic
 * base, and getTypeEnregistrement names BRIDATOEnrAdresse_pdp_fournisseur as the record type.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Table ADRESSE_PDP_FOURNISSEUR
    /// </summary>
    internal class BRIDATOTableAdresse_pdp_fournisseur : BRIDATOTable<BRIDATOEnrAdresse_pdp_fournisseur>
    {
        public BRIDATOTableAdresse_pdp_fournisseur(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrAdresse_pdp_fournisseur);
        }
    }
}
