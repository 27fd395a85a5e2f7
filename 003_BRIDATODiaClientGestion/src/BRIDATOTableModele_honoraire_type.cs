/*
 * Typed table access for MODELE_HONORAIRE_TYPE records; getTypeEnregistrement names
 * BRIDATOEnrModele_honoraire_type, whose getTypeBRIDATOTable returns this class.
 */
using System;
using BRIDATO;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    #region Table Modele_honoraire_type
    internal class BRIDATOTableModele_honoraire_type : BRIDATO.SQL.BRIDATOTable<BRIDATOEnrModele_honoraire_type>
    {
        public BRIDATOTableModele_honoraire_type(BRIDATOBddCnx bddcnx) : base(bddcnx, false) { }
        /// <summary>
        /// Callable only inside the assembly, this constructor forwards barchive to the base; with
        /// no flag given it is false.
        /// </summary>
        internal BRIDATOTableModele_honoraire_type(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive) { }

        #region Enregistrement courant

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrModele_honoraire_type);
        }
        #endregion
        #region Selection dans la table
        #endregion
    }
    #endregion
}
