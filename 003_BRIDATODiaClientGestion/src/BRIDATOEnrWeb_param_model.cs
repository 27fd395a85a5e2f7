/*
 * Holds one WEB_PARAM_MODEL row and exposes it through IACDEnrParametre, so code written against
 * that interface can handle it alongside BRIDATOEnrWeb_parametre. sValeur reads and writes the
 * WPARM_VALDEF column through sValdef, while sSocCode and sColCode are fixed at an empty string
 * because this table maps no SOC_CODE or COL_CODE column. Column properties follow one pattern:
 * null becomes "", text is cut to its taille, and AjouteHistoriqueModification is called with the
 * backing field's name only when the value changes.
 */
using BRIDATO.SQL;
using BRIDATO.Util.Parametres;

namespace BRIDATO.DiaClient.Gestion
{
    [BRIDATOAttributTableBdd("WEB_PARAM_MODEL", false, false)]
    public class BRIDATOEnrWeb_param_model : BRIDATOEnr, IACDEnrParametre
    {
        /// <summary>
        /// WPARM_ID is the only field flagged true in the second attribute argument; ToString and
        /// idId use it.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("WPARM_ID", true,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 51, taille: 0)]
        private long private_idId;
        [BRIDATOAttributRubriqueBdd("WPARM_SECTION", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 50, taille: 100)]
        private string private_sSection = "";
        [BRIDATOAttributRubriqueBdd("WPARM_ENTREE", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 50, taille: 100)]
        private string private_sEntree = "";
        [BRIDATOAttributRubriqueBdd("WPARM_TYPE", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 51, taille: 100)]
        private string private_sType = "";
        [BRIDATOAttributRubriqueBdd("WPARM_VALDEF", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 50, taille: 100)]
        private string private_sValdef = "";
        /// <summary>
        /// WPARM_AIDE is limited to 100 characters by the sAide setter.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("WPARM_AIDE", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 450, taille: 100)]
        private string private_sAide = "";
        /// <summary>
        /// A bool column with taille 0; bModif records a change only when the flag flips.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("WPARM_B_MODIF", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 1200, taille: 0)]
        private bool private_bModif;

        /// <summary>
        /// Goes through sValdef, not the field, so the null handling, 100-character cut and change
        /// recording of sValdef all apply.
        /// </summary>
        public string sValeur
        {
            get => sValdef;
            set => sValdef = value;
        }

        public string sSocCode
        {
            // Always returns ""; the empty setter drops any assignment without error or change
            // recording, so a caller that sets and then reads gets "" back.
            get => "";
            set { }
        }

        public string sColCode
        {
            get => "";
            set { }
        }

        /// <summary>
        /// A plain auto-property with no column attribute: it starts null, is not truncated and
        /// never calls AjouteHistoriqueModification.
        /// </summary>
        public string sMemo { get; set; }

        public BRIDATOEnrWeb_param_model()
            : base()
        { }

        public override System.Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableWeb_param_model);
        }

        public override string ToString()
        {
            // Returns only the key as text, e.g. 7 gives "7".
            return this.private_idId.ToString();
        }

        public long idId
        {
            get { return private_idId; }
            set
            {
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
                // Compared before truncation, so an over-long value whose first 100 characters
                // equal the stored section still triggers AjouteHistoriqueModification.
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
        public string sType
        {
            get { return private_sType; }
            set
            {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_sType)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 100)
                            value = value.Substring(0, 100);

                    private_sType = value;
                    this.AjouteHistoriqueModification(nameof(private_sType));
                }
            }
        }

        public string sValdef
        {
            get { return private_sValdef; }
            set
            {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_sValdef)
                {
                    // Values over 100 characters keep their first 100, e.g. a 150-character
                    // default becomes its first 100 characters.
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 100)
                            value = value.Substring(0, 100);

                    private_sValdef = value;
                    this.AjouteHistoriqueModification(nameof(private_sValdef));
                }
            }
        }
        public string sAide
        {
            get { return private_sAide; }
            set
            {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_sAide)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 100)
                            value = value.Substring(0, 100);

                    private_sAide = value;
                    this.AjouteHistoriqueModification(nameof(private_sAide));
                }
            }
        }
        public bool bModif
        {
            get { return private_bModif; }
            set
            {
                // Setting the same bool again returns at once without calling
                // AjouteHistoriqueModification.
                if (value != private_bModif)
                {
                    private_bModif = value;
                    this.AjouteHistoriqueModification(nameof(private_bModif));
                }
            }
        }
    }
}
