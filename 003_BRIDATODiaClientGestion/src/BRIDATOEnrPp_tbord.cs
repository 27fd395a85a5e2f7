/*
 * Holds one PP_TBORD row as a record object: each private field carries a
 * BRIDATOAttributRubriqueBdd attribute giving its column name and a taille, and a public property
 * wraps it. Every setter compares the new value with the stored one and, only when they differ,
 * stores it and calls the inherited AjouteHistoriqueModification with the backing field's name, so
 * assigning a property its current value leaves no trace. String setters first turn null into an
 * empty string and then cut the text to the attribute's taille, while numeric setters store any
 * value they get. getTypeBRIDATOTable ties the record to BRIDATOTablePp_tbord.
 */
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    [BRIDATOAttributTableBdd("PP_TBORD", false, true)]
    public class BRIDATOEnrPp_tbord : BRIDATOEnr
    {
        /// <summary>
        /// The only field whose second attribute argument is true; idId wraps it and ToString
        /// prints it.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("PPT_ID", true,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 150, taille: 0)]
        private long private_idId;
        [BRIDATOAttributRubriqueBdd("ADR_ID", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 91, taille: 0)]
        private long private_idAdr;
        /// <summary>
        /// taille: 6 here matches the six-character cut in the sAaaammPaie setter, so a change to
        /// one needs the same change to the other.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("PPT_AAAAMM_PAIE", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 152, taille: 6)]
        private string private_sAaaammPaie = "";
        /// <summary>
        /// taille 100 here, and sAaaammIpaie cuts at 100 characters.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("PPT_AAAAMM_IPAIE", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 152, taille: 100)]
        private string private_sAaaammIpaie = "";
        /// <summary>
        /// Integer columns carry taille 0 and their setters apply no range check, so any int value
        /// is stored as given.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("PPT_I_ETAT", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 152, taille: 0)]
        private int private_iEtat;
        [BRIDATOAttributRubriqueBdd("COL_CODE", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 91, taille: 10)]
        private string private_sCol = "";
        [BRIDATOAttributRubriqueBdd("PPT_I_ORIGINE", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 92, taille: 0)]
        private int private_iOrigine;
        /// <summary>
        /// Held as text of at most 14 characters rather than as a DateTime; no format is checked
        /// when the property is set.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("PPT_DATEHEURE_INTEGRATION", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 152, taille: 14)]
        private string private_dhDateheureIntegration = "";
        [BRIDATOAttributRubriqueBdd("PPT_DATEHEURE_VALIDATION", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 152, taille: 14)]
        private string private_dhDateheureValidation = "";
        [BRIDATOAttributRubriqueBdd("PPT_I_NEW_EMPLOYE", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 150, taille: 0)]
        private int private_iNewEmploye;
        [BRIDATOAttributRubriqueBdd("PPT_I_MODIF_EMPLOYE", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 150, taille: 0)]
        private int private_iModifEmploye;
        [BRIDATOAttributRubriqueBdd("PPT_I_SORTIE_EMPLOYE", false,
            BRIDATOAttributRubriqueBdd.ACDSQLConst.aucune, true, false, 150, taille: 0)]
        private int private_iSortieEmploye;

        /// <summary>
        /// Unlike the private fields, this public field has no BRIDATOAttributRubriqueBdd attribute
        /// and no property wrapper, so assigning it never calls AjouteHistoriqueModification; it
        /// starts null and nothing in this class fills it.
        /// </summary>
        public BRIDATOEnrCollab oCollab;

        public BRIDATOEnrPp_tbord()
            : base()
        { }

        public override System.Type getTypeBRIDATOTable()
        {
            // Returns the Type of the paired table class rather than an instance of it.
            return typeof(BRIDATOTablePp_tbord);
        }

        public override string ToString()
        {
            // Prints only the key, e.g. an idId of 42 gives "42"; other fields are not shown.
            return this.private_idId.ToString();
        }

        public long idId
        {
            get { return private_idId; }
            set
            {
                // Assigning the current id returns at once, so only a real change reaches
                // AjouteHistoriqueModification.
                if (value != private_idId)
                {
                    private_idId = value;
                    this.AjouteHistoriqueModification(nameof(private_idId));
                }
            }
        }
        public long idAdr
        {
            get { return private_idAdr; }
            set
            {
                if (value != private_idAdr)
                {
                    private_idAdr = value;
                    this.AjouteHistoriqueModification(nameof(private_idAdr));
                }
            }
        }

        public string sAaaammPaie
        {
            get { return private_sAaaammPaie; }
            set
            {
                // Null and empty both become "", so the property never returns null and a null
                // assignment to an empty field counts as no change.
                if (string.IsNullOrEmpty(value)) { value = ""; }
                // The comparison uses the value before truncation: with "202401" stored, assigning
                // "2024015" passes this test, is cut back to "202401" and still calls
                // AjouteHistoriqueModification.
                if (value != private_sAaaammPaie)
                {
                    // Keeps the first six characters, e.g. "20240115" becomes "202401".
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 6)
                            value = value.Substring(0, 6);

                    private_sAaaammPaie = value;
                    // nameof passes the backing field's name, not the property's, e.g.
                    // "private_sAaaammPaie"; renaming the field changes that string.
                    this.AjouteHistoriqueModification(nameof(private_sAaaammPaie));
                }
            }
        }
        public string sAaaammIpaie
        {
            get { return private_sAaaammIpaie; }
            set
            {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_sAaaammIpaie)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 100)
                            value = value.Substring(0, 100);

                    private_sAaaammIpaie = value;
                    this.AjouteHistoriqueModification(nameof(private_sAaaammIpaie));
                }
            }
        }

        public int iEtat
        {
            get { return private_iEtat; }
            set
            {
                if (value != private_iEtat)
                {
                    private_iEtat = value;
                    this.AjouteHistoriqueModification(nameof(private_iEtat));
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
                    // Cut at 10 characters to match the COL_CODE taille.
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 10)
                            value = value.Substring(0, 10);

                    private_sCol = value;
                    this.AjouteHistoriqueModification(nameof(private_sCol));
                }
            }
        }

        public int iOrigine
        {
            get { return private_iOrigine; }
            set
            {
                if (value != private_iOrigine)
                {
                    private_iOrigine = value;
                    this.AjouteHistoriqueModification(nameof(private_iOrigine));
                }
            }
        }

        public string dhDateheureIntegration
        {
            get { return private_dhDateheureIntegration; }
            set
            {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_dhDateheureIntegration)
                {
                    // Cut at 14 characters; a 16-character value keeps its first 14.
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 14)
                            value = value.Substring(0, 14);

                    private_dhDateheureIntegration = value;
                    this.AjouteHistoriqueModification(nameof(private_dhDateheureIntegration));
                }
            }
        }

        public string dhDateheureValidation
        {
            get { return private_dhDateheureValidation; }
            set
            {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_dhDateheureValidation)
                {
                    if (!string.IsNullOrEmpty(value))
                        if (value.Length > 14)
                            value = value.Substring(0, 14);

                    private_dhDateheureValidation = value;
                    this.AjouteHistoriqueModification(nameof(private_dhDateheureValidation));
                }
            }
        }

        public int iNewEmploye
        {
            get { return private_iNewEmploye; }
            set
            {
                // Same change test as the other numeric properties: only a different int is stored
                // and recorded.
                if (value != private_iNewEmploye)
                {
                    private_iNewEmploye = value;
                    this.AjouteHistoriqueModification(nameof(private_iNewEmploye));
                }
            }
        }
        public int iModifEmploye
        {
            get { return private_iModifEmploye; }
            set
            {
                if (value != private_iModifEmploye)
                {
                    private_iModifEmploye = value;
                    this.AjouteHistoriqueModification(nameof(private_iModifEmploye));
                }
            }
        }
        public int iSortieEmploye
        {
            get { return private_iSortieEmploye; }
            set
            {
                if (value != private_iSortieEmploye)
                {
                    private_iSortieEmploye = value;
                    this.AjouteHistoriqueModification(nameof(private_iSortieEmploye));
                }
            }
        }
    }
}
