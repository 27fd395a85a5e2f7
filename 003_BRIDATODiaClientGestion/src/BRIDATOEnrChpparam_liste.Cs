using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Enregistrement associ? ? la table CHPPARAM_LISTE
    /// </summary>
    [BRIDATO.SQL.BRIDATOAttributTableBdd("CHPPARAM_LISTE", false, false)]
    public class BRIDATOEnrChpparam_liste : BRIDATO.SQL.BRIDATOEnr
    {
        #region Constructeurs
        public BRIDATOEnrChpparam_liste()
            : base()
        {
        }
        #endregion

        #region Accesseurs
        /// <summary>
        /// Retourne le type de la table li?e ? cet enregistrement
        /// </summary>
        /// <returns>Type de la table</returns>
        public override Type getTypeBRIDATOTable() { return typeof(BRIDATOTableChpparam_liste); }

        /// <summary>
        /// Conversion en chaine de caract?re de l'enregistrement
        /// </summary>
        /// <returns>Chaine de caract?re correspondant a l'enregistrement</returns>
        public override string ToString() { return private_idId.ToString(); }

        /// <summary>
        /// idId typage pour set ? ne pas utiliser autre chose
        ///Identifiant unique l?? ? cette table
        /// </summary>
        public long idId
        {
            get { return private_idId; }
            set { if (value != this.private_idId) { private_idId = value; AjouteHistoriqueModification("private_idId"); } }
        }
        /// <summary>
        /// sCodeRubrique typage pour set ? ne pas utiliser autre chose
        ///Code qui permettra de r?cup?rer toutes les options
        ///dans le DiaClient, on pourra alors faire un renvoi interne dans le MFC sur ces rubriques. Par exemple sur la rubrique : ADR_CODE_PAYS
        ///Les codes seront donc : ADR_CODE_PAYS pour la march? FRA, DEU ?
        ///CP_ACDCOMPTE_NATURE pour tous les types de natures sur les comptes, etc
        /// </summary>
        public string sCodeRubrique
        {
            get { return private_sCodeRubrique; }
            set { if (string.IsNullOrEmpty(value)) value = ""; if (value != this.private_sCodeRubrique) { if (!string.IsNullOrEmpty(value) && value.Length > 100) value = value.Substring(0, 100); private_sCodeRubrique = value; AjouteHistoriqueModification("private_sCodeRubrique"); } }
        }
        /// <summary>
        /// sCode typage pour set ? ne pas utiliser autre chose
        ///Code sp?cifique, par exemple FRA
        /// </summary>
        public string sCode
        {
            get { return private_sCode; }
            set { if (string.IsNullOrEmpty(value)) value = ""; if (value != this.private_sCode) { if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10); private_sCode = value; AjouteHistoriqueModification("private_sCode"); } }
        }
        /// <summary>
        /// iOrdre typage pour set ? ne pas utiliser autre chose
        ///Ordre technique afin de spr?cifier les coditions dans le MFC
        ///Pas tr?s recommand?
        /// </summary>
        public int iOrdre
        {
            get { return private_iOrdre; }
            set { if (value != this.private_iOrdre) { private_iOrdre = value; AjouteHistoriqueModification("private_iOrdre"); } }
        }
        /// <summary>
        /// sLibelle typage pour set ? ne pas utiliser autre chose
        ///Libell? associ? au code
        /// </summary>
        public string sLibelle
        {
            get { return private_sLibelle; }
            set { if (string.IsNullOrEmpty(value)) value = ""; if (value != this.private_sLibelle) { if (!string.IsNullOrEmpty(value) && value.Length > 100) value = value.Substring(0, 100); private_sLibelle = value; AjouteHistoriqueModification("private_sLibelle"); } }
        }
        #endregion

        #region Attributs
        /// <summary>
        /// idId typage pour set ? ne pas utiliser autre chose
        ///Identifiant unique l?? ? cette table
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CPLST_ID", true, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 2, 0)]
        private long private_idId;
        /// <summary>
        /// sCodeRubrique typage pour set ? ne pas utiliser autre chose
        ///Code qui permettra de r?cup?rer toutes les options
        ///dans le DiaClient, on pourra alors faire un renvoi interne dans le MFC sur ces rubriques. Par exemple sur la rubrique : ADR_CODE_PAYS
        ///Les codes seront donc : ADR_CODE_PAYS pour la march? FRA, DEU ?
        ///CP_ACDCOMPTE_NATURE pour tous les types de natures sur les comptes, etc
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CPLST_CODE_RUBRIQUE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 2, 100)]
        private string private_sCodeRubrique = "";
        /// <summary>
        /// sCode typage pour set ? ne pas utiliser autre chose
        ///Code sp?cifique, par exemple FRA
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CPLST_CODE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 12, 10)]
        private string private_sCode = "";
        /// <summary>
        /// iOrdre typage pour set ? ne pas utiliser autre chose
        ///Ordre technique afin de spr?cifier les coditions dans le MFC
        ///Pas tr?s recommand?
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CPLST_I_ORDRE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 12, 0)]
        private int private_iOrdre;
        /// <summary>
        /// sLibelle typage pour set ? ne pas utiliser autre chose
        ///Libell? associ? au code
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CPLST_LIBELLE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 2, 100)]
        private string private_sLibelle = "";

        #endregion
    }
}
