/*
 * Gives access to WEB_ACCES_REFUSES rows through the generic base table, with
 * BRIDATOEnrWeb_acces_refuses as the record type.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Table WEB_ACCES_REFUSES
    /// </summary>
    internal class BRIDATOTableWeb_acces_refuses : BRIDATOTable<BRIDATOEnrWeb_acces_refuses>
    {
        public BRIDATOTableWeb_acces_refuses(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        }

        /// <summary>
        /// Tells the base table which record type to build.
        /// </summary>
        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrWeb_acces_refuses);
        }
    }
}
