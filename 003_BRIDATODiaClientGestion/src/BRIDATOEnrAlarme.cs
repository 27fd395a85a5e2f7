/*
 * Maps one row of the ALARME table to a record whose private fields carry the column attributes
 * read by the BRIDATO persistence layer. Every setter follows the same path: it turns null text
 * into an empty string and does nothing if the value is unchanged. Otherwise it checks or cuts the
 * value, stores it, and passes the private field name to AjouteHistoriqueModification so the base
 * record knows which columns changed. The copy constructor rebuilds a record through these same
 * setters, and getTypeBRIDATOTable ties the record to BRIDATOTableAlarme.
 */
using System;
using BRIDATO.Util;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{

    /// <summary>
    /// Binds the class to the ALARME table, which BRIDATOTableAlarme reads and writes.
    /// </summary>
    [BRIDATOAttributTableBdd("ALARME", false, false)]
    public class BRIDATOEnrAlarme : BRIDATOEnr
    {


        /// <summary>
        /// ALARME_ID is the only column in this class whose second attribute argument is true;
        /// every other column passes false there.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ALARME_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 6, 0)]
        private long private_idId;

        #region "Propriete(s)"

        #region "BRIDATOId"
        /// <summary>
        /// Key of the alarm; as in every setter here, assigning the current value is ignored and
        /// records nothing.
        /// </summary>
        public long idId
        {
            get
            {
                return this.private_idId;
            }
            set
            {
                // Comparing first limits the history to real changes: assigning 5 over 5 records
                // nothing, while assigning 6 over 5 records "private_idId".
                if (value != this.private_idId)
                {
                    this.private_idId = value;
                    // The history entry names the private field, the member that carries the
                    // column attribute, not the public property.
                    this.AjouteHistoriqueModification("private_idId");
                }
            }
        }
        #endregion




        #region "BRIDATOIorigine"
        /// <summary>
        /// Integer column ALARME_I_ORIGINE; any int is accepted and a change is recorded only when
        /// the value differs.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ALARME_I_ORIGINE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 6, 0)]
        private int private_iOrigine;

        public int iOrigine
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
        #endregion
        #region "ACDDDate"
        /// <summary>
        /// Date column ALARME_DATE; its last attribute argument, 8, equals the character count of
        /// the AAAAMMJJ format the setter checks.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ALARME_DATE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 6, 8)]
        private string private_dDate = "";

        public string dDate
        {
            get
            {
                return this.private_dDate;
            }
            set
            {
                // Null is stored as an empty string, so the getter never returns null after a set,
                // and an empty value clears the date without any validation.
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if ((value != this.private_dDate))
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        // A non-empty value must pass DateValide in AAAAMMJJ form; otherwise the
                        // exception is thrown before assignment, so the stored date and the
                        // history stay as they were.
                        if (!BRIDATODate.DateValide(value, BRIDATODate.Format.AAAAMMJJ))
                        {
                            throw new BRIDATOEnrExceptionDateInvalide("Date invalide (date de l\'alarme) ");
                        }

                    }

                    this.private_dDate = value;
                    this.AjouteHistoriqueModification("private_dDate");
                }

            }
        }
        #endregion
        #region "ACDHHeure"
        /// <summary>
        /// Time column ALARME_HEURE, kept as a four-character HHMM string as checked by the setter.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ALARME_HEURE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 6, 4)]
        private string private_hHeure = "";

        public string hHeure
        {
            get
            {
                return this.private_hHeure;
            }
            set
            {
                // Null becomes an empty string, which clears the time and skips the format check.
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if ((value != this.private_hHeure))
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        // A non-empty time that fails HeureValide in HHMM form throws
                        // BRIDATOEnrExceptionHeureInvalide and leaves the stored time and the
                        // history untouched.
                        if (!BRIDATOHeure.HeureValide(value, BRIDATOHeure.Format.HHMM))
                        {
                            throw new BRIDATOEnrExceptionHeureInvalide("Heure  invalide (heure de l\'alarme) ");
                        }

                    }

                    this.private_hHeure = value;
                    this.AjouteHistoriqueModification("private_hHeure");
                }

            }
        }
        #endregion
        #region "ACDSCol"
        /// <summary>
        /// COL_CODE column; the setter cuts values to 10 characters, the same number given as the
        /// attribute's last argument.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 6, 10)]
        private string private_sCol = "";

        public string sCol
        {
            get
            {
                return this.private_sCol;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if ((value != this.private_sCol))
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        // A 12-character code keeps only its first 10 characters; shorter codes
                        // are stored as given, with no exception for length.
                        if (value.Length > 10)
                        {
                            value = value.Substring(0, 10);
                        }

                    }

                    this.private_sCol = value;
                    this.AjouteHistoriqueModification("private_sCol");
                }

            }
        }
        #endregion
        #region "ACDS"
        /// <summary>
        /// Memo column ALARME_MEMO; the setter limits it to 65536 characters, matching the
        /// attribute's last argument.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ALARME_MEMO", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 94, 65536)]
        private string private_s = "";

        public string s
        {
            get
            {
                return this.private_s;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if ((value != this.private_s))
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        // Longer text is cut rather than rejected, so callers never get an
                        // exception because of size.
                        if (value.Length > 65536)
                        {
                            value = value.Substring(0, 65536);
                        }

                    }

                    this.private_s = value;
                    this.AjouteHistoriqueModification("private_s");
                }

            }
        }
        #endregion
        #region "BRIDATODhDateheureModif"
        /// <summary>
        /// ALARME_DATEHEURE_MODIF is kept as a string of at most 14 characters; unlike dDate, its
        /// content is not checked as a date, only cut to length.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ALARME_DATEHEURE_MODIF", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 19, 14)]
        private string private_dhDateheureModif = "";

        public string dhDateheureModif
        {
            get
            {
                return this.private_dhDateheureModif;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if ((value != this.private_dhDateheureModif))
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        if (value.Length > 14)
                        {
                            value = value.Substring(0, 14);
                        }

                    }

                    this.private_dhDateheureModif = value;
                    this.AjouteHistoriqueModification("private_dhDateheureModif");
                }

            }
        }
        #endregion
        #region "ACDSColModif"
        /// <summary>
        /// COL_CODE_MODIF follows the same 10-character cut as sCol.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COL_CODE_MODIF", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 19, 10)]
        private string private_sColModif = "";

        public string sColModif
        {
            get
            {
                return this.private_sColModif;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if ((value != this.private_sColModif))
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        if (value.Length > 10)
                        {
                            value = value.Substring(0, 10);
                        }

                    }

                    this.private_sColModif = value;
                    this.AjouteHistoriqueModification("private_sColModif");
                }

            }
        }
        #endregion





        #region "ACDIEtat"
        /// <summary>
        /// Integer state column ALARME_I_ETAT; the setter accepts any int.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ALARME_I_ETAT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 301, 0)]
        private int private_iEtat;

        public int iEtat
        {
            get
            {
                return this.private_iEtat;
            }
            set
            {
                if (value != this.private_iEtat)
                {
                    this.private_iEtat = value;
                    this.AjouteHistoriqueModification("private_iEtat");
                }
            }
        }
        #endregion
        #region "BRIDATOIdAdr"
        /// <summary>
        /// ADR_ID is held as a plain number, not as a linked record object.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 301, 0)]
        private long private_idAdr;

        public long idAdr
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
        #endregion
        #region "BRIDATOIdCor"
        /// <summary>
        /// COR_ID is held as a plain number, not as a linked record object.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("COR_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 301, 0)]
        private long private_idCor;

        public long idCor
        {
            get
            {
                return this.private_idCor;
            }
            set
            {
                if (value != this.private_idCor)
                {
                    this.private_idCor = value;
                    this.AjouteHistoriqueModification("private_idCor");
                }
            }
        }
        #endregion
        #region "BRIDATODhDateheureFin"
        /// <summary>
        /// ALARME_DATEHEURE_FIN is cut to 14 characters without date validation, like
        /// dhDateheureModif.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ALARME_DATEHEURE_FIN", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 301, 14)]
        private string private_dhDateheureFin = "";

        public string dhDateheureFin
        {
            get
            {
                return this.private_dhDateheureFin;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if ((value != this.private_dhDateheureFin))
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        if (value.Length > 14)
                        {
                            value = value.Substring(0, 14);
                        }

                    }

                    this.private_dhDateheureFin = value;
                    this.AjouteHistoriqueModification("private_dhDateheureFin");
                }

            }
        }
        #endregion





        #region "ACDIVersion"
        /// <summary>
        /// ALARME_I_VERSION is the only column in this class whose third attribute argument is the
        /// string "1" rather than ACDSQLConst.NONE.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ALARME_I_VERSION", false, "1", true, false, 301, 0)]
        private int private_iVersion;

        public int iVersion
        {
            get
            {
                return this.private_iVersion;
            }
            set
            {
                if (value != this.private_iVersion)
                {
                    this.private_iVersion = value;
                    this.AjouteHistoriqueModification("private_iVersion");
                }
            }
        }
        #endregion
        #region "ACDSSuivi"
        /// <summary>
        /// ALARME_SUIVI text is cut to 65536 characters, like the memo.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ALARME_SUIVI", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NONE, true, false, 302, 65536)]
        private string private_sSuivi = "";

        public string sSuivi
        {
            get
            {
                return this.private_sSuivi;
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = "";
                }
                if ((value != this.private_sSuivi))
                {
                    if (!string.IsNullOrEmpty(value))
                    {
                        if (value.Length > 65536)
                        {
                            value = value.Substring(0, 65536);
                        }

                    }

                    this.private_sSuivi = value;
                    this.AjouteHistoriqueModification("private_sSuivi");
                }

            }
        }
        #endregion


        #endregion
        #region "Constructeur"
        /// <summary>
        /// Copies every column except idId through the public setters, so the new record keeps idId
        /// at its default. Each copied value is validated or cut again, and each value that differs
        /// from the defaults is recorded in the modification history. A null argument throws
        /// NullReferenceException at the first property read.
        /// </summary>
        public BRIDATOEnrAlarme(BRIDATOEnrAlarme alarme)
        {
            this.iOrigine = alarme.iOrigine;
            this.dDate = alarme.dDate;
            this.hHeure = alarme.hHeure;
            this.sCol = alarme.sCol;
            this.s = alarme.s;
            this.dhDateheureModif = alarme.dhDateheureModif;
            this.sColModif = alarme.sColModif;
            this.iEtat = alarme.iEtat;
            this.idAdr = alarme.idAdr;
            this.idCor = alarme.idCor;
            this.dhDateheureFin = alarme.dhDateheureFin;
            this.iVersion = alarme.iVersion;
            this.sSuivi = alarme.sSuivi;
        }

        /// <summary>
        /// Starts with numeric fields at 0 and every text field at an empty string, as set by the
        /// field initialisers.
        /// </summary>
        public BRIDATOEnrAlarme()
        {

        }
        #endregion
        #region "fonction"
        /// <summary>
        /// Tells the base record which table class loads and saves this record type.
        /// </summary>
        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableAlarme);
        }

        /// <summary>
        /// Shows only the key, for example "42" for idId 42.
        /// </summary>
        public override string ToString() => this.private_idId.ToString();
        #endregion
    }
}
