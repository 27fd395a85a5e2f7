namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Représente un enregistrement de la table PROFILFCT_COLLAB
    /// </summary>
    /// <remarks>
    /// Cet enregistrement est généré par l'outil de classe de table
    /// Il ne doit pas être modifié directement
    /// </remarks>
    [BRIDATO.SQL.BRIDATOAttributTableBdd("PROFILFCT_COLLAB")]
    public class BRIDATOEnrProfilfct_collab : BRIDATO.SQL.BRIDATOEnr
    {
        #region Constructeur
        
        /// <summary>
        ///  Constructeur si pas de clé primaire ou clé integer ou plusieurs
        /// </summary>
        public BRIDATOEnrProfilfct_collab() { }

        #region Getters/Setters

        /// <summary>
        ///  Retourne la class de la table correspondante
        /// </summary>
        /// <returns></returns>
        public override System.Type getTypeBRIDATOTable()
        {
            // Links this record to its table class.
            return typeof(BRIDATOTableProfilfct_collab);
        }

        /// <summary>
        /// Convertie les rubriques de l'enregistrement en chaine de texte
        /// </summary>
        public override string ToString()
        {
            // The numeric PFC_ID is the text form.
            return private_idId.ToString();
        }

        #endregion
        #endregion

        #region Variables locales


        /// <summary>
        /// Variable locale pour la propriété idId
        /// Identifiant unique
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("PFC_ID", true)]
        private long private_idId = 0;

        /// <summary>
        /// Variable locale pour la propriété oProfilfct_arbo
        /// cle externe vers PROFILFCT_ARBO
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributCleExterneBdd("profilfct_arbos", "PROFILFCT_COLLAB.PROFILFCT_CODE", "PROFILFCT_ARBO.PROFILFCT_CODE", 0, 1)]
        private BRIDATOEnrProfilfct_arbo private_oProfilfct_arbo;

        /// <summary>
        /// Variable locale pour la propriété sColCode
        /// Code du collaborateur ayant un profil fonctionnel
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("COL_CODE", false, 0, true, false, 1, 10)]
        private string private_sColCode = "";


        #endregion

        #region Getters/Setters


        /// <summary>
        /// Clé primaire
        /// Valeur long
        /// </summary>
        public long idId
        {
            // PFC_ID is mapped as a long. The header notes it as SERIAL on PostgreSQL.
            get { return private_idId; }
            set
            {
                if (value != private_idId)
                {
                    // The field name is used as the change-tracking key.
                    private_idId = value;
                    AjouteHistoriqueModification("private_idId");
                }
            }
        } 

        /// <summary>
        /// Code du collaborateur ayant un profil fonctionnel
        /// Valeur string (10)
        /// </summary>
        public string sColCode
        {
            get { return private_sColCode; }
            set
            {
                // Null becomes "", then the code is cut to 10 characters.
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if (value != private_sColCode)
                {
                    // Cutting silently can merge distinct staff codes that share their first 10
                    // characters.
                    if (!string.IsNullOrEmpty(value) && value.Length > 10)
                    {
                        value = value.Substring(0, 10);
                    }
                    private_sColCode = value;
                    AjouteHistoriqueModification("private_sColCode");
                }
            }
        }

        /// <summary>
        /// The related functional profile comes through the PROFILFCT_CODE foreign key. There is no
        /// string property for that code here.
        /// </summary>
        public BRIDATOEnrProfilfct_arbo oProfilfct_arbo
        {
            get { return private_oProfilfct_arbo; }
            set
            {
                // This compares references, not codes. Assigning an equal but separate record
                // counts as a change.
                if (value != private_oProfilfct_arbo)
                {
                    private_oProfilfct_arbo = value;
                    AjouteHistoriqueModification("private_oProfilfct_arbo");
                }
            }
        }

        #endregion

    }
}
