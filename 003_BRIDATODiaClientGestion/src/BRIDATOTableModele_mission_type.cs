/*
 * Typed table access for MODELE_MISSION_TYPE records; getTypeEnregistrement names
 * BRIDATOEnrModele_mission_type, whose getTypeBRIDATOTable returns this class.
 */
using System;
using BRIDATO;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    #region Table Modele_mission_type
    internal class BRIDATOTableModele_mission_type : BRIDATO.SQL.BRIDATOTable<BRIDATOEnrModele_mission_type>
    {
        public BRIDATOTableModele_mission_type(BRIDATOBddCnx bddcnx) : base(bddcnx, false) { }
        /// <summary>
        /// barchive is forwarded to the base; a call passing only a connection binds to the public
        /// constructor, which passes false.
        /// </summary>
        internal BRIDATOTableModele_mission_type(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive) { }

        #region Enregistrement courant

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrModele_mission_type);
        }
        #endregion
        #region Selection dans la table
        #endregion
    }
    #endregion
}
