namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Représente un enregistrement de la table REGION
    /// </summary>
    /// <remarks>
    /// Cet enregistrement est généré par l'outil de classe de table
    /// Il ne doit pas être modifié directement
    /// </remarks>
    [BRIDATO.SQL.BRIDATOAttributTableBdd("REGION")]
        public class BRIDATOEnrRegion : BRIDATO.SQL.BRIDATOEnr
    {
        #region Constructeur
        
        /// <summary>
        ///  Constructeur si pas de clé primaire ou clé integer ou plusieurs
        /// </summary>
        public BRIDATOEnrRegion() { }

        #region Getters/Setters

        /// <summary>
        ///  Retourne la class de la table correspondante
        /// </summary>
        /// <returns></returns>
        public override System.Type getTypeBRIDATOTable()
        {
            // Links the record to its table class.
            return typeof(BRIDATOTableRegion);
        }

        /// <summary>
        /// Convertie les rubriques de l'enregistrement en chaine de texte
        /// </summary>
        public override string ToString()
        {
			// The region code is the text form and the primary key.
			return private_sCode.ToString();
        }

		#endregion
		#endregion

        #region Variables locales

        /// <summary>
        /// Variable locale pour la propriété sCode
        /// 
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("REGION_CODE", true, 150, true, false, 1, 10)]
        private string private_sCode = "";

        /// <summary>
        /// Variable locale pour la propriété sLibelle
        /// 
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("REGION_LIBELLE", false, 150, true, false, 1, 50)]
        private string private_sLibelle = "";

        /// <summary>
        /// Variable locale pour la propriété sPaysCode
        /// 
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("PAYS_CODE", false, 150, true, false, 1, 3)]
        private string private_sPaysCode = "";


        #endregion

        #region Getters/Setters


        /// <summary>
        /// 
        /// Valeur string (10)
        /// </summary>
        public string sCode
        {
            // Null becomes "" and the code is cut to 10 characters.
            get { return private_sCode; }
            set
            {
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}
				if (value != private_sCode)
				{
					// Truncation runs only after the change check, so a value whose first 10
					// characters match the current code is still logged as a change.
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
            // Null becomes "" and the text is cut at 50 characters.
            get { return private_sLibelle; }
            set
            {
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}
				if (value != private_sLibelle)
				{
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
        /// Valeur string (3)
        /// </summary>
        public string sPaysCode
        {
            // The country code is capped at 3 characters. For example, "FRAN" is stored as "FRA".
            get { return private_sPaysCode; }
            set
            {
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}
				if (value != private_sPaysCode)
				{
					// The cut is silent, and no error is raised for longer input.
					if (!string.IsNullOrEmpty(value) && value.Length > 3)
				    {
						value = value.Substring(0, 3);
				    }
					private_sPaysCode = value;
        			// The field name is used as the change-tracking key.
        			AjouteHistoriqueModification("private_sPaysCode");
				}
            }
        } 

        #endregion
        
    }

}
