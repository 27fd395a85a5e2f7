/*
 * Holds one RELATION_TYPE row keyed by a string code of at most 10 characters, with a label and
 * two flags. String setters normalize their input and then compare, calling
 * AjouteHistoriqueModification only on a change. ToString returns the code, the same column that
 * RELATION's relation_types link targets.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Type de relation (table RELATION_TYPE).
    /// </summary>
    [BRIDATOAttributTableBdd("RELATION_TYPE", false, false)]
    public class BRIDATOEnrRelation_type : BRIDATOEnr
    {
        /// <summary>
        /// Here the field with true as its second attribute argument is a string code rather than a
        /// numeric identifier.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("RELTYPE_CODE", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 10)]
        private string private_sCode = "";
        [BRIDATOAttributRubriqueBdd("RELTYPE_LIBELLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 50)]
        private string private_sLibelle = "";
        [BRIDATOAttributRubriqueBdd("RELTYPE_B_ASSOCIE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private bool private_bAssocie;
        [BRIDATOAttributRubriqueBdd("RELTYPE_B_BANQUE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 0)]
        private bool private_bBanque;

        public BRIDATOEnrRelation_type()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableRelation_type);
        }

        public override string ToString()
        {
            // An unset type prints as an empty string, because the code field starts as "" and the
            // setter never stores null.
            return private_sCode;
        }

        /// <summary>Code du type</summary>
        public string sCode
        {
            get { return private_sCode; }
            set
            {
                if (value == null) value = "";
                // The code is cut to 10 characters before the comparison. Two inputs that differ
                // only after the tenth character, such as "ABCDEFGHIJ1" and "ABCDEFGHIJ2", both
                // store "ABCDEFGHIJ".
                if (value.Length > 10) value = value.Substring(0, 10);
                if (value != private_sCode)
                {
                    private_sCode = value;
                    AjouteHistoriqueModification("private_sCode");
                }
            }
        }
        /// <summary>Libellé du type</summary>
        public string sLibelle
        {
            get { return private_sLibelle; }
            set
            {
                if (value == null) value = "";
                if (value.Length > 50) value = value.Substring(0, 50);
                if (value != private_sLibelle)
                {
                    private_sLibelle = value;
                    AjouteHistoriqueModification("private_sLibelle");
                }
            }
        }
        /// <summary>Le type désigne un associé</summary>
        public bool bAssocie
        {
            get { return private_bAssocie; }
            set
            {
                // The two flags are independent: nothing here prevents a type from having both
                // bAssocie and bBanque set, or neither.
                if (value != private_bAssocie)
                {
                    private_bAssocie = value;
                    AjouteHistoriqueModification("private_bAssocie");
                }
            }
        }
        /// <summary>Le type désigne une banque</summary>
        public bool bBanque
        {
            get { return private_bBanque; }
            set
            {
                if (value != private_bBanque)
                {
                    private_bBanque = value;
                    AjouteHistoriqueModification("private_bBanque");
                }
            }
        }
    }
}
