using System.Collections.Generic;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Représente un enregistrement de la table PROFILFCT_ARBO
    /// </summary>
    /// <remarks>
    /// Cet enregistrement est généré par l'outil de classe de table
    /// Il ne doit pas être modifié directement
    /// </remarks>
    [BRIDATO.SQL.BRIDATOAttributTableBdd("PROFILFCT_ARBO")]
    public class BRIDATOEnrProfilfct_arbo : BRIDATO.SQL.BRIDATOEnr
    {
        #region Constructeur
        /// <summary>
        /// Set by ajouteFils when a child is attached. It stays null for roots and for rows whose
        /// parent was not found.
        /// </summary>
        public BRIDATOEnrProfilfct_arbo Parent;
        /// <summary>
        /// A snapshot of the child dictionary, rebuilt on every add. It stays null until the first
        /// child, which is why the flattening uses ?..
        /// </summary>
        public BRIDATOEnrProfilfct_arbo[] Fils;
        /// <summary>
        ///  Constructeur si pas de clé primaire ou clé integer ou plusieurs
        /// </summary>
        public BRIDATOEnrProfilfct_arbo() { }

        #region Getters/Setters

        /// <summary>
        ///  Retourne la class de la table correspondante
        /// </summary>
        /// <returns></returns>
        public override System.Type getTypeBRIDATOTable()
        {
            // Links this record type to its table class.
            return typeof(BRIDATOTableProfilfct_arbo);
        }

        /// <summary>
        /// Convertie les rubriques de l'enregistrement en chaine de texte
        /// </summary>
        public override string ToString()
        {
            // The profile code is the text form, and it is also the key the tree and the
            // dictionaries use.
            return private_sCode.ToString();
        }

        #endregion
        #endregion

        #region Variables locales


        /// <summary>
        /// Variable locale pour la propriété sCode
        /// Code du profil
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("PROFILFCT_CODE", true, 0, true, false, 1, 10)]
        private string private_sCode = "";

        /// <summary>
        /// Variable locale pour la propriété sLibelle
        /// Libellé du profil
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("PROFILFCT_LIBELLE", false, 0, true, false, 1, 50)]
        private string private_sLibelle = "";

        /// <summary>
        /// Children keyed by code, so a child with the same code is never added twice.
        /// </summary>
        private readonly Dictionary<string, BRIDATOEnrProfilfct_arbo> fils= new Dictionary<string, BRIDATOEnrProfilfct_arbo>();

        /// <summary>
        /// Variable locale pour la propriété sCodeParent
        /// Code du profil père
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("PROFILFCT_CODE_PARENT", false, 0, true, false, 1, 10)]
        private string private_sCodeParent = "";


        #endregion

        #region Getters/Setters


        /// <summary>
        /// Clé primaire table Profilfct_Arbo
        /// Valeur string (10)
        /// </summary>
        public string sCode
        {
            // The primary key is cut to 10 characters. Codes that differ only after the tenth
            // character collapse to one key.
            get { return private_sCode; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }
                // This compares before truncating, so a long value can be marked as changed even
                // when the stored text stays the same.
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
        /// Libellé du profil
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
        /// Code du profil père
        /// Valeur string (10)
        /// </summary>
        public string sCodeParent
        {
            // An empty value or "0" makes this profile a root when the tree is built.
            get { return private_sCodeParent; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if (value != private_sCodeParent)
                {
                    if (!string.IsNullOrEmpty(value) && value.Length > 10)
                    {
                        value = value.Substring(0, 10);
                    }
                    private_sCodeParent = value;
                    AjouteHistoriqueModification("private_sCodeParent");
                }
            }
        }

        #endregion
        /// <summary>
        /// Tente d'ajouter un profil fils s'il n'existe pas déjà dans les enfants avec le même code
        /// </summary>
        /// <param name="filsAAjouter">Profil que le profil actuel doit contenir</param>
        internal void ajouteFils(BRIDATOEnrProfilfct_arbo filsAAjouter)
        {
            // Ajout d'un fils s'il n'existe pas déjà
            if (!fils.ContainsKey(filsAAjouter.sCode))
            {
                // The parent is set only for a new child. A second child with the same code is
                // ignored, and the first one is kept.
                filsAAjouter.Parent = this;
                fils.Add(filsAAjouter.sCode, filsAAjouter);
            }
            // The array is rebuilt even when nothing was added. Its order follows the dictionary
            // and is not guaranteed to follow insertion order.
            Fils = fils.Values.Cast<BRIDATOEnrProfilfct_arbo>().ToArray();
        }
    }

}
