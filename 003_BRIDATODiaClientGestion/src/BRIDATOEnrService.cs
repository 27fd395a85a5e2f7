/*
 * Holds one SERVICE row keyed by a code of at most 10 characters, with a label of at most 50.
 * ToString returns the code. Both setters replace null with "", truncate, and then compare,
 * calling AjouteHistoriqueModification only when the stored text actually changes.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Service du cabinet (table SERVICE), désigné par COLLAB.SERV_CODE.
    /// </summary>
    [BRIDATOAttributTableBdd("SERVICE", false, false)]
    public class BRIDATOEnrService : BRIDATOEnr
    {
        /// <summary>
        /// The attribute's last argument, 10, is the same limit the sCode setter cuts to.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("SERV_CODE", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 10)]
        private string private_sCode = "";
        [BRIDATOAttributRubriqueBdd("SERV_LIBELLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 0, 50)]
        private string private_sLibelle = "";

        public BRIDATOEnrService()
        {
        }

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableService);
        }

        public override string ToString()
        {
            return private_sCode;
        }

        /// <summary>Code du service</summary>
        public string sCode
        {
            get { return private_sCode; }
            set
            {
                if (value == null) value = "";
                // Truncation happens before the comparison. So "SERVICE-ABC1" (12 characters) is
                // stored as "SERVICE-AB", and a later assignment of "SERVICE-ABX" changes nothing.
                if (value.Length > 10) value = value.Substring(0, 10);
                if (value != private_sCode)
                {
                    private_sCode = value;
                    AjouteHistoriqueModification("private_sCode");
                }
            }
        }
        /// <summary>Libellé du service</summary>
        public string sLibelle
        {
            get { return private_sLibelle; }
            set
            {
                if (value == null) value = "";
                // A label longer than 50 characters keeps its first 50. An empty string is
                // accepted as a stored label.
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
