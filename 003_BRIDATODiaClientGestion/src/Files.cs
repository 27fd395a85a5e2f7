/*
 * Defines three database record classes, for the ECHARGE, ECHEC_TELECHARGEMENT and EMAIL_LOG
 * tables, each deriving from BRIDATO.SQL.BRIDATOEnr and tagged with a table attribute. Each column
 * is a private field carrying a column attribute, and a public property wraps it. Every setter
 * follows one pattern: normalize the incoming value, compare it with the stored one, and only on a
 * real change assign it and call the inherited AjouteHistoriqueModification with the field's name.
 * As a result, an assignment that changes nothing leaves the change history alone. String setters
 * turn null into an empty string and cut text to the column length, while date and time setters
 * check the format and throw instead of storing bad text.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net.Security;
using System.Windows.Forms;

namespace BRIDATO.DiaClient.Gestion {
    /// <summary>
    /// Maps to the ECHARGE table. ECHARGE_ID is the only column here whose second attribute
    /// argument is true, and all the others pass false. getTypeBRIDATOTable returns
    /// BRIDATOTableEcharge, the table class paired with this record. ToString gives the ID as plain
    /// decimal text, so a record with ID 42 prints as 42.
    /// </summary>
    [BRIDATO.SQL.BRIDATOAttributTableBdd("ECHARGE", false, false)]
    public class BRIDATOEnrEcharge : BRIDATO.SQL.BRIDATOEnr {
        // ----------------------------------------------------------
        // attributs membres
        // ----------------------------------------------------------
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("ECHARGE_ID", true, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 7, 0)]
        private long private_idId;
        /// <summary>
        /// Every column of this class is declared NON_NULL. String fields start as an empty string
        /// and numeric fields start at zero, so a new record holds no null in any of its fields.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("ADR_ID", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 7, 0)]
        private long private_idAdr;
        /// <summary>
        /// The last attribute argument of each string column equals the length its setter truncates
        /// to: 10 for the three code columns and 50 for ECHARGE_LIBELLE.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("EXO_CODE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 6, 10)]
        private string private_sExoCode = "";
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("MISS_ID", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 6, 0)]
        private long private_idMiss;
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("MISS_CODE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 6, 10)]
        private string private_sMissCode = "";
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("PREST_CODE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 6, 10)]
        private string private_sPrestCode = "";
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("ECHARGE_LIBELLE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 6, 50)]
        private string private_sLibelle = "";
        /// <summary>
        /// The date is kept as text, not as a DateTime. Its declared length of 8 matches the eight
        /// characters of the yyyyMMdd format that the setter checks.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("ECHARGE_DATE_TERMINEE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 10, 8)]
        private string private_dDateTerminee = "";


        /// <summary>
        /// The constructor body is empty and sets no property, so the fields start at their
        /// declared defaults without any AjouteHistoriqueModification call from this class.
        /// </summary>
        public BRIDATOEnrEcharge() { }

        // redefinitions des methodes/proprietes publiques/protegees
        public override System.Type getTypeBRIDATOTable() { return typeof(BRIDATOTableEcharge); }

        // redéfintions des méthodes publiques/protégées d'objet.
        public override string ToString() {
            return private_idId.ToString();
        }


        /// <summary>
        /// Numeric setters compare with != before assigning. Writing the current value again, such
        /// as setting idId to 5 when it already holds 5, therefore records nothing.
        /// </summary>
        public long idId {
            get { return private_idId; }
            set {
                // The string passed to AjouteHistoriqueModification is the private field's own
                // name, including its private_ prefix, and not the property's name. Every setter
                // in this file follows that convention.
                if (value != private_idId) { private_idId = value; AjouteHistoriqueModification("private_idId"); }
            }
        }
        public long idAdr {
            get { return private_idAdr; }
            set {
                if (value != private_idAdr) { private_idAdr = value; AjouteHistoriqueModification("private_idAdr"); }
            }
        }
        /// <summary>
        /// String setters run in a fixed order. Null becomes an empty string, the result is
        /// compared with the stored value, and only then is it cut to the column length and stored.
        /// </summary>
        public string sExoCode {
            get { return private_sExoCode; }
            set {
                // Because null and an empty string are treated alike, setting null on a field that
                // is already empty records no change. Setting null on a field that holds text
                // stores an empty string and records a change.
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_sExoCode) {
                    if (!string.IsNullOrEmpty(value)) {
                        // Example: a 14-character code is stored as its first 10 characters.
                        // Substring(0, 10) is only reached when Length exceeds 10, so it can't run
                        // past the end of the string.
                        if (value.Length > 10) { value = value.Substring(0, 10); }
                    }
                    // The assignment and the history call sit together inside the change branch,
                    // so the field and its recorded modification always move together.
                    private_sExoCode = value; AjouteHistoriqueModification("private_sExoCode");
                }
            }
        }
        public long idMiss {
            get { return private_idMiss; }
            set {
                if (value != private_idMiss) { private_idMiss = value; AjouteHistoriqueModification("private_idMiss"); }
            }
        }
        /// <summary>
        /// Same null, compare and truncate pattern as sExoCode, using the 10-character limit
        /// declared on MISS_CODE.
        /// </summary>
        public string sMissCode {
            get { return private_sMissCode; }
            set {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_sMissCode) {
                    if (!string.IsNullOrEmpty(value)) {
                        if (value.Length > 10) { value = value.Substring(0, 10); }
                    }
                    private_sMissCode = value; AjouteHistoriqueModification("private_sMissCode");
                }
            }
        }
        /// <summary>
        /// Same pattern again, with the 10-character limit of PREST_CODE.
        /// </summary>
        public string sPrestCode {
            get { return private_sPrestCode; }
            set {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_sPrestCode) {
                    if (!string.IsNullOrEmpty(value)) {
                        if (value.Length > 10) { value = value.Substring(0, 10); }
                    }
                    private_sPrestCode = value; AjouteHistoriqueModification("private_sPrestCode");
                }
            }
        }
        /// <summary>
        /// sLibelle keeps up to 50 characters, so a 60-character label loses its last 10.
        /// </summary>
        public string sLibelle {
            get { return private_sLibelle; }
            set {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_sLibelle) {
                    if (!string.IsNullOrEmpty(value)) {
                        if (value.Length > 50) { value = value.Substring(0, 50); }
                    }
                    private_sLibelle = value; AjouteHistoriqueModification("private_sLibelle");
                }
            }
        }
        /// <summary>
        /// A null or empty value skips validation entirely, so assigning an empty string clears the
        /// finished date. Only non-empty text goes through DateValide.
        /// </summary>
        public string dDateTerminee {
            get { return private_dDateTerminee; }
            set {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_dDateTerminee) {
                    if (!string.IsNullOrEmpty(value)) {
                        // An invalid date throws before the assignment below, so the stored value
                        // stays as it was and no change is recorded. Callers must catch
                        // BRIDATOEnrExceptionDateInvalide if they pass text from user input.
                        if (!BRIDATO.Util.BRIDATODate.DateValide(value, BRIDATO.Util.BRIDATODate.Format.yyyyMMdd)) { throw (new BRIDATO.SQL.BRIDATOEnrExceptionDateInvalide("Date invalide (Date terminée) ")); }
                    }
                    private_dDateTerminee = value; AjouteHistoriqueModification("private_dDateTerminee");
                }
            }
        }
    }


    /// <summary>
    /// Maps to ECHEC_TELECHARGEMENT. Its table attribute passes true as the third argument, where
    /// the other two classes pass false. It is also the only class here with a column flagged
    /// DEF_MODIF_TIMESTP instead of NON_NULL.
    /// </summary>
    [BRIDATO.SQL.BRIDATOAttributTableBdd("ECHEC_TELECHARGEMENT", false, true)]
    public class BRIDATOEnrEchec_telechargement : BRIDATO.SQL.BRIDATOEnr {
        // ----------------------------------------------------------
        // attributs membres
        // ----------------------------------------------------------
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("ETEL_ID", true, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 1316, 0)]
        private long private_idId;
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("ADR_ID", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 1316, 0)]
        private long private_idAdr;
        /// <summary>
        /// ETEL_I_ORIGINE is a plain int, and its setter has no range check. Any value, negatives
        /// included, is accepted and recorded.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("ETEL_I_ORIGINE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 1316, 0)]
        private int private_iOrigine;
        /// <summary>
        /// File identifiers are limited to 128 characters, the same limit the sIdFichier setter
        /// truncates to.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("ETEL_ID_FICHIER", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 1316, 128)]
        private string private_sIdFichier = "";
        /// <summary>
        /// ETEL_TIMESTP is the one column declared with DEF_MODIF_TIMESTP. Its field starts at
        /// DateTime.MinValue, the default value of a DateTime field.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("ETEL_TIMESTP", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.DEF_MODIF_TIMESTP, true, false, 1316, 0)]
        private DateTime private_timestpTimestp;


        /// <summary>
        /// As in the other classes, the empty constructor leaves every field at its default and
        /// records no change.
        /// </summary>
        public BRIDATOEnrEchec_telechargement() { }

        // redefinitions des methodes/proprietes publiques/protegees
        public override System.Type getTypeBRIDATOTable() { return typeof(BRIDATOTableEchec_telechargement); }

        // redéfintions des méthodes publiques/protégées d'objet.
        public override string ToString() {
            return private_idId.ToString();
        }


        public long idId {
            get { return private_idId; }
            set {
                if (value != private_idId) { private_idId = value; AjouteHistoriqueModification("private_idId"); }
            }
        }
        /// <summary>
        /// ADR_ID appears in all three tables as a long, and each class exposes it as idAdr with
        /// the same plain compare-and-record setter.
        /// </summary>
        public long idAdr {
            get { return private_idAdr; }
            set {
                if (value != private_idAdr) { private_idAdr = value; AjouteHistoriqueModification("private_idAdr"); }
            }
        }
        public int iOrigine {
            get { return private_iOrigine; }
            set {
                if (value != private_iOrigine) { private_iOrigine = value; AjouteHistoriqueModification("private_iOrigine"); }
            }
        }
        /// <summary>
        /// Example: a 200-character identifier keeps its first 128 characters, while an identifier
        /// of 128 characters or fewer is stored unchanged.
        /// </summary>
        public string sIdFichier {
            get { return private_sIdFichier; }
            set {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_sIdFichier) {
                    if (!string.IsNullOrEmpty(value)) {
                        if (value.Length > 128) { value = value.Substring(0, 128); }
                    }
                    private_sIdFichier = value; AjouteHistoriqueModification("private_sIdFichier");
                }
            }
        }
        /// <summary>
        /// DateTime != compares ticks only and ignores Kind. Assigning the same instant with a
        /// different Kind therefore counts as no change and is not recorded.
        /// </summary>
        public DateTime timestpTimestp {
            get { return private_timestpTimestp; }
            set {
                if (value != private_timestpTimestp) { private_timestpTimestp = value; AjouteHistoriqueModification("private_timestpTimestp"); }
            }
        }
    }


    /// <summary>
    /// Maps to EMAIL_LOG. Its setters treat the columns in groups: IDs, integers and booleans are
    /// stored as given, and short codes are cut at 10 or 100 characters. Memo texts are cut at
    /// 65536, two dates and one time are checked by format, and one DateTime is compared by ticks.
    /// </summary>
    [BRIDATO.SQL.BRIDATOAttributTableBdd("EMAIL_LOG", false, false)]
    public class BRIDATOEnrEmail_log : BRIDATO.SQL.BRIDATOEnr {
        // ----------------------------------------------------------
        // attributs membres
        // ----------------------------------------------------------
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("EML_ID", true, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 15, 0)]
        private long private_idId;
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("ADR_ID", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 15, 0)]
        private long private_idAdr;
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("COR_ID", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 15, 0)]
        private long private_idCor;
        /// <summary>
        /// COL_CODE_LOG is backed by the property sColLog. Property names in this class don't
        /// always repeat the column name, so read the attribute when matching a property to its
        /// column.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("COL_CODE_LOG", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 15, 10)]
        private string private_sColLog = "";
        /// <summary>
        /// EML_DATE_LOG and EML_DATE are separate date columns, each with declared length 8 and
        /// checked as yyyyMMdd by its setter. Their exceptions carry different messages, so the
        /// failing field can be told apart.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("EML_DATE_LOG", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 15, 8)]
        private string private_dDateLog = "";
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("EML_DATE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 15, 8)]
        private string private_dDate = "";
        /// <summary>
        /// The time column is declared with length 4. Its setter checks it with BRIDATOHeure's
        /// HH_mm format and never truncates it.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("EML_HEURE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 15, 4)]
        private string private_hHeure = "";
        /// <summary>
        /// The six memo columns all declare 65536, the same limit their setters cut to: subject,
        /// from, to, cc, bcc, and EML_MEMO_RESUME below.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("EML_MEMO_OBJET", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 15, 65536)]
        private string private_sObjet = "";
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("EML_MEMO_FROM", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 15, 65536)]
        private string private_sFrom = "";
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("EML_MEMO_TO", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 15, 65536)]
        private string private_sTo = "";
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("EML_MEMO_CC", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 15, 65536)]
        private string private_sCc = "";
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("EML_MEMO_BCC", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 15, 65536)]
        private string private_sBcc = "";
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("EML_I_TAILLE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 15, 0)]
        private int private_iTaille;
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("EML_I_PRIORITE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 15, 0)]
        private int private_iPriorite;
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("EML_I_DRAPEAU", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 15, 0)]
        private int private_iDrapeau;
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("EML_I_BOITE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 15, 0)]
        private int private_iBoite;
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("EML_B_PJ", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 15, 0)]
        private bool private_bPj;
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("EML_B_REPONDU", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 15, 0)]
        private bool private_bRepondu;
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("EML_B_TRANSFERER", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 15, 0)]
        private bool private_bTransferer;
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("EML_MEMO_RESUME", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 15, 65536)]
        private string private_sResume = "";
        /// <summary>
        /// EML_TIMESTP_PSYNC is a DateTime column declared NON_NULL. Its fifth attribute argument
        /// is 180, the two EML_CONTROLE columns below use 300, and the rest of this class uses 15.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("EML_TIMESTP_PSYNC", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 180, 0)]
        private DateTime private_timestpPsync;
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("EML_CONTROLE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 300, 100)]
        private string private_sControle = "";
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("EML_CONTROLE_LOCALISATIOn", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 300, 100)]
        private string private_sControleLocalisation = "";
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("DOCBLOB_ID", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.NON_NULL, true, false, 15, 0)]
        private long private_idDocblob;


        /// <summary>
        /// Empty constructor, so every field keeps its declared default, with empty strings, zeros,
        /// false flags and DateTime.MinValue.
        /// </summary>
        public BRIDATOEnrEmail_log() { }

        // redefinitions des methodes/proprietes publiques/protegees
        public override System.Type getTypeBRIDATOTable() { return typeof(BRIDATOTableEmail_log); }

        // redéfintions des méthodes publiques/protégées d'objet.
        public override string ToString() {
            return private_idId.ToString();
        }


        public long idId {
            get { return private_idId; }
            set {
                if (value != private_idId) { private_idId = value; AjouteHistoriqueModification("private_idId"); }
            }
        }
        public long idAdr {
            get { return private_idAdr; }
            set {
                if (value != private_idAdr) { private_idAdr = value; AjouteHistoriqueModification("private_idAdr"); }
            }
        }
        public long idCor {
            get { return private_idCor; }
            set {
                if (value != private_idCor) { private_idCor = value; AjouteHistoriqueModification("private_idCor"); }
            }
        }
        public string sColLog {
            get { return private_sColLog; }
            set {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_sColLog) {
                    if (!string.IsNullOrEmpty(value)) {
                        if (value.Length > 10) { value = value.Substring(0, 10); }
                    }
                    private_sColLog = value; AjouteHistoriqueModification("private_sColLog");
                }
            }
        }
        /// <summary>
        /// Only non-empty text is checked. A rejected value throws BRIDATOEnrExceptionDateInvalide
        /// before the assignment, so the previous date and the history stay as they were.
        /// </summary>
        public string dDateLog {
            get { return private_dDateLog; }
            set {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_dDateLog) {
                    if (!string.IsNullOrEmpty(value)) {
                        if (!BRIDATO.Util.BRIDATODate.DateValide(value, BRIDATO.Util.BRIDATODate.Format.yyyyMMdd)) { throw (new BRIDATO.SQL.BRIDATOEnrExceptionDateInvalide("Date invalide (date du log) ")); }
                    }
                    private_dDateLog = value; AjouteHistoriqueModification("private_dDateLog");
                }
            }
        }
        /// <summary>
        /// Same rule as dDateLog. The exception message names the mail date instead, and that is
        /// the only difference between the two setters.
        /// </summary>
        public string dDate {
            get { return private_dDate; }
            set {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_dDate) {
                    if (!string.IsNullOrEmpty(value)) {
                        if (!BRIDATO.Util.BRIDATODate.DateValide(value, BRIDATO.Util.BRIDATODate.Format.yyyyMMdd)) { throw (new BRIDATO.SQL.BRIDATOEnrExceptionDateInvalide("Date invalide (date du mail) ")); }
                    }
                    private_dDate = value; AjouteHistoriqueModification("private_dDate");
                }
            }
        }
        public string hHeure {
            get { return private_hHeure; }
            set {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_hHeure) {
                    if (!string.IsNullOrEmpty(value)) {
                        // The time is checked against the HH_mm format, while dates use yyyyMMdd.
                        // A rejected time throws BRIDATO.SQL.BRIDATOEnrExceptionHeureInvalide
                        // and leaves the field and history untouched.
                        if (!BRIDATO.Util.BRIDATOHeure.HeureValide(value, BRIDATO.Util.BRIDATOHeure.Format.HH_mm)) { throw (new BRIDATO.SQL.BRIDATOEnrExceptionHeureInvalide("Heure  invalide (heure du mail) ")); }
                    }
                    private_hHeure = value; AjouteHistoriqueModification("private_hHeure");
                }
            }
        }
        /// <summary>
        /// The subject, from, to, cc and bcc setters share one body: null becomes empty, then the
        /// value is compared, truncated at 65536, stored and recorded.
        /// </summary>
        public string sObjet {
            get { return private_sObjet; }
            set {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_sObjet) {
                    if (!string.IsNullOrEmpty(value)) {
                        // The cut only applies to text longer than 65536 characters. A
                        // 70000-character value keeps its first 65536 characters, and the rest is
                        // dropped without any error.
                        if (value.Length > 65536) { value = value.Substring(0, 65536); }
                    }
                    private_sObjet = value; AjouteHistoriqueModification("private_sObjet");
                }
            }
        }
        public string sFrom {
            get { return private_sFrom; }
            set {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_sFrom) {
                    if (!string.IsNullOrEmpty(value)) {
                        if (value.Length > 65536) { value = value.Substring(0, 65536); }
                    }
                    private_sFrom = value; AjouteHistoriqueModification("private_sFrom");
                }
            }
        }
        public string sTo {
            get { return private_sTo; }
            set {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_sTo) {
                    if (!string.IsNullOrEmpty(value)) {
                        if (value.Length > 65536) { value = value.Substring(0, 65536); }
                    }
                    private_sTo = value; AjouteHistoriqueModification("private_sTo");
                }
            }
        }
        public string sCc {
            get { return private_sCc; }
            set {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_sCc) {
                    if (!string.IsNullOrEmpty(value)) {
                        if (value.Length > 65536) { value = value.Substring(0, 65536); }
                    }
                    private_sCc = value; AjouteHistoriqueModification("private_sCc");
                }
            }
        }
        public string sBcc {
            get { return private_sBcc; }
            set {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_sBcc) {
                    if (!string.IsNullOrEmpty(value)) {
                        if (value.Length > 65536) { value = value.Substring(0, 65536); }
                    }
                    private_sBcc = value; AjouteHistoriqueModification("private_sBcc");
                }
            }
        }
        /// <summary>
        /// The integer setters record a change only when the new value differs. None of them checks
        /// a range, so iTaille, iPriorite, iDrapeau and iBoite accept any int.
        /// </summary>
        public int iTaille {
            get { return private_iTaille; }
            set {
                if (value != private_iTaille) { private_iTaille = value; AjouteHistoriqueModification("private_iTaille"); }
            }
        }
        public int iPriorite {
            get { return private_iPriorite; }
            set {
                if (value != private_iPriorite) { private_iPriorite = value; AjouteHistoriqueModification("private_iPriorite"); }
            }
        }
        public int iDrapeau {
            get { return private_iDrapeau; }
            set {
                if (value != private_iDrapeau) { private_iDrapeau = value; AjouteHistoriqueModification("private_iDrapeau"); }
            }
        }
        public int iBoite {
            get { return private_iBoite; }
            set {
                if (value != private_iBoite) { private_iBoite = value; AjouteHistoriqueModification("private_iBoite"); }
            }
        }
        /// <summary>
        /// The flag setters call AjouteHistoriqueModification on each transition. Setting false to
        /// true and back to false makes two calls, one per change.
        /// </summary>
        public bool bPj {
            get { return private_bPj; }
            set {
                if (value != private_bPj) { private_bPj = value; AjouteHistoriqueModification("private_bPj"); }
            }
        }
        public bool bRepondu {
            get { return private_bRepondu; }
            set {
                if (value != private_bRepondu) { private_bRepondu = value; AjouteHistoriqueModification("private_bRepondu"); }
            }
        }
        public bool bTransferer {
            get { return private_bTransferer; }
            set {
                if (value != private_bTransferer) { private_bTransferer = value; AjouteHistoriqueModification("private_bTransferer"); }
            }
        }
        /// <summary>
        /// sResume follows the memo pattern with the same 65536 limit.
        /// </summary>
        public string sResume {
            get { return private_sResume; }
            set {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_sResume) {
                    if (!string.IsNullOrEmpty(value)) {
                        if (value.Length > 65536) { value = value.Substring(0, 65536); }
                    }
                    private_sResume = value; AjouteHistoriqueModification("private_sResume");
                }
            }
        }
        /// <summary>
        /// Like timestpTimestp, this compares ticks only, so only a change of the instant itself is
        /// recorded.
        /// </summary>
        public DateTime timestpPsync {
            get { return private_timestpPsync; }
            set {
                if (value != private_timestpPsync) { private_timestpPsync = value; AjouteHistoriqueModification("private_timestpPsync"); }
            }
        }
        /// <summary>
        /// sControle and sControleLocalisation both cut at 100 characters, matching the length
        /// declared on their columns.
        /// </summary>
        public string sControle {
            get { return private_sControle; }
            set {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_sControle) {
                    if (!string.IsNullOrEmpty(value)) {
                        if (value.Length > 100) { value = value.Substring(0, 100); }
                    }
                    private_sControle = value; AjouteHistoriqueModification("private_sControle");
                }
            }
        }
        public string sControleLocalisation {
            get { return private_sControleLocalisation; }
            set {
                if (string.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_sControleLocalisation) {
                    if (!string.IsNullOrEmpty(value)) {
                        if (value.Length > 100) { value = value.Substring(0, 100); }
                    }
                    private_sControleLocalisation = value; AjouteHistoriqueModification("private_sControleLocalisation");
                }
            }
        }
        /// <summary>
        /// idDocblob stores the DOCBLOB_ID value as a long. Its setter does no check beyond
        /// comparing with the stored value, so zero is accepted like any other number.
        /// </summary>
        public long idDocblob {
            get { return private_idDocblob; }
            set {
                if (value != private_idDocblob) { private_idDocblob = value; AjouteHistoriqueModification("private_idDocblob"); }
            }
        }
    }
}
