namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Représente un enregistrement de la table PROFILFCT_DROIT
    /// </summary>
    /// <remarks>
    /// Cet enregistrement est généré par l'outil de classe de table
    /// Il ne doit pas être modifié directement
    /// </remarks>
    [BRIDATO.SQL.BRIDATOAttributTableBdd("PROFILFCT_DROIT")]
    public class BRIDATOEnrProfilfct_droit : BRIDATO.SQL.BRIDATOEnr
    {
        #region Constructeur
        
        /// <summary>
        ///  Constructeur si pas de clé primaire ou clé integer ou plusieurs
        /// </summary>
        public BRIDATOEnrProfilfct_droit() { }

        #region Getters/Setters

        /// <summary>
        ///  Retourne la class de la table correspondante
        /// </summary>
        /// <returns></returns>
        public override System.Type getTypeBRIDATOTable()
        {
            // Links this record to its table class.
            return typeof(BRIDATOTableProfilfct_droit);
        }

        /// <summary>
        /// Convertie les rubriques de l'enregistrement en chaine de texte
        /// </summary>
        public override string ToString()
        {
            // PFCD_ID is the text form.
            return private_idId.ToString();
        }

        #endregion
        #endregion

        #region Variables locales


        /// <summary>
        /// Variable locale pour la propriété idId
        /// Id
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("PFCD_ID", true, 7)]
        private long private_idId = 0;

        /// <summary>
        /// Variable locale pour la propriété oDroit_fonctionnel
        /// cle externe vers DROIT_FONCTIONNEL
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributCleExterneBdd("droit_fonctionnels", "PROFILFCT_DROIT.DROITFCT_CODE", "DROIT_FONCTIONNEL.DROITFCT_CODE", 1, 12)]
        private BRIDATOEnrDroit_fonctionnel private_oDroit_fonctionnel;

        /// <summary>
        /// Variable locale pour la propriété iType
        /// Héritage
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("PFCD_I_TYPE", false, 7)]
        private int private_iType = 0;

        /// <summary>
        /// Variable locale pour la propriété sProfilfct
        /// Code du profil fonctionnel
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("PROFILFCT_CODE", false, 7, true, false, 1, 10)]
        private string private_sProfilfct = "";


        #endregion

        #region Getters/Setters


        /// <summary>
        /// Id
        /// Valeur long
        /// </summary>
        public long idId
        {
            // Besides the key flag, this attribute passes 7, unlike the 0 or nothing used in the
            // other tables.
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

        /// <summary>
        /// Code du profil fonctionnel
        /// Valeur string (10)
        /// </summary>
        public string sProfilfct
        {
            // Null becomes "" and the code is cut to 10 characters, the width of PROFILFCT_CODE.
            get { return private_sProfilfct; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if (value != private_sProfilfct)
                {
                    // A code longer than 10 characters is stored truncated, so it may no longer
                    // match the profile the caller meant.
                    if (!string.IsNullOrEmpty(value) && value.Length > 10)
                    {
                        value = value.Substring(0, 10);
                    }
                    private_sProfilfct = value;
                    AjouteHistoriqueModification("private_sProfilfct");
                }
            }
        }

        /// <summary>
        /// The right is reached through the DROITFCT_CODE foreign key. Equality is by reference.
        /// </summary>
        public BRIDATOEnrDroit_fonctionnel oDroit_fonctionnel
        {
            get { return private_oDroit_fonctionnel; }
            set
            {
                if (value != private_oDroit_fonctionnel)
                {
                    private_oDroit_fonctionnel = value;
                    AjouteHistoriqueModification("private_oDroit_fonctionnel");
                }
            }
        }

        /// <summary>
        /// Héritage
        /// Valeur int32
        /// </summary>
        public int iType
        {
            // iType is described as the inheritance flag. The values it takes are not defined
            // here.
            get { return private_iType; }
            set
            {
                if (value != private_iType)
                {
                    // The field name is used as the change-tracking key.
                    private_iType = value;
                    AjouteHistoriqueModification("private_iType");
                }
            }
        }

        #endregion

    }
}
