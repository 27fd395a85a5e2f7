/*
 * Gives access to LOGO rows through the generic base table, with BRIDATOEnrLogo as the record
 * type.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Table LOGO
    /// </summary>
    internal class BRIDATOTableLogo : BRIDATOTable<BRIDATOEnrLogo>
    {
        public BRIDATOTableLogo(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        }

        /// <summary>
        /// Tells the base table which record type to build.
        /// </summary>
        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrLogo);
        }
    }
}
