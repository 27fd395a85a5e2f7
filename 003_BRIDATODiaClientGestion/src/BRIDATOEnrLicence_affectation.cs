/*
 * Maps one LICENCE_AFFECTATION row onto three numeric fields. Each field has a property whose
 * setter stores a new value only when it differs from the current one. On such a change it also
 * calls AjouteHistoriqueModification with the private field's name.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Option de licence (web) affectée à un dossier client : table LICENCE_AFFECTATION
    /// </summary>
    [BRIDATOAttributTableBdd("LICENCE_AFFECTATION", false, false)]
    public class BRIDATOEnrLicence_affectation : BRIDATOEnr
    {
        /// <summary>
        /// Of the three fields, only this one has true as its second attribute argument; the
        /// remaining arguments are the same for all three.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("LICAFF_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 1300, 0)]
        private long private_idId;
        [BRIDATOAttributRubriqueBdd("ADR_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 1300, 0)]
        private long private_idAdr;
        [BRIDATOAttributRubriqueBdd("LICAFF_I_OPTION", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 1300, 0)]
        private int private_iOption;

        public BRIDATOEnrLicence_affectation()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableLicence_affectation);
        }

        /// <summary>
        /// Assigning the current value again skips AjouteHistoriqueModification; for example, idId
        /// = 5 does nothing when idId is already 5. No range check is made, so zero or negative
        /// values are stored as given.
        /// </summary>
        public long idId { get { return private_idId; } set { if (value != private_idId) { private_idId = value; AjouteHistoriqueModification("private_idId"); } } }
        public long idAdr { get { return private_idAdr; } set { if (value != private_idAdr) { private_idAdr = value; AjouteHistoriqueModification("private_idAdr"); } } }
        public int iOption { get { return private_iOption; } set { if (value != private_iOption) { private_iOption = value; AjouteHistoriqueModification("private_iOption"); } } }
    }
}
