/*
 * Same shape as the TERMINOLOGIE record but for TERMINOLOGIE_DEFAUT: one TERMI_CODE column, a
 * setter that normalises and records only real changes, and ToString giving the code.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Terminologie par défaut (table TERMINOLOGIE_DEFAUT).
    /// </summary>
    [BRIDATOAttributTableBdd("TERMINOLOGIE_DEFAUT", false, false)]
    public class BRIDATOEnrTerminologie_defaut : BRIDATOEnr
    {
        [BRIDATOAttributRubriqueBdd("TERMI_CODE", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 20)]
        private string private_sCode = "";

        public BRIDATOEnrTerminologie_defaut()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            // Ties this record to BRIDATOTableTerminologie_defaut rather than to the TERMINOLOGIE
            // table class.
            return typeof(BRIDATOTableTerminologie_defaut);
        }

        public override string ToString()
        {
            return private_sCode;
        }

        /// <summary>Code de la terminologie</summary>
        public string sCode
        {
            get { return private_sCode; }
            set
            {
                // Null becomes "" and longer codes are cut to 20 characters, so two codes that
                // share their first 20 characters end up equal.
                if (value == null) value = "";
                if (value.Length > 20) value = value.Substring(0, 20);
                if (value != private_sCode)
                {
                    private_sCode = value;
                    AjouteHistoriqueModification("private_sCode");
                }
            }
        }
    }
}
