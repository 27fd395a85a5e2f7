/*
 * Maps one row of the BANQUE table onto a record object. Each private field carries a
 * BRIDATOAttributRubriqueBdd naming its column, and each public property wraps exactly one field.
 * String setters turn null into "" and skip the write when the value is unchanged. They then cut
 * the text to the width given as the attribute's last argument, store it, and pass the field's own
 * name to the inherited AjouteHistoriqueModification. Numeric and Boolean setters follow the same
 * compare, store and record path without any cleaning step, while getTypeBRIDATOTable ties the
 * record to BRIDATOTableBanque and ToString shows the code.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// The class attribute carries the table name BANQUE, and the field attributes below carry the
    /// column names. Column names therefore come from these strings, while the change-recording
    /// calls in the setters use the C# field names.
    /// </summary>
    [BRIDATOAttributTableBdd("BANQUE", false, false)]
    public class BRIDATOEnrBanque : BRIDATOEnr
    {

        /// <summary>
        /// Numeric and Boolean fields have no initializer, so a new record starts with 0 or false.
        /// Their attributes end with width 0, and their setters never clamp the value.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("JRN_ID", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 70, 0)]
        private Int64 private_idJrn;
        [BRIDATOAttributRubriqueBdd("BANQUE_I_PRELEVTYPEDEFAUT", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 22, 0)]
        private Int32 private_iPrelevtypedefaut;
        [BRIDATOAttributRubriqueBdd("BANQUE_I_VIRTYPEDEFAUT", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 22, 0)]
        private Int32 private_iVirtypedefaut;
        [BRIDATOAttributRubriqueBdd("BANQUE_I_LCRCODEENTREEDEFAUT", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 22, 0)]
        private Int32 private_iLcrcodeentreedefaut;
        /// <summary>
        /// MSK_ID, like JRN_ID, is held as a bare Int64. This class does not look up or check the
        /// row it refers to.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("MSK_ID", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 26, 0)]
        private Int64 private_idMsk;
        /// <summary>
        /// Both Boolean columns start false on a new record. A change is recorded only when the
        /// setter receives the opposite value.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("BANQUE_B_FORMATSEPA", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 180, 0)]
        private Boolean private_bFormatsepa;
        [BRIDATOAttributRubriqueBdd("BANQUE_B_DEFAUT", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 1324, 0)]
        private Boolean private_bDefaut;

        /// <summary>
        /// BANQUE_CODE is the only column in this class whose attribute has true as its second
        /// argument, and it is the value ToString returns. The last argument, 10, is the width the
        /// sCode setter cuts to.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("BANQUE_CODE", true, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 94, 10)]
        private String private_sCode = "";
        /// <summary>
        /// String fields start as "" rather than null, so a new record's getters return "". Each
        /// attribute's last number, 50 here, is the width its setter enforces.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("BANQUE_NOM", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 22, 50)]
        private String private_sNom = "";
        [BRIDATOAttributRubriqueBdd("BANQUE_ADR1", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 22, 50)]
        private String private_sAdr1 = "";
        [BRIDATOAttributRubriqueBdd("BANQUE_ADR2", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 22, 50)]
        private String private_sAdr2 = "";
        [BRIDATOAttributRubriqueBdd("BANQUE_ADR3", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 22, 50)]
        private String private_sAdr3 = "";
        /// <summary>
        /// Width 5 is enforced by the sCp setter, so "123456" is stored as "12345".
        /// </summary>
        [BRIDATOAttributRubriqueBdd("BANQUE_CP", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 22, 5)]
        private String private_sCp = "";
        [BRIDATOAttributRubriqueBdd("BANQUE_VILLE", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 22, 50)]
        private String private_sVille = "";
        [BRIDATOAttributRubriqueBdd("BANQUE_TEL1", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 22, 20)]
        private String private_sTel1 = "";
        [BRIDATOAttributRubriqueBdd("BANQUE_TEL2", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 22, 20)]
        private String private_sTel2 = "";
        [BRIDATOAttributRubriqueBdd("BANQUE_FAX", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 22, 20)]
        private String private_sFax = "";
        [BRIDATOAttributRubriqueBdd("BANQUE_EMAIL", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 22, 100)]
        private String private_sEmail = "";
        [BRIDATOAttributRubriqueBdd("BANQUE_WEB", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 22, 100)]
        private String private_sWeb = "";
        [BRIDATOAttributRubriqueBdd("BANQUE_RIB", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 22, 30)]
        private String private_sRib = "";
        [BRIDATOAttributRubriqueBdd("BANQUE_NUMEMETTEUR", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 22, 6)]
        private String private_sNumemetteur = "";
        [BRIDATOAttributRubriqueBdd("BANQUE_NUMCOMPTE", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 28, 20)]
        private String private_sNumcompte = "";
        /// <summary>
        /// The four validation account columns are numbered 1, 3, 4 and 5 and all share a width of
        /// 15. Each has its own field and its own setter.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("BANQUE_CPTVALID_1", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 37, 15)]
        private String private_sCptvalid1 = "";
        [BRIDATOAttributRubriqueBdd("BANQUE_CPTVALID_3", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 37, 15)]
        private String private_sCptvalid3 = "";
        [BRIDATOAttributRubriqueBdd("BANQUE_CPTVALID_4", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 37, 15)]
        private String private_sCptvalid4 = "";
        [BRIDATOAttributRubriqueBdd("BANQUE_CPTVALID_5", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 37, 15)]
        private String private_sCptvalid5 = "";
        [BRIDATOAttributRubriqueBdd("SOC_CODE", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 22, 10)]
        private String private_sSoc = "";
        [BRIDATOAttributRubriqueBdd("BANQUE_JOURNALVALID", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 37, 10)]
        private String private_sJournalvalid = "";
        /// <summary>
        /// The 34 and 11 widths here are the only limits the IBAN and BIC setters apply. No format
        /// check is made on either value.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("BANQUE_IBAN", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 180, 34)]
        private String private_sIban = "";
        [BRIDATOAttributRubriqueBdd("BANQUE_BIC", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 180, 11)]
        private String private_sBic = "";

        #region Méthodes implementant BRIDATOEnr
        /// <summary>
        /// Adds nothing to the base constructor. All starting values come from the field
        /// initializers above.
        /// </summary>
        public BRIDATOEnrBanque() : base() { }

        /// <summary>
        /// Names the table class that handles this record type. Keep it paired with
        /// BRIDATOTableBanque when renaming either.
        /// </summary>
        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableBanque);

        }

        public override String ToString()
        {
            // Returns the stored code, or "" for a record never given one. The field starts as ""
            // and the sCode setter never stores null, so the ToString call on it has a string to
            // work on.
            return private_sCode.ToString();
        }
        #endregion

        /// <summary>
        /// Every string property below repeats this pattern with its own width: normalise null,
        /// compare, cut, store, record. A new string column needs the same steps, with the cut
        /// width matching the attribute's last argument.
        /// </summary>
        public String sCode
        {
            get => private_sCode;

            set
            {
                // Null and "" both become "" here. Assigning null to a field that is already empty
                // compares equal and records nothing.
                if (String.IsNullOrEmpty(value))
                    value = "";
                // The comparison is made before the cut. A 12-character value whose first 10
                // characters equal the stored code passes this test, stores the same 10
                // characters, and still records a change.
                if (value != private_sCode)
                {
                    // The width 10 matches the BANQUE_CODE attribute, so "ABCDEFGHIJKL" is stored
                    // as "ABCDEFGHIJ". The null test is already settled by the step above.
                    if (!String.IsNullOrEmpty(value) && value.Length > 10)
                        value = value.Substring(0, 10);
                    private_sCode = value;
                    // The argument is the backing field's name as a literal string, not nameof. It
                    // must be edited by hand whenever the field is renamed.
                    AjouteHistoriqueModification("private_sCode");
                }
            }
        }

        /// <summary>
        /// Declared as long, which is the same type as the Int64 field. Any value, including 0 or a
        /// negative number, is stored as long as it differs from the current one, and only then is
        /// the change recorded.
        /// </summary>
        public long idJrn
        {
            get => private_idJrn;

            set
            {
                if (value != private_idJrn)
                {
                    private_idJrn = value;
                    AjouteHistoriqueModification("private_idJrn");
                }
            }
        }

        /// <summary>
        /// Cut at 50 to match BANQUE_NOM, so a 60-character name keeps its first 50 characters.
        /// </summary>
        public String sNom
        {
            get => private_sNom;

            set
            {
                if (String.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sNom)
                {
                    if (!String.IsNullOrEmpty(value) && value.Length > 50)
                        value = value.Substring(0, 50);
                    private_sNom = value;
                    AjouteHistoriqueModification("private_sNom");
                }
            }
        }

        /// <summary>
        /// The three address lines share the same 50-character rule. Each records under its own
        /// field name, so changing only sAdr2 logs only private_sAdr2.
        /// </summary>
        public String sAdr1
        {
            get => private_sAdr1;

            set
            {
                if (String.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sAdr1)
                {
                    if (!String.IsNullOrEmpty(value) && value.Length > 50)
                        value = value.Substring(0, 50);
                    private_sAdr1 = value;
                    AjouteHistoriqueModification("private_sAdr1");
                }
            }
        }

        public String sAdr2
        {
            get => private_sAdr2;

            set
            {
                if (String.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sAdr2)
                {
                    if (!String.IsNullOrEmpty(value) && value.Length > 50)
                        value = value.Substring(0, 50);
                    private_sAdr2 = value;
                    AjouteHistoriqueModification("private_sAdr2");
                }
            }
        }

        public String sAdr3
        {
            get => private_sAdr3;

            set
            {
                if (String.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sAdr3)
                {
                    if (!String.IsNullOrEmpty(value) && value.Length > 50)
                        value = value.Substring(0, 50);
                    private_sAdr3 = value;
                    AjouteHistoriqueModification("private_sAdr3");
                }
            }
        }

        /// <summary>
        /// Cut at 5 to match BANQUE_CP, so "123456" becomes "12345". No check is made that the
        /// characters are digits.
        /// </summary>
        public String sCp
        {
            get => private_sCp;

            set
            {
                if (String.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sCp)
                {
                    if (!String.IsNullOrEmpty(value) && value.Length > 5)
                        value = value.Substring(0, 5);
                    private_sCp = value;
                    AjouteHistoriqueModification("private_sCp");
                }
            }
        }

        /// <summary>
        /// Cut at 50 to match BANQUE_VILLE.
        /// </summary>
        public String sVille
        {
            get => private_sVille;

            set
            {
                if (String.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sVille)
                {
                    if (!String.IsNullOrEmpty(value) && value.Length > 50)
                        value = value.Substring(0, 50);
                    private_sVille = value;
                    AjouteHistoriqueModification("private_sVille");
                }
            }
        }

        /// <summary>
        /// Both phone numbers and the fax share a 20-character width. The text is stored as given,
        /// with no reformatting.
        /// </summary>
        public String sTel1
        {
            get => private_sTel1;

            set
            {
                if (String.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sTel1)
                {
                    if (!String.IsNullOrEmpty(value) && value.Length > 20)
                        value = value.Substring(0, 20);
                    private_sTel1 = value;
                    AjouteHistoriqueModification("private_sTel1");
                }
            }
        }

        public String sTel2
        {
            get => private_sTel2;

            set
            {
                if (String.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sTel2)
                {
                    if (!String.IsNullOrEmpty(value) && value.Length > 20)
                        value = value.Substring(0, 20);
                    private_sTel2 = value;
                    AjouteHistoriqueModification("private_sTel2");
                }
            }
        }

        public String sFax
        {
            get => private_sFax;

            set
            {
                if (String.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sFax)
                {
                    if (!String.IsNullOrEmpty(value) && value.Length > 20)
                        value = value.Substring(0, 20);
                    private_sFax = value;
                    AjouteHistoriqueModification("private_sFax");
                }
            }
        }

        /// <summary>
        /// Cut at 100 to match BANQUE_EMAIL. No address syntax is checked, so any text up to that
        /// length is accepted.
        /// </summary>
        public String sEmail
        {
            get => private_sEmail;

            set
            {
                if (String.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sEmail)
                {
                    if (!String.IsNullOrEmpty(value) && value.Length > 100)
                        value = value.Substring(0, 100);
                    private_sEmail = value;
                    AjouteHistoriqueModification("private_sEmail");
                }
            }
        }

        /// <summary>
        /// Cut at 100 to match BANQUE_WEB, with the same null-to-"" rule as the other text columns.
        /// </summary>
        public String sWeb
        {
            get => private_sWeb;

            set
            {
                if (String.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sWeb)
                {
                    if (!String.IsNullOrEmpty(value) && value.Length > 100)
                        value = value.Substring(0, 100);
                    private_sWeb = value;
                    AjouteHistoriqueModification("private_sWeb");
                }
            }
        }

        /// <summary>
        /// Cut at 30 to match BANQUE_RIB. The value is kept as raw text with no key or length
        /// validation beyond the cut.
        /// </summary>
        public String sRib
        {
            get => private_sRib;

            set
            {
                if (String.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sRib)
                {
                    if (!String.IsNullOrEmpty(value) && value.Length > 30)
                        value = value.Substring(0, 30);
                    private_sRib = value;
                    AjouteHistoriqueModification("private_sRib");
                }
            }
        }

        /// <summary>
        /// Cut at 6 to match BANQUE_NUMEMETTEUR, so "1234567" is stored as "123456".
        /// </summary>
        public String sNumemetteur
        {
            get => private_sNumemetteur;

            set
            {
                if (String.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sNumemetteur)
                {
                    if (!String.IsNullOrEmpty(value) && value.Length > 6)
                        value = value.Substring(0, 6);
                    private_sNumemetteur = value;
                    AjouteHistoriqueModification("private_sNumemetteur");
                }
            }
        }

        /// <summary>
        /// Cut at 20 to match BANQUE_NUMCOMPTE.
        /// </summary>
        public String sNumcompte
        {
            get => private_sNumcompte;

            set
            {
                if (String.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sNumcompte)
                {
                    if (!String.IsNullOrEmpty(value) && value.Length > 20)
                        value = value.Substring(0, 20);
                    private_sNumcompte = value;
                    AjouteHistoriqueModification("private_sNumcompte");
                }
            }
        }

        /// <summary>
        /// The four validation account setters each cut at 15, matching their attributes. A
        /// 16-character account keeps its first 15 characters.
        /// </summary>
        public String sCptvalid1
        {
            get => private_sCptvalid1;

            set
            {
                if (String.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sCptvalid1)
                {
                    if (!String.IsNullOrEmpty(value) && value.Length > 15)
                        value = value.Substring(0, 15);
                    private_sCptvalid1 = value;
                    AjouteHistoriqueModification("private_sCptvalid1");
                }
            }
        }

        public String sCptvalid3
        {
            get => private_sCptvalid3;

            set
            {
                if (String.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sCptvalid3)
                {
                    if (!String.IsNullOrEmpty(value) && value.Length > 15)
                        value = value.Substring(0, 15);
                    private_sCptvalid3 = value;
                    AjouteHistoriqueModification("private_sCptvalid3");
                }
            }
        }

        public String sCptvalid4
        {
            get => private_sCptvalid4;

            set
            {
                if (String.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sCptvalid4)
                {
                    if (!String.IsNullOrEmpty(value) && value.Length > 15)
                        value = value.Substring(0, 15);
                    private_sCptvalid4 = value;
                    AjouteHistoriqueModification("private_sCptvalid4");
                }
            }
        }

        public String sCptvalid5
        {
            get => private_sCptvalid5;

            set
            {
                if (String.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sCptvalid5)
                {
                    if (!String.IsNullOrEmpty(value) && value.Length > 15)
                        value = value.Substring(0, 15);
                    private_sCptvalid5 = value;
                    AjouteHistoriqueModification("private_sCptvalid5");
                }
            }
        }

        /// <summary>
        /// The three default-type integers are stored without any range check, so a caller can set
        /// any Int32. The default value of 0 is never recorded as a change unless a non-zero value
        /// was set first.
        /// </summary>
        public Int32 iPrelevtypedefaut
        {
            get => private_iPrelevtypedefaut;

            set
            {
                if (value != private_iPrelevtypedefaut)
                {
                    private_iPrelevtypedefaut = value;
                    AjouteHistoriqueModification("private_iPrelevtypedefaut");
                }
            }
        }

        public Int32 iVirtypedefaut
        {
            get => private_iVirtypedefaut;

            set
            {
                if (value != private_iVirtypedefaut)
                {
                    private_iVirtypedefaut = value;
                    AjouteHistoriqueModification("private_iVirtypedefaut");
                }
            }
        }

        public Int32 iLcrcodeentreedefaut
        {
            get => private_iLcrcodeentreedefaut;

            set
            {
                if (value != private_iLcrcodeentreedefaut)
                {
                    private_iLcrcodeentreedefaut = value;
                    AjouteHistoriqueModification("private_iLcrcodeentreedefaut");
                }
            }
        }

        /// <summary>
        /// Cut at 10 to match SOC_CODE, the same width as BANQUE_CODE.
        /// </summary>
        public String sSoc
        {
            get => private_sSoc;

            set
            {
                if (String.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sSoc)
                {
                    if (!String.IsNullOrEmpty(value) && value.Length > 10)
                        value = value.Substring(0, 10);
                    private_sSoc = value;
                    AjouteHistoriqueModification("private_sSoc");
                }
            }
        }

        /// <summary>
        /// Same compare, store and record path as idJrn, with no check that the value is non-zero.
        /// </summary>
        public Int64 idMsk
        {
            get => private_idMsk;

            set
            {
                if (value != private_idMsk)
                {
                    private_idMsk = value;
                    AjouteHistoriqueModification("private_idMsk");
                }
            }
        }

        /// <summary>
        /// Cut at 10 to match BANQUE_JOURNALVALID.
        /// </summary>
        public String sJournalvalid
        {
            get => private_sJournalvalid;

            set
            {
                if (String.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sJournalvalid)
                {
                    if (!String.IsNullOrEmpty(value) && value.Length > 10)
                        value = value.Substring(0, 10);
                    private_sJournalvalid = value;
                    AjouteHistoriqueModification("private_sJournalvalid");
                }
            }
        }

        /// <summary>
        /// Cut at 34 to match BANQUE_IBAN. Spaces are not removed first, so a grouped IBAN longer
        /// than 34 characters loses its tail rather than its spaces.
        /// </summary>
        public String sIban
        {
            get => private_sIban;

            set
            {
                if (String.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sIban)
                {
                    if (!String.IsNullOrEmpty(value) && value.Length > 34)
                        value = value.Substring(0, 34);
                    private_sIban = value;
                    AjouteHistoriqueModification("private_sIban");
                }
            }
        }

        /// <summary>
        /// Cut at 11 to match BANQUE_BIC, so a 12-character input keeps its first 11 characters.
        /// </summary>
        public String sBic
        {
            get => private_sBic;

            set
            {
                if (String.IsNullOrEmpty(value))
                    value = "";
                if (value != private_sBic)
                {
                    if (!String.IsNullOrEmpty(value) && value.Length > 11)
                        value = value.Substring(0, 11);
                    private_sBic = value;
                    AjouteHistoriqueModification("private_sBic");
                }
            }
        }

        /// <summary>
        /// Only a real change from false to true, or the reverse, reaches
        /// AjouteHistoriqueModification.
        /// </summary>
        public Boolean bFormatsepa
        {
            get => private_bFormatsepa;

            set
            {
                if (value != private_bFormatsepa)
                {
                    private_bFormatsepa = value;
                    AjouteHistoriqueModification("private_bFormatsepa");
                }
            }
        }

        /// <summary>
        /// This setter affects only this instance. Nothing in this class changes bDefaut on other
        /// BANQUE records when one is set to true.
        /// </summary>
        public Boolean bDefaut
        {
            get => private_bDefaut;

            set
            {
                if (value != private_bDefaut)
                {
                    private_bDefaut = value;
                    AjouteHistoriqueModification("private_bDefaut");
                }
            }
        }

    }

}
