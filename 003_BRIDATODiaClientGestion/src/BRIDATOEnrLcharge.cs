/*
 * Holds one planned-load row: an identifier, a planned amount as a double, and a collaborator
 * code. Each setter stores a value only when it differs from the current one, and then passes the
 * field name to AjouteHistoriqueModification. The code setter also turns null into "" and cuts
 * input to 10 characters before comparing.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Ligne de charge (table LCHARGE) : durée planifiée, mise à jour par les tâches du planning qui la désignent (PLANNING.LCHARGE_ID).
    /// </summary>
    [BRIDATOAttributTableBdd("LCHARGE", false, false)]
    public class BRIDATOEnrLcharge : BRIDATOEnr
    {
        [BRIDATOAttributRubriqueBdd("LCHARGE_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private long private_idId;
        /// <summary>
        /// A double with no attribute length; it starts at 0.0 on a new record.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("LCHARGE_M_PLANIFIEE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private double private_rPlanifiee;
        [BRIDATOAttributRubriqueBdd("COL_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 10)]
        private string private_sColCode = "";

        public BRIDATOEnrLcharge()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            // Links this record type to BRIDATOTableLcharge through the base class override.
            return typeof(BRIDATOTableLcharge);
        }

        public override string ToString()
        {
            return private_idId.ToString();
        }

        /// <summary>Identifiant de la ligne de charge</summary>
        public long idId
        {
            get { return private_idId; }
            set
            {
                if (value != private_idId)
                {
                    private_idId = value;
                    AjouteHistoriqueModification("private_idId");
                }
            }
        }
        /// <summary>Durée planifiée (heures)</summary>
        public double rPlanifiee
        {
            get { return private_rPlanifiee; }
            set
            {
                // Compared with !=, so NaN never equals the stored value: assigning double.NaN
                // records a change every time, even when the field already holds NaN.
                if (value != private_rPlanifiee)
                {
                    private_rPlanifiee = value;
                    AjouteHistoriqueModification("private_rPlanifiee");
                }
            }
        }
        /// <summary>Code du collaborateur</summary>
        public string sColCode
        {
            get { return private_sColCode; }
            set
            {
                // Null is normalized before Length is read, so a null code is stored as "" and the
                // field never holds null.
                if (value == null) value = "";
                // The limit, 10, matches the attribute's last argument, so "COLLAB12345" (11
                // characters) is stored as "COLLAB1234".
                if (value.Length > 10) value = value.Substring(0, 10);
                if (value != private_sColCode)
                {
                    private_sColCode = value;
                    AjouteHistoriqueModification("private_sColCode");
                }
            }
        }
    }
}
