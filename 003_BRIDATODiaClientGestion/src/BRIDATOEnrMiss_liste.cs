/*
 * Maps one MISS_LISTE row onto a record object. Each private field carries an attribute naming its
 * column, and each public property guards writes to that field. A setter stores a value only when
 * it differs from the current one, and then passes the private field's name to the inherited
 * AjouteHistoriqueModification, so writes should go through the properties. getTypeBRIDATOTable
 * ties the record to BRIDATOTableMiss_liste, whose getTypeEnregistrement points back to this
 * class.
 */
using BRIDATO;
using BRIDATO.SQL;
using System;

namespace BRIDATO.DiaClient.Gestion
{
    #region Enregistrement BRIDATOEnrMiss_liste
    [BRIDATOAttributTableBdd("MISS_LISTE", false, false)]
    public class BRIDATOEnrMiss_liste : BRIDATOEnr
    {
        public BRIDATOEnrMiss_liste()
            : base()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableMiss_liste);
        }

        public override string ToString()
        {
            // Returns the decimal text of MISSLST_ID, the only field here whose second attribute
            // argument is true; a new record shows "0".
            return private_idId.ToString();
        }
        #region Variables privees Miss_listes
        [BRIDATOAttributRubriqueBdd("MISSLST_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 700, 0)]
        private long private_idId;
        /// <summary>
        /// Unlike the other three columns, this one is declared with IgnoreValeurAleatoireVrai and
        /// a true fifth argument, and its field is a nullable int.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MISSLST_I_TYPE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireVrai, true, true, 700, 0)]
        private int? private_iType;
        [BRIDATOAttributRubriqueBdd("MISSLST_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 700, 20)]
        private string private_sCode = "";
        [BRIDATOAttributRubriqueBdd("MISSLST_LIBELLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 700, 64)]
        private string private_sLibelle = "";
        #endregion
        #region Accesseurs Miss_listes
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
        public int? iType
        {
            get { return private_iType; }
            set
            {
                // The lifted != treats null as a value: going from 3 to null counts as a change
                // and is recorded, while assigning null over null does not.
                if (value != private_iType)
                {
                    private_iType = value;
                    AjouteHistoriqueModification("private_iType");
                }
            }
        }
        public string sCode
        {
            get { return private_sCode; }
            set
            {
                // A null or empty input is normalised to "", so the field never holds null and
                // assigning null over an empty code makes no history call.
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sCode)
                {
                    // The comparison runs before truncation, so a 25-character value whose first
                    // 20 characters equal the stored code still counts as different and is
                    // recorded again; the limit 20 matches the last argument of the column
                    // attribute.
                    if (value.Length > 20)
                        value = value.Substring(0, 20);
                    private_sCode = value;
                    AjouteHistoriqueModification("private_sCode");
                }
            }
        }
        public string sLibelle
        {
            get { return private_sLibelle; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sLibelle)
                {
                    // The cut at 64 characters matches the last argument of the MISSLST_LIBELLE
                    // attribute; an 80-character label keeps its first 64.
                    if (value.Length > 64)
                        value = value.Substring(0, 64);
                    private_sLibelle = value;
                    AjouteHistoriqueModification("private_sLibelle");
                }
            }
        }
        #endregion

    }
    #endregion
}
