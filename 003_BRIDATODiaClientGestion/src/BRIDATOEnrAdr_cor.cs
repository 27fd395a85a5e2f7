using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Enregistrement de la table ADR_COR : liaison entre un dossier (ADRESSE) et un correspondant (CORRESP),
    /// avec le rôle du correspondant (AC_I_TYPE) et sa fonction.
    /// </summary>
    [BRIDATOAttributTableBdd("ADR_COR", false, false)]
    public class BRIDATOEnrAdr_cor : BRIDATOEnr
    {
        /// <summary>
        /// Clé ADR_COR.AC_ID (donnée par la base à la création).
        /// </summary>
        [BRIDATOAttributRubriqueBdd("AC_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private long private_idId = 0;
        /// <summary>
        /// Dossier lié (relation "adresses").
        /// </summary>
        [BRIDATOAttributCleExterneBdd("adresses", "ADR_COR.ADR_ID", "ADRESSE.ADR_ID", 0, 7)]
        private BRIDATOEnrAdresse private_oAdresse = null;
        /// <summary>
        /// Correspondant lié (relation "corresps").
        /// </summary>
        [BRIDATOAttributCleExterneBdd("corresps", "ADR_COR.COR_ID", "CORRESP.COR_ID", 0, 7)]
        private BRIDATOEnrCorresp private_oCorresp = null;
        /// <summary>
        /// Fonction du correspondant dans le dossier (relation "fonctions").
        /// </summary>
        [BRIDATOAttributCleExterneBdd("fonctions", "ADR_COR.FONC_CODE", "FONCTION.FONC_CODE", 0, 7)]
        private BRIDATOEnrFonction private_oFonction = null;
        /// <summary>
        /// Rôle du correspondant (BRIDATOEnumTypeCorrespondant / BRIDATOEnumAdrCorType).
        /// </summary>
        [BRIDATOAttributRubriqueBdd("AC_I_TYPE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private int private_iType = 0;
        /// <summary>
        /// Libellé libre de la fonction, prioritaire sur celui de la fonction liée.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_COR_FONC_LIBELLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 50)]
        private String private_sAdrCorFoncLibelle = "";
        /// <summary>
        /// Code du collaborateur de la liaison.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 10)]
        private String private_sCol = "";

        /// <summary>Constructeur</summary>
        public BRIDATOEnrAdr_cor()
            : base()
        { }

        /// <summary>Retourne le type (TableBdd) associé</summary>
        public override Type getTypeBRIDATOTable()
        { return typeof(BRIDATOTableAdr_cor); }

        /// <summary>Retourne l'identifiant</summary>
        public override string ToString()
        { return private_idId.ToString(); }

        /// <summary>Accesseur de la propriété idId</summary>
        public long idId { get { return private_idId; } set { if (value != private_idId) { private_idId = value; AjouteHistoriqueModification("private_idId"); } } }

        /// <summary>Accesseur de la propriété oAdresse</summary>
        public BRIDATOEnrAdresse oAdresse { get { return private_oAdresse; } set { if (!Object.ReferenceEquals(value, private_oAdresse)) { private_oAdresse = value; AjouteHistoriqueModification("private_oAdresse"); } } }

        /// <summary>Accesseur de la propriété oCorresp</summary>
        public BRIDATOEnrCorresp oCorresp { get { return private_oCorresp; } set { if (!Object.ReferenceEquals(value, private_oCorresp)) { private_oCorresp = value; AjouteHistoriqueModification("private_oCorresp"); } } }

        /// <summary>Accesseur de la propriété oFonction</summary>
        public BRIDATOEnrFonction oFonction { get { return private_oFonction; } set { if (!Object.ReferenceEquals(value, private_oFonction)) { private_oFonction = value; AjouteHistoriqueModification("private_oFonction"); } } }

        /// <summary>Accesseur de la propriété iType</summary>
        public int iType { get { return private_iType; } set { if (value != private_iType) { private_iType = value; AjouteHistoriqueModification("private_iType"); } } }

        /// <summary>Accesseur de la propriété sAdrCorFoncLibelle</summary>
        public String sAdrCorFoncLibelle { get { return private_sAdrCorFoncLibelle; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sAdrCorFoncLibelle) { if (!string.IsNullOrEmpty(value) && value.Length > 50) value = value.Substring(0, 50); private_sAdrCorFoncLibelle = value; AjouteHistoriqueModification("private_sAdrCorFoncLibelle"); } } }

        /// <summary>Accesseur de la propriété sCol</summary>
        public String sCol { get { return private_sCol; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sCol) { if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10); private_sCol = value; AjouteHistoriqueModification("private_sCol"); } } }
    }
}
