/*
 * Maps one row of the AVCPRODUCTIONADR table onto an object whose column properties all share one
 * setter pattern. Text setters turn null into "" and cut the text to the width given in the column
 * attribute. Date setters accept "" or an AAAAMMJJ string that BRIDATODate.DateValide accepts, and
 * throw BRIDATOEnrExceptionDateInvalide otherwise. A setter calls AjouteHistoriqueModification
 * with the backing field's name only when the value actually changes. Read-only properties derive
 * values from these columns: the bForce flag picks the forced or the actual figure and date,
 * sAaaamm becomes a DateTime, and two columns decide validation.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Binds the class to the AVCPRODUCTIONADR table; each private_ field below carries the
    /// attribute naming its column.
    /// </summary>
    [BRIDATO.SQL.BRIDATOAttributTableBdd("AVCPRODUCTIONADR", false, false)]
    public class BRIDATOEnrAvcproductionadr : BRIDATOEnr
    {
        /// <summary>
        /// Picks the forced amount whenever bForce is set, even if rRealForce is zero: bForce true,
        /// rReal 12, rRealForce 0 gives 0; bForce false gives 12.
        /// </summary>
        public decimal rValeur {
            get {
                if (bForce) {
                    return rRealForce;
                }
                
                return rReal;
            }
        }

        /// <summary>
        /// Follows the same bForce switch as rValeur, so the date and amount always come from the
        /// same source; the result is an AAAAMMJJ string that may be "" when that column is unset.
        /// </summary>
        public string dAvancement {
            get {
                if (bForce) {
                    return dDateRealForce;
                }
                
                return dDateReal;
            }
        }

        /// <summary>
        /// Turns the six-character period into a date. An empty period yields DateTime.Now, time of
        /// day included. Month "00" means a whole year and gives 15 January: "202400" becomes
        /// "20240115". Any other month gives its first day: "202403" becomes "20240301". A
        /// non-empty value shorter than six characters makes Substring(4, 2) throw
        /// ArgumentOutOfRangeException, because the setter only shortens values and never pads
        /// them.
        /// </summary>
        public DateTime dAaaammDate {
            get {
                if (string.IsNullOrEmpty(sAaaamm)) {
                    return DateTime.Now;
                }

                if (sAaaamm.Substring(4, 2) == "00") {
                    return BRIDATO.Util.BRIDATODate.DateChaineVersDateTime(sAaaamm.Substring(0, 4) + "0115", BRIDATO.Util.BRIDATODate.Format.AAAAMMJJ);
                }
                else {
                    return BRIDATO.Util.BRIDATODate.DateChaineVersDateTime(sAaaamm + "01", BRIDATO.Util.BRIDATODate.Format.AAAAMMJJ);
                }
            }
        }

        /// <summary>
        /// Either field alone is enough: a code with no date, or a date with no code, both count as
        /// validated. Only both empty gives false. Since the setters store "" for null, the
        /// IsNullOrEmpty tests only ever meet "".
        /// </summary>
        public bool bvalide {
            get {
                if (string.IsNullOrEmpty(sColCodeValid) && string.IsNullOrEmpty(dDateValid)) {
                    return false;
                }

                return true;
            }
        }
        
        /// <summary>
        /// This field and the two below carry no column attribute. Their setters do not report to
        /// the modification history, so changing them leaves it untouched.
        /// </summary>
        public BRIDATOEnrAdresse oAdresse;
        public BRIDATOEnrAvcproductionsuivilog[] tblSuiviLog;
        
        /// <summary>
        /// Separate from the iEtat column: assigning it records nothing in the history and it
        /// starts at 0.
        /// </summary>
        public int iEtatSuiviGlobal = 0;


        public BRIDATOEnrAvcproductionadr()
        {
        }

        /// <summary>
        /// Tells the base record class which table class manages this record type.
        /// </summary>
        public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableAvcproductionadr);
        }

        /// <summary>
        /// Shows only the row identifier, so id 42 prints as "42" whatever the other columns hold.
        /// </summary>
        public override string ToString()
        {
            return idId.ToString();
        }

        #region Colonnes de la table

        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("AVCPRODADR_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 400)]private long private_idId;
        public long idId
        {
            get
            {
                return private_idId;
            }
            set
            {
                // Re-assigning the current value is a no-op. Only a real change logs the backing
                // field's name "private_idId", not the property name, and every setter below
                // follows the same rule.
                if (value != private_idId) 
                    {
                        private_idId = value;
                        
                        AjouteHistoriqueModification("private_idId");
                  }
            }
        }

        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("ADR_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 400)]private long private_idAdr;
        public long idAdr
        {
            get
            {
                return private_idAdr;
            }
            set
            {
                if (value != private_idAdr) 
                    {
                        private_idAdr = value;
                        
                        AjouteHistoriqueModification("private_idAdr");
                  }
            }
        }

        /// <summary>
        /// Holds the parent production record linked by AVCPROD_ID rather than a raw id, which is
        /// why the join columns of both tables appear in the attribute.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributCleExterneBdd("avcproductions", "AVCPRODUCTIONADR.AVCPROD_ID", "AVCPRODUCTION.AVCPROD_ID", 0, 400)] private BRIDATOEnrAvcproduction private_oAvcproduction;
        public BRIDATOEnrAvcproduction oAvcproduction
        {
            get
            {
                return private_oAvcproduction;
            }
            set
            {
                if (value != private_oAvcproduction) 
                    {
                        private_oAvcproduction = value;
                        
                        AjouteHistoriqueModification("private_oAvcproduction");
                  }
            }
        }

        /// <summary>
        /// Stores a year-month period of at most six characters, for example "202403"; dAaaammDate
        /// reads it and assumes the month sits at positions 4 and 5.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("AVCPRODADR_AAAAMM", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 400, 6)]private string private_sAaaamm = "";
        public string sAaaamm
        {
            get
            {
                return private_sAaaamm;
            }
            set
            {
                // Normalising null to "" before the comparison means that setting null on an empty
                // field counts as no change and logs nothing.
                if (value == null)
                    {
                        value = "";
                    }
                
                if (value != private_sAaaamm) 
                    {
                    // Longer input is cut rather than rejected: "20240315" is stored as "202403".
                    if (!string.IsNullOrEmpty(value) && value.Length > 6)
                        {
                            value = value.Substring(0, 6);
                        }
                        private_sAaaamm = value;
                        
                        AjouteHistoriqueModification("private_sAaaamm");
                  }
            }
        }

        /// <summary>
        /// Grouping code cut to ten characters, matching the 10 in its column attribute:
        /// "ABCDEFGHIJKL" is stored as "ABCDEFGHIJ".
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("AVCPRODADR_REGROUP", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 400, 10)]private string private_sRegroup = "";
        public string sRegroup
        {
            get
            {
                return private_sRegroup;
            }
            set
            {
                if (value == null)
                    {
                        value = "";
                    }
                
                if (value != private_sRegroup) 
                    {
                    if (!string.IsNullOrEmpty(value) && value.Length > 10)
                        {
                            value = value.Substring(0, 10);
                        }
                        private_sRegroup = value;
                        
                        AjouteHistoriqueModification("private_sRegroup");
                  }
            }
        }

        /// <summary>
        /// Actual amount, returned by rValeur whenever bForce is false.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("AVCPRODADR_M_REAL", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 400)]private decimal private_rReal;
        public decimal rReal
        {
            get
            {
                return private_rReal;
            }
            set
            {
                if (value != private_rReal) 
                    {
                        private_rReal = value;
                        
                        AjouteHistoriqueModification("private_rReal");
                  }
            }
        }

        /// <summary>
        /// Forced amount, which replaces rReal in rValeur while bForce is true.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("AVCPRODADR_M_REAL_FORCE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 400)]private decimal private_rRealForce;
        public decimal rRealForce
        {
            get
            {
                return private_rRealForce;
            }
            set
            {
                if (value != private_rRealForce) 
                    {
                        private_rRealForce = value;
                        
                        AjouteHistoriqueModification("private_rRealForce");
                  }
            }
        }

        /// <summary>
        /// Forced date, returned by dAvancement while bForce is true; like every date column it
        /// holds "" or an AAAAMMJJ string.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("AVCPRODADR_DATE_REAL_FORCE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 400, 8)]private string private_dDateRealForce = "";
        public string dDateRealForce
        {
            get
            {
                return private_dDateRealForce;
            }
            set
            {
                if (value == null)
                    {
                        value = "";
                    }
                
                if (value != private_dDateRealForce) 
                    {
                    // Validation runs before assignment, so a rejected string leaves both the
                    // field and the history as they were, and the exception reaches the caller. An
                    // empty string skips the check, which is how a date is cleared.
                    if (!string.IsNullOrEmpty(value) && !BRIDATO.Util.BRIDATODate.DateValide(value, BRIDATO.Util.BRIDATODate.Format.AAAAMMJJ))
                        {
                            throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Date de réalisation forcé) ");
                        }
                        private_dDateRealForce = value;
                        
                        AjouteHistoriqueModification("private_dDateRealForce");
                  }
            }
        }

        /// <summary>
        /// Actual completion date, returned by dAvancement when bForce is false.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("AVCPRODADR_DATE_REAL", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 400, 8)]private string private_dDateReal = "";
        public string dDateReal
        {
            get
            {
                return private_dDateReal;
            }
            set
            {
                if (value == null)
                    {
                        value = "";
                    }
                
                if (value != private_dDateReal) 
                    {
                    if (!string.IsNullOrEmpty(value) && !BRIDATO.Util.BRIDATODate.DateValide(value, BRIDATO.Util.BRIDATODate.Format.AAAAMMJJ))
                        {
                            throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Date de réalisation) ");
                        }
                        private_dDateReal = value;
                        
                        AjouteHistoriqueModification("private_dDateReal");
                  }
            }
        }

        /// <summary>
        /// Planned date; no member of this class reads it.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("AVCPRODADR_DATE_PREV", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 400, 8)]private string private_dDatePrev = "";
        public string dDatePrev
        {
            get
            {
                return private_dDatePrev;
            }
            set
            {
                if (value == null)
                    {
                        value = "";
                    }
                
                if (value != private_dDatePrev) 
                    {
                    if (!string.IsNullOrEmpty(value) && !BRIDATO.Util.BRIDATODate.DateValide(value, BRIDATO.Util.BRIDATODate.Format.AAAAMMJJ))
                        {
                            throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Date prévue de la réalisation) ");
                        }
                        private_dDatePrev = value;
                        
                        AjouteHistoriqueModification("private_dDatePrev");
                  }
            }
        }

        /// <summary>
        /// Together with dDateValid, this decides bvalide: a non-empty value here is enough on its
        /// own.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("COL_CODE_VALID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 400, 10)]private string private_sColCodeValid = "";
        public string sColCodeValid
        {
            get
            {
                return private_sColCodeValid;
            }
            set
            {
                if (value == null)
                    {
                        value = "";
                    }
                
                if (value != private_sColCodeValid) 
                    {
                    if (!string.IsNullOrEmpty(value) && value.Length > 10)
                        {
                            value = value.Substring(0, 10);
                        }
                        private_sColCodeValid = value;
                        
                        AjouteHistoriqueModification("private_sColCodeValid");
                  }
            }
        }

        /// <summary>
        /// The second input of bvalide; any accepted non-empty date marks the row as validated,
        /// even with no code.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("AVCPRODADR_DATE_VALID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 400, 8)]private string private_dDateValid = "";
        public string dDateValid
        {
            get
            {
                return private_dDateValid;
            }
            set
            {
                if (value == null)
                    {
                        value = "";
                    }
                
                if (value != private_dDateValid) 
                    {
                    if (!string.IsNullOrEmpty(value) && !BRIDATO.Util.BRIDATODate.DateValide(value, BRIDATO.Util.BRIDATODate.Format.AAAAMMJJ))
                        {
                            throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Date de pointage) ");
                        }
                        private_dDateValid = value;
                        
                        AjouteHistoriqueModification("private_dDateValid");
                  }
            }
        }

        /// <summary>
        /// Date column with the same empty-or-valid AAAAMMJJ rule as the other dates.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("AVCPRODADR_DATE_SYNCHRO", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 400, 8)]private string private_dDateSynchro = "";
        public string dDateSynchro
        {
            get
            {
                return private_dDateSynchro;
            }
            set
            {
                if (value == null)
                    {
                        value = "";
                    }
                
                if (value != private_dDateSynchro) 
                    {
                    if (!string.IsNullOrEmpty(value) && !BRIDATO.Util.BRIDATODate.DateValide(value, BRIDATO.Util.BRIDATODate.Format.AAAAMMJJ))
                        {
                            throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Date de dernière mise a jour de l'info) ");
                        }
                        private_dDateSynchro = value;
                        
                        AjouteHistoriqueModification("private_dDateSynchro");
                  }
            }
        }

        /// <summary>
        /// Second grouping code, cut to ten characters like sRegroup.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("AVCPRODADR_REGROUP2", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 400, 10)]private string private_sRegroup2 = "";
        public string sRegroup2
        {
            get
            {
                return private_sRegroup2;
            }
            set
            {
                if (value == null)
                    {
                        value = "";
                    }
                
                if (value != private_sRegroup2) 
                    {
                    if (!string.IsNullOrEmpty(value) && value.Length > 10)
                        {
                            value = value.Substring(0, 10);
                        }
                        private_sRegroup2 = value;
                        
                        AjouteHistoriqueModification("private_sRegroup2");
                  }
            }
        }

        /// <summary>
        /// Code cut to ten characters; no member of this class reads it.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("COL_CODE_SYNCHRO", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 400, 10)]private string private_sColCodeSynchro = "";
        public string sColCodeSynchro
        {
            get
            {
                return private_sColCodeSynchro;
            }
            set
            {
                if (value == null)
                    {
                        value = "";
                    }
                
                if (value != private_sColCodeSynchro) 
                    {
                    if (!string.IsNullOrEmpty(value) && value.Length > 10)
                        {
                            value = value.Substring(0, 10);
                        }
                        private_sColCodeSynchro = value;
                        
                        AjouteHistoriqueModification("private_sColCodeSynchro");
                  }
            }
        }

        /// <summary>
        /// Switch read by rValeur and dAvancement; flipping it changes both results at once without
        /// touching the stored actual or forced values.
        /// </summary>
        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("AVCPRODADR_B_FORCE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 400)]private bool private_bForce;
        public bool bForce
        {
            get
            {
                return private_bForce;
            }
            set
            {
                if (value != private_bForce) 
                    {
                        private_bForce = value;
                        
                        AjouteHistoriqueModification("private_bForce");
                  }
            }
        }

        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("BROU_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 472)]private long private_idBrou;
        public long idBrou
        {
            get
            {
                return private_idBrou;
            }
            set
            {
                if (value != private_idBrou) 
                    {
                        private_idBrou = value;
                        
                        AjouteHistoriqueModification("private_idBrou");
                  }
            }
        }

        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("AVCPRODADR_I_ETAT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 472)]private int private_iEtat;
        public int iEtat
        {
            get
            {
                return private_iEtat;
            }
            set
            {
                // The persisted state, unlike iEtatSuiviGlobal, reports each change to the
                // history.
                if (value != private_iEtat) 
                    {
                        private_iEtat = value;
                    
                        AjouteHistoriqueModification("private_iEtat");
                }
            }
        }

        [BRIDATO.SQL.BRIDATOAttributRubriqueBdd("LBROU_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.NULL, true, false, 472)]private long private_idLbrou;
        public long idLbrou
        {
            get
            {
                return private_idLbrou;
            }
            set
            {
                if (value != private_idLbrou) 
                    {
                        private_idLbrou = value;
                        
                        AjouteHistoriqueModification("private_idLbrou");
                  }
            }
        }
        #endregion Colonnes de la table
  }
}
