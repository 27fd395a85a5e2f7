/*
 * Holds one LIEU row as an identifier and a label. The label setter normalizes its input before
 * the change check, and ToString returns the label.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Lieu de rendez-vous proposé pour les tâches du planning (table LIEU).
    /// </summary>
    [BRIDATOAttributTableBdd("LIEU", false, false)]
    public class BRIDATOEnrLieu : BRIDATOEnr
    {
        [BRIDATOAttributRubriqueBdd("LIEU_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private long private_idId;
        /// <summary>
        /// The last attribute argument, 50, is the same length the sLibelle setter truncates to.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("LIEU_LIBELLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 50)]
        private string private_sLibelle = "";

        public BRIDATOEnrLieu()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableLieu);
        }

        /// <summary>
        /// Returns the stored label, so a place whose label was never set prints as an empty
        /// string, never null.
        /// </summary>
        public override string ToString()
        {
            return private_sLibelle;
        }

        /// <summary>Identifiant du lieu</summary>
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
        /// <summary>Libellé du lieu</summary>
        public string sLibelle
        {
            get { return private_sLibelle; }
            set
            {
                // Null becomes "" and longer text keeps its first 50 characters before the
                // comparison. So a 60-character value whose first 50 characters match the current
                // label counts as unchanged and records nothing.
                if (value == null) value = "";
                if (value.Length > 50) value = value.Substring(0, 50);
                if (value != private_sLibelle)
                {
                    private_sLibelle = value;
                    AjouteHistoriqueModification("private_sLibelle");
                }
            }
        }
    }
}
