/*
 * Holds one WEB_PARAMETRE row and exposes it through IACDEnrParametre: sValeur, sSocCode and
 * sColCode forward to sVal, sSoc and sCol, so values set through the interface get the same null
 * handling, truncation and change recording as direct assignments. Every column property turns
 * null into "", cuts text to the attribute's taille and calls AjouteHistoriqueModification with
 * the backing field's name only when the value differs from the stored one. sMemo is a separate
 * auto-property and does not touch the WPAR_MEMO column, which is read and written through the
 * property s.
 */
using BRIDATO.SQL;
using BRIDATO.Util.Parametres;

namespace BRIDATO.DiaClient.Gestion
{
    [BRIDATOAttributTableBdd("WEB_PARAMETRE", false, false)]
    public class BRIDATOEnrWeb_parametre : BRIDATOEnr, IACDEnrParametre
    {
        [BRIDATOAttributRubriqueBdd("WPAR_ID", true,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 50, taille: 0)]
        private long private_idId;
        [BRIDATOAttributRubriqueBdd("WPAR_SECTION", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 50, taille: 100)]
        private string private_sSection = "";
        [BRIDATOAttributRubriqueBdd("WPAR_ENTREE", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 50, taille: 100)]
        private string private_sEntree = "";
        /// <summary>
        /// SOC_CODE and COL_CODE have taille 10, matched by the 10-character cut in sSoc and sCol.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("SOC_CODE", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 50, taille: 10)]
        private string private_sSoc = "";
        [BRIDATOAttributRubriqueBdd("COL_CODE", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 50, taille: 10)]
        private string private_sCol = "";
        [BRIDATOAttributRubriqueBdd("WPAR_VAL", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 50, taille: 100)]
        private string private_sVal = "";
        /// <summary>
        /// The largest field here: WPAR_MEMO has taille 65536 and the s setter cuts to 65536
        /// characters.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("WPAR_MEMO", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 50, taille: 65536)]
        private string private_s = "";

        public string sValeur
        {
            get => sVal;
            set => sVal = value;
        }

        /// <summary>
        /// Forwards to sSoc, so a null assigned through the interface is stored as "" and a
        /// 12-character code keeps its first 10.
        /// </summary>
        public string sSocCode
        {
            get => sSoc;
            set => sSoc = value;
        }

        public string sColCode
        {
            get => sCol;
            set => sCol = value;
        }

        /// <summary>
        /// No column attribute and no change recording; it starts null and is independent of
        /// private_s.
        /// </summary>
        public string sMemo { get; set; }

        public BRIDATOEnrWeb_parametre()
            : base()
        { }

        public override System.Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableWeb_parametre);
        }

        public override string ToString()
        {
            // Prints the key only, e.g. 15 gives "15".
            return this.private_idId.ToString();
        }

        public long idId
        {
            get { return private_idId; }
            set
            {
                // Only a different id is stored and passed on to AjouteHistoriqueModification.
                if (value != private_idId)
                {
                    private_idId = value;
                    this.AjouteHistoriqueModification(nameof(private_idId));
                }
            }
        }
        public string sSection
        {
            get { return private_sSection; }
            set
            {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                // The test runs before truncation, so an over-long value with the same first 100
                // characters as the stored one still calls AjouteHistoriqueModification.
                if (value != private_sSection)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 100)
                            value = value.Substring(0, 100);

                    private_sSection = value;
                    this.AjouteHistoriqueModification(nameof(private_sSection));
                }
            }
        }

        public string sEntree
        {
            get { return private_sEntree; }
            set
            {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_sEntree)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 100)
                            value = value.Substring(0, 100);

                    private_sEntree = value;
                    this.AjouteHistoriqueModification(nameof(private_sEntree));
                }
            }
        }

        public string sSoc
        {
            get { return private_sSoc; }
            set
            {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_sSoc)
                {
                    // Cut at 10 characters, e.g. "ABCDEFGHIJKL" becomes "ABCDEFGHIJ".
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sSoc = value;
                    this.AjouteHistoriqueModification(nameof(private_sSoc));
                }
            }
        }

        public string sCol
        {
            get { return private_sCol; }
            set
            {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_sCol)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sCol = value;
                    this.AjouteHistoriqueModification(nameof(private_sCol));
                }
            }
        }

        public string sVal
        {
            get { return private_sVal; }
            set
            {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_sVal)
                {
                    // sVal is what sValeur returns, so this 100-character cut also limits values
                    // set through the interface.
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 100)
                            value = value.Substring(0, 100);

                    private_sVal = value;
                    this.AjouteHistoriqueModification(nameof(private_sVal));
                }
            }
        }

        public string s
        {
            get { return private_s; }
            set
            {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                // Compared with the stored text before the 65536-character cut is applied.
                if (value != private_s)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 65536)
                            value = value.Substring(0, 65536);

                    private_s = value;
                    // The name passed is "private_s", the backing field, not "s".
                    this.AjouteHistoriqueModification(nameof(private_s));
                }
            }
        }
    }
}
