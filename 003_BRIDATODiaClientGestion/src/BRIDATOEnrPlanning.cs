/*
 * Maps one row of the PLANNING table onto an object: attributed private fields name the columns,
 * and the public properties guard them, string ones turning null into an empty string, checking
 * date and time formats and cutting text to the column length. Every mapped setter calls
 * AjouteHistoriqueModification with the backing field name, and only when the value actually
 * changes. Unattributed properties such as bAllDay, Periode, TempsLie, Periodicite and the
 * planning_collabs and planning_corresps arrays hold extra state that is never logged. Clone
 * builds a copy through the same setters, and AjusterDatesAlarmes moves the alarm dates of the
 * attached collaborator rows by the shift of the start date. getTypeBRIDATOTable pairs the record
 * with BRIDATOTablePlanning.
 */
using System;
using System.Linq;
using BRIDATO;
using BRIDATO.DiaClient.Gestion.Planning.Modele.Periodicite;
using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// The class attribute ties the record to the PLANNING table; each field below carrying
    /// BRIDATOAttributRubriqueBdd gives its column name as the first argument.
    /// </summary>
    [BRIDATOAttributTableBdd("PLANNING", false)]
    public class BRIDATOEnrPlanning : BRIDATOEnr
    {
        /// <summary>
        /// Date fields hold strings in BRIDATODate DATE_US format and time fields hold strings in
        /// BRIDATOHeure HEURE_NORMALE format, as their setters check; an empty string means no
        /// value.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("PLA_DATE_DEB", false, BRIDATOAttributRubriqueBdd.ACDSQLConst._acdsqlconst_champ_null_non, true, false, 0x06, 0x08)]
        private string private_dDateDeb = "";
        [BRIDATOAttributRubriqueBdd("PLA_HEURE_DEB", false, BRIDATOAttributRubriqueBdd.ACDSQLConst._acdsqlconst_champ_null_non, true, false, 0x06, 0x04)]
        private string private_hHeureDeb = "";
        [BRIDATOAttributRubriqueBdd("PLA_DATE_FIN", false, BRIDATOAttributRubriqueBdd.ACDSQLConst._acdsqlconst_champ_null_non, true, false, 0x06, 0x08)]
        private string private_dDateFin = "";
        [BRIDATOAttributRubriqueBdd("PLA_HEURE_FIN", false, BRIDATOAttributRubriqueBdd.ACDSQLConst._acdsqlconst_champ_null_non, true, false, 0x06, 0x04)]
        private string private_hHeureFin = "";
        [BRIDATOAttributRubriqueBdd("PLA_DATE_CREATION", false, BRIDATOAttributRubriqueBdd.ACDSQLConst._acdsqlconst_champ_null_non, true, false, 0x06, 0x08)]
        private string private_dDateCreation = "";
        [BRIDATOAttributRubriqueBdd("PLA_HEURE_CREATION", false, BRIDATOAttributRubriqueBdd.ACDSQLConst._acdsqlconst_champ_null_non, true, false, 0x06, 0x04)]
        private string private_hHeureCreation = "";
        /// <summary>
        /// The last attribute argument matches the length the setter cuts to: 0x32 is 50 for sObjet
        /// and sLieu, and the memo's 0x00010000 is 65536.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("PLA_OBJET", false, BRIDATOAttributRubriqueBdd.ACDSQLConst._acdsqlconst_champ_null_non, true, false, 0x06, 0x32)]
        private string private_sObjet = "";
        [BRIDATOAttributRubriqueBdd("PLA_LIEU", false, BRIDATOAttributRubriqueBdd.ACDSQLConst._acdsqlconst_champ_null_non, true, false, 0x06, 0x32)]
        private string private_sLieu = "";
        [BRIDATOAttributRubriqueBdd("PLA_MEMO", false, BRIDATOAttributRubriqueBdd.ACDSQLConst._acdsqlconst_champ_null_non, true, false, 0x06, 0x00010000)]
        private string private_s = "";
        /// <summary>
        /// PLA_ID is the only column here whose second attribute argument is true; its value also
        /// drives bModele and ToString.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("PLA_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst._acdsqlconst_champ_null_non, true, false, 0x06, 0x00)]
        private long private_idId;
        [BRIDATOAttributRubriqueBdd("PLA_DUREE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst._acdsqlconst_champ_null_non, true, false, 0x9A, 0x00)]
        private double private_r;
        [BRIDATOAttributRubriqueBdd("LCHARGE_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst._acdsqlconst_champ_null_non, true, false, 0x06, 0x00)]
        private long private_idLcharge;
        /// <summary>
        /// Carries no column attribute; Clone copies it element by element, and AjusterDatesAlarmes
        /// walks it to reach each alarm.
        /// </summary>
        public BRIDATOEnrPlanning_collab[] planning_collabs { get; set; }
        /// <summary>
        /// Foreign key link from PLANNING.TACHE_CODE to TACHE.TACHE_CODE, held as the related
        /// record object rather than as the code; the other BRIDATOAttributCleExterneBdd fields
        /// follow the same pattern.
        /// </summary>
        [BRIDATOAttributCleExterneBdd("taches", "PLANNING.TACHE_CODE", "TACHE.TACHE_CODE", 0, 6)]
        private BRIDATOEnrTache private_oTache;
        [BRIDATOAttributCleExterneBdd("categorie_taches", "PLANNING.CATEG_CODE", "CATEGORIE_TACHE.CATEG_CODE", 0, 6)]
        private BRIDATOEnrCategorie_tache private_oCategorie_tache;
        [BRIDATOAttributCleExterneBdd("collabsCREATEUR", "PLANNING.COL_CODE_CREATEUR", "COLLAB.COL_CODE", 0, 6)]
        private BRIDATOEnrCollab private_oCollabCREATEUR;
        /// <summary>
        /// Grouping id read by bModele and bPeriodique; a value of zero or below leaves the
        /// planning outside any group.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("PLA_ID_REGROUPEMENT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst._acdsqlconst_champ_null_non, true, false, 0x28, 0x00)]
        private long private_idRegroupement;
        [BRIDATOAttributRubriqueBdd("PLA_B_CONFIRME", false, BRIDATOAttributRubriqueBdd.ACDSQLConst._acdsqlconst_champ_null_non, true, false, 0x2C, 0x00)]
        private bool private_bConfirme;
        [BRIDATOAttributCleExterneBdd("adresses", "PLANNING.ADR_ID", "ADRESSE.ADR_ID", 0, 6)]
        private BRIDATOEnrAdresse private_oAdresse;
        [BRIDATOAttributRubriqueBdd("PLA_B_PRIVE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst._acdsqlconst_champ_null_non, true, false, 0x33, 0x00)]
        private bool private_bPrive;
        [BRIDATOAttributRubriqueBdd("PLA_B_ENVOYE_DANS_PAIE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst._acdsqlconst_champ_null_non, true, false, 0x0107, 0x00)]
        private bool private_bEnvoyeDansPaie;

        /// <summary>
        /// This property and those below up to planning_corresps use plain auto-setters, so
        /// changing them never reaches AjouteHistoriqueModification.
        /// </summary>
        public bool bAllDay { get; set; }

        public BRIDATOEnumPlanningPeriode Periode { get; set; }

        /// <summary>
        /// True when the grouping id points back at the record's own id. A new record with both
        /// still at 0 also gives true, so check bPeriodique as well when that case matters.
        /// </summary>
        public bool bModele
        {
            get
            {
                return this.idRegroupement == this.idId;
            }
        }
        /// <summary>
        /// True for any positive grouping id, so the record whose grouping points at itself and
        /// every other record of the same group all count.
        /// </summary>
        public bool bPeriodique
        {
            get
            {
                return this.idRegroupement > 0;
            }
        }

        public bool TempsLie { get; set; }

        public BRIDATO.DiaClient.Gestion.Planning.Modele.Periodicite.BRIDATOModelePeriodicite Periodicite { get; set; }

        public BRIDATOEnrPlanning_corresp[] planning_corresps { get; set; }


        public BRIDATOEnrPlanning()
        {
            // RAS
        }



        /// <summary>
        /// Fills the copy through the public setters, so each value that differs from the defaults
        /// is validated again and recorded in the copy's change history. idId and Periodicite are
        /// not set, leaving the copy with id 0 and a null Periodicite. Related records and the
        /// planning_corresps array are the same references as in the source.
        /// </summary>
        public BRIDATOEnrPlanning Clone()
        {

            BRIDATOEnrPlanning t = new BRIDATOEnrPlanning
            {
                bAllDay = this.bAllDay,
                bConfirme = this.bConfirme,
                bEnvoyeDansPaie = this.bEnvoyeDansPaie,
                bPrive = this.bPrive,
                dDateCreation = this.dDateCreation,
                dDateDeb = this.dDateDeb,
                hHeureDeb = this.hHeureDeb,
                dDateFin = this.dDateFin,
                hHeureFin = this.hHeureFin,
                idLcharge = this.idLcharge,
                idRegroupement = this.idRegroupement,
                oAdresse = this.oAdresse,
                oCategorie_tache = this.oCategorie_tache,
                oCollabCREATEUR = this.oCollabCREATEUR,
                oTache = this.oTache,
                hHeureCreation = this.hHeureCreation,
                dhDateheureModif = this.dhDateheureModif,
                sColModif = this.sColModif,
                sObjet = this.sObjet,
                Periode = this.Periode,
                planning_corresps = this.planning_corresps,
                r = this.r,
                s = this.s,
                sLieu = this.sLieu,
                TempsLie = this.TempsLie

            };
            
            //Si le planning a des collaborateurs on copie leur enregistrement
            if (this.planning_collabs != null)
            {
                // Cloning each element gives the copy its own row objects instead of the same
                // array; a null source array leaves the copy's array null.
                t.planning_collabs = (from T in this.planning_collabs
                                      select T.Clone()).ToArray();
            }

            return t;
        }

        /// <summary>
        /// Ajuste les dates des alarmes en fonction de la nouvelle date min
        /// </summary>
        /// <param name="dateOrigine"></param>
        public void AjusterDatesAlarmes(DateTime dateOrigine)
        {
            // Shifts alarms by the gap between the current start date and dateOrigine. Example: if
            // dDateDeb is now three days after dateOrigine, an alarm two days before the old start
            // moves three days forward and stays two days before the new start.
            if (this.planning_collabs == null)
                return;

            TimeSpan interval = BRIDATODate.DateChaineVersDateTime(this.dDateDeb, BRIDATODate.Format.DATE_US) - dateOrigine;
            // The start date did not move, so no alarm needs changing.
            if (interval == TimeSpan.Zero)
                return;

            foreach (BRIDATOEnrPlanning_collab pla_col in this.planning_collabs)
            {
                // Skips a null row, a row without an alarm, and an alarm with no date.
                if (string.IsNullOrEmpty(pla_col?.oAlarme?.dDate))
                    continue;

                // Only the alarm date is moved; the alarm's time of day is left as it is.
                DateTime daDateAlarm = BRIDATODate.DateChaineVersDateTime(pla_col.oAlarme.dDate, BRIDATODate.Format.DATE_US);
                daDateAlarm = daDateAlarm.Add(interval);

                // The shifted date is written back in the same DATE_US format; rows are changed in
                // memory and nothing is saved here.
                pla_col.oAlarme.dDate = BRIDATODate.DateTimeVersDateChaine(daDateAlarm, BRIDATODate.Format.DATE_US);
            }

            return;
        }

#pragma warning disable S1066 // Tous les accès pour les champs de gestion de l'arborescence

		/// <summary>
		/// Like the other setters, assigning an equal value does nothing, so only real changes
		/// reach AjouteHistoriqueModification, which receives the backing field name, not the
		/// property name.
		/// </summary>
		public long idId
		{
			get
			{
				return this.private_idId;
			}
			set
			{
				if (value != this.private_idId)
				{
					this.private_idId=value;
					AjouteHistoriqueModification("private_idId");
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
				// Null and empty are treated alike, so the field never holds null and the change
				// test compares strings.
				if (string.IsNullOrEmpty(value))
				{
					value="";
				}
				if (value != this.private_dDateDeb)
				{
					// Valide la date
					if(!String.IsNullOrEmpty(value))
					{
						// Only a non-empty new value is checked; on failure the exception is
						// thrown before the assignment, so the field and the change history stay
						// as they were. An empty value clears the date without any check.
						if(!BRIDATODate.DateValide(value,BRIDATODate.Format.DATE_US))
						{
							throw(new BRIDATO.SQL.BRIDATOEnrExceptionDateInvalide("Date invalide (date de début) "));
						}
					}
					this.private_dDateDeb=value;
					AjouteHistoriqueModification("private_dDateDeb");
				}
			}
		}

		public string hHeureDeb
		{
			get
			{
				return this.private_hHeureDeb;
			}
			set
			{

				if (string.IsNullOrEmpty(value))
				{
					value="";
				}
				if (value != this.private_hHeureDeb)
				{
					// Valide la date
					if(!String.IsNullOrEmpty(value))
					{
						// Same pattern as dDateDeb, but the value is checked against the
						// HEURE_NORMALE time format.
						if(!BRIDATOHeure.HeureValide(value,BRIDATO.Util.BRIDATOHeure.Format.HEURE_NORMALE))
						{
							throw(new BRIDATO.SQL.BRIDATOEnrExceptionHeureInvalide("Heure  invalide (heure de début) "));
						}
					}
					this.private_hHeureDeb=value;
					AjouteHistoriqueModification("private_hHeureDeb");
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
				if (string.IsNullOrEmpty(value))
				{
					value="";
				}
				if (value != this.private_dDateFin)
				{
					// Valide la date
					if(!String.IsNullOrEmpty(value))
					{
						if(!BRIDATODate.DateValide(value,BRIDATODate.Format.DATE_US))
						{
							throw(new BRIDATO.SQL.BRIDATOEnrExceptionDateInvalide("Date invalide (date de fin) "));
						}
					}
					this.private_dDateFin=value;
					AjouteHistoriqueModification("private_dDateFin");
				}
			}
		}

		public string hHeureFin
		{
			get
			{
				return this.private_hHeureFin;
			}
			set
			{

				if (string.IsNullOrEmpty(value))
				{
					value="";
				}
				if (value != this.private_hHeureFin)
				{
					// Valide la date
					if(!String.IsNullOrEmpty(value))
					{
						if(!BRIDATOHeure.HeureValide(value,BRIDATO.Util.BRIDATOHeure.Format.HEURE_NORMALE))
						{
							throw(new BRIDATO.SQL.BRIDATOEnrExceptionHeureInvalide("Heure  invalide (heure de fin) "));
						}
					}
					this.private_hHeureFin=value;
					AjouteHistoriqueModification("private_hHeureFin");
				}
			}
		}

		/// <summary>
		/// Holds PLA_DUREE; any double is stored as given.
		/// </summary>
		public double r
		{
			get
			{
				return this.private_r;
			}
			set
			{
				if (value != this.private_r)
				{
					this.private_r=value;
					AjouteHistoriqueModification("private_r");
				}
			}
		}

		public long idLcharge
		{
			get
			{
				return this.private_idLcharge;
			}
			set
			{
				if (value != this.private_idLcharge)
				{
					this.private_idLcharge=value;
					AjouteHistoriqueModification("private_idLcharge");
				}
			}
		}

		public BRIDATOEnrTache oTache
		{
			get
			{
				return this.private_oTache;
			}
			set
			{
				// For related records the change test uses !=, which for a class without an
				// overloaded operator compares references, so another object with equal content
				// still counts as a change.
				if (value != this.private_oTache)
				{
					this.private_oTache=value;
					AjouteHistoriqueModification("private_oTache");
				}
			}
		}

		public BRIDATOEnrCategorie_tache oCategorie_tache
		{
			get
			{
				return this.private_oCategorie_tache;
			}
			set
			{
				if (value != this.private_oCategorie_tache)
				{
					this.private_oCategorie_tache=value;
					AjouteHistoriqueModification("private_oCategorie_tache");
				}
			}
		}

		public BRIDATOEnrCollab oCollabCREATEUR
		{
			get
			{
				return this.private_oCollabCREATEUR;
			}
			set
			{
				if (value != this.private_oCollabCREATEUR)
				{
					this.private_oCollabCREATEUR=value;
					AjouteHistoriqueModification("private_oCollabCREATEUR");
				}
			}
		}

		public string dDateCreation
		{
			get
			{
				return this.private_dDateCreation;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value="";
				}
				if (value != this.private_dDateCreation)
				{
					// Valide la date
					if(!String.IsNullOrEmpty(value))
					{
						if(!BRIDATODate.DateValide(value,BRIDATODate.Format.DATE_US))
						{
							throw(new BRIDATO.SQL.BRIDATOEnrExceptionDateInvalide("Date invalide (date création) "));
						}
					}
					this.private_dDateCreation=value;
					AjouteHistoriqueModification("private_dDateCreation");
				}
			}
		}

		public string hHeureCreation
		{
			get
			{
				return this.private_hHeureCreation;
			}
			set
			{

				if (string.IsNullOrEmpty(value))
				{
					value="";
				}
				if (value != this.private_hHeureCreation)
				{
					// Valide la date
					if(!String.IsNullOrEmpty(value))
					{
						if(!BRIDATOHeure.HeureValide(value,BRIDATO.Util.BRIDATOHeure.Format.HEURE_NORMALE))
						{
							throw(new BRIDATO.SQL.BRIDATOEnrExceptionHeureInvalide("Heure  invalide (heure création) "));
						}
					}
					this.private_hHeureCreation=value;
					AjouteHistoriqueModification("private_hHeureCreation");
				}
			}
		}

		public string sObjet
		{
			get
			{
				return this.private_sObjet;
			}
			set
			{

				if (string.IsNullOrEmpty(value))
				{
					value="";
				}
				if (value != this.private_sObjet)
				{
					if(!String.IsNullOrEmpty(value))
					{
						// Tronque pour respecter le champ
						if(value.Length>50)
						{
							value=value.Substring(0,50);
						}
					}
					this.private_sObjet=value;
					AjouteHistoriqueModification("private_sObjet");
				}
			}
		}

		public string sLieu
		{
			get
			{
				return this.private_sLieu;
			}
			set
			{

				if (string.IsNullOrEmpty(value))
				{
					value="";
				}
				if (value != this.private_sLieu)
				{
					if(!String.IsNullOrEmpty(value))
					{
						// Tronque pour respecter le champ
						if(value.Length>50)
						{
							value=value.Substring(0,50);
						}
					}
					this.private_sLieu=value;
					AjouteHistoriqueModification("private_sLieu");
				}
			}
		}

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
					value="";
				}
				if (value != this.private_s)
				{
					if(!String.IsNullOrEmpty(value))
					{
						// Tronque pour respecter le champ
						if(value.Length>65536)
						{
							value=value.Substring(0,65536);
						}
					}
					this.private_s=value;
					AjouteHistoriqueModification("private_s");
				}
			}
		}

		public long idRegroupement
		{
			get
			{
				return this.private_idRegroupement;
			}
			set
			{
				if (value != this.private_idRegroupement)
				{
					this.private_idRegroupement=value;
					AjouteHistoriqueModification("private_idRegroupement");
				}
			}
		}

		public bool bConfirme
		{
			get
			{
				return this.private_bConfirme;
			}
			set
			{
				if (value != this.private_bConfirme)
				{
					this.private_bConfirme=value;
					AjouteHistoriqueModification("private_bConfirme");
				}
			}
		}

		public BRIDATOEnrAdresse oAdresse
		{
			get
			{
				return this.private_oAdresse;
			}
			set
			{
				if (value != this.private_oAdresse)
				{
					this.private_oAdresse=value;
					AjouteHistoriqueModification("private_oAdresse");
				}
			}
		}

		/// <summary>
		/// These two columns are declared apart from the other fields but are mapped the same way,
		/// and Clone copies both.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("PLA_DATEHEURE_MODIF", false, BRIDATOAttributRubriqueBdd.ACDSQLConst._acdsqlconst_champ_null_non, true, false, 0x13, 0x0E)]
		private string private_dhDateheureModif = "";
		[BRIDATOAttributRubriqueBdd("COL_CODE_MODIF", false, BRIDATOAttributRubriqueBdd.ACDSQLConst._acdsqlconst_champ_null_non, true, false, 0x13, 0x0A)]
		private string private_sColModif = "";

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
					value="";
				}
				if (value != this.private_dhDateheureModif)
				{
					if(!String.IsNullOrEmpty(value))
					{
						// Tronque pour respecter le champ
						if(value.Length>14)
						{
							value=value.Substring(0,14);
						}
					}
					this.private_dhDateheureModif=value;
					AjouteHistoriqueModification("private_dhDateheureModif");
				}
			}
		}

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
					value="";
				}
				if (value != this.private_sColModif)
				{
					if(!String.IsNullOrEmpty(value))
					{
						// Tronque pour respecter le champ
						if(value.Length>10)
						{
							value=value.Substring(0,10);
						}
					}
					this.private_sColModif=value;
					AjouteHistoriqueModification("private_sColModif");
				}
			}
		}

		public bool bPrive
		{
			get
			{
				return this.private_bPrive;
			}
			set
			{
				if (value != this.private_bPrive)
				{
					this.private_bPrive=value;
					AjouteHistoriqueModification("private_bPrive");
				}
			}
		}

		public bool bEnvoyeDansPaie
		{
			get
			{
				return this.private_bEnvoyeDansPaie;
			}
			set
			{
				if (value != this.private_bEnvoyeDansPaie)
				{
					this.private_bEnvoyeDansPaie=value;
					AjouteHistoriqueModification("private_bEnvoyeDansPaie");
				}
			}
		}
#pragma warning restore S1066 // Tous les accès pour les champs de gestion de l'arborescence


		/// <summary>
		/// Overrides the base hook so code holding a BRIDATOEnr can reach the table type for
		/// planning records.
		/// </summary>
		public override Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTablePlanning);
        }

        /// <summary>
        /// The text form is just the numeric id, so a record whose id has not been set shows "0".
        /// </summary>
        public override string ToString()
        {
            return this.private_idId.ToString();
        }


    }
}
