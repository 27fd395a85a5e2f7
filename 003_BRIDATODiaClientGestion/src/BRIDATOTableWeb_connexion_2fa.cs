/*
 * Gives access to WEB_CONNEXION_2FA rows through the generic base table, with
 * BRIDATOEnrWeb_connexion_2fa as the record type.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Table WEB_CONNEXION_2FA
    /// </summary>
    internal class BRIDATOTableWeb_connexion_2fa : BRIDATOTable<BRIDATOEnrWeb_connexion_2fa>
    {
        public BRIDATOTableWeb_connexion_2fa(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        }

        /// <summary>
        /// Tells the base table which record type to build.
        /// </summary>
        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrWeb_connexion_2fa);
        }
    }
}
