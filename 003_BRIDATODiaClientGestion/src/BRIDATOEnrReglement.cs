namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Représente un enregistrement de la table REGLEMENT
    /// </summary>
    /// <remarks>
    /// Cet enregistrement est généré par l'outil de classe de table
    /// Il ne doit pas être modifié directement
    /// </remarks>
    [BRIDATO.SQL.BRIDATOAttributTableBdd("REGLEMENT")]
        public class BRIDATOEnrReglement : BRIDATO.SQL.BRIDATOEnr
    {
        #region Constructeur
        
        /// <summary>
        ///  Constructeur si pas de clé primaire ou clé integer ou plusieurs
        /// </summary>
        public BRIDATOEnrReglement() { }

        #region Getters/Setters

        /// <summary>
        ///  Retourne la class de la table correspondante
        /// </summary>
        /// <returns></returns>
        public override System.Type getTypeBRIDATOTable()
        {
            // Links the record to its table class.
            return typeof(BRIDATOTableReglement);
        }

        /// <summary>
        /// Convertie les rubriques de l'enregistrement en chaine de texte
        /// </summary>
        public override string ToString()
        {
			// The payment code is the text form and the primary key.
			return private_sCode.ToString();
        }

		#endregion
		#endregion

        #region Variables locales


        /// <summary>
        /// Variable locale pour la propriété iType
        /// 
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("REG_I_TYPE", false, 30)]
        private int private_iType = 0;

        /// <summary>
        /// Variable locale pour la propriété iSoustype
        /// 
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("REG_I_SOUSTYPE", false, 30)]
        private int private_iSoustype = 0;

        /// <summary>
        /// Variable locale pour la propriété sCode
        /// 
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("REG_CODE", true, 0, true, false, 1, 10)]
        private string private_sCode = "";

        /// <summary>
        /// Variable locale pour la propriété sLibelle
        /// 
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("REG_LIBELLE", false, 0, true, false, 1, 50)]
        private string private_sLibelle = "";


        #endregion

        #region Getters/Setters


        /// <summary>
        /// 
        /// Valeur string (10)
        /// </summary>
        public string sCode
        {
            // Null becomes "" and the code is cut to 10 characters. Codes that differ only after
            // the tenth character collide on the key.
            get { return private_sCode; }
            set
            {
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}
				if (value != private_sCode)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 10)
				    {
						value = value.Substring(0, 10);
				    }
					private_sCode = value;
        			AjouteHistoriqueModification("private_sCode");
				}
            }
        } 

        /// <summary>
        /// 
        /// Valeur string (50)
        /// </summary>
        public string sLibelle
        {
            // Null becomes "" and the label is cut at 50 characters.
            get { return private_sLibelle; }
            set
            {
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}
				if (value != private_sLibelle)
				{
					// The check on length runs after the equality check, so a long value matching
					// the current label in its first 50 characters still counts as changed.
					if (!string.IsNullOrEmpty(value) && value.Length > 50)
				    {
						value = value.Substring(0, 50);
				    }
					private_sLibelle = value;
        			AjouteHistoriqueModification("private_sLibelle");
				}
            }
        } 

        /// <summary>
        /// 
        /// Valeur int32
        /// </summary>
        public int iType
        {
            // The meaning of the type values is not defined here. The default is 0.
            get { return private_iType; }
            set
            {
                if (value != private_iType)
                {
                    private_iType = value;
                    AjouteHistoriqueModification("private_iType");
                }
            }
        } 

        /// <summary>
        /// 
        /// Valeur int32
        /// </summary>
        public int iSoustype
        {
            // The subtype defaults to 0 and is stored as is.
            get { return private_iSoustype; }
            set
            {
                if (value != private_iSoustype)
                {
                    // The field name is used as the change-tracking key.
                    private_iSoustype = value;
                    AjouteHistoriqueModification("private_iSoustype");
                }
            }
        } 

        #endregion
        
    }

}
