/*
 * Gives access to WEB_CONNEXION rows through the generic base table, with BRIDATOEnrWeb_connexion
 * as the record type.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Table WEB_CONNEXION
    /// </summary>
    internal class BRIDATOTableWeb_connexion : BRIDATOTable<BRIDATOEnrWeb_connexion>
    {
        public BRIDATOTableWeb_connexion(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        }

        /// <summary>
        /// Tells the base table which record type to build.
        /// </summary>
        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrWeb_connexion);
        }
    }
}
