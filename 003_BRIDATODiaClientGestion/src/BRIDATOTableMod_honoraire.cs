/*
 * Typed table access for BRIDATOEnrMod_honoraire records, adding only the override that names the
 * record type to the generic base class.
 */
using BRIDATO;
using System;
using BRIDATO.SQL;


namespace BRIDATO.DiaClient.Gestion
{
    #region Table Mod_honoraire
    /// <summary>
    /// Table access for BRIDATOEnrMod_honoraire records; the public constructor always opens the
    /// non-archive table.
    /// </summary>
    internal class BRIDATOTableMod_honoraire : BRIDATOTable<BRIDATOEnrMod_honoraire>
    {
        public BRIDATOTableMod_honoraire(BRIDATOBddCnx bddcnx) : base(bddcnx, false) { }
        /// <summary>
        /// Inside the assembly, the archive flag can be passed; a call given only a connection
        /// resolves to the public constructor above, so both paths then pass false.
        /// </summary>
        internal BRIDATOTableMod_honoraire(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive) { }

        #region Enregistrement courant

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrMod_honoraire);
        }
        #endregion
        #region Selection dans la table
        #endregion
    }
    #endregion
}
