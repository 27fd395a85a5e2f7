using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Enregistrement associ? ? la table CATEGORIE_TACHE
    /// </summary>
    [BRIDATO.SQL.BRIDATOAttributTableBdd("CATEGORIE_TACHE", false, false)]
    public class BRIDATOEnrCategorie_tache : BRIDATO.SQL.BRIDATOEnr
    {
        #region Constructeurs
        public BRIDATOEnrCategorie_tache()
            : base()
        {
        }
        #endregion

        #region Accesseurs
        /// <summary>
        /// Retourne le type de la table li?e ? cet enregistrement
        /// </summary>
        /// <returns>Type de la table</returns>
        public override Type getTypeBRIDATOTable() { return typeof(BRIDATOTableCategorie_tache); }

        /// <summary>
        /// Conversion en chaine de caract?re de l'enregistrement
        /// </summary>
        /// <returns>Chaine de caract?re correspondant a l'enregistrement</returns>
        public override string ToString() { return private_sCode.ToString(); }

        /// <summary>
        /// Code CATEGORIE_TACHE typage pour set ? ne pas utiliser autre chose
        ///Code unique identifiant une cat?gorie de t?che
        /// </summary>
        public string sCode
        {
            get { return private_sCode; }
            set { if (string.IsNullOrEmpty(value)) value = ""; if (value != this.private_sCode) { if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10); private_sCode = value; AjouteHistoriqueModification("private_sCode"); } }
        }
        /// <summary>
        /// CATEGORIE_TACHE.TACHE_CODE
        /// Code de la tache li?e ? la cat?gorie de t?che
        /// </summary>
        public BRIDATOEnrTache oTache
        {
            get { return private_oTache; }
            set { if (value != this.private_oTache) { private_oTache = value; AjouteHistoriqueModification("private_oTache"); } }
        }
        /// <summary>
        /// Libell? correspondant ? la cat?gorie
        /// </summary>
        public string sLibelle
        {
            get { return private_sLibelle; }
            set { if (string.IsNullOrEmpty(value)) value = ""; if (value != this.private_sLibelle) { if (!string.IsNullOrEmpty(value) && value.Length > 50) value = value.Substring(0, 50); private_sLibelle = value; AjouteHistoriqueModification("private_sLibelle"); } }
        }
        /// <summary>
        /// Code mission associ? ? la cat?gorie
        /// </summary>
        public string sMissCode
        {
            get { return private_sMissCode; }
            set { if (string.IsNullOrEmpty(value)) value = ""; if (value != this.private_sMissCode) { if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10); private_sMissCode = value; AjouteHistoriqueModification("private_sMissCode"); } }
        }
        /// <summary>
        /// Code presation associ? ? la cat?gorie 
        /// </summary>
        public string sPrestCode
        {
            get { return private_sPrestCode; }
            set { if (string.IsNullOrEmpty(value)) value = ""; if (value != this.private_sPrestCode) { if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10); private_sPrestCode = value; AjouteHistoriqueModification("private_sPrestCode"); } }
        }
        /// <summary>
        /// Num?ro de l exercice associ?e ? la cat?gorie
        /// </summary>
        public int iExercice
        {
            get { return private_iExercice; }
            set { if (value != this.private_iExercice) { private_iExercice = value; AjouteHistoriqueModification("private_iExercice"); } }
        }
        #endregion

        #region Attributs
        /// <summary>
        /// Code unique identifiant une cat?gorie de t?che
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CATEG_CODE", true, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 6, 10)]
        private string private_sCode = "";

        /// <summary>
        /// Libell? correspondant ? la cat?gorie
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CATEG_LIBELLE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 94, 50)]
        private string private_sLibelle = "";
        /// <summary>
        /// Code mission associ? ? la cat?gorie
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("MISS_CODE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 1000, 10)]
        private string private_sMissCode = "";
        /// <summary>
        /// Code presation associ? ? la cat?gorie 
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("PREST_CODE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 1000, 10)]
        private string private_sPrestCode = "";
        /// <summary>
        /// Num?ro de l exercice associ?e ? la cat?gorie
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CATEG_I_EXERCICE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 1000, 0)]
        private int private_iExercice;
        /// <summary>
        /// CATEGORIE_TACHE.TACHE_CODE
        /// Code de la tache li?e ? la cat?gorie de t?che
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributCleExterneBdd("taches", "CATEGORIE_TACHE.TACHE_CODE", "TACHE.TACHE_CODE", BRIDATOAttributCleExterneBdd.BRIDATO_TYPE_JOINTURE.NONINITIALISE, 6)]
        private BRIDATOEnrTache private_oTache;
        #endregion
    }
}
