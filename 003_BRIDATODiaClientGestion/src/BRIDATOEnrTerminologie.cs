/*
 * Maps one TERMINOLOGIE row whose single column, TERMI_CODE, holds the code. The sCode setter
 * normalises its input and records a change only when the value differs, and ToString returns the
 * code.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Terminologie enregistrée (table TERMINOLOGIE).
    /// </summary>
    [BRIDATOAttributTableBdd("TERMINOLOGIE", false, false)]
    public class BRIDATOEnrTerminologie : BRIDATOEnr
    {
        /// <summary>
        /// The last attribute argument, 20, matches the length the setter cuts to.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("TERMI_CODE", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 20)]
        private string private_sCode = "";

        public BRIDATOEnrTerminologie()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableTerminologie);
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
                // Null becomes "" and a 25-character code keeps its first 20, both before the
                // comparison with the stored code.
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
