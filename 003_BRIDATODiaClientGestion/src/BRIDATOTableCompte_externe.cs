/*
 * Table class for COMPTE_EXTERNE records: the connection goes to the generic base, and
 * BRIDATOEnrCompte_externe is named as the record type.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Table COMPTE_EXTERNE
    /// </summary>
    internal class BRIDATOTableCompte_externe : BRIDATOTable<BRIDATOEnrCompte_externe>
    {
        public BRIDATOTableCompte_externe(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrCompte_externe);
        }
    }
}
