/*
 * Maps one MISSTYPE row, keyed by a text code, onto a record object with three string columns.
 * Each setter turns null into "", ignores values equal to the current one, cuts to the column
 * length and then passes the private field's name to AjouteHistoriqueModification.
 * getTypeBRIDATOTable names BRIDATOTableMisstype as the table class for these records.
 */
using System;
using BRIDATO;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    #region Enregistrement BRIDATOEnrMisstype
    [BRIDATOAttributTableBdd("MISSTYPE", false, false)]
    public class BRIDATOEnrMisstype : BRIDATOEnr
    {
        public BRIDATOEnrMisstype()
            : base()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableMisstype);
        }

        public override string ToString()
        {
            // Since the field starts as "" and the setter never stores null, this returns the code
            // text and cannot meet a null field through the properties.
            return private_sCode.ToString();
        }
        #region Variables privees Misstypes
        /// <summary>
        /// The code column is the only one here whose second attribute argument is true, and it is
        /// also the value ToString returns.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MISST_CODE", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 7, 10)]
        private string private_sCode = "";
        [BRIDATOAttributRubriqueBdd("MISST_LIBELLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 1, 50)]
        private string private_sLibelle = "";
        [BRIDATOAttributRubriqueBdd("MISST_SECTANA", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.IgnoreValeurAleatoireFausse, true, false, 1, 10)]
        private string private_sSectana = "";
        #endregion
        #region Accesseurs Misstypes
        public string sCode
        {
            get { return private_sCode; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sCode)
                {
                    // A 12-character code such as "ABCDEFGHIJKL" is stored as "ABCDEFGHIJ",
                    // matching the length 10 declared on MISST_CODE.
                    if (value.Length > 10)
                        value = value.Substring(0, 10);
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
                    // Labels keep at most 50 characters, the last argument of the MISST_LIBELLE
                    // attribute.
                    if (value.Length > 50)
                        value = value.Substring(0, 50);
                    private_sLibelle = value;
                    AjouteHistoriqueModification("private_sLibelle");
                }
            }
        }
        public string sSectana
        {
            get { return private_sSectana; }
            set
            {
                if (string.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sSectana)
                {
                    // MISST_SECTANA is declared with length 10, so the setter keeps the first 10
                    // characters of a longer value.
                    if (value.Length > 10)
                        value = value.Substring(0, 10);
                    private_sSectana = value;
                    AjouteHistoriqueModification("private_sSectana");
                }
            }
        }
        #endregion
    }
    #endregion
}
