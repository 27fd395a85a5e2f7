namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Représente un enregistrement de la table PROFILACC_LISTE
    /// </summary>
    /// <remarks>
    /// Cet enregistrement est généré par l'outil de classe de table
    /// Il ne doit pas être modifié directement
    /// </remarks>
    [BRIDATO.SQL.BRIDATOAttributTableBdd("PROFILACC_LISTE")]
    public class BRIDATOEnrProfilacc_liste : BRIDATO.SQL.BRIDATOEnr
    {
        #region Constructeur
        
        /// <summary>
        ///  Constructeur si pas de clé primaire ou clé integer ou plusieurs
        /// </summary>
        public BRIDATOEnrProfilacc_liste() { }

        #region Getters/Setters

        /// <summary>
        ///  Retourne la class de la table correspondante
        /// </summary>
        /// <returns></returns>
        public override System.Type getTypeBRIDATOTable()
        {
            // Maps this record to its table class for the generic data layer.
            return typeof(BRIDATOTableProfilacc_liste);
        }

        /// <summary>
        /// Convertie les rubriques de l'enregistrement en chaine de texte
        /// </summary>
        public override string ToString()
        {
            // The id is used as the text form, not the profile code.
            return private_idId.ToString();
        }

        #endregion
        #endregion

        #region Variables locales


        /// <summary>
        /// Variable locale pour la propriété idId
        /// Id
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("PACCLISTE_ID", true)]
        private long private_idId = 0;

        /// <summary>
        /// Variable locale pour la propriété idLst
        /// 
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("LST_ID", false, 0, true, false, 1, 0)]
        private long private_idLst = 0;

        /// <summary>
        /// Variable locale pour la propriété sProfilaccCode
        /// Code du profil d'accès
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("PROFILACC_CODE", false, 0, true, false, 1, 10)]
        private string private_sProfilaccCode = "";


        #endregion

        #region Getters/Setters


        /// <summary>
        /// Identifiant table ProfilAcc/Liste
        /// Valeur long
        /// </summary>
        public long idId
        {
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
        /// 
        /// Valeur long
        /// </summary>
        public long idLst
        {
            // LST_ID has no description in this file. It is a long that defaults to 0 and is
            // flagged like the other required columns.
            get { return private_idLst; }
            set
            {
                if (value != private_idLst)
                {
                    // The field name passed below is the key used for change tracking.
                    private_idLst = value;
                    AjouteHistoriqueModification("private_idLst");
                }
            }
        } 

        /// <summary>
        /// Code du profil d'accès
        /// Valeur string (10)
        /// </summary>
        public string sProfilaccCode
        {
            get { return private_sProfilaccCode; }
            set
            {
                // Null is normalised to "", then anything over 10 characters is cut to the column
                // width.
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if (value != private_sProfilaccCode)
                {
                    if (!string.IsNullOrEmpty(value) && value.Length > 10)
                    {
                        // Truncation can make two different input codes equal, for example two
                        // 12-character codes that share their first 10.
                        value = value.Substring(0, 10);
                    }
                    private_sProfilaccCode = value;
                    AjouteHistoriqueModification("private_sProfilaccCode");
                }
            }
        } 

        #endregion
    }

}
