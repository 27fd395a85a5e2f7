using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Enregistrement associ?e ? la table BUDGET
    /// </summary>
    [BRIDATO.SQL.BRIDATOAttributTableBdd("BUDGET", false, false)]
    public class BRIDATOEnrBudget : BRIDATO.SQL.BRIDATOEnr
    {
        #region Constructeurs
        public BRIDATOEnrBudget()
            : base()
        {
        }
        #endregion

        #region Accesseurs
        /// <summary>
        /// Retourne le type de la table li?e ? cet enregistrement
        /// </summary>
        /// <returns>Type de la table</returns>
        public override Type getTypeBRIDATOTable() { return typeof(BRIDATOTableBudget); }

        /// <summary>
        /// Conversion en chaine de caract?re de l'enregistrement
        /// </summary>
        /// <returns>Chaine de caract?re correspondant a l'enregistrement</returns>
        public override string ToString() { return private_idId.ToString(); }

        /// <summary>
        /// Identifiant id_id unique correspondant ? ce budget
        /// </summary>
        public long idId
        {
            get { return private_idId; }
            set { if (value != this.private_idId) { private_idId = value; AjouteHistoriqueModification("private_idId"); } }
        }
        /// <summary>
        /// Identifiant id_id unique correspondant ? l'adresse associ?e ? ce budget
        /// </summary>
        public long idAdr
        {
            get { return private_idAdr; }
            set { if (value != this.private_idAdr) { private_idAdr = value; AjouteHistoriqueModification("private_idAdr"); } }
        }
        /// <summary>
        /// Code exercice associ? ? ce budget 
        /// </summary>
        public string sExoCode
        {
            get { return private_sExoCode; }
            set { if (string.IsNullOrEmpty(value)) value = ""; if (value != this.private_sExoCode) { if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10); private_sExoCode = value; AjouteHistoriqueModification("private_sExoCode"); } }
        }
        /// <summary>
        /// Identifiant id_id unique correspondant ? la mission associ?e ? ce budget
        /// </summary>
        public long idMiss
        {
            get { return private_idMiss; }
            set { if (value != this.private_idMiss) { private_idMiss = value; AjouteHistoriqueModification("private_idMiss"); } }
        }
        /// <summary>
        /// Code mission associ?e au budget 
        /// </summary>
        public string sMissCode
        {
            get { return private_sMissCode; }
            set { if (string.IsNullOrEmpty(value)) value = ""; if (value != this.private_sMissCode) { if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10); private_sMissCode = value; AjouteHistoriqueModification("private_sMissCode"); } }
        }
        /// <summary>
        /// Code de la prestation associ?e au budget 
        /// </summary>
        public string sPrestCode
        {
            get { return private_sPrestCode; }
            set { if (string.IsNullOrEmpty(value)) value = ""; if (value != this.private_sPrestCode) { if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10); private_sPrestCode = value; AjouteHistoriqueModification("private_sPrestCode"); } }
        }
        /// <summary>
        /// Code colalborateur associ? ? ce budget 
        /// </summary>
        public string sColCode
        {
            get { return private_sColCode; }
            set { if (string.IsNullOrEmpty(value)) value = ""; if (value != this.private_sColCode) { if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10); private_sColCode = value; AjouteHistoriqueModification("private_sColCode"); } }
        }
        /// <summary>
        /// Ann?e et mois correspondant au budget au format aaaamm 
        /// </summary>
        public string sAaaamm
        {
            get { return private_sAaaamm; }
            set { if (string.IsNullOrEmpty(value)) value = ""; if (value != this.private_sAaaamm) { if (!string.IsNullOrEmpty(value) && value.Length > 6) value = value.Substring(0, 6); private_sAaaamm = value; AjouteHistoriqueModification("private_sAaaamm"); } }
        }
        /// <summary>
        /// Quantit? affect?e au budget 
        /// </summary>
        public decimal rQte
        {
            get { return private_rQte; }
            set { if (value != this.private_rQte) { private_rQte = value; AjouteHistoriqueModification("private_rQte"); } }
        }
        /// <summary>
        /// Montant affect? au budget
        /// </summary>
        public double rM
        {
            get { return private_rM; }
            set { if (value != this.private_rM) { private_rM = value; AjouteHistoriqueModification("private_rM"); } }
        }
        /// <summary>
        /// Prix de vente affect? au budget 
        /// </summary>
        public decimal rPv
        {
            get { return private_rPv; }
            set { if (value != this.private_rPv) { private_rPv = value; AjouteHistoriqueModification("private_rPv"); } }
        }
        /// <summary>
        /// Prix de revient affect? au budget 
        /// </summary>
        public decimal rPr
        {
            get { return private_rPr; }
            set { if (value != this.private_rPr) { private_rPr = value; AjouteHistoriqueModification("private_rPr"); } }
        }
        /// <summary>
        /// Quantit? avanc?e correspondant au budget 
        /// </summary>
        public decimal rQteAvance
        {
            get { return private_rQteAvance; }
            set { if (value != this.private_rQteAvance) { private_rQteAvance = value; AjouteHistoriqueModification("private_rQteAvance"); } }
        }
        /// <summary>
        /// Dur?e avanc?e correspondante au budget 
        /// </summary>
        public double rAvance
        {
            get { return private_rAvance; }
            set { if (value != this.private_rAvance) { private_rAvance = value; AjouteHistoriqueModification("private_rAvance"); } }
        }
        /// <summary>
        /// Libell? de la prestation ? facturer 
        /// </summary>
        public string sLibPrestCode
        {
            get { return private_sLibPrestCode; }
            set { if (string.IsNullOrEmpty(value)) value = ""; if (value != this.private_sLibPrestCode) { if (!string.IsNullOrEmpty(value) && value.Length > 50) value = value.Substring(0, 50); private_sLibPrestCode = value; AjouteHistoriqueModification("private_sLibPrestCode"); } }
        }
        #endregion

        #region Attributs
        /// <summary>
        /// Identifiant id_id unique correspondant ? ce budget
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("BUD_ID", true, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 6, 0)]
        private long private_idId;
        /// <summary>
        /// Identifiant id_id unique correspondant ? l'adresse associ?e ? ce budget
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("ADR_ID", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 350, 0)]
        private long private_idAdr;

        /// <summary>
        /// Code exercice associ? ? ce budget 
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("EXO_CODE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 6, 10)]
        private string private_sExoCode = "";
        /// <summary>
        /// Identifiant id_id unique correspondant ? la mission associ?e ? ce budget
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("MISS_ID", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 6, 0)]
        private long private_idMiss;
        /// <summary>
        /// Code mission associ?e au budget 
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("MISS_CODE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 6, 10)]
        private string private_sMissCode = "";
        /// <summary>
        /// Code de la prestation associ?e au budget 
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("PREST_CODE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 6, 10)]
        private string private_sPrestCode = "";
        /// <summary>
        /// Code colalborateur associ? ? ce budget 
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("COL_CODE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 4, 10)]
        private string private_sColCode = "";
        /// <summary>
        /// Ann?e et mois correspondant au budget au format aaaamm 
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("BUD_AAAAMM", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 4, 6)]
        private string private_sAaaamm = "";
        /// <summary>
        /// Quantit? affect?e au budget 
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("BUD_M_QTE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 4, 0)]
        private decimal private_rQte;
        /// <summary>
        /// Montant affect? au budget
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("BUD_M_DUREE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 352, 0)]
        private double private_rM;
        /// <summary>
        /// Prix de vente affect? au budget 
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("BUD_M_PV", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 4, 0)]
        private decimal private_rPv;
        /// <summary>
        /// Prix de revient affect? au budget 
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("BUD_M_PR", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 4, 0)]
        private decimal private_rPr;
        /// <summary>
        /// Quantit? avanc?e correspondant au budget 
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("BUD_M_QTE_AVANCE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 4, 0)]
        private decimal private_rQteAvance;
        /// <summary>
        /// Dur?e avanc?e correspondante au budget 
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("BUD_DUREE_AVANCE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 5, 0)]
        private double private_rAvance;
        /// <summary>
        /// Libell? de la prestation ? facturer 
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("BUD_LIB_PREST_CODE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.UTILISATEUR, true, false, 153, 50)]
        private string private_sLibPrestCode = "";

        #endregion
    }
}
