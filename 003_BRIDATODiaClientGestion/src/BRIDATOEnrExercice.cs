/*
 * Holds one row of the EXERCICE table. The attributes map each private field to a column, and
 * getTypeBRIDATOTable ties the record to BRIDATOTableExercice, which loads and saves it. Every
 * public setter returns early when the new value equals the stored one; otherwise it stores the
 * value and calls AjouteHistoriqueModification with the field's name, so only real changes are
 * logged. The string setters turn null into "", the two code setters keep at most 10 characters,
 * and the three date setters throw on a non-empty string that BRIDATODate.DateValide refuses,
 * leaving the old value in place.
 */
using System;
using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Binds the record to EXERCICE, the same table name BRIDATOTableExercice uses in its raw SQL,
    /// such as the UPDATE that clears EXO_B_COURANT.
    /// </summary>
    [BRIDATOAttributTableBdd("EXERCICE", false, false)]
    public class BRIDATOEnrExercice: BRIDATOEnr
    {
        #region Variables privées
        /// <summary>
        /// EXO_ID is the only column whose second attribute argument is true; ToString returns this
        /// value.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("EXO_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 1, 0)]
        private Int64 private_idId;

        /// <summary>
        /// ADR_ID links the exercise to its dossier; every query in BRIDATOTableExercice filters on
        /// it, and a save is refused while it is 0 or names no reachable dossier.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ADR_ID",false,  BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 1, 0)]
        private Int64 private_idAdr;

        /// <summary>
        /// SauvegardeEnregistrement recomputes this flag from whether EXO_DATE_CLOTURE is filled,
        /// so a value set directly does not survive a save.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("EXO_B_CLOTURE", false,  BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 44, 0)]
        private Boolean private_bCloture;

        /// <summary>
        /// Saving a record with this flag set first sets EXO_B_COURANT to 0 for every exercise of
        /// the same ADR_ID; saving it unset turns it on when the dossier has no current exercise.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("EXO_B_COURANT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 44, 0)]
        private Boolean private_bCourant;

        [BRIDATOAttributRubriqueBdd("EXO_B_CHAMPS", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 472, 0)]
        private Boolean private_bChamps;

        /// <summary>
        /// BRIDATOTableExercice.getExcercice upper-cases only the searched code when it checks that
        /// a code is unique within a dossier.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("EXO_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 1, 10)]
        private String private_sCode = "";

        /// <summary>
        /// Dates are held as strings of length 8 and parsed through BRIDATODate when needed.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("EXO_DATE_DEB", false,  BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 44, 8)]
        private String private_dDateDeb = "";

        [BRIDATOAttributRubriqueBdd("EXO_DATE_FIN", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 44, 8)]
        private String private_dDateFin = "";

        /// <summary>
        /// creeExercicefromDateFin fills this with the code of the latest exercise of the same
        /// dossier that ends strictly before this one starts, or with "" when there is none.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("EXO_CODE_PRECEDENT",false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 7, 10)]
        private String private_sCodePrecedent = "";

        /// <summary>
        /// A non-empty value marks the exercise as closed on save, and it is only checked for
        /// format there, not against the start or end date.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("EXO_DATE_CLOTURE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 44, 8)]
        private String private_dDateCloture = "";
        #endregion

        #region Constructeur
        /// <summary>
        /// Leaves strings at "" and numbers and flags at their defaults, so a new record has idAdr
        /// 0 and cannot be saved until idAdr is set.
        /// </summary>
        public BRIDATOEnrExercice()
            : base()
        {
           
        }
        #endregion

        #region Méthodes BRIDATOEnr virtual
        /// <summary>
        /// The table class named here names this record type in turn, through
        /// getTypeEnregistrement.
        /// </summary>
        public override System.Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableExercice);
        }
        #endregion

        #region Méthodes de Classe

        /// <summary>
        /// A new record prints 0 until idId is assigned.
        /// </summary>
        public override string ToString()
        {
            return this.private_idId.ToString();
        }
        #endregion

        public Int64 idId
        {
            get
            {
                return this.private_idId;
            }
            set
            {
                if (value != this.private_idId)
                {
                    this.private_idId = value;
                    // Assigning the same id again adds no history entry, because the equality test
                    // above skips the call.
                    AjouteHistoriqueModification("private_idId");
                }
            }
        }
        public string sCode
        {
            get { return this.private_sCode; }
            set
            {
                // Null and "" both become "", so the comparison below treats them as the same
                // stored value.
                if (String.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_sCode)
                {
                    if (!String.IsNullOrEmpty(value))
                    {
                        // Truncation happens after the equality test: a 12-character input is
                        // stored as its first 10 characters.
                        if (value.Length > 10)
                        {
                            value = value.Substring(0, 10);
                        }
                    }
                    this.private_sCode = value;
                    AjouteHistoriqueModification("private_sCode");
                }
            }
        }
        public Int64 idAdr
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
                    AjouteHistoriqueModification("private_idAdr");
                }
            }
        }
        public string dDateDeb
        {
            get
            {

                return this.private_dDateDeb;
            }
            set
            {
                if (String.IsNullOrEmpty(value)) { value = ""; }
                if (value != this.private_dDateDeb)
                {
                    // An empty date skips validation and clears the stored date; a non-empty date
                    // that fails DateValide throws before anything is stored or logged.
                    if (!String.IsNullOrEmpty(value))
                    {
                        //Control de la date 
                        if (!BRIDATODate.DateValide(value))
                        {
                            throw (new BRIDATOEnrExceptionDateInvalide("Date invalide (Date de début de l'exercice) "));
                        }
                    }
                    this.private_dDateDeb = value;
                    AjouteHistoriqueModification("private_dDateDeb");
                }
            }
        }
        public string dDateFin
        {
            get
            {

                return this.private_dDateFin;
            }
            set
            {
                if (String.IsNullOrEmpty(value)) { value = ""; }
                if (value != this.private_dDateFin)
                {
                    if (!String.IsNullOrEmpty(value))
                    {
                        //Control de la date 
                        if (!BRIDATODate.DateValide(value))
                        {
                            // Same rule as dDateDeb. The order of start and end is not checked
                            // here; BRIDATOTableExercice.SauvegardeEnregistrement checks it.
                            throw (new BRIDATOEnrExceptionDateInvalide("Date invalide (Date de fin de l'exercice) "));
                        }
                    }
                    this.private_dDateFin = value;
                    AjouteHistoriqueModification("private_dDateFin");
                }
            }
        }
        public Boolean bCloture
        {
            get
            {
                return this.private_bCloture;
            }
            set
            {
                if (value != this.private_bCloture)
                {
                    this.private_bCloture = value;
                    AjouteHistoriqueModification("private_bCloture");
                }
            }
        }
        public Boolean bCourant
        {
            get
            {
                return this.private_bCourant;
            }
            set
            {
                if (value != this.private_bCourant)
                {
                    this.private_bCourant = value;
                    AjouteHistoriqueModification("private_bCourant");
                }
            }
        }
        public string sCodePrecedent
        {
            get
            {
                return this.private_sCodePrecedent;
            }
            set
            {
                if (String.IsNullOrEmpty(value)) { value = ""; }
                if (value != private_sCodePrecedent)
                {
                    if (!String.IsNullOrEmpty(value))
                    {
                        if (value.Length > 10)
                        {
                            value = value.Substring(0, 10);
                        }
                    }
                    this.private_sCodePrecedent = value;
                    AjouteHistoriqueModification("private_sCodePrecedent");
                }
            }
        }
        public string dDateCloture
        {
            get
            {

                return this.private_dDateCloture;
            }
            set
            {
                if (String.IsNullOrEmpty(value)) { value = ""; }
                if (value != this.private_dDateCloture)
                {
                    if (!String.IsNullOrEmpty(value))
                    {
                        //Controle de la date 
                        if (!BRIDATODate.DateValide(value))
                        {
                            // Only the format is checked, both here and in
                            // SauvegardeEnregistrement; nothing compares this date to the start or
                            // end date.
                            throw (new BRIDATOEnrExceptionDateInvalide("Date invalide (Date de clôture de l'exercice) "));
                        }
                    }
                    this.private_dDateCloture = value;
                    AjouteHistoriqueModification("private_dDateCloture");
                }
            }
        }
        public Boolean bChamps
        {
            get
            {
                return this.private_bChamps;
            }
            set
            {
                if (value != this.private_bChamps)
                {
                    this.private_bChamps = value;
                    AjouteHistoriqueModification("private_bChamps");
                }
            }
        }
    }
}
