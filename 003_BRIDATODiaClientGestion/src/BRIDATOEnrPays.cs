/*
 * Maps a PAYS row keyed by a text code rather than a number, with a label and a two-character
 * code. Every setter turns null into "", compares the input with the stored value, truncates it to
 * the length given last in the attribute (10, 50 or 2), then stores it and calls
 * AjouteHistoriqueModification. ToString returns the code, and getTypeBRIDATOTable names
 * BRIDATOTablePays.
 */
using BRIDATO.SQL;
using System;

namespace BRIDATO.DiaClient.Gestion
{
    [BRIDATOAttributTableBdd("PAYS", false, false)]
    public class BRIDATOEnrPays : BRIDATOEnr
    {
        /// <summary>
        /// PAYS_CODE is the field with true as its second argument; unlike the other records shown,
        /// that field is a string.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("PAYS_CODE", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 94, 10)]
        private string private_sCode = "";

        [BRIDATOAttributRubriqueBdd("PAYS_LIBELLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 94, 50)]
        private string private_sLibelle = "";

        /// <summary>
        /// Unlike the two fields above, the sixth attribute argument here is 150 rather than 94.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("PAYS_CODEA2", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 150, 2)]
        private string private_sCodea2 = "";

        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTablePays);
        }

        public override string ToString()
        {
            // Returns the code itself, e.g. a stored "FR" prints as "FR".
            return private_sCode.ToString();
        }

        public string sCode
        {
            get { return private_sCode; }
            set
            {
                if (string.IsNullOrEmpty(value)) value = "";

                if (value != private_sCode)
                {
                    // limiter la longueur de la chaine a la longueur du champ
                    if (!string.IsNullOrEmpty(value) && (value.Length > 10)) value = value.Substring(0, 10);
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
                if (string.IsNullOrEmpty(value)) value = "";

                if (value != private_sLibelle)
                {
                    // limiter la longueur de la chaine a la longueur du champ
                    if (!string.IsNullOrEmpty(value) && (value.Length > 50)) value = value.Substring(0, 50);
                    private_sLibelle = value;
                    AjouteHistoriqueModification("private_sLibelle");
                }
            }
        }
        public string sCodea2
        {
            get { return private_sCodea2; }
            set
            {
                if (string.IsNullOrEmpty(value)) value = "";

                // The comparison comes before truncation: with "FR" stored, setting "FRA" differs,
                // is cut to "FR" and still triggers AjouteHistoriqueModification.
                if (value != private_sCodea2)
                {
                    // limiter la longueur de la chaine a la longueur du champ
                    if (!string.IsNullOrEmpty(value) && (value.Length > 2)) value = value.Substring(0, 2);
                    private_sCodea2 = value;
                    AjouteHistoriqueModification("private_sCodea2");
                }
            }
        }
    }
}
