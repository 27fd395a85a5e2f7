/*
 * Holds one row that links an event to another object, as a long identifier, an integer type code
 * and a long object identifier. Each public setter stores a new value only when it differs from
 * the current one, and records the change by passing the backing field's name to
 * AjouteHistoriqueModification. getTypeBRIDATOTable returns the matching table class for this
 * record type.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Objet lié à un événement (table EVE_OBJET) : type d'objet (BRIDATOEnumTypeEvenementLie) et identifiant de l'objet.
    /// </summary>
    [BRIDATOAttributTableBdd("EVE_OBJET", false, false)]
    public class BRIDATOEnrEve_objet : BRIDATOEnr
    {
        /// <summary>
        /// Identifier field; among this class's fields, only this attribute passes true as its
        /// second argument. A new instance starts at 0, because the constructor sets nothing.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("EVEOBJ_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private long private_idId;
        [BRIDATOAttributRubriqueBdd("EVEOBJ_I_TYPE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private int private_iType;
        [BRIDATOAttributRubriqueBdd("EVEOBJ_OBJ_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private long private_idObj;

        public BRIDATOEnrEve_objet()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableEve_objet);
        }

        public override string ToString()
        {
            return private_idId.ToString();
        }

        /// <summary>Identifiant du lien</summary>
        public long idId
        {
            get { return private_idId; }
            set
            {
                // Assigning the current value again does nothing, so only real changes reach the
                // history call.
                if (value != private_idId)
                {
                    private_idId = value;
                    // The field name is passed as a literal rather than with nameof, so renaming
                    // the field leaves this string unchanged unless it is edited too.
                    AjouteHistoriqueModification("private_idId");
                }
            }
        }
        /// <summary>Type de l'objet lié (BRIDATOEnumTypeEvenementLie)</summary>
        public int iType
        {
            get { return private_iType; }
            set
            {
                if (value != private_iType)
                {
                    private_iType = value;
                    // The int is stored as given; no range check ties it to a known set of type
                    // values.
                    AjouteHistoriqueModification("private_iType");
                }
            }
        }
        /// <summary>Identifiant de l'objet lié</summary>
        public long idObj
        {
            get { return private_idObj; }
            set
            {
                if (value != private_idObj)
                {
                    private_idObj = value;
                    AjouteHistoriqueModification("private_idObj");
                }
            }
        }
    }
}
