/*
 * Gives typed table access to MISS_LISTE rows: getTypeEnregistrement returns BRIDATOEnrMiss_liste,
 * and that record's getTypeBRIDATOTable returns this class, so either type can find the other.
 */
using BRIDATO;
using System;
using BRIDATO.SQL;


namespace BRIDATO.DiaClient.Gestion
{
    #region Table Miss_liste
    /// <summary>
    /// Table access for MISS_LISTE rows, typed on BRIDATOEnrMiss_liste.
    /// </summary>
    internal class BRIDATOTableMiss_liste : BRIDATOTable<BRIDATOEnrMiss_liste>
    {
        public BRIDATOTableMiss_liste(BRIDATOBddCnx bddcnx) : base(bddcnx, false) { }
        /// <summary>
        /// barchive defaults to false; a call with only a connection binds to the public
        /// constructor, which also passes false.
        /// </summary>
        internal BRIDATOTableMiss_liste(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive) { }

        #region Enregistrement courant

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrMiss_liste);
        }
        #endregion
        #region Selection dans la table
        #endregion
    }
    #endregion
}
