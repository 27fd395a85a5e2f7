/*
 * Loads, creates and saves the exercises of a dossier (EXERCICE rows filtered by ADR_ID) and
 * builds exercise codes from a configurable date mask. Each query method runs a select on this
 * table object and then reads the rows it loaded, so methods that chain queries, such as
 * creeExercicefromDateFin and SauvegardeEnregistrement, replace those rows as they go.
 * creeExercicefromDateFin fills a new record and passes it to SauvegardeEnregistrement, which
 * checks the dossier and the dates, derives the closed flag, the code and the current flag, and
 * then calls the base save. MasK reads the MASQUE_CODEEXO parameter when it is constructed,
 * validates its layout and keeps token positions; getExoCode then formats an end date with them.
 */
using System;
using BRIDATO.SQL;
using BRIDATO.Util;
using BRIDATO.DiaClient.Gestion.Attribut;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Names BRIDATOSecuriteDiaClient.Adresse and the ADR_ID column for this table.
    /// getExercicecourant, RecupererExercicesCourant and getListeExercices select through
    /// SQLSelectEnregistrementsAvecSecurite, while getExcercice, getCodeExoPrecedent and
    /// RecupererExcerciceSelonDate call SQLSelectEnregistrements.
    /// </summary>
    [BRIDATOAttributSecuriteDiaClient(BRIDATOSecuriteDiaClient.Adresse, "ADR_ID")]
    class BRIDATOTableExercice : BRIDATO.SQL.BRIDATOTable<BRIDATOEnrExercice>
    {
        #region Méthodes de Classe
        /// <summary>
        /// A call that passes only a connection binds to this public constructor, because C#
        /// prefers an overload that needs no default arguments over the internal one.
        /// </summary>
        public BRIDATOTableExercice(BRIDATOBddCnx bddcnx) : base(bddcnx) { }
        internal BRIDATOTableExercice(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive) { }
        protected override System.Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrExercice);
        }
        /// <summary>
        /// Permet de vérifier si un exercice existe pour notre dossier
        /// </summary>
        /// <param name="idAdresse">identifiant de lien de l'adresse</param>
        /// <param name="codeExercice">Code de l'exercice</param>
        public BRIDATOEnrExercice getExcercice(long idAdresse, string codeExercice)
        {
            // The searched code is upper-cased before quoting, so a null codeExercice throws
            // NullReferenceException. No order is given, so when several rows match, the row
            // returned is whichever one the database lists first.
            this.SQLSelectEnregistrements(string.Format("ADR_ID={0} AND EXO_CODE={1}", idAdresse, outilSQL.Quote(codeExercice.ToUpper())), "", "");
            return this.PremierEnregistrementOuNull();
        }
        public BRIDATOEnrExercice getExercicecourant(long idAdresse)
        {
            // Sorting by EXO_CODE returns the lowest code when several exercises of the dossier
            // are flagged current.
            string conditions = string.Format("ADR_ID={0} AND EXO_B_COURANT=1", idAdresse);
            this.SQLSelectEnregistrementsAvecSecurite(conditions, "EXO_CODE", "");
            return this.PremierEnregistrementOuNull();
        }
        public BRIDATOEnrExercice[] RecupererExercicesCourant(long[] idsAdresse)
        {
            // construitConditionIn builds the ADR_ID filter for the whole id array, so every
            // current exercise of those dossiers comes back from one select, sorted by code rather
            // than by dossier.
            string conditions = outilSQL.construitConditionIn(idsAdresse, "ADR_ID") + " AND EXO_B_COURANT=1";
            this.SQLSelectEnregistrementsAvecSecurite(conditions, "EXO_CODE", "");
            return this.enregistrements;
        }


        /// <summary>
        /// Permet de récuperer tout les Exercices 
        /// </summary>
        /// <param name="idAdresse">Id du dossier</param>
        /// <param name="pbNonClosUniquement">Si vrais on recupere les exercices ouverts</param>
        public BRIDATOEnrExercice[] getListeExercices(long idAdresse, bool pbNonClosUniquement = false)
        {
            string conditions = string.Format("ADR_ID={0}", idAdresse);
            // Here, non-closed means EXO_B_CLOTURE=0, a flag that SauvegardeEnregistrement derives
            // from whether a closing date is filled.
            if (pbNonClosUniquement) { conditions += " AND EXO_B_CLOTURE=0"; }
            this.SQLSelectEnregistrementsAvecSecurite(conditions, "EXO_CODE", "");
            return this.enregistrements;
        }
        /// <summary>
        /// Permet de recuperer le code exercice suivant la date de fin
        /// </summary>
        private string getCodeExoFromDate(DateTime date)
        {
            // A new MasK is built on each call, so every generated code reads the mask parameter
            // again.
            MasK masque = new MasK((IACDConnexionDia)cnx);
            return masque.getExoCode(date);
        }
        /// <summary>
        /// Permet de recuperer le code de l'exercice precedent suivant la date de debut de notre exercice
        /// </summary>
        /// <param name="dossier">Dossier encours</param>
        /// <param name="date">Date du début de l'exercice</param>
        private string getCodeExoPrecedent(BRIDATOEnrAdresse dossier, DateTime date)
        {
            // The strict '<' with descending EXO_DATE_FIN and LIMIT 1 picks the latest exercise of
            // the dossier that ends before the given start; an exercise ending on that same date
            // is not taken.
            this.SQLSelectEnregistrements("ADR_ID=" + dossier.idId + " AND EXO_DATE_FIN < " + outilSQL.Quote(BRIDATODate.DateTimeVersDateChaine(date)), "EXO_DATE_FIN Desc", "LIMIT 1");
            if (this.premierEnregistrementExist())
            {
                return this.enregistrements[0].sCode;
            }
            return "";
        }
        /// <summary>
        /// Permet de créer un exercice en fonction de la date de fin
        /// </summary>
        /// <param name="dossier">dossier</param>
        /// <param name="datefin">date de fin</param>
        /// <param name="datedebut">date de début (celle-la correspondra forcément a la date de fin +- 1 an) </param>
        public BRIDATOEnrExercice creeExercicefromDateFin(BRIDATOEnrAdresse dossier, DateTime datefin, DateTime? datedebut = null)
        {
            // The overlap check looks up only the period that contains datefin; an existing
            // exercise that holds datefin makes the method throw before anything is built.
            BRIDATOEnrExercice enrExercice = RecupererExcerciceSelonDate(dossier.idId, datefin);
            if (enrExercice != null)
            {
                throw new BRIDATOException("Un exercice existe déja sur cette periode. Code = " + enrExercice.sCode);
            }
            //Controle de la date de début puis calul de la date
            if (!datedebut.HasValue)
            {
                // The default start is the day after the end, moved back one year. An end on 31
                // December of year N gives 1 January of year N, and an end on 30 June of N gives 1
                // July of N-1.
                datedebut = datefin.AddDays(1).AddYears(-1);
            }
            BRIDATOEnrExercice enrExo = new BRIDATOEnrExercice();
            enrExo.idAdr = dossier.idId;
            // Because sCode is set here, SauvegardeEnregistrement skips its own mask computation,
            // which runs only for a blank code, and checks uniqueness on this value.
            enrExo.sCode = this.getCodeExoFromDate(datefin);
            enrExo.dDateDeb = BRIDATODate.DateTimeVersDateChaine(datedebut.Value);
            enrExo.dDateFin = BRIDATODate.DateTimeVersDateChaine(datefin);
            //recupere le code du precedent
            enrExo.sCodePrecedent = getCodeExoPrecedent(dossier, datedebut.Value);
            // The new exercise becomes current only when the dossier has none yet;
            // SauvegardeEnregistrement would reach the same result for a false flag.
            enrExo.bCourant = (getExercicecourant(dossier.idId) == null);
            SauvegardeEnregistrement(enrExo);
            return enrExo;
        }
        /// <summary>
        /// Permet de récuperer l'exercice d'un dossier en fonction d'une date
        /// </summary>
        public BRIDATOEnrExercice RecupererExcerciceSelonDate(long idAdresse, DateTime date)
        {
            // Both bounds are inclusive: an exercise matches when its start <= date <= its end,
            // comparing the strings that DateTimeVersDateChaine produces. If periods overlap, only
            // the first loaded row is returned.
            this.SQLSelectEnregistrements(string.Format("ADR_ID={0} and exo_date_fin >= {1} ", idAdresse, outilSQL.Quote(BRIDATODate.DateTimeVersDateChaine(date))) +
                                                        "and exo_date_deb <= " + outilSQL.Quote(BRIDATODate.DateTimeVersDateChaine(date)), "", "");
            if (this.premierEnregistrementExist())
            {
                return this.enregistrements[0];
            }
            return null;
        }

        /// <summary>
        /// Checks and completes the record in a fixed order, then delegates to the base save. Each
        /// failing check throws BRIDATOException before the EXO_B_COURANT reset, so a rejected
        /// record causes no write.
        /// </summary>
        public override BRIDATOEnrExercice SauvegardeEnregistrement(BRIDATOEnrExercice enregistrement)
        {
            BRIDATOTableAdresse tabAdr = new BRIDATOTableAdresse(this.cnx);
            // An idAdr of 0 is rejected before any lookup; otherwise the dossier must be returned
            // by BRIDATOTableAdresse.getDossier called with true.
            if (enregistrement.idAdr == 0 || tabAdr.getDossier(enregistrement.idAdr, true) == null)
            {
                throw new BRIDATOException("Dossier inexistant ou inaccessible!");
            }
            //verification de la date
            if(string.IsNullOrWhiteSpace(enregistrement.dDateFin) || !enregistrement.dDateFin.DateValide())
            { throw new BRIDATOException("La date de fin est invalide. (" + enregistrement.dDateFin + ")"); }
            // The end date is required and checked first because the default start, the order
            // check and the generated code all derive from it.
            DateTime dateFinExo = enregistrement.dDateFin.DateChaineVersDateTime();
            // A blank start gets the same default as creeExercicefromDateFin: end plus one day,
            // minus one year.
            if (string.IsNullOrWhiteSpace(enregistrement.dDateDeb))
            {
                //fonction caluculer date de debut
                enregistrement.dDateDeb = BRIDATODate.DateTimeVersDateChaine(dateFinExo.AddDays(1).AddYears(-1));
            }
            else
            {
                if (!enregistrement.dDateDeb.DateValide())
                { throw new BRIDATOException("La date de début est invalide. (" + enregistrement.dDateDeb + ")"); }
                // A start equal to the end passes; only a start strictly after the end is refused.
                if (enregistrement.dDateDeb.DateChaineVersDateTime() > dateFinExo)
                { throw new BRIDATOException("La date de fin ne peut pas être inférieure à la date de début"); }
            }
            if (!string.IsNullOrWhiteSpace(enregistrement.dDateCloture) && !enregistrement.dDateCloture.DateValide())
            { throw new BRIDATOException("La date de clôture est invalide. (" + enregistrement.dDateCloture + ")"); }
            // This always overrides what the caller set: a filled closing date means closed, a
            // blank one means open.
            enregistrement.bCloture = !string.IsNullOrWhiteSpace(enregistrement.dDateCloture);
            // A blank code is generated from the end date with the configured mask, so the
            // uniqueness check below also covers generated codes.
            if (string.IsNullOrWhiteSpace(enregistrement.sCode))
            {
                //calcul du code suivant le masque
                MasK masque = new MasK((IACDConnexionDia)this.cnx);
                enregistrement.sCode = masque.getExoCode(dateFinExo);
            }
            // The lookup runs only for a record not read from the database or whose sCode is
            // flagged as modified. An unchanged code on a stored record is not checked again, so
            // the record never collides with itself.
            if (!enregistrement.gestionEnr.bFromBDD || enregistrement.isPropertyModifiee("sCode"))
            {
                //cest une création ou code modifier
                //on controle le code n'existe pas pour le dossier
                if (getExcercice(enregistrement.idAdr, enregistrement.sCode) != null)
                {
                    throw new BRIDATOException("Le code exercice " + enregistrement.sCode + " est existant pour le dossier");
                }
            }
            // A current record first clears EXO_B_COURANT on every exercise of the dossier in a
            // separate statement, its own stored row included. A record saved as not current is
            // made current when getExercicecourant finds none, so a dossier's first saved exercise
            // becomes current.
            if (enregistrement.bCourant)
            {
                //rendre les autres non courant pour ce dossier
                using (ACDSQL sql = new ACDSQL(this.cnx))
                {
                    sql.ExecClose("UPDATE EXERCICE SET EXO_B_COURANT = 0 WHERE ADR_ID=" + enregistrement.idAdr.ToString());
                }
            }
            else
            {
                //controle si il doit etre forcé en courant
                enregistrement.bCourant = (getExercicecourant(enregistrement.idAdr) == null);
            }
            return base.SauvegardeEnregistrement(enregistrement);
        }
        public override BRIDATOEnrExercice[] SauvegardeEnregistrements(BRIDATOEnrExercice[] enregistrements)
        {
            // Each record passes through the checks and save of SauvegardeEnregistrement above,
            // and the same array is then handed to the base batch save.
            foreach (BRIDATOEnrExercice item in enregistrements)
            {
                this.SauvegardeEnregistrement(item);
            }
            return base.SauvegardeEnregistrements(enregistrements);
        }

        /// <summary>
        /// Turns the MASQUE_CODEEXO parameter into a code layout. Positions are 1-based, and 0
        /// means the token was not found. Accepted shapes depend on length: 2 (AA), 4 (AAAA), 6 and
        /// 7 (year plus MM or JJ, with one extra separator character for 7), 8 (AAAA, MM and JJ
        /// side by side) and 10 (the same with separators). A mask with no AA, of another length,
        /// or failing its length's check leaves sMask empty, and getExoCode then returns the year
        /// alone.
        /// </summary>
        public class MasK
        {
            private bool AAAA = false;  //si il y'a 4 lettres pour l'année alors ceci sera vrai sinon ce sera 2 lettres
            private int positionAAAA = 0;
            private int positionMM = 0;
            private int positionJJ = 0;
            private string _MSK_AAAA = "AAAA";
            private string _MSK_AA = "AA";
            private string _MSK_MM = "MM";
            private string _MSK_JJ = "JJ";
            private string sMask = "";
            /// <summary>
            /// Holds the text between the first and second tokens of a mask of 7 or more
            /// characters; a blank value becomes "/" at the end of the constructor.
            /// </summary>
            private string separator = "";
            public MasK(IACDConnexionDia cnxDia)
            {
                // The parameter is upper-cased, so a lower-case mask such as aaaa-mm still matches
                // the upper-case tokens.
                string sParamMasque = cnxDia.parametres.getParam("MASQUE", "MASQUE_CODEEXO").ToUpper();
                if (!string.IsNullOrWhiteSpace(sParamMasque))
                {
                    // AAAA is searched before AA because AA also matches inside AAAA; the next
                    // line falls back to AA.
                    positionAAAA = sParamMasque.IndexOf(_MSK_AAAA) + 1;
                    if (positionAAAA == 0) { positionAAAA = sParamMasque.IndexOf(_MSK_AA) + 1; }
                    // With no year token, the constructor returns here, so sMask and separator
                    // both stay "" and the "/" default at the end is never applied.
                    if (positionAAAA == 0) {  return; }
                    positionMM = sParamMasque.IndexOf(_MSK_MM) + 1;
                    positionJJ = sParamMasque.IndexOf(_MSK_JJ) + 1;
                    
                    bool b = true;
                    AAAA = true;
                    switch (sParamMasque.Length)
                    {
                        // With AA already found, a 2-character mask can only be AA, so it is
                        // accepted as it stands.
                        case 2:
                            //_MSK_AA = "AA"
                            AAAA = false;
                            break;
                        case 6:
                            if (positionAAAA == 1)
                            {
                                //AAAAMM || AAAAJJ
                                if (positionMM > 0)
                                {
                                    // When the year leads, MM (or JJ) is searched again from index
                                    // 4, after a four-letter year. AAMMJJ therefore fails: its MM
                                    // sits at index 2, and the restricted search finds nothing.
                                    positionMM = sParamMasque.IndexOf(_MSK_MM, positionAAAA + _MSK_AAAA.Length - 1) + 1;
                                    b = positionMM > 0;
                                }
                                else
                                {
                                    positionJJ = sParamMasque.IndexOf(_MSK_JJ, positionAAAA + _MSK_AAAA.Length - 1) + 1;
                                    b = positionJJ > 0;
                                }
                            }
                            else if (positionMM == 1)
                            {
                                // When the year does not lead, the mask must start with MM or, in
                                // the else branch, with JJ; otherwise b is false and the mask is
                                // dropped.
                                b = sParamMasque.Substring(0, _MSK_MM.Length) == _MSK_MM;
                            }
                            else
                            {
                                //JJ et non MM a cause de sinon
                                b = sParamMasque.Substring(0, _MSK_JJ.Length) == _MSK_JJ;
                            }
                            break;
                        // Length 7 repeats the length-6 checks; the extra character is the
                        // separator extracted further down.
                        case 7:
                            if (positionAAAA == 1)
                            {
                                //réecriture de la séquence d'année (AAAAMM || AAAAJJ)
                                if (positionMM > 0)
                                {
                                    positionMM = sParamMasque.IndexOf(_MSK_MM, positionAAAA + _MSK_AAAA.Length - 1) + 1;
                                    b = positionMM > 0;
                                }
                                else
                                {
                                    positionJJ = sParamMasque.IndexOf(_MSK_JJ, positionAAAA + _MSK_AAAA.Length - 1) + 1;
                                    b = positionJJ > 0;
                                }
                            }
                            else if (positionMM == 1)
                            {
                                b = sParamMasque.Substring(0, _MSK_MM.Length) == _MSK_MM;
                            }
                            else
                            {
                                //JJ et non MM a cause de sinon
                                b = sParamMasque.Substring(0, _MSK_JJ.Length) == _MSK_JJ;
                            }
                            break;
                        case 8:
                            if (positionAAAA == 1)
                            {
                                positionMM = sParamMasque.IndexOf(_MSK_MM) + 1;
                                positionJJ = sParamMasque.IndexOf(_MSK_JJ, positionAAAA + _MSK_JJ.Length - 1) + 1;
                                // Each 8-character layout is recognised by the sum of its three
                                // positions. AAAAMMJJ gives 1+5+7 and AAAAJJMM 1+7+5, both 13;
                                // MMAAAAJJ gives 3+1+7=11; MMJJAAAA gives 5+1+3=9.
                                b = (positionAAAA + positionMM + positionJJ) == 13;
                            }
                            if (positionAAAA == 3)
                            {
                                positionMM = sParamMasque.IndexOf(_MSK_MM) + 1;
                                positionJJ = sParamMasque.IndexOf(_MSK_JJ) + 1;
                                b = (positionAAAA + positionMM + positionJJ) == 11;
                            }
                            if (positionAAAA == 5)
                            {
                                positionMM = sParamMasque.IndexOf(_MSK_MM) + 1;
                                positionJJ = sParamMasque.IndexOf(_MSK_JJ) + 1;
                                b = (positionAAAA + positionMM + positionJJ) == 9;
                            }
                            break;
                        case 10:
                            if (positionAAAA == 1)
                            {
                                positionMM = sParamMasque.IndexOf(_MSK_MM) + 1;
                                positionJJ = sParamMasque.IndexOf(_MSK_JJ) + 1;
                                // The same check for 10 characters with one-character separators:
                                // AAAA-MM-JJ gives 1+6+9=16, MM-AAAA-JJ gives 4+1+9=14 and
                                // MM-JJ-AAAA gives 7+1+4=12.
                                b = (positionAAAA + positionMM + positionJJ) == 16;
                            }
                            if (positionAAAA == 4)
                            {
                                positionMM = sParamMasque.IndexOf(_MSK_MM) + 1;
                                positionJJ = sParamMasque.IndexOf(_MSK_JJ) + 1;
                                b = (positionAAAA + positionMM + positionJJ) == 14;
                            }
                            if (positionAAAA == 7)
                            {
                                positionMM = sParamMasque.IndexOf(_MSK_MM) + 1;
                                positionJJ = sParamMasque.IndexOf(_MSK_JJ) + 1;
                                b = (positionAAAA + positionMM + positionJJ) == 12;
                            }
                            break;
                        case 4:
                            //_MSK_AAAA = "AAAA"
                            break;
                        default:
                            b = false;
                            break;
                    }
                    sMask = sParamMasque;
                    if (!b) { sMask = ""; }
                    // positionAA finds the start of AAAA. For AAAA-MM-JJ, MM is at 6, so
                    // Substring(4, 6-4-1) gives "-". For AAAAMMJJ the length is 0 and the
                    // separator is empty.
                    if (sMask.Length >= 7)
                    {
                        int positionAA = sMask.IndexOf(_MSK_AA) + 1;
                        positionMM = sParamMasque.IndexOf(_MSK_MM) + 1;
                        positionJJ = sParamMasque.IndexOf(_MSK_JJ) + 1;
                        if (positionAA == 1)
                        {
                            if (positionMM < positionJJ)
                            {
                                if (positionMM == 0)
                                    separator = sMask.Substring(_MSK_AAAA.Length, positionJJ - _MSK_AAAA.Length - 1);
                                else
                                    separator = sMask.Substring(_MSK_AAAA.Length, positionMM - _MSK_AAAA.Length - 1);
                            }
                            else if (positionJJ == 0)
                            {
                                separator = sMask.Substring(_MSK_AAAA.Length, positionMM - _MSK_AAAA.Length - 1);
                            }
                            else
                            {
                                separator = sMask.Substring(_MSK_AAAA.Length, positionJJ - _MSK_AAAA.Length - 1);
                            }
                        }
                        else if (positionMM == 1)
                        {
                            // When MM leads, the separator ends at JJ if JJ comes before the year,
                            // and at the year otherwise; the JJ-first branch below mirrors this
                            // with MM.
                            if (positionJJ < positionAA && positionJJ > 0)
                            {
                                separator = sMask.Substring(_MSK_MM.Length, positionJJ - _MSK_MM.Length - 1);
                            }
                            else
                            {
                                separator = sMask.Substring(_MSK_MM.Length, positionAA - _MSK_MM.Length - 1);
                            }

                        }
                        else
                        {
                            if (positionMM < positionAA && positionMM > 0)
                            {
                                separator = sMask.Substring(_MSK_JJ.Length, positionMM - _MSK_JJ.Length - 1);
                            }
                            else
                            {
                                separator = sMask.Substring(_MSK_JJ.Length, positionAA - _MSK_JJ.Length - 1);
                            }
                        }
                    }
                }
                // A blank separator becomes "/" except for 6-character masks, which have no
                // separator. A separator made only of spaces is therefore replaced by "/" too.
                if (string.IsNullOrWhiteSpace(sMask) || (string.IsNullOrWhiteSpace(separator) && sMask.Length != 6)) { separator = "/"; }
            }
            /// <summary>
            /// Picks the layout from sMask.Length and the positions saved by the constructor,
            /// padding month and day to two digits with "D2".
            /// </summary>
            public string getExoCode(DateTime DateFin)
            {
                string sCodeExerice = "";
                switch (sMask.Length)
                {
                    case 2:
                        //_MSK_AA = "AA"
                        sCodeExerice = DateFin.Year.ToString().Substring(2, 2);
                        break;
                    case 4:
                        //_MSK_AAAA = "AAAA"
                        sCodeExerice = DateFin.Year.ToString();
                        break;
                    case 6:
                        //séquence d'années
                        if (positionAAAA == 1)
                        {
                            if (positionMM > 0)
                            {
                                // For AAAAMM and an end date in March of year N, the code is N
                                // followed by 03.
                                sCodeExerice = DateFin.Year.ToString() + DateFin.Month.ToString("D2");
                            }
                            else
                            {
                                sCodeExerice = DateFin.Year.ToString() + DateFin.Day.ToString("D2");
                            }
                        }
                        else if (positionMM == 1)
                        {
                            sCodeExerice = DateFin.Month.ToString("D2") + DateFin.Year.ToString();
                        }
                        else
                        {
                            //JJ et non MM a cause de sinon
                            sCodeExerice = DateFin.Day.ToString("D2") + DateFin.Year.ToString();
                        }
                        break;
                    case 7:
                        //réecriture de la séquence d'année 
                        if (positionAAAA == 1)
                        {
                            if (positionMM > 0)
                            {
                                // AAAA-MM and an end in March of year N give N-03, using the
                                // separator taken from the mask.
                                sCodeExerice = DateFin.Year.ToString() + separator + DateFin.Month.ToString("D2");
                            }
                            else
                            {
                                sCodeExerice = DateFin.Year.ToString() + separator + DateFin.Day.ToString("D2");
                            }
                        }
                        else if (positionMM == 1)
                        {
                            sCodeExerice = DateFin.Month.ToString("D2") + separator + DateFin.Year.ToString();
                        }
                        else
                        {
                            //JJ et non MM a cause de sinon
                            sCodeExerice = DateFin.Day.ToString("D2") + separator + DateFin.Year.ToString();
                        }
                        break;
                    case 8:
                        if (positionAAAA == 1)    //AAAAMMJJ ou AAAAJJMM
                        {
                            // positionMM equal to 5 means MM directly follows AAAA; otherwise the
                            // day comes first.
                            if (positionMM == 5) { sCodeExerice = DateFin.Year.ToString() + DateFin.Month.ToString("D2") + DateFin.Day.ToString("D2"); }
                            else { sCodeExerice = DateFin.Year.ToString() + DateFin.Day.ToString("D2") + DateFin.Month.ToString("D2"); }
                        }
                        if (positionAAAA == 3)  //MMAAAAJJ ou JJAAAAMM
                        {
                            if (positionMM == 1) { sCodeExerice = DateFin.Month.ToString("D2") + DateFin.Year.ToString() + DateFin.Day.ToString("D2"); }
                            else { sCodeExerice = DateFin.Day.ToString("D2") + DateFin.Year.ToString() + DateFin.Month.ToString("D2"); }
                        }
                        if (positionAAAA == 5)  //MMJJAAAA ou JJMMAAAA
                        {
                            if (positionMM == 1) { sCodeExerice = DateFin.Month.ToString("D2") + DateFin.Day.ToString("D2") + DateFin.Year.ToString(); }
                            else { sCodeExerice = DateFin.Day.ToString("D2") + DateFin.Month.ToString("D2") + DateFin.Year.ToString(); }
                        }
                        break;
                    case 10:
                        if (positionAAAA == 1)  //AAAA??MM??JJ ou AAAA??JJ??MM
                        {
                            // positionMM equal to 6 means MM follows AAAA and one separator;
                            // otherwise the day follows the year.
                            if (positionMM == 6) { sCodeExerice = DateFin.Year.ToString() + separator + DateFin.Month.ToString("D2") + separator + DateFin.Day.ToString("D2"); }
                            else { sCodeExerice = DateFin.Year.ToString() + separator + DateFin.Day.ToString("D2") + separator + DateFin.Month.ToString("D2"); }
                        }
                        if (positionAAAA == 4)  //MM??AAAA??JJ ou JJ??AAAA??MM
                        {
                            if (positionMM == 1) { sCodeExerice = DateFin.Month.ToString("D2") + separator + DateFin.Year.ToString() + separator + DateFin.Day.ToString("D2"); }
                            else { sCodeExerice = DateFin.Day.ToString("D2") + separator + DateFin.Year.ToString() + separator + DateFin.Month.ToString("D2"); }
                        }
                        if (positionAAAA == 7)  //MM??JJ??AAAA ou JJ??MM??AAAA
                        {
                            if (positionMM == 1) { sCodeExerice = DateFin.Month.ToString("D2") + separator + DateFin.Day.ToString("D2") + separator + DateFin.Year.ToString(); }
                            else { sCodeExerice = DateFin.Day.ToString("D2") + separator + DateFin.Month.ToString("D2") + separator + DateFin.Year.ToString(); }
                        }
                        break;
                }
                // Any case that produced nothing, an empty sMask included, yields the year alone.
                if (string.IsNullOrWhiteSpace(sCodeExerice)) { sCodeExerice = DateFin.Year.ToString(); }
                return sCodeExerice;
            }
        }
        #endregion
    }
}
