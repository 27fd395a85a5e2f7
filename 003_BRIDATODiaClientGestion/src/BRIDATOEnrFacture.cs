/*
 * Maps one row of the FACTURE table onto an in-memory record. Each public property wraps a private
 * backing field, and the column attribute sits on that field. Every setter calls the inherited
 * AjouteHistoriqueModification with the backing field's name, but only when the incoming value
 * differs from the stored one. String setters also turn null into an empty string and cut the
 * value to a fixed length. Three date properties, dDate, dDateEch and dDateChorus, throw before
 * storing any non-empty value that BRIDATODate.DateValide rejects. getTypeBRIDATOTable ties this
 * record type to BRIDATOTableFacture, and ToString yields only the identifier.
 */
using BRIDATO.SQL;
using BRIDATO.Util;
using System;
using System.Windows.Forms;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// The table attribute names FACTURE, and each column is declared by an attribute on a private
    /// backing field rather than on the public property. Every setter passes that field's name as a
    /// literal string, such as "private_idId", to AjouteHistoriqueModification. If a backing field
    /// is renamed, its string literal has to be renamed by hand in step with it.
    /// </summary>
    [BRIDATOAttributTableBdd("FACTURE", false, false)]
    public class BRIDATOEnrFacture : BRIDATO.SQL.BRIDATOEnr
    {
        /// <summary>
        /// Does nothing beyond the field initializers. Strings start as "", integers and decimals
        /// at 0, booleans at false, and timestpPsync at DateTime.MinValue. No setter runs during
        /// construction, so a new record starts with no modification entries.
        /// </summary>
        public BRIDATOEnrFacture()
        {
        }
        /// <summary>
        /// Overrides the base hook and returns the System.Type of BRIDATOTableFacture, not an
        /// instance of it. Any code that pairs a record with its table class through this override
        /// reaches BRIDATOTableFacture for invoices.
        /// </summary>
        public override System.Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableFacture);
        }

        /// <summary>
        /// Ignores every column except the identifier. A record whose idId is 1523 prints as
        /// "1523", and a freshly built record still holding its default id prints as "0".
        /// </summary>
        public override String ToString()
        {
            return private_idId.ToString();
        }

        /// <summary>
        /// FACT_ID is the only column attribute in this class whose second argument is true. Every
        /// other attribute passes false there, so this field stands apart from all the others in
        /// how it is declared.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_ID", true, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1, 0)]
        private System.Int64 private_idId;
        /// <summary>
        /// Accepts any Int64, including zero and negative values, without any check. Like every
        /// other property, a real change is recorded through AjouteHistoriqueModification.
        /// </summary>
        public System.Int64 idId
        {

            get
            {
                return this.private_idId;

            }
            set
            {

                // Comparing before assigning makes a repeated assignment a no-op. For example,
                // setting idId to 7 while it already holds 7 adds no history entry and leaves the
                // field untouched.
                if (value != this.private_idId)
                {
                    this.private_idId = value;
                    // The string must match the backing field's name exactly, because it is the
                    // only thing that ties this history entry to the column. A typo here would
                    // still compile.
                    this.AjouteHistoriqueModification("private_idId");
                }

            }

        }
        /// <summary>
        /// FACT_NUM's last attribute argument, 40, equals the truncation limit in the setter below.
        /// The same pairing holds for every string column here: the attribute's last argument
        /// matches its setter's Substring length.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_NUM", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1, 40)]
        private System.String private_sNum = "";
        public System.String sNum
        {

            get
            {
                return this.private_sNum;

            }
            set
            {

                // Normalizing null to "" means the getter never returns null. It also means that
                // assigning null to a field that already holds "" counts as no change.
                if (value == null)
                {

                    value = "";
                }

                // The inequality test runs before truncation. So a 45-character value whose first
                // 40 characters equal the stored number still enters this branch, is cut back to
                // that same text, and is recorded as a modification.
                if (value != this.private_sNum)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 40))
                        {
                            // Overlong input is cut silently, with no exception. For example, a
                            // 45-character number keeps characters 1 to 40 and loses the last 5; a
                            // value of 40 characters or fewer passes through unchanged.
                            value = value.Substring(0, 40);
                        }
                    }
                    this.private_sNum = value;
                    this.AjouteHistoriqueModification("private_sNum");
                }

            }

        }
        /// <summary>
        /// idNum is a separate Int64 column beside the string sNum. Nothing in this class keeps the
        /// two in agreement, so setting either one leaves the other as it was.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_I_NUM", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1, 0)]
        private System.Int64 private_idNum;
        public System.Int64 idNum
        {

            get
            {
                return this.private_idNum;

            }
            set
            {

                if (value != this.private_idNum)
                {
                    this.private_idNum = value;
                    this.AjouteHistoriqueModification("private_idNum");
                }

            }

        }
        /// <summary>
        /// idAdr is stored on its own. The string properties sNom, sAd1 to sAd3, sPostalCode,
        /// sVille and sPays are independent columns, and changing idAdr does not alter any of them.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("ADR_ID", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1, 0)]
        private System.Int64 private_idAdr;
        public System.Int64 idAdr
        {

            get
            {
                return this.private_idAdr;

            }
            set
            {

                if (value != this.private_idAdr)
                {
                    this.private_idAdr = value;
                    this.AjouteHistoriqueModification("private_idAdr");
                }

            }

        }
        /// <summary>
        /// The last attribute argument here is 8. Unlike the string columns, the setter never
        /// truncates to that length; its only content check is BRIDATODate.DateValide with the
        /// ANNEE4MOISJOUR format.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_DATE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1, 8)]
        private System.String private_dDate = "";
        /// <summary>
        /// An empty string means no date. Any other value must pass BRIDATODate.DateValide,
        /// otherwise the setter throws.
        /// </summary>
        public System.String dDate
        {

            get
            {
                return this.private_dDate;

            }
            set
            {

                // Null becomes "", which is also the value the setter accepts without validation.
                // Assigning null therefore clears the date instead of throwing.
                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_dDate)
                {
                    // Validation runs only inside the inequality branch, so re-assigning the
                    // stored value skips DateValide altogether. An empty string also bypasses the
                    // check because of the first operand, which short-circuits before the call.
                    if ((value != "") && (BRIDATO.Util.BRIDATODate.DateValide(value, BRIDATO.Util.BRIDATODate.Format.ANNEE4MOISJOUR) == false))
                    {
                        // The exception is raised before assignment. The field and the history
                        // both stay as they were, so a caller that catches
                        // BRIDATOEnrExceptionDateInvalide still holds the previous date.
                        throw new BRIDATO.SQL.BRIDATOEnrExceptionDateInvalide("Date invalide (Date) ");
                    }
                    else
                    {
                        // This assignment is reached only for "" or for a value DateValide
                        // accepted. That guarantees dDate never holds a non-empty string the
                        // validator refuses.
                        this.private_dDate = value;
                        this.AjouteHistoriqueModification("private_dDate");
                    }
                }

            }

        }
        /// <summary>
        /// FACT_REF holds up to 50 characters. Null becomes "", longer input keeps its first 50
        /// characters, and the change is recorded only when the incoming text differs from the
        /// stored one.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_REF", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1, 50)]
        private System.String private_sRef = "";
        public System.String sRef
        {

            get
            {
                return this.private_sRef;

            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sRef)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 50))
                        {
                            value = value.Substring(0, 50);
                        }
                    }
                    this.private_sRef = value;
                    this.AjouteHistoriqueModification("private_sRef");
                }

            }

        }
        /// <summary>
        /// The property named s maps FACT_MEMO and allows up to 65,536 characters. A
        /// 70,000-character value keeps its first 65,536 characters and silently drops the
        /// remaining 4,464.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_MEMO", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1, 65536)]
        private System.String private_s = "";
        public System.String s
        {

            get
            {
                return this.private_s;

            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_s)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 65536))
                        {
                            value = value.Substring(0, 65536);
                        }
                    }
                    this.private_s = value;
                    this.AjouteHistoriqueModification("private_s");
                }

            }

        }
        /// <summary>
        /// EXO_CODE is capped at 10 characters. An 11-character code loses its last character with
        /// no error raised.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("EXO_CODE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1, 10)]
        private System.String private_sExoCode = "";
        public System.String sExoCode
        {

            get
            {
                return this.private_sExoCode;

            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sExoCode)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 10))
                        {
                            value = value.Substring(0, 10);
                        }
                    }
                    this.private_sExoCode = value;
                    this.AjouteHistoriqueModification("private_sExoCode");
                }

            }

        }
        /// <summary>
        /// REG_CODE follows the same rules as EXO_CODE: null becomes "", the limit is 10
        /// characters, and only a differing value is recorded.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("REG_CODE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1, 10)]
        private System.String private_sRegCode = "";
        public System.String sRegCode
        {

            get
            {
                return this.private_sRegCode;

            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sRegCode)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 10))
                        {
                            value = value.Substring(0, 10);
                        }
                    }
                    this.private_sRegCode = value;
                    this.AjouteHistoriqueModification("private_sRegCode");
                }

            }

        }
        /// <summary>
        /// FACT_DATE_ECH is validated exactly like FACT_DATE. "" is always accepted, any other
        /// value must pass DateValide with ANNEE4MOISJOUR, and no truncation is applied.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_DATE_ECH", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1, 8)]
        private System.String private_dDateEch = "";
        public System.String dDateEch
        {

            get
            {
                return this.private_dDateEch;

            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_dDateEch)
                {
                    // Three cases reach this test. "" stores and records; a value DateValide
                    // accepts stores and records; any other value throws with the stored due date
                    // untouched.
                    if ((value != "") && (BRIDATO.Util.BRIDATODate.DateValide(value, BRIDATO.Util.BRIDATODate.Format.ANNEE4MOISJOUR) == false))
                    {
                        // The message names this particular field, so the three date properties
                        // raise the same exception type but can be told apart by their text.
                        throw new BRIDATO.SQL.BRIDATOEnrExceptionDateInvalide("Date invalide (Echéance de règlement) ");
                    }
                    else
                    {
                        this.private_dDateEch = value;
                        this.AjouteHistoriqueModification("private_dDateEch");
                    }
                }

            }

        }
        /// <summary>
        /// FACT_M_ACOMPTE is a decimal with no range or sign check. Negative amounts are stored as
        /// given.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_M_ACOMPTE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1, 0)]
        private System.Decimal private_rAcompte;
        public System.Decimal rAcompte
        {

            get
            {
                return this.private_rAcompte;

            }
            set
            {

                // Decimal equality ignores scale. If 1.0m is stored and 1.00m is assigned, the
                // values compare equal, so nothing is recorded and the stored value keeps its
                // original scale of 1.0.
                if (value != this.private_rAcompte)
                {
                    this.private_rAcompte = value;
                    this.AjouteHistoriqueModification("private_rAcompte");
                }

            }

        }
        /// <summary>
        /// FACT_M_HT is set independently. No code in this class derives rHt from, or checks it
        /// against, rTtc or rTva.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_M_HT", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1, 0)]
        private System.Decimal private_rHt;
        public System.Decimal rHt
        {

            get
            {
                return this.private_rHt;

            }
            set
            {

                if (value != this.private_rHt)
                {
                    this.private_rHt = value;
                    this.AjouteHistoriqueModification("private_rHt");
                }

            }

        }
        /// <summary>
        /// FACT_M_TTC is stored as given. Setting rHt or rTva does not recompute it, so callers
        /// must keep the amounts consistent themselves.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_M_TTC", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1, 0)]
        private System.Decimal private_rTtc;
        public System.Decimal rTtc
        {

            get
            {
                return this.private_rTtc;

            }
            set
            {

                if (value != this.private_rTtc)
                {
                    this.private_rTtc = value;
                    this.AjouteHistoriqueModification("private_rTtc");
                }

            }

        }
        /// <summary>
        /// FACT_B_REGLE defaults to false. Switching it from false to true records one history
        /// entry, and setting true again records nothing more.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_B_REGLE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1, 0)]
        private System.Boolean private_bRegle;
        public System.Boolean bRegle
        {

            get
            {
                return this.private_bRegle;

            }
            set
            {

                if (value != this.private_bRegle)
                {
                    this.private_bRegle = value;
                    this.AjouteHistoriqueModification("private_bRegle");
                }

            }

        }
        /// <summary>
        /// FACT_B_EDITE is a plain flag with the same compare-then-record setter. Nothing here ties
        /// it to any other property.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_B_EDITE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1, 0)]
        private System.Boolean private_bEdite;
        public System.Boolean bEdite
        {

            get
            {
                return this.private_bEdite;

            }
            set
            {

                if (value != this.private_bEdite)
                {
                    this.private_bEdite = value;
                    this.AjouteHistoriqueModification("private_bEdite");
                }

            }

        }
        /// <summary>
        /// FACT_B_TRANSFERE is independent of bLettragetransfere and bTransfertHa. Each flag is set
        /// and recorded on its own.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_B_TRANSFERE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1, 0)]
        private System.Boolean private_bTransfere;
        public System.Boolean bTransfere
        {

            get
            {
                return this.private_bTransfere;

            }
            set
            {

                if (value != this.private_bTransfere)
                {
                    this.private_bTransfere = value;
                    this.AjouteHistoriqueModification("private_bTransfere");
                }

            }

        }
        /// <summary>
        /// The sixth attribute argument here is 28, where the earlier columns pass 1. The setter
        /// logic is identical to the other boolean columns all the same.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_B_LETTRAGETRANSFERE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 28, 0)]
        private System.Boolean private_bLettragetransfere;
        public System.Boolean bLettragetransfere
        {

            get
            {
                return this.private_bLettragetransfere;

            }
            set
            {

                if (value != this.private_bLettragetransfere)
                {
                    this.private_bLettragetransfere = value;
                    this.AjouteHistoriqueModification("private_bLettragetransfere");
                }

            }

        }
        /// <summary>
        /// FACT_LETTRAGECOMPTA is capped at 10 characters, and its sixth attribute argument is 22.
        /// Apart from that argument, it follows the common string pattern.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_LETTRAGECOMPTA", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 22, 10)]
        private System.String private_sLettragecompta = "";
        public System.String sLettragecompta
        {

            get
            {
                return this.private_sLettragecompta;

            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sLettragecompta)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 10))
                        {
                            value = value.Substring(0, 10);
                        }
                    }
                    this.private_sLettragecompta = value;
                    this.AjouteHistoriqueModification("private_sLettragecompta");
                }

            }

        }
        /// <summary>
        /// SOC_CODE holds at most 10 characters. For example, "ABCDEFGHIJKL" would be stored as
        /// "ABCDEFGHIJ".
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("SOC_CODE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1, 10)]
        private System.String private_sSocCode = "";
        public System.String sSocCode
        {

            get
            {
                return this.private_sSocCode;

            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sSocCode)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 10))
                        {
                            value = value.Substring(0, 10);
                        }
                    }
                    this.private_sSocCode = value;
                    this.AjouteHistoriqueModification("private_sSocCode");
                }

            }

        }
        /// <summary>
        /// FACT_NOM is the widest name column here, at 130 characters, and has a sixth attribute
        /// argument of 9. Input over 130 characters is cut without warning.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_NOM", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 9, 130)]
        private System.String private_sNom = "";
        public System.String sNom
        {

            get
            {
                return this.private_sNom;
            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sNom)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 130))
                        {
                            value = value.Substring(0, 130);
                        }
                    }
                    this.private_sNom = value;
                    this.AjouteHistoriqueModification("private_sNom");
                }

            }

        }
        /// <summary>
        /// FACT_AD1 holds up to 50 characters. sAd2 and sAd3 below follow the same rules, and none
        /// of the three fields depends on the others.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_AD1", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1, 50)]
        private System.String private_sAd1 = "";
        public System.String sAd1
        {

            get
            {
                return this.private_sAd1;

            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sAd1)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 50))
                        {
                            value = value.Substring(0, 50);
                        }
                    }
                    this.private_sAd1 = value;
                    this.AjouteHistoriqueModification("private_sAd1");
                }

            }

        }
        /// <summary>
        /// FACT_AD2 has the same 50-character cap as sAd1. An empty string is a valid stored value,
        /// as is null, which becomes "".
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_AD2", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1, 50)]
        private System.String private_sAd2 = "";
        public System.String sAd2
        {

            get
            {
                return this.private_sAd2;

            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sAd2)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 50))
                        {
                            value = value.Substring(0, 50);
                        }
                    }
                    this.private_sAd2 = value;
                    this.AjouteHistoriqueModification("private_sAd2");
                }

            }

        }
        /// <summary>
        /// FACT_AD3 is capped at 50 characters, with no validation beyond the cap.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_AD3", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1, 50)]
        private System.String private_sAd3 = "";
        public System.String sAd3
        {

            get
            {
                return this.private_sAd3;

            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sAd3)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 50))
                        {
                            value = value.Substring(0, 50);
                        }
                    }
                    this.private_sAd3 = value;
                    this.AjouteHistoriqueModification("private_sAd3");
                }

            }

        }
        /// <summary>
        /// POSTAL_CODE stores up to 10 characters with no format check. Any text, digits or not, is
        /// accepted and cut to 10.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("POSTAL_CODE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1, 10)]
        private System.String private_sPostalCode = "";
        public System.String sPostalCode
        {

            get
            {
                return this.private_sPostalCode;

            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sPostalCode)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 10))
                        {
                            value = value.Substring(0, 10);
                        }
                    }
                    this.private_sPostalCode = value;
                    this.AjouteHistoriqueModification("private_sPostalCode");
                }

            }

        }
        /// <summary>
        /// FACT_VILLE has a 50-character limit, and longer city text is truncated silently.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_VILLE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1, 50)]
        private System.String private_sVille = "";
        public System.String sVille
        {

            get
            {
                return this.private_sVille;

            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sVille)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 50))
                        {
                            value = value.Substring(0, 50);
                        }
                    }
                    this.private_sVille = value;
                    this.AjouteHistoriqueModification("private_sVille");
                }

            }

        }
        /// <summary>
        /// FACT_PAYS allows 100 characters, twice the width of the address lines.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_PAYS", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1, 100)]
        private System.String private_sPays = "";
        public System.String sPays
        {

            get
            {
                return this.private_sPays;

            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sPays)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 100))
                        {
                            value = value.Substring(0, 100);
                        }
                    }
                    this.private_sPays = value;
                    this.AjouteHistoriqueModification("private_sPays");
                }

            }

        }
        /// <summary>
        /// FACT_B_VISE is a boolean column with the standard setter: only an actual toggle is
        /// recorded.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_B_VISE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1, 0)]
        private System.Boolean private_bVise;
        public System.Boolean bVise
        {

            get
            {
                return this.private_bVise;

            }
            set
            {

                if (value != this.private_bVise)
                {
                    this.private_bVise = value;
                    this.AjouteHistoriqueModification("private_bVise");
                }

            }

        }
        /// <summary>
        /// FACT_I_ORIGINE is an Int32 whose sixth attribute argument is 400. Any int value is
        /// accepted without a range check.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_I_ORIGINE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 400, 0)]
        private System.Int32 private_iOrigine;
        public System.Int32 iOrigine
        {

            get
            {
                return this.private_iOrigine;

            }
            set
            {

                if (value != this.private_iOrigine)
                {
                    this.private_iOrigine = value;
                    this.AjouteHistoriqueModification("private_iOrigine");
                }

            }

        }
        /// <summary>
        /// TVACLI_CODE is capped at 10 characters and has no lookup or validation in this class.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("TVACLI_CODE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1, 10)]
        private System.String private_sTvacliCode = "";
        public System.String sTvacliCode
        {

            get
            {
                return this.private_sTvacliCode;

            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sTvacliCode)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 10))
                        {
                            value = value.Substring(0, 10);
                        }
                    }
                    this.private_sTvacliCode = value;
                    this.AjouteHistoriqueModification("private_sTvacliCode");
                }

            }

        }
        /// <summary>
        /// VENTCLI_CODE mirrors TVACLI_CODE: a 10-character cap, null becomes "", and a change is
        /// recorded only on a differing value.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("VENTCLI_CODE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1, 10)]
        private System.String private_sVentcliCode = "";
        public System.String sVentcliCode
        {

            get
            {
                return this.private_sVentcliCode;

            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sVentcliCode)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 10))
                        {
                            value = value.Substring(0, 10);
                        }
                    }
                    this.private_sVentcliCode = value;
                    this.AjouteHistoriqueModification("private_sVentcliCode");
                }

            }

        }
        /// <summary>
        /// DAA_ID is an Int64 with its sixth attribute argument at 10. It is independent of
        /// idDaaCabinet further down.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("DAA_ID", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 10, 0)]
        private System.Int64 private_idDaa;
        public System.Int64 idDaa
        {

            get
            {
                return this.private_idDaa;

            }
            set
            {

                if (value != this.private_idDaa)
                {
                    this.private_idDaa = value;
                    this.AjouteHistoriqueModification("private_idDaa");
                }

            }

        }
        /// <summary>
        /// FACT_MEMO_PROVISIONS has the largest cap in the class, 16,777,216 characters. Only text
        /// beyond that length is cut, so in practice almost any value is stored whole.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_MEMO_PROVISIONS", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 17, 16777216)]
        private System.String private_sProvisions = "";
        public System.String sProvisions
        {

            get
            {
                return this.private_sProvisions;

            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sProvisions)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 16777216))
                        {
                            value = value.Substring(0, 16777216);
                        }
                    }
                    this.private_sProvisions = value;
                    this.AjouteHistoriqueModification("private_sProvisions");
                }

            }

        }
        /// <summary>
        /// COL_CODE_MODIF is capped at 10 characters. This class never sets it by itself when other
        /// columns change; callers must assign it.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("COL_CODE_MODIF", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 180, 10)]
        private System.String private_sColCodeModif = "";
        public System.String sColCodeModif
        {

            get
            {
                return this.private_sColCodeModif;

            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sColCodeModif)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 10))
                        {
                            value = value.Substring(0, 10);
                        }
                    }
                    this.private_sColCodeModif = value;
                    this.AjouteHistoriqueModification("private_sColCodeModif");
                }

            }

        }
        /// <summary>
        /// FACT_DATEHEURE_MODIF is a string capped at 14 characters. Unlike the dDate-style
        /// properties, it gets no DateValide check, so any text of that length is accepted.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_DATEHEURE_MODIF", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 180, 14)]
        private System.String private_dhDateheureModif = "";
        public System.String dhDateheureModif
        {

            get
            {
                return this.private_dhDateheureModif;

            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_dhDateheureModif)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 14))
                        {
                            // Truncation is the only constraint on this value. For example, a
                            // 17-character value keeps its first 14 characters and no exception is
                            // raised.
                            value = value.Substring(0, 14);
                        }
                    }
                    this.private_dhDateheureModif = value;
                    this.AjouteHistoriqueModification("private_dhDateheureModif");
                }

            }

        }
        /// <summary>
        /// FACT_TIMESTP_PSYNC is the only column that uses ACDSQLConstDateTimeMin, which fits a
        /// field whose default is DateTime.MinValue rather than zero or "".
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_TIMESTP_PSYNC", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstDateTimeMin, true, false, 400, 0)]
        private System.DateTime private_timestpPsync;
        public System.DateTime timestpPsync
        {

            get
            {
                return this.private_timestpPsync;

            }
            set
            {

                // DateTime equality compares ticks and ignores Kind. Assigning the same instant
                // with a different Kind is treated as no change, and the stored Kind is kept.
                if (value != this.private_timestpPsync)
                {
                    this.private_timestpPsync = value;
                    this.AjouteHistoriqueModification("private_timestpPsync");
                }

            }

        }
        /// <summary>
        /// FACT_NUMTVA holds up to 20 characters. No format check is done here, and longer input is
        /// cut to 20.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_NUMTVA", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 450, 20)]
        private System.String private_sNumtva = "";
        public System.String sNumtva
        {

            get
            {
                return this.private_sNumtva;

            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sNumtva)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 20))
                        {
                            value = value.Substring(0, 20);
                        }
                    }
                    this.private_sNumtva = value;
                    this.AjouteHistoriqueModification("private_sNumtva");
                }

            }

        }
        /// <summary>
        /// FACT_B_TRANSFERT_HA is a boolean with sixth attribute argument 470. Setting it has no
        /// effect on bTransfere.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_B_TRANSFERT_HA", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 470, 0)]
        private System.Boolean private_bTransfertHa;
        public System.Boolean bTransfertHa
        {

            get
            {
                return this.private_bTransfertHa;

            }
            set
            {

                if (value != this.private_bTransfertHa)
                {
                    this.private_bTransfertHa = value;
                    this.AjouteHistoriqueModification("private_bTransfertHa");
                }

            }

        }
        /// <summary>
        /// FACT_B_ENVOI is a flag set independently of dhDateEnvoi. Changing one does not change
        /// the other.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_B_ENVOI", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 500, 0)]
        private System.Boolean private_bEnvoi;
        public System.Boolean bEnvoi
        {

            get
            {
                return this.private_bEnvoi;

            }
            set
            {

                if (value != this.private_bEnvoi)
                {
                    this.private_bEnvoi = value;
                    this.AjouteHistoriqueModification("private_bEnvoi");
                }

            }

        }
        /// <summary>
        /// FACT_NUMCOMPTE allows 100 characters. It is stored separately from sNumcompteCollectif,
        /// which has the same cap.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_NUMCOMPTE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 550, 100)]
        private System.String private_sNumcompte = "";
        public System.String sNumcompte
        {

            get
            {
                return this.private_sNumcompte;

            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sNumcompte)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 100))
                        {
                            value = value.Substring(0, 100);
                        }
                    }
                    this.private_sNumcompte = value;
                    this.AjouteHistoriqueModification("private_sNumcompte");
                }

            }

        }
        /// <summary>
        /// FACT_HASH stores up to 128 characters. This class never computes it and never checks it
        /// against the other columns; it keeps whatever text is assigned, truncated to 128.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_HASH", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 550, 128)]
        private System.String private_sHash = "";
        public System.String sHash
        {

            get
            {
                return this.private_sHash;

            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sHash)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 128))
                        {
                            value = value.Substring(0, 128);
                        }
                    }
                    this.private_sHash = value;
                    this.AjouteHistoriqueModification("private_sHash");
                }

            }

        }
        /// <summary>
        /// The third attribute argument here is the literal string "0". Every other column
        /// attribute passes a named ACDSQLConst value in that position. The setter itself behaves
        /// like the other Int64 columns.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_KEY", false, "0", true, false, 550, 0)]
        private System.Int64 private_idKey;
        public System.Int64 idKey
        {

            get
            {
                return this.private_idKey;

            }
            set
            {

                if (value != this.private_idKey)
                {
                    this.private_idKey = value;
                    this.AjouteHistoriqueModification("private_idKey");
                }

            }

        }
        /// <summary>
        /// FACT_NUMCOMPTE_COLLECTIF shares the 100-character cap and setter logic of sNumcompte,
        /// with no link between the two.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_NUMCOMPTE_COLLECTIF", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 550, 100)]
        private System.String private_sNumcompteCollectif = "";
        public System.String sNumcompteCollectif
        {

            get
            {
                return this.private_sNumcompteCollectif;

            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sNumcompteCollectif)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 100))
                        {
                            value = value.Substring(0, 100);
                        }
                    }
                    this.private_sNumcompteCollectif = value;
                    this.AjouteHistoriqueModification("private_sNumcompteCollectif");
                }

            }

        }
        /// <summary>
        /// FACT_M_TVA is an independent decimal. Nothing here checks that rHt plus rTva equals
        /// rTtc.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_M_TVA", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 550, 0)]
        private System.Decimal private_rTva;
        public System.Decimal rTva
        {

            get
            {
                return this.private_rTva;

            }
            set
            {

                if (value != this.private_rTva)
                {
                    this.private_rTva = value;
                    this.AjouteHistoriqueModification("private_rTva");
                }

            }

        }
        /// <summary>
        /// FACT_DATE_ENVOI is cut to 14 characters but never passed to DateValide, which sets it
        /// apart from dDateChorus just below.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_DATE_ENVOI", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 552, 14)]
        private System.String private_dhDateEnvoi = "";
        public System.String dhDateEnvoi
        {

            get
            {
                return this.private_dhDateEnvoi;

            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_dhDateEnvoi)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 14))
                        {
                            value = value.Substring(0, 14);
                        }
                    }
                    this.private_dhDateEnvoi = value;
                    this.AjouteHistoriqueModification("private_dhDateEnvoi");
                }

            }

        }
        /// <summary>
        /// FACT_DATE_CHORUS is one of the three validated date columns. "" clears it, and any other
        /// value must pass DateValide with ANNEE4MOISJOUR.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_DATE_CHORUS", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 600, 8)]
        private System.String private_dDateChorus = "";
        public System.String dDateChorus
        {

            get
            {
                return this.private_dDateChorus;

            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_dDateChorus)
                {
                    // An invalid value reaches the throw only when it differs from the stored one.
                    // Since the stored value already passed this check, re-assigning it never
                    // throws.
                    if ((value != "") && (BRIDATO.Util.BRIDATODate.DateValide(value, BRIDATO.Util.BRIDATODate.Format.ANNEE4MOISJOUR) == false))
                    {
                        throw new BRIDATO.SQL.BRIDATOEnrExceptionDateInvalide("Date invalide (date de l'envoi à Chorus Pro) ");
                    }
                    else
                    {
                        this.private_dDateChorus = value;
                        this.AjouteHistoriqueModification("private_dDateChorus");
                    }
                }

            }

        }
        /// <summary>
        /// FACT_CHORUS_ENGAGEMENT is capped at 20 characters, and longer input keeps its first 20.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_CHORUS_ENGAGEMENT", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 600, 20)]
        private System.String private_sChorusEngagement = "";
        public System.String sChorusEngagement
        {

            get
            {
                return this.private_sChorusEngagement;

            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sChorusEngagement)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 20))
                        {
                            value = value.Substring(0, 20);
                        }
                    }
                    this.private_sChorusEngagement = value;
                    this.AjouteHistoriqueModification("private_sChorusEngagement");
                }

            }

        }
        /// <summary>
        /// FACT_I_ETAT_CHORUS is an Int32 with no range check. Any integer is stored, and a real
        /// change is recorded.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_I_ETAT_CHORUS", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 600, 0)]
        private System.Int32 private_iEtatChorus;
        public System.Int32 iEtatChorus
        {

            get
            {
                return this.private_iEtatChorus;

            }
            set
            {

                if (value != this.private_iEtatChorus)
                {
                    this.private_iEtatChorus = value;
                    this.AjouteHistoriqueModification("private_iEtatChorus");
                }

            }

        }
        /// <summary>
        /// FACT_CHORUS_SERVICE stores up to 100 characters, following the common string pattern.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_CHORUS_SERVICE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 600, 100)]
        private System.String private_sChorusService = "";
        public System.String sChorusService
        {

            get
            {
                return this.private_sChorusService;

            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sChorusService)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 100))
                        {
                            value = value.Substring(0, 100);
                        }
                    }
                    this.private_sChorusService = value;
                    this.AjouteHistoriqueModification("private_sChorusService");
                }

            }

        }
        /// <summary>
        /// FACT_NOMDOSSIER, at 130 characters, mirrors sNom's width but is a separate column.
        /// Setting sNom does not copy anything into it.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_NOMDOSSIER", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 700, 130)]
        private System.String private_sNomdossier = "";
        public System.String sNomdossier
        {

            get
            {
                return this.private_sNomdossier;
            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sNomdossier)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 130))
                        {
                            value = value.Substring(0, 130);
                        }
                    }
                    this.private_sNomdossier = value;
                    this.AjouteHistoriqueModification("private_sNomdossier");
                }

            }

        }
        /// <summary>
        /// FACT_AD1DOSSIER mirrors sAd1's 50-character cap. The six *dossier columns share sixth
        /// attribute argument 700.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_AD1DOSSIER", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 700, 50)]
        private System.String private_sAd1dossier = "";
        public System.String sAd1dossier
        {

            get
            {
                return this.private_sAd1dossier;
            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sAd1dossier)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 50))
                        {
                            value = value.Substring(0, 50);
                        }
                    }
                    this.private_sAd1dossier = value;
                    this.AjouteHistoriqueModification("private_sAd1dossier");
                }

            }

        }
        /// <summary>
        /// FACT_AD2DOSSIER is capped at 50 characters and is independent of sAd2.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_AD2DOSSIER", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 700, 50)]
        private System.String private_sAd2dossier = "";
        public System.String sAd2dossier
        {

            get
            {
                return this.private_sAd2dossier;
            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sAd2dossier)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 50))
                        {
                            value = value.Substring(0, 50);
                        }
                    }
                    this.private_sAd2dossier = value;
                    this.AjouteHistoriqueModification("private_sAd2dossier");
                }

            }

        }
        /// <summary>
        /// FACT_AD3DOSSIER follows the same 50-character rule as the other address lines.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_AD3DOSSIER", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 700, 50)]
        private System.String private_sAd3dossier = "";
        public System.String sAd3dossier
        {

            get
            {
                return this.private_sAd3dossier;
            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sAd3dossier)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 50))
                        {
                            value = value.Substring(0, 50);
                        }
                    }
                    this.private_sAd3dossier = value;
                    this.AjouteHistoriqueModification("private_sAd3dossier");
                }

            }

        }
        /// <summary>
        /// FACT_CPOSTALDOSSIER allows 10 characters, like sPostalCode, with no format check.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_CPOSTALDOSSIER", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 700, 10)]
        private System.String private_sCpostaldossier = "";
        public System.String sCpostaldossier
        {

            get
            {
                return this.private_sCpostaldossier;
            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sCpostaldossier)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 10))
                        {
                            value = value.Substring(0, 10);
                        }
                    }
                    this.private_sCpostaldossier = value;
                    this.AjouteHistoriqueModification("private_sCpostaldossier");
                }

            }

        }
        /// <summary>
        /// FACT_VILLEDOSSIER is capped at 50 characters, and longer values are truncated silently.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_VILLEDOSSIER", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 700, 50)]
        private System.String private_sVilledossier = "";
        public System.String sVilledossier
        {

            get
            {
                return this.private_sVilledossier;
            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sVilledossier)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 50))
                        {
                            value = value.Substring(0, 50);
                        }
                    }
                    this.private_sVilledossier = value;
                    this.AjouteHistoriqueModification("private_sVilledossier");
                }

            }

        }
        /// <summary>
        /// FACT_PAYSDOSSIER allows 100 characters, like sPays.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_PAYSDOSSIER", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 700, 100)]
        private System.String private_sPaysdossier = "";
        public System.String sPaysdossier
        {

            get
            {
                return this.private_sPaysdossier;
            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sPaysdossier)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 100))
                        {
                            value = value.Substring(0, 100);
                        }
                    }
                    this.private_sPaysdossier = value;
                    this.AjouteHistoriqueModification("private_sPaysdossier");
                }

            }

        }
        /// <summary>
        /// ADR_ID_LIVRAISON is an Int64 kept apart from idAdr. Changing it does not rewrite
        /// sAdrlivraison.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("ADR_ID_LIVRAISON", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1000, 0)]
        private System.Int64 private_idAdrLivraison;
        public System.Int64 idAdrLivraison
        {

            get
            {
                return this.private_idAdrLivraison;

            }
            set
            {

                if (value != this.private_idAdrLivraison)
                {
                    this.private_idAdrLivraison = value;
                    this.AjouteHistoriqueModification("private_idAdrLivraison");
                }

            }

        }
        /// <summary>
        /// FACT_ADRLIVRAISON uses the same 65,536-character cap as the property s. Both are
        /// declared with 65536 as the last attribute argument.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_ADRLIVRAISON", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1000, 65536)]
        private System.String private_sAdrlivraison = "";
        public System.String sAdrlivraison
        {

            get
            {
                return this.private_sAdrlivraison;

            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sAdrlivraison)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 65536))
                        {
                            value = value.Substring(0, 65536);
                        }
                    }
                    this.private_sAdrlivraison = value;
                    this.AjouteHistoriqueModification("private_sAdrlivraison");
                }

            }

        }
        /// <summary>
        /// FACT_TYPE_VENTE holds up to 10 characters, and its sixth attribute argument is 1319.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_TYPE_VENTE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1319, 10)]
        private System.String private_sTypeVente = "";
        public System.String sTypeVente
        {

            get
            {
                return this.private_sTypeVente;

            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sTypeVente)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 10))
                        {
                            value = value.Substring(0, 10);
                        }
                    }
                    this.private_sTypeVente = value;
                    this.AjouteHistoriqueModification("private_sTypeVente");
                }

            }

        }
        /// <summary>
        /// FACT_GUUID_PIC is capped at 36 characters. The setter does not check its format, so any
        /// text up to that length is accepted.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_GUUID_PIC", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1319, 36)]
        private System.String private_sGuuidPic = "";
        public System.String sGuuidPic
        {

            get
            {
                return this.private_sGuuidPic;

            }
            set
            {

                if (value == null)
                {

                    value = "";
                }

                if (value != this.private_sGuuidPic)
                {
                    if (value != null)
                    {
                        if ((value != null) && (value.Length > 36))
                        {
                            value = value.Substring(0, 36);
                        }
                    }
                    this.private_sGuuidPic = value;
                    this.AjouteHistoriqueModification("private_sGuuidPic");
                }

            }

        }
        /// <summary>
        /// DAA_ID_CABINET is a separate Int64 from idDaa, and setting one leaves the other
        /// unchanged.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("DAA_ID_CABINET", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1320, 0)]
        private System.Int64 private_idDaaCabinet;
        public System.Int64 idDaaCabinet
        {

            get
            {
                return this.private_idDaaCabinet;

            }
            set
            {

                if (value != this.private_idDaaCabinet)
                {
                    this.private_idDaaCabinet = value;
                    this.AjouteHistoriqueModification("private_idDaaCabinet");
                }

            }

        }
        /// <summary>
        /// FACT_I_TYPE_AVOIR is an Int32 with no range check. Zero is both its default and an
        /// accepted value.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_I_TYPE_AVOIR", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1321, 0)]
        private System.Int32 private_iTypeAvoir;
        public System.Int32 iTypeAvoir
        {

            get
            {
                return this.private_iTypeAvoir;

            }
            set
            {

                if (value != this.private_iTypeAvoir)
                {
                    this.private_iTypeAvoir = value;
                    this.AjouteHistoriqueModification("private_iTypeAvoir");
                }

            }

        }
        /// <summary>
        /// FACT_ID_REF is an Int64 holding another identifier. Nothing here checks that it matches
        /// any existing idId, or that it differs from this record's own idId.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("FACT_ID_REF", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.ACDSQLConstEntierZero, true, false, 1321, 0)]
        private System.Int64 private_idRef;
        public System.Int64 idRef
        {

            get
            {
                return this.private_idRef;

            }
            set
            {

                // This is the last column and it uses the same compare-then-record pattern. Any
                // new column added below should follow it: a private field with the column
                // attribute, plus a setter that records the exact field name.
                if (value != this.private_idRef)
                {
                    this.private_idRef = value;
                    this.AjouteHistoriqueModification("private_idRef");
                }

            }

        }
    }
}
