namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Représente un enregistrement de la table PROFILACC_COLLAB
    /// </summary>
    /// <remarks>
    /// Cet enregistrement est généré par l'outil de classe de table
    /// Il ne doit pas être modifié directement
    /// </remarks>
    [BRIDATO.SQL.BRIDATOAttributTableBdd("PROFILACC_COLLAB")]
    public class BRIDATOEnrProfilacc_collab : BRIDATO.SQL.BRIDATOEnr
    {
        #region Constructeur
        
        /// <summary>
        ///  Constructeur si pas de clé primaire ou clé integer ou plusieurs
        /// </summary>
        public BRIDATOEnrProfilacc_collab() { }

        #region Getters/Setters

        /// <summary>
        ///  Retourne la class de la table correspondante
        /// </summary>
        /// <returns></returns>
        public override System.Type getTypeBRIDATOTable()
        {
            // Ties this record type to its table class, so the generic layer can find the table
            // from a record.
            return typeof(BRIDATOTableProfilacc_collab);
        }

        /// <summary>
        /// Convertie les rubriques de l'enregistrement en chaine de texte
        /// </summary>
        public override string ToString()
        {
            // Shows only the numeric id. Two links with the same staff and profile codes but
            // different ids print differently.
            return private_idId.ToString();
        }

        #endregion
        #endregion

        #region Variables locales


        /// <summary>
        /// Variable locale pour la propriété idId
        /// Id
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("PACCCOLLAB_ID", true)]
        private long private_idId = 0;

        /// <summary>
        /// Variable locale pour la propriété sColCode
        /// Code collaborateur
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("COL_CODE", false, 0, true, false, 1, 10)]
        private string private_sColCode = "";

        /// <summary>
        /// Variable locale pour la propriété sProfilaccCode
        /// Code du profil d'accès
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("PROFILACC_CODE", false, 0, true, false, 1, 10)]
        private string private_sProfilaccCode = "";


        #endregion

        #region Getters/Setters


        /// <summary>
        /// Identifiant table ProfilAcc/Collaborateur
        /// Valeur long
        /// </summary>
        public long idId
        {
            // The key column PACCCOLLAB_ID is mapped as a long here, while the header lists a
            // 4-byte integer.
            get { return private_idId; }
            set
            {
                if (value != private_idId)
                {
                    private_idId = value;
                    // Change tracking is keyed by the field name, not the property name. Renaming
                    // the field means updating this string too.
                    AjouteHistoriqueModification("private_idId");
                }
            }
        } 

        /// <summary>
        /// Code collaborateur
        /// Valeur string (10)
        /// </summary>
        public string sColCode
        {
            get { return private_sColCode; }
            set
            {
                // Null becomes "", so the stored code is never null.
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if (value != private_sColCode)
                {
                    // Values longer than 10 characters are cut silently to fit the column. For
                    // example, "ABCDEFGHIJKL" is stored as "ABCDEFGHIJ".
                    if (!string.IsNullOrEmpty(value) && value.Length > 10)
                    {
                        // The equality check comes before the cut. A long value whose first 10
                        // characters match the current value is still recorded as a change.
                        value = value.Substring(0, 10);
                    }
                    private_sColCode = value;
                    AjouteHistoriqueModification("private_sColCode");
                }
            }
        } 

        /// <summary>
        /// Code du profil d'accès
        /// Valeur string (10)
        /// </summary>
        public string sProfilaccCode
        {
            // Holds the link to the access profile by code only. The length rules are the same as
            // for sColCode.
            get { return private_sProfilaccCode; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if (value != private_sProfilaccCode)
                {
                    if (!string.IsNullOrEmpty(value) && value.Length > 10)
                    {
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
