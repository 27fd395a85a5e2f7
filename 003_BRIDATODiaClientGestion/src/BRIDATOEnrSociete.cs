using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Enregistrement de la table SOCIETE (société du cabinet).
    /// </summary>
    [BRIDATOAttributTableBdd("SOCIETE", false, false)]
    public class BRIDATOEnrSociete : BRIDATOEnr
    {
        /// <summary>
        /// Clé SOCIETE.SOC_CODE, visée par les clés externes "societes" d'ADRESSE et de COLLAB.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("SOC_CODE", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 10)]
        private String private_sCode = "";
        /// <summary>
        /// Nom de la société, renvoyé par getLibelle.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("SOC_NOM", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 50)]
        private String private_sNom = "";
        /// <summary>
        /// Titre de la société (relation "titres").
        /// </summary>
        [BRIDATOAttributCleExterneBdd("titres", "SOCIETE.TITRE_CODE", "TITRE.TITRE_CODE", 0, 7)]
        private BRIDATOEnrTitre private_oTitre = null;
        /// <summary>
        /// Préfixe de la comptabilité (variable CABCOMPTA, filtre des dossiers).
        /// </summary>
        [BRIDATOAttributRubriqueBdd("SOC_PREFIXE_CPTA", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 10)]
        private String private_sPrefixeCpta = "";
        /// <summary>
        /// Date de validation de la comptabilité auxiliaire (AAAAMMJJ).
        /// </summary>
        [BRIDATOAttributRubriqueBdd("SOC_DATE_VALIDCOMPTAAUX", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 8)]
        private String private_dDateValidcomptaaux = "";
        /// <summary>
        /// Dates de début et de fin de l'exercice en cours (AAAAMMJJ).
        /// </summary>
        [BRIDATOAttributRubriqueBdd("SOC_DATE_DEBUTEXO", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 8)]
        private String private_dDateDebutexo = "";
        [BRIDATOAttributRubriqueBdd("SOC_DATE_FINEXO", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 8)]
        private String private_dDateFinexo = "";
        /// <summary>
        /// Adresse (ADR_ID) de production de la société.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_ID_PRODUCTION", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private long private_idAdrProduction = 0;

        /// <summary>Constructeur</summary>
        public BRIDATOEnrSociete()
            : base()
        { }

        /// <summary>Retourne le type (TableBdd) associé</summary>
        public override Type getTypeBRIDATOTable()
        { return typeof(BRIDATOTableSociete); }

        /// <summary>Retourne le code</summary>
        public override string ToString()
        { return private_sCode.ToString(); }

        /// <summary>
        /// Libellé de la société : son nom.
        /// </summary>
        public string getLibelle()
        { return this.sNom; }

        /// <summary>Accesseur de la propriété sCode</summary>
        public String sCode { get { return private_sCode; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sCode) { if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10); private_sCode = value; AjouteHistoriqueModification("private_sCode"); } } }

        /// <summary>Accesseur de la propriété sNom</summary>
        public String sNom { get { return private_sNom; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sNom) { if (!string.IsNullOrEmpty(value) && value.Length > 50) value = value.Substring(0, 50); private_sNom = value; AjouteHistoriqueModification("private_sNom"); } } }

        /// <summary>Accesseur de la propriété oTitre</summary>
        public BRIDATOEnrTitre oTitre { get { return private_oTitre; } set { if (!Object.ReferenceEquals(value, private_oTitre)) { private_oTitre = value; AjouteHistoriqueModification("private_oTitre"); } } }

        /// <summary>Accesseur de la propriété sPrefixeCpta</summary>
        public String sPrefixeCpta { get { return private_sPrefixeCpta; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sPrefixeCpta) { if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10); private_sPrefixeCpta = value; AjouteHistoriqueModification("private_sPrefixeCpta"); } } }

        /// <summary>Accesseur de la propriété dDateValidcomptaaux</summary>
        public String dDateValidcomptaaux { get { return private_dDateValidcomptaaux; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_dDateValidcomptaaux) { if (!string.IsNullOrEmpty(value) && !BRIDATO.Util.BRIDATODate.DateValide(value, BRIDATO.Util.BRIDATODate.Format.Date)) throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Date de validation de la compta aux) "); private_dDateValidcomptaaux = value; AjouteHistoriqueModification("private_dDateValidcomptaaux"); } } }

        /// <summary>Accesseur de la propriété dDateDebutexo</summary>
        public String dDateDebutexo { get { return private_dDateDebutexo; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_dDateDebutexo) { if (!string.IsNullOrEmpty(value) && !BRIDATO.Util.BRIDATODate.DateValide(value, BRIDATO.Util.BRIDATODate.Format.Date)) throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Date de début d'exercice) "); private_dDateDebutexo = value; AjouteHistoriqueModification("private_dDateDebutexo"); } } }

        /// <summary>Accesseur de la propriété dDateFinexo</summary>
        public String dDateFinexo { get { return private_dDateFinexo; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_dDateFinexo) { if (!string.IsNullOrEmpty(value) && !BRIDATO.Util.BRIDATODate.DateValide(value, BRIDATO.Util.BRIDATODate.Format.Date)) throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Date de fin d'exercice) "); private_dDateFinexo = value; AjouteHistoriqueModification("private_dDateFinexo"); } } }

        /// <summary>Accesseur de la propriété idAdrProduction</summary>
        public long idAdrProduction { get { return private_idAdrProduction; } set { if (value != private_idAdrProduction) { private_idAdrProduction = value; AjouteHistoriqueModification("private_idAdrProduction"); } } }
    }
}
