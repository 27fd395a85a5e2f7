/*
 * Maps one row of the ARBOIGED table to an object holding its key, its parent key and a label.
 * Each property setter stores a new value and passes the backing field's name to
 * AjouteHistoriqueModification, but only when the value differs from the stored one.
 * getTypeBRIDATOTable ties the record to BRIDATOTableArboiged.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Rubrique du plan de classement iGed (table ARBOIGED) : arborescence propre au portail, dont la racine
    /// est celle d'une vue (VUEIGED.ARBOIGED_ID_ROOT) ; chaque rubrique est reliée aux plans de classement ARBOGED
    /// par ARBOIGED_ARBOGED.
    /// </summary>
    [BRIDATOAttributTableBdd("ARBOIGED", false, false)]
    public class BRIDATOEnrArboiged : BRIDATOEnr
    {
        [BRIDATOAttributRubriqueBdd("ARBOIGED_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private long private_idId;
        /// <summary>
        /// The parent is held as a bare key, not as a linked record, so walking up the tree means
        /// looking up ARBOIGED_ID values one level at a time.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ARBOIGED_IDPARENT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private long private_idParent;
        [BRIDATOAttributRubriqueBdd("ARBOIGED_LIBELLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 100)]
        private string private_sLibelle = "";

        public BRIDATOEnrArboiged()
            : base()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableArboiged);
        }

        public override string ToString()
        {
            return private_idId.ToString();
        }

        public long idId { get { return private_idId; } set { if (value != private_idId) { private_idId = value; AjouteHistoriqueModification("private_idId"); } } }
        public long idParent { get { return private_idParent; } set { if (value != private_idParent) { private_idParent = value; AjouteHistoriqueModification("private_idParent"); } } }
        /// <summary>
        /// Null and empty both become ""; a longer label keeps its first 100 characters, matching
        /// the 100 in the column attribute.
        /// </summary>
        public string sLibelle { get { return private_sLibelle; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sLibelle) { if (value.Length > 100) value = value.Substring(0, 100); private_sLibelle = value; AjouteHistoriqueModification("private_sLibelle"); } } }

    }
}
