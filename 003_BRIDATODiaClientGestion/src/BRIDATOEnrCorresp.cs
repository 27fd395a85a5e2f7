using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Enregistrement de la table CORRESP (correspondant d'un dossier).
    /// </summary>
    [BRIDATOAttributTableBdd("CORRESP", false, false)]
    public class BRIDATOEnrCorresp : BRIDATOEnr
    {
        /// <summary>
        /// Clé CORRESP.COR_ID (donnée par la base à la création).
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COR_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private long private_idId = 0;
        /// <summary>
        /// Code du correspondant, unique et non numérique (voir SauvegarderCorrespondant).
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COR_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 10)]
        private String private_sCode = "";
        /// <summary>
        /// Titre du correspondant (relation "titres").
        /// </summary>
        [BRIDATOAttributCleExterneBdd("titres", "CORRESP.TITRE_CODE", "TITRE.TITRE_CODE", 0, 7)]
        private BRIDATOEnrTitre private_oTitre = null;
        [BRIDATOAttributRubriqueBdd("COR_NOM", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 50)]
        private String private_sNom = "";
        [BRIDATOAttributRubriqueBdd("COR_PRENOM", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 50)]
        private String private_sPrenom = "";
        /// <summary>
        /// Téléphones et fax, coupés à 20 caractères.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COR_TEL1", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 20)]
        private String private_sTel1 = "";
        [BRIDATOAttributRubriqueBdd("COR_GSM", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 20)]
        private String private_sGsm = "";
        [BRIDATOAttributRubriqueBdd("COR_FAX", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 20)]
        private String private_sFax = "";
        [BRIDATOAttributRubriqueBdd("COR_EMAIL", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 100)]
        private String private_sEmail = "";
        /// <summary>
        /// Date et heure de dernière modification de la fiche (AAAAMMJJHHMMSS), comparée à la photo locale.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COR_DATEHEURE_MODIF", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 14)]
        private String private_dhDateheureModif = "";
        /// <summary>
        /// Critère du correspondant (relation "critcors").
        /// </summary>
        [BRIDATOAttributCleExterneBdd("critcors", "CORRESP.CRITCOR_CODE", "CRITCOR.CRITCOR_CODE", 0, 7)]
        private BRIDATOEnrCritcor private_oCritcor = null;

        /// <summary>Constructeur</summary>
        public BRIDATOEnrCorresp()
            : base()
        { }

        /// <summary>Retourne le type (TableBdd) associé</summary>
        public override Type getTypeBRIDATOTable()
        { return typeof(BRIDATOTableCorresp); }

        /// <summary>Retourne l'identifiant</summary>
        public override string ToString()
        { return private_idId.ToString(); }

        /// <summary>
        /// Utilisateur web du correspondant et ses rôles, renseigné par le métier ; pas de rubrique en base.
        /// </summary>
        public BRIDATOEnrWebuser_isuite Webuser { get; set; }

        /// <summary>Accesseur de la propriété idId</summary>
        public long idId { get { return private_idId; } set { if (value != private_idId) { private_idId = value; AjouteHistoriqueModification("private_idId"); } } }

        /// <summary>Accesseur de la propriété sCode</summary>
        public String sCode { get { return private_sCode; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sCode) { if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10); private_sCode = value; AjouteHistoriqueModification("private_sCode"); } } }

        /// <summary>Accesseur de la propriété oTitre</summary>
        public BRIDATOEnrTitre oTitre { get { return private_oTitre; } set { if (!Object.ReferenceEquals(value, private_oTitre)) { private_oTitre = value; AjouteHistoriqueModification("private_oTitre"); } } }

        /// <summary>Accesseur de la propriété sNom</summary>
        public String sNom { get { return private_sNom; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sNom) { if (!string.IsNullOrEmpty(value) && value.Length > 50) value = value.Substring(0, 50); private_sNom = value; AjouteHistoriqueModification("private_sNom"); } } }

        /// <summary>Accesseur de la propriété sPrenom</summary>
        public String sPrenom { get { return private_sPrenom; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sPrenom) { if (!string.IsNullOrEmpty(value) && value.Length > 50) value = value.Substring(0, 50); private_sPrenom = value; AjouteHistoriqueModification("private_sPrenom"); } } }

        /// <summary>Accesseur de la propriété sTel1</summary>
        public String sTel1 { get { return private_sTel1; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sTel1) { if (!string.IsNullOrEmpty(value) && value.Length > 20) value = value.Substring(0, 20); private_sTel1 = value; AjouteHistoriqueModification("private_sTel1"); } } }

        /// <summary>Accesseur de la propriété sGsm</summary>
        public String sGsm { get { return private_sGsm; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sGsm) { if (!string.IsNullOrEmpty(value) && value.Length > 20) value = value.Substring(0, 20); private_sGsm = value; AjouteHistoriqueModification("private_sGsm"); } } }

        /// <summary>Accesseur de la propriété sFax</summary>
        public String sFax { get { return private_sFax; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sFax) { if (!string.IsNullOrEmpty(value) && value.Length > 20) value = value.Substring(0, 20); private_sFax = value; AjouteHistoriqueModification("private_sFax"); } } }

        /// <summary>Accesseur de la propriété sEmail</summary>
        public String sEmail { get { return private_sEmail; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sEmail) { if (!string.IsNullOrEmpty(value) && value.Length > 100) value = value.Substring(0, 100); private_sEmail = value; AjouteHistoriqueModification("private_sEmail"); } } }

        /// <summary>Accesseur de la propriété dhDateheureModif</summary>
        public String dhDateheureModif { get { return private_dhDateheureModif; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_dhDateheureModif) { if (!string.IsNullOrEmpty(value) && value.Length > 14) value = value.Substring(0, 14); private_dhDateheureModif = value; AjouteHistoriqueModification("private_dhDateheureModif"); } } }

        /// <summary>Accesseur de la propriété oCritcor</summary>
        public BRIDATOEnrCritcor oCritcor { get { return private_oCritcor; } set { if (!Object.ReferenceEquals(value, private_oCritcor)) { private_oCritcor = value; AjouteHistoriqueModification("private_oCritcor"); } } }
    }
}
