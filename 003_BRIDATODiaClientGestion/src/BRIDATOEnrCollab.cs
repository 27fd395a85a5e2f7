/*
 * Maps one row of table COLLAB onto an object whose private fields carry column attributes and
 * whose public properties guard every write. Each string setter turns null into "" and returns
 * early when the value is unchanged. Otherwise it either cuts the text to the column length or,
 * for the four date fields, throws BRIDATOEnrExceptionDateInvalide on a non-empty value that fails
 * the Format.Date check; it then stores the value and calls AjouteHistoriqueModification with the
 * field's name. Numeric, boolean, DateTime and linked-record setters skip the normalization but
 * keep the same change test and history call. Initiales, getLibelle and isSorti read these fields
 * to build display text and an exit status, and getTypeBRIDATOTable ties the record to
 * BRIDATOTableCollab.
 */
using BRIDATO.SQL;
using System;
using System.Text;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Binds this record class to table COLLAB; the matching table type, BRIDATOTableCollab, is the
    /// one getTypeBRIDATOTable returns.
    /// </summary>
    [BRIDATOAttributTableBdd("COLLAB", false, false)]
    public class BRIDATOEnrCollab : BRIDATOEnr
    {
        /// <summary>
        /// Builds up to two uppercase letters: the first character of sPrenom, then the first
        /// character of sNom. For prénom "abc" and nom "xyz" the result is "AX". If one name is
        /// empty its letter is left out, so prénom "" and nom "xyz" gives "X", and both empty gives
        /// "".
        /// </summary>
        public string Initiales
        {
            get
            {
                // The builder starts empty, so each name can be skipped on its own without leaving
                // a placeholder in the result.
                StringBuilder sb = new StringBuilder();
                // The null-or-empty test guards Substring(0, 1), which throws on an empty string;
                // since the setters store "" for null, an empty string is the usual missing case.
                if (!string.IsNullOrEmpty(sPrenom))
                {
                    // Only one UTF-16 character is taken and uppercased with the current culture's
                    // rules, so a prénom starting with a space contributes a space.
                    sb.Append(sPrenom.Substring(0, 1).ToUpper());
                }
                // Checked independently of the prénom, so a missing prénom never stops the nom
                // initial from being added.
                if (!string.IsNullOrEmpty(sNom))
                {
                    // Appended after the prénom letter, which fixes the order as prénom initial
                    // then nom initial.
                    sb.Append(sNom.Substring(0, 1).ToUpper());
                }
                // The returned string has length 0, 1 or 2, depending on how many of the two names
                // are non-empty.
                return sb.ToString();
            }
        }

        /// <summary>
        /// Formats a display label as nom then prénom separated by a space, prefixed by the title's
        /// short form when avecTitre is true and a title is linked. With sCourt "M.", nom "ABC" and
        /// prénom "Def", the default call gives "M. ABC Def" and getLibelle(false) gives "ABC Def".
        /// Parts are not trimmed, so an empty prénom leaves a trailing space.
        /// </summary>
        public string getLibelle(bool avecTitre = true)
        {
            // A null oTitre falls back to the untitled form even when avecTitre is true, so sCourt
            // is never read through a null reference; Object.ReferenceEquals bypasses any
            // overloaded == on the record type.
            if (!avecTitre || Object.ReferenceEquals(this.oTitre, null))
                return this.sNom + " " + this.sPrenom;
            else
                return this.oTitre.sCourt + " " + this.sNom + " " + this.sPrenom;
        }


        /// <summary>
        /// Returns true only when dDateSortie is set and strictly earlier than today. An exit date
        /// of yesterday gives true; an exit date of today or later gives false, and an empty exit
        /// date also gives false.
        /// </summary>
        public bool isSorti()
        {
            // Today's date is rendered as yyyyMMdd text and passed through the same
            // DateChaineVersDateTime conversion as the stored value, so both sides are parsed
            // identically before the comparison; the empty test first keeps "" away from that
            // conversion.
            if (!string.IsNullOrEmpty(this.dDateSortie))
                return (BRIDATO.Util.BRIDATODate.DateChaineVersDateTime(this.dDateSortie, BRIDATO.Util.BRIDATODate.Format.Date) < BRIDATO.Util.BRIDATODate.DateChaineVersDateTime(DateTime.Today.ToString("yyyyMMdd"), BRIDATO.Util.BRIDATODate.Format.Date));
            else
                return false;
        }

        /// <summary>
        /// Code column and the value ToString returns; it is the only column in this record whose
        /// second attribute argument is true. Its setter cuts text to 10 characters, the
        /// attribute's last argument, and the other string setters likewise truncate to their own
        /// column's last argument.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_CODE", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 7, 10)]
        private String private_sCode = "";
        /// <summary>
        /// Holds the linked title record rather than its code, pairing COLLAB.TITRE_CODE with
        /// TITRE.TITRE_CODE. The setter compares by reference, so assigning a different instance
        /// holding the same data still records a change. getLibelle reads its sCourt.
        /// </summary>
        [BRIDATOAttributCleExterneBdd("titres", "COLLAB.TITRE_CODE", "TITRE.TITRE_CODE", 0, 7)]
        private BRIDATOEnrTitre private_oTitre = null;
        /// <summary>
        /// Nom, cut to 50 characters on write; Initiales takes its second letter from here and
        /// getLibelle prints it before the prénom.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_NOM", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 50)]
        private String private_sNom = "";
        /// <summary>
        /// Prénom, also limited to 50 characters; it supplies the first letter of Initiales and
        /// follows the nom in getLibelle.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_PRENOM", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 50)]
        private String private_sPrenom = "";
        /// <summary>
        /// Plain int whose setter applies no range check; only a value different from the current
        /// one is stored and logged.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_I_TYPE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 7)]
        private int private_iType = 0;
        /// <summary>
        /// SERV_CODE value, cut to 10 characters like most code columns in this record.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("SERV_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 7, 10)]
        private String private_sServCode = "";
        /// <summary>
        /// Linked record joined through COLLAB.FONC_CODE and FONCTION.FONC_CODE, compared by
        /// reference in its setter exactly as oTitre is.
        /// </summary>
        [BRIDATOAttributCleExterneBdd("fonctions", "COLLAB.FONC_CODE", "FONCTION.FONC_CODE", 0, 7)]
        private BRIDATOEnrFonction private_oFonction = null;
        /// <summary>
        /// Cut to 30 characters on write; the separate COL_MOTPASSE_CRYPTE field further down
        /// accepts up to 200.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_MOTPASSE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 7, 30)]
        private String private_sMotpasse = "";
        /// <summary>
        /// First phone column, cut to 20 characters; COL_TEL2, COL_TELMOBILE, COL_FAX and COL_POSTE
        /// use the same limit.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_TEL1", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 20)]
        private String private_sTel1 = "";
        /// <summary>
        /// Second phone column, same 20-character cut and null-to-empty rule as COL_TEL1.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_TEL2", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 20)]
        private String private_sTel2 = "";
        /// <summary>
        /// Mobile number column, limited to 20 characters.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_TELMOBILE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 20)]
        private String private_sTelmobile = "";
        /// <summary>
        /// COL_FAX text, cut to 20 characters; its attribute carries 22 where the neighbouring
        /// phone columns carry 1.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_FAX", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 22, 20)]
        private String private_sFax = "";
        /// <summary>
        /// Up to 100 characters; the setter only turns null into "" and truncates, and it does not
        /// check the address format.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_EMAIL", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 22, 100)]
        private String private_sEmail = "";
        /// <summary>
        /// Field private_s maps to COL_MEMO and its setter caps the text at 65536 characters, the
        /// largest limit in this record.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_MEMO", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 65536)]
        private String private_s = "";
        /// <summary>
        /// COL_POSTE text, cut to 20 characters like the phone columns.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_POSTE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 20)]
        private String private_sPoste = "";
        /// <summary>
        /// Decimal setter compares by numeric value, so assigning 1.00m over a stored 1.0m counts
        /// as unchanged and records no history.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_M_CHIFFRE1", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private decimal private_rChiffre1 = 0;
        /// <summary>
        /// Second decimal column, with the same value-based change test as rChiffre1.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_M_CHIFFRE2", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private decimal private_rChiffre2 = 0;
        /// <summary>
        /// Free text column limited to 20 characters.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_TEXTE1", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 20)]
        private String private_sTexte1 = "";
        /// <summary>
        /// Second free text column, also limited to 20 characters.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_TEXTE2", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 20)]
        private String private_sTexte2 = "";
        /// <summary>
        /// List column limited to 30 characters; the setter does not check the value against any
        /// list.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_LISTE1", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 30)]
        private String private_sListe1 = "";
        /// <summary>
        /// Second list column, same 30-character limit and no membership check.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_LISTE2", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 30)]
        private String private_sListe2 = "";
        /// <summary>
        /// Stored as an 8-character date string rather than truncated. The setter throws
        /// BRIDATOEnrExceptionDateInvalide for any non-empty value that fails the Format.Date
        /// check, so a bad value is never stored.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_DATE_NAISSANCE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 8)]
        private String private_dDateNaissance = "";
        /// <summary>
        /// First address line, cut to 40 characters; the second and third lines share that limit.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_ADRESSE1", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 40)]
        private String private_sAdresse1 = "";
        /// <summary>
        /// Second address line, 40 characters at most.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_ADRESSE2", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 40)]
        private String private_sAdresse2 = "";
        /// <summary>
        /// Third address line, 40 characters at most.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_ADRESSE3", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 40)]
        private String private_sAdresse3 = "";
        /// <summary>
        /// Kept as text up to 10 characters, so leading zeros and letters in a postal code are
        /// preserved.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("POSTAL_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 10)]
        private String private_sPostalCode = "";
        /// <summary>
        /// COL_VILLE text, cut to 40 characters.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_VILLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 40)]
        private String private_sVille = "";
        /// <summary>
        /// COL_CODE_ADJOINT value, a plain code string cut to 10 characters rather than a linked
        /// record.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_CODE_ADJOINT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 10)]
        private String private_sCodeAdjoint = "";
        /// <summary>
        /// Linked company record joined through COLLAB.SOC_CODE and SOCIETE.SOC_CODE;
        /// SOC_CODE_FRAIS below is held as a plain code string instead.
        /// </summary>
        [BRIDATOAttributCleExterneBdd("societes", "COLLAB.SOC_CODE", "SOCIETE.SOC_CODE", 0, 45)]
        private BRIDATOEnrSociete private_oSociete = null;
        /// <summary>
        /// Exit date, validated by its setter the same way as dDateNaissance and never truncated;
        /// isSorti reads it, and "" means no exit date, which isSorti reports as false.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_DATE_SORTIE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 8)]
        private String private_dDateSortie = "";
        /// <summary>
        /// Entry date, validated with the Format.Date check like the other date fields; an invalid
        /// non-empty value throws before anything is stored or logged.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_DATE_ENTREE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 8)]
        private String private_dDateEntree = "";
        /// <summary>
        /// COL_MOTIFSORTI text, cut to 30 characters and stored independently of the exit date.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_MOTIFSORTI", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 30)]
        private String private_sMotifsorti = "";
        /// <summary>
        /// QUALIF_CODE value, cut to 10 characters.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("QUALIF_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 10)]
        private String private_sQualifCode = "";
        /// <summary>
        /// COL_SECT_ANA text, cut to 20 characters.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_SECT_ANA", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1, 20)]
        private String private_sSectAna = "";
        /// <summary>
        /// COL_EQUIV_AROB value, cut to 10 characters.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_EQUIV_AROB", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 7, 10)]
        private String private_sEquivArob = "";
        /// <summary>
        /// Boolean column; only a flip from the stored value records history.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_B_OLOOK", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 1)]
        private Boolean private_bOlook = false;
        /// <summary>
        /// Long column starting at 0; the setter stores any value without checks.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_ID_DERNIER", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 40)]
        private long private_idAdrDernier = 0;
        /// <summary>
        /// HOR_CODE value, cut to 10 characters.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("HOR_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 7, 10)]
        private String private_sHor = "";
        /// <summary>
        /// Boolean column, with the same change-only history rule as bOlook.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_B_PLANTHEOJOUR", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 13)]
        private Boolean private_bPlantheojour = false;
        /// <summary>
        /// Date column validated like the other dates; a bad value throws with a message naming the
        /// date de validation des temps.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_DATE_TEMPSVAL", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 32, 8)]
        private String private_dDateTempsval = "";
        /// <summary>
        /// COL_MATRICULE text, allowed up to 100 characters.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_MATRICULE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 32, 100)]
        private String private_sMatricule = "";
        /// <summary>
        /// PAYS_CODE allows 100 characters, ten times the limit of most other code columns here.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("PAYS_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 70, 100)]
        private String private_sPaysCode = "";
        /// <summary>
        /// LOCALIS_CODE value, cut to 10 characters.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("LOCALIS_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 92, 10)]
        private String private_sLocalis = "";
        /// <summary>
        /// COL_PASSWEB text, cut to 30 characters; COL_PASSWEB_CRYPTE below allows 200.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_PASSWEB", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 221, 30)]
        private String private_sPassweb = "";
        /// <summary>
        /// Int column whose setter stores any value that differs from the current one.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_I_MODECNXWEB", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 221)]
        private int private_iModecnxweb = 0;
        /// <summary>
        /// Company code stored as a 10-character string, unlike oSociete, which holds a linked
        /// record.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("SOC_CODE_FRAIS", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 270, 10)]
        private String private_sSocCodeFrais = "";
        /// <summary>
        /// Long column starting at 0, with no range check in its setter.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ACT_ID_PAIE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 271)]
        private long private_idActPaie = 0;
        /// <summary>
        /// COL_SECU_PAIE value, cut to 10 characters.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_SECU_PAIE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 300, 10)]
        private String private_sSecuPaie = "";
        /// <summary>
        /// COL_SECU_COMPTA value, cut to 10 characters.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_SECU_COMPTA", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 300, 10)]
        private String private_sSecuCompta = "";
        /// <summary>
        /// Has no initializer, so it starts at default(DateTime), which is DateTime.MinValue; it is
        /// the only column here using ACDSQLConst.NullDateTime instead of Null, and its setter
        /// applies no normalization.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_TIMESTP_PSYNC", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NullDateTime, true, false, 400)]
        private DateTime private_timestpPsync;
        /// <summary>
        /// COL_ICAL_PKEY text, cut to 40 characters.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_ICAL_PKEY", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 451, 40)]
        private String private_sIcalPkey = "";
        /// <summary>
        /// COL_MOTPASSE_CRYPTE text, cut to 200 characters, beside the 30-character COL_MOTPASSE.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_MOTPASSE_CRYPTE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 454, 200)]
        private String private_sMotpasseCrypte = "";
        /// <summary>
        /// COL_PASSWEB_CRYPTE text, cut to 200 characters, beside the 30-character COL_PASSWEB.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_PASSWEB_CRYPTE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 454, 200)]
        private String private_sPasswebCrypte = "";
        /// <summary>
        /// COL_SECU_GESCOM value, cut to 10 characters like the other SECU columns except
        /// COL_SECU_ACDPAIE.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_SECU_GESCOM", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 457, 10)]
        private String private_sSecuGescom = "";
        /// <summary>
        /// COL_MEG_USERKEY text, cut to 200 characters.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_MEG_USERKEY", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 503, 200)]
        private String private_sMegUserkey = "";
        /// <summary>
        /// Allowed 20 characters, twice the limit of the other SECU columns in this record.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_SECU_ACDPAIE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 900, 20)]
        private String private_sSecuAcdpaie = "";
        /// <summary>
        /// COL_HASH_WEB text, cut to 128 characters; as with every string field, null is stored as
        /// "".
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_HASH_WEB", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Null, true, false, 900, 128)]
        private String private_sHashWeb = "";




        /// <summary>Constructeur</summary>
        public BRIDATOEnrCollab()
            : base()
        { }
        /// <summary>Retourne le type (TableBdd) associé</summary>
        public override Type getTypeBRIDATOTable()
        { return typeof(BRIDATOTableCollab); }

        /// <summary>Méthode communautaire implicite</summary>
        public override string ToString()
        { return private_sCode.ToString(); }

        /// <summary>Accesseur de la propriété sCode</summary>
        public String sCode { get { return private_sCode; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sCode) { if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10); private_sCode = value; AjouteHistoriqueModification("private_sCode"); } } }

        /// <summary>Accesseur de la propriété oTitre</summary>
        public BRIDATOEnrTitre oTitre { get { return private_oTitre; } set { if (!Object.ReferenceEquals(value, private_oTitre)) { private_oTitre = value; AjouteHistoriqueModification("private_oTitre"); } } }

        /// <summary>Accesseur de la propriété sNom</summary>
        public String sNom { get { return private_sNom; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sNom) { if (!string.IsNullOrEmpty(value) && value.Length > 50) value = value.Substring(0, 50); private_sNom = value; AjouteHistoriqueModification("private_sNom"); } } }

        /// <summary>Accesseur de la propriété sPrenom</summary>
        public String sPrenom { get { return private_sPrenom; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sPrenom) { if (!string.IsNullOrEmpty(value) && value.Length > 50) value = value.Substring(0, 50); private_sPrenom = value; AjouteHistoriqueModification("private_sPrenom"); } } }

        /// <summary>Accesseur de la propriété iType</summary>
        public int iType { get { return private_iType; } set { if (value != private_iType) { private_iType = value; AjouteHistoriqueModification("private_iType"); } } }

        /// <summary>Accesseur de la propriété sServCode</summary>
        public String sServCode { get { return private_sServCode; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sServCode) { if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10); private_sServCode = value; AjouteHistoriqueModification("private_sServCode"); } } }

        /// <summary>Accesseur de la propriété oFonction</summary>
        public BRIDATOEnrFonction oFonction { get { return private_oFonction; } set { if (!Object.ReferenceEquals(value, private_oFonction)) { private_oFonction = value; AjouteHistoriqueModification("private_oFonction"); } } }

        /// <summary>Accesseur de la propriété sMotpasse</summary>
        public String sMotpasse { get { return private_sMotpasse; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sMotpasse) { if (!string.IsNullOrEmpty(value) && value.Length > 30) value = value.Substring(0, 30); private_sMotpasse = value; AjouteHistoriqueModification("private_sMotpasse"); } } }

        /// <summary>Accesseur de la propriété sTel1</summary>
        public String sTel1 { get { return private_sTel1; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sTel1) { if (!string.IsNullOrEmpty(value) && value.Length > 20) value = value.Substring(0, 20); private_sTel1 = value; AjouteHistoriqueModification("private_sTel1"); } } }

        /// <summary>Accesseur de la propriété sTel2</summary>
        public String sTel2 { get { return private_sTel2; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sTel2) { if (!string.IsNullOrEmpty(value) && value.Length > 20) value = value.Substring(0, 20); private_sTel2 = value; AjouteHistoriqueModification("private_sTel2"); } } }

        /// <summary>Accesseur de la propriété sTelmobile</summary>
        public String sTelmobile { get { return private_sTelmobile; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sTelmobile) { if (!string.IsNullOrEmpty(value) && value.Length > 20) value = value.Substring(0, 20); private_sTelmobile = value; AjouteHistoriqueModification("private_sTelmobile"); } } }

        /// <summary>Accesseur de la propriété sFax</summary>
        public String sFax { get { return private_sFax; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sFax) { if (!string.IsNullOrEmpty(value) && value.Length > 20) value = value.Substring(0, 20); private_sFax = value; AjouteHistoriqueModification("private_sFax"); } } }

        /// <summary>Accesseur de la propriété sEmail</summary>
        public String sEmail { get { return private_sEmail; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sEmail) { if (!string.IsNullOrEmpty(value) && value.Length > 100) value = value.Substring(0, 100); private_sEmail = value; AjouteHistoriqueModification("private_sEmail"); } } }

        /// <summary>Accesseur de la propriété s</summary>
        public String s { get { return private_s; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_s) { if (!string.IsNullOrEmpty(value) && value.Length > 65536) value = value.Substring(0, 65536); private_s = value; AjouteHistoriqueModification("private_s"); } } }

        /// <summary>Accesseur de la propriété sPoste</summary>
        public String sPoste { get { return private_sPoste; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sPoste) { if (!string.IsNullOrEmpty(value) && value.Length > 20) value = value.Substring(0, 20); private_sPoste = value; AjouteHistoriqueModification("private_sPoste"); } } }

        /// <summary>Accesseur de la propriété rChiffre1</summary>
        public decimal rChiffre1 { get { return private_rChiffre1; } set { if (value != private_rChiffre1) { private_rChiffre1 = value; AjouteHistoriqueModification("private_rChiffre1"); } } }

        /// <summary>Accesseur de la propriété rChiffre2</summary>
        public decimal rChiffre2 { get { return private_rChiffre2; } set { if (value != private_rChiffre2) { private_rChiffre2 = value; AjouteHistoriqueModification("private_rChiffre2"); } } }

        /// <summary>Accesseur de la propriété sTexte1</summary>
        public String sTexte1 { get { return private_sTexte1; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sTexte1) { if (!string.IsNullOrEmpty(value) && value.Length > 20) value = value.Substring(0, 20); private_sTexte1 = value; AjouteHistoriqueModification("private_sTexte1"); } } }

        /// <summary>Accesseur de la propriété sTexte2</summary>
        public String sTexte2 { get { return private_sTexte2; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sTexte2) { if (!string.IsNullOrEmpty(value) && value.Length > 20) value = value.Substring(0, 20); private_sTexte2 = value; AjouteHistoriqueModification("private_sTexte2"); } } }

        /// <summary>Accesseur de la propriété sListe1</summary>
        public String sListe1 { get { return private_sListe1; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sListe1) { if (!string.IsNullOrEmpty(value) && value.Length > 30) value = value.Substring(0, 30); private_sListe1 = value; AjouteHistoriqueModification("private_sListe1"); } } }

        /// <summary>Accesseur de la propriété sListe2</summary>
        public String sListe2 { get { return private_sListe2; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sListe2) { if (!string.IsNullOrEmpty(value) && value.Length > 30) value = value.Substring(0, 30); private_sListe2 = value; AjouteHistoriqueModification("private_sListe2"); } } }

        /// <summary>Accesseur de la propriété dDateNaissance</summary>
        public String dDateNaissance { get { return private_dDateNaissance; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_dDateNaissance) { if (!string.IsNullOrEmpty(value) && !BRIDATO.Util.BRIDATODate.DateValide(value, BRIDATO.Util.BRIDATODate.Format.Date)) throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Date de naissance) "); private_dDateNaissance = value; AjouteHistoriqueModification("private_dDateNaissance"); } } }

        /// <summary>Accesseur de la propriété sAdresse1</summary>
        public String sAdresse1 { get { return private_sAdresse1; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sAdresse1) { if (!string.IsNullOrEmpty(value) && value.Length > 40) value = value.Substring(0, 40); private_sAdresse1 = value; AjouteHistoriqueModification("private_sAdresse1"); } } }

        /// <summary>Accesseur de la propriété sAdresse2</summary>
        public String sAdresse2 { get { return private_sAdresse2; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sAdresse2) { if (!string.IsNullOrEmpty(value) && value.Length > 40) value = value.Substring(0, 40); private_sAdresse2 = value; AjouteHistoriqueModification("private_sAdresse2"); } } }

        /// <summary>Accesseur de la propriété sAdresse3</summary>
        public String sAdresse3 { get { return private_sAdresse3; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sAdresse3) { if (!string.IsNullOrEmpty(value) && value.Length > 40) value = value.Substring(0, 40); private_sAdresse3 = value; AjouteHistoriqueModification("private_sAdresse3"); } } }

        /// <summary>Accesseur de la propriété sPostalCode</summary>
        public String sPostalCode { get { return private_sPostalCode; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sPostalCode) { if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10); private_sPostalCode = value; AjouteHistoriqueModification("private_sPostalCode"); } } }

        /// <summary>Accesseur de la propriété sVille</summary>
        public String sVille { get { return private_sVille; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sVille) { if (!string.IsNullOrEmpty(value) && value.Length > 40) value = value.Substring(0, 40); private_sVille = value; AjouteHistoriqueModification("private_sVille"); } } }

        /// <summary>Accesseur de la propriété sCodeAdjoint</summary>
        public String sCodeAdjoint { get { return private_sCodeAdjoint; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sCodeAdjoint) { if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10); private_sCodeAdjoint = value; AjouteHistoriqueModification("private_sCodeAdjoint"); } } }

        /// <summary>Accesseur de la propriété oSociete</summary>
        public BRIDATOEnrSociete oSociete { get { return private_oSociete; } set { if (!Object.ReferenceEquals(value, private_oSociete)) { private_oSociete = value; AjouteHistoriqueModification("private_oSociete"); } } }

        /// <summary>Accesseur de la propriété dDateSortie</summary>
        public String dDateSortie { get { return private_dDateSortie; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_dDateSortie) { if (!string.IsNullOrEmpty(value) && !BRIDATO.Util.BRIDATODate.DateValide(value, BRIDATO.Util.BRIDATODate.Format.Date)) throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Date de sortie) "); private_dDateSortie = value; AjouteHistoriqueModification("private_dDateSortie"); } } }

        /// <summary>Accesseur de la propriété dDateEntree</summary>
        public String dDateEntree { get { return private_dDateEntree; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_dDateEntree) { if (!string.IsNullOrEmpty(value) && !BRIDATO.Util.BRIDATODate.DateValide(value, BRIDATO.Util.BRIDATODate.Format.Date)) throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Date d'entrée) "); private_dDateEntree = value; AjouteHistoriqueModification("private_dDateEntree"); } } }

        /// <summary>Accesseur de la propriété sMotifsorti</summary>
        public String sMotifsorti { get { return private_sMotifsorti; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sMotifsorti) { if (!string.IsNullOrEmpty(value) && value.Length > 30) value = value.Substring(0, 30); private_sMotifsorti = value; AjouteHistoriqueModification("private_sMotifsorti"); } } }

        /// <summary>Accesseur de la propriété sQualifCode</summary>
        public String sQualifCode { get { return private_sQualifCode; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sQualifCode) { if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10); private_sQualifCode = value; AjouteHistoriqueModification("private_sQualifCode"); } } }

        /// <summary>Accesseur de la propriété sSectAna</summary>
        public String sSectAna { get { return private_sSectAna; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sSectAna) { if (!string.IsNullOrEmpty(value) && value.Length > 20) value = value.Substring(0, 20); private_sSectAna = value; AjouteHistoriqueModification("private_sSectAna"); } } }

        /// <summary>Accesseur de la propriété sEquivArob</summary>
        public String sEquivArob { get { return private_sEquivArob; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sEquivArob) { if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10); private_sEquivArob = value; AjouteHistoriqueModification("private_sEquivArob"); } } }

        /// <summary>Accesseur de la propriété bOlook</summary>
        public Boolean bOlook { get { return private_bOlook; } set { if (value != private_bOlook) { private_bOlook = value; AjouteHistoriqueModification("private_bOlook"); } } }

        /// <summary>Accesseur de la propriété idAdrDernier</summary>
        public long idAdrDernier { get { return private_idAdrDernier; } set { if (value != private_idAdrDernier) { private_idAdrDernier = value; AjouteHistoriqueModification("private_idAdrDernier"); } } }

        /// <summary>Accesseur de la propriété sHor</summary>
        public String sHor { get { return private_sHor; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sHor) { if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10); private_sHor = value; AjouteHistoriqueModification("private_sHor"); } } }

        /// <summary>Accesseur de la propriété bPlantheojour</summary>
        public Boolean bPlantheojour { get { return private_bPlantheojour; } set { if (value != private_bPlantheojour) { private_bPlantheojour = value; AjouteHistoriqueModification("private_bPlantheojour"); } } }

        /// <summary>Accesseur de la propriété dDateTempsval</summary>
        public String dDateTempsval { get { return private_dDateTempsval; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_dDateTempsval) { if (!string.IsNullOrEmpty(value) && !BRIDATO.Util.BRIDATODate.DateValide(value, BRIDATO.Util.BRIDATODate.Format.Date)) throw new BRIDATOEnrExceptionDateInvalide("Date invalide (date de validation des temps) "); private_dDateTempsval = value; AjouteHistoriqueModification("private_dDateTempsval"); } } }

        /// <summary>Accesseur de la propriété sMatricule</summary>
        public String sMatricule { get { return private_sMatricule; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sMatricule) { if (!string.IsNullOrEmpty(value) && value.Length > 100) value = value.Substring(0, 100); private_sMatricule = value; AjouteHistoriqueModification("private_sMatricule"); } } }

        /// <summary>Accesseur de la propriété sPaysCode</summary>
        public String sPaysCode { get { return private_sPaysCode; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sPaysCode) { if (!string.IsNullOrEmpty(value) && value.Length > 100) value = value.Substring(0, 100); private_sPaysCode = value; AjouteHistoriqueModification("private_sPaysCode"); } } }

        /// <summary>Accesseur de la propriété sLocalis</summary>
        public String sLocalis { get { return private_sLocalis; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sLocalis) { if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10); private_sLocalis = value; AjouteHistoriqueModification("private_sLocalis"); } } }

        /// <summary>Accesseur de la propriété sPassweb</summary>
        public String sPassweb { get { return private_sPassweb; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sPassweb) { if (!string.IsNullOrEmpty(value) && value.Length > 30) value = value.Substring(0, 30); private_sPassweb = value; AjouteHistoriqueModification("private_sPassweb"); } } }

        /// <summary>Accesseur de la propriété iModecnxweb</summary>
        public int iModecnxweb { get { return private_iModecnxweb; } set { if (value != private_iModecnxweb) { private_iModecnxweb = value; AjouteHistoriqueModification("private_iModecnxweb"); } } }

        /// <summary>Accesseur de la propriété sSocCodeFrais</summary>
        public String sSocCodeFrais { get { return private_sSocCodeFrais; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sSocCodeFrais) { if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10); private_sSocCodeFrais = value; AjouteHistoriqueModification("private_sSocCodeFrais"); } } }

        /// <summary>Accesseur de la propriété idActPaie</summary>
        public long idActPaie { get { return private_idActPaie; } set { if (value != private_idActPaie) { private_idActPaie = value; AjouteHistoriqueModification("private_idActPaie"); } } }

        /// <summary>Accesseur de la propriété sSecuPaie</summary>
        public String sSecuPaie { get { return private_sSecuPaie; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sSecuPaie) { if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10); private_sSecuPaie = value; AjouteHistoriqueModification("private_sSecuPaie"); } } }

        /// <summary>Accesseur de la propriété sSecuCompta</summary>
        public String sSecuCompta { get { return private_sSecuCompta; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sSecuCompta) { if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10); private_sSecuCompta = value; AjouteHistoriqueModification("private_sSecuCompta"); } } }

        /// <summary>Accesseur de la propriété timestpPsync</summary>
        public DateTime timestpPsync { get { return private_timestpPsync; } set { if (value != private_timestpPsync) { private_timestpPsync = value; AjouteHistoriqueModification("private_timestpPsync"); } } }

        /// <summary>Accesseur de la propriété sIcalPkey</summary>
        public String sIcalPkey { get { return private_sIcalPkey; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sIcalPkey) { if (!string.IsNullOrEmpty(value) && value.Length > 40) value = value.Substring(0, 40); private_sIcalPkey = value; AjouteHistoriqueModification("private_sIcalPkey"); } } }

        /// <summary>Accesseur de la propriété sMotpasseCrypte</summary>
        public String sMotpasseCrypte { get { return private_sMotpasseCrypte; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sMotpasseCrypte) { if (!string.IsNullOrEmpty(value) && value.Length > 200) value = value.Substring(0, 200); private_sMotpasseCrypte = value; AjouteHistoriqueModification("private_sMotpasseCrypte"); } } }

        /// <summary>Accesseur de la propriété sPasswebCrypte</summary>
        public String sPasswebCrypte { get { return private_sPasswebCrypte; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sPasswebCrypte) { if (!string.IsNullOrEmpty(value) && value.Length > 200) value = value.Substring(0, 200); private_sPasswebCrypte = value; AjouteHistoriqueModification("private_sPasswebCrypte"); } } }

        /// <summary>Accesseur de la propriété sSecuGescom</summary>
        public String sSecuGescom { get { return private_sSecuGescom; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sSecuGescom) { if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10); private_sSecuGescom = value; AjouteHistoriqueModification("private_sSecuGescom"); } } }

        /// <summary>Accesseur de la propriété sMegUserkey</summary>
        public String sMegUserkey { get { return private_sMegUserkey; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sMegUserkey) { if (!string.IsNullOrEmpty(value) && value.Length > 200) value = value.Substring(0, 200); private_sMegUserkey = value; AjouteHistoriqueModification("private_sMegUserkey"); } } }

        /// <summary>Accesseur de la propriété sSecuAcdpaie</summary>
        public String sSecuAcdpaie { get { return private_sSecuAcdpaie; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sSecuAcdpaie) { if (!string.IsNullOrEmpty(value) && value.Length > 20) value = value.Substring(0, 20); private_sSecuAcdpaie = value; AjouteHistoriqueModification("private_sSecuAcdpaie"); } } }

        /// <summary>Accesseur de la propriété sHashWeb</summary>
        public String sHashWeb { get { return private_sHashWeb; } set { if (string.IsNullOrEmpty(value)) value = ""; if (value != private_sHashWeb) { if (!string.IsNullOrEmpty(value) && value.Length > 128) value = value.Substring(0, 128); private_sHashWeb = value; AjouteHistoriqueModification("private_sHashWeb"); } } }
    }
}
