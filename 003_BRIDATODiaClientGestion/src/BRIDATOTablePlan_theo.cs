/*
 * Turns a schedule code and a date range into worked hours, using holidays and daily schedules
 * cached in two private arrays. InitialiserJoursFeries and InitialiserHoraires fill those caches
 * and must run first; until then no day counts as a holiday and every schedule falls back to the
 * default day. RecupererHeure and CalculerDureeTravaillee both skip holidays via
 * RecupererLibelleJourFerie, then read the day's time slots from CalculerHeuresTravaillees.
 */
using System;
using System.Linq;
using BRIDATO.SQL;
using BRIDATO.Util;
using static BRIDATO.DiaClient.Gestion.BRIDATOTableHoraire_jour;

namespace BRIDATO.DiaClient.Gestion
{

	/// <summary>
	///    Classe de gestion de table PLAN_THEO
	/// </summary>
	internal class BRIDATOTablePlan_theo : BRIDATOTable<BRIDATOEnrPlan_theo>
	{
		#region Propriétés

		private BRIDATOEnrJours_feries[] JoursFeries { get; set; } = Array.Empty<BRIDATOEnrJours_feries>();
		private horaire[] Horaires { get; set; } = Array.Empty<horaire>();

		#endregion

		#region Méthodes publiques
		/// <summary>
		/// Récupére les jours fériés
		/// </summary>
		public void InitialiserJoursFeries(DateTime dateDebut, DateTime dateFin)
		{
			JoursFeries = new BRIDATOTableJours_feries(cnx).RecupererJoursFeries(dateDebut, dateFin);
		}

		public void InitialiserHoraires(DateTime dateFin, BRIDATOEnrCollab[] enrCollaborateurs)
		{
			Horaires = new BRIDATOTableHoraire_jour(cnx).RecupererHoraires(dateFin, enrCollaborateurs);
		}

		/// <summary>
		/// Récupére le libellé du jour férié
		/// </summary>
		public string RecupererLibelleJourFerie(DateTime date, string codeSociete = "")
		{
			BRIDATOEnrJours_feries[] joursFeries = JoursFeries.Where(T => T.dDate == date.DateTimeVersDateChaine()).ToArray();
			if (joursFeries == null || !joursFeries.Any())  { return string.Empty; }

			var libelle = joursFeries[0].sLibelle;
			if (string.IsNullOrEmpty(codeSociete)) { return libelle; }

			// With a company code, a holiday entry for that company wins; otherwise the first
			// entry for the date is kept, so holidays not tied to that company still apply.
			joursFeries = joursFeries.Where(T => T.sSoc == codeSociete).ToArray();
			if (joursFeries != null && joursFeries.Any()) { return joursFeries[0].sLibelle; }
			return libelle;
		}

		/// <summary>
		/// Récupére les horaires de la journée pour un code horaire
		/// </summary>
		journee CalculerHeuresTravaillees(string codeHoraire, DateTime date)
		{
			// Takes the first schedule in Horaires order with this code whose application date is
			// not after date; with none, a fixed day of 08:00–12:00 and 14:00–18:00 is used.
			var horaire = Horaires.FirstOrDefault(T => T.sCode == codeHoraire && T.dateApplication <= date);

			journee jour;
			if (horaire != null)
			{
				int iJResMois = date.DateversJour();
				// The journees array is zero-based, hence the minus one on the value from
				// DateversJour.
				jour = horaire.journees[iJResMois - 1];
			}
			else
			{
				jour = new journee  //Valeurs par défaut
				{
					hheuredebutAM = "0800".HeureToTimeSpan(),
					hheurefinAM   = "1200".HeureToTimeSpan(),
					hheuredebutPM = "1400".HeureToTimeSpan(),
					hheurefinPM   = "1800".HeureToTimeSpan()
				};
			}
			return jour;
		}


		public TimeSpan RecupererHeure(BRIDATOEnumPlanningTypeHeure typeHeure, string codeHoraire, DateTime date, string codeSociete)
		{
			// Any holiday label for the date, company-specific or not, yields a zero time for
			// every slot.
			if (!string.IsNullOrEmpty(RecupererLibelleJourFerie(date, codeSociete)))
			{
				return "0000".HeureToTimeSpan();
			}

			var journee = CalculerHeuresTravaillees(codeHoraire, date);

			var timeSpan = "0000".HeureToTimeSpan();
			switch (typeHeure)
			{
				case BRIDATOEnumPlanningTypeHeure.DebutAM:
					timeSpan = journee.hheuredebutAM;
					break;
				case BRIDATOEnumPlanningTypeHeure.FinAM:
					timeSpan = journee.hheurefinAM;
					break;
				case BRIDATOEnumPlanningTypeHeure.DebutPM:
					timeSpan = journee.hheuredebutPM;
					break;
				case BRIDATOEnumPlanningTypeHeure.FinPM:
					timeSpan = journee.hheurefinPM;
					break;
			}
			return timeSpan;

		}


		/// <summary>
		///  Calculs les heures travaillées pour une journée en fonction d'un code horaire
		/// </summary>
		//Privé
		double getHeureTravailleeDepuis(journee journee, string Heure)
		{
			double duree = 0;

			// Hours from Heure to the end of the day; with 08:00–12:00 and 14:00–18:00, "1000"
			// gives 2 morning hours plus the full 4-hour afternoon, 6, "1300" gives 4, and "1800"
			// or later gives 0. Seconds times 100 divided by 360000 nets out to hours.
			var heureDebut = Heure.HeureToTimeSpan();

			if (heureDebut < journee.hheurefinAM)
			{
				if (heureDebut < journee.hheuredebutAM) heureDebut = journee.hheuredebutAM;
				duree = (journee.hheurefinAM - heureDebut).TotalSeconds * 100;
				//Ajout temps de la journée
				duree += (journee.hheurefinPM - journee.hheuredebutPM).TotalSeconds * 100;

			}
			else if (heureDebut < journee.hheuredebutPM)
			{
				duree = (journee.hheurefinPM - journee.hheuredebutPM).TotalSeconds * 100;

			}
			else if (heureDebut < journee.hheurefinPM)
			{
				duree = (journee.hheurefinPM - heureDebut).TotalSeconds * 100;

			}


			return duree / 360000;

		}
		//Privé
		double getHeureTravailleA(journee journee, string Heure)
		{
			double duree = 0;

			// Hours from the start of the day up to Heure, the complement of
			// getHeureTravailleeDepuis; with the same day, "1500" gives the 4 morning hours plus 1
			// afternoon hour, 5, and "0700" gives 0.
			var heureFin = Heure.HeureToTimeSpan();

			if (heureFin <= journee.hheurefinAM)
			{
				if (heureFin > journee.hheuredebutAM)
				{
					duree = (heureFin - journee.hheuredebutAM).TotalSeconds * 100;
				}
			}
			else
			{
				duree = (journee.hheurefinAM - journee.hheuredebutAM).TotalSeconds * 100;
				if (heureFin > journee.hheuredebutPM)
				{
					if (heureFin < journee.hheurefinPM)
					{
						duree += (heureFin - journee.hheuredebutPM).TotalSeconds * 100;
					}
					else
					{
						duree += (journee.hheurefinPM - journee.hheuredebutPM).TotalSeconds * 100;
					}
				}

			}
			return duree / 360000;

		}

		public double CalculerDureeTravaillee(string codeHoraire, string codeSociete, DateTime dateDebut, DateTime dateFin)
		{
			// Days are walked as integer day numbers, start and end inclusive, so each one can be
			// checked for a holiday; holidays add nothing.
			int iJJDeb = BRIDATODate.DateVersEntier(dateDebut);
			int iJJFin = BRIDATODate.DateVersEntier(dateFin);
			double retour = 0;
			//Je passe jour par jour dans tout les cas pour pouvoir vérifier le jour chomé
			for (int jj = iJJDeb; jj <= iJJFin; jj++)
			{
				double dblTemp = 0;
				var dtTheme = BRIDATODate.EntierversDate(jj);
				if (string.IsNullOrEmpty(RecupererLibelleJourFerie(BRIDATODate.EntierversDate(jj), codeSociete)))
				{
					journee journee = CalculerHeuresTravaillees(codeHoraire, dtTheme);
					// On the first day only the hours after the start time count, and if the range
					// also ends that day the hours after the end time are subtracted: 10:00 to
					// 15:00 on one standard day is 6 minus 3, so 3 hours.
					if (dtTheme.ToString("yyyyMMdd") == dateDebut.ToString("yyyyMMdd") && journee.rduree != 0)
					{
						dblTemp = getHeureTravailleeDepuis(journee, dateDebut.ToString("HHmm"));
						if (dtTheme.ToString("yyyyMMdd") == dateFin.ToString("yyyyMMdd"))
						{
							dblTemp -= getHeureTravailleeDepuis(journee, dateFin.ToString("HHmm"));
						}
					}
					else if (dtTheme.ToString("yyyyMMdd") == dateFin.ToString("yyyyMMdd") && journee.rduree != 0)
					{
						// The last day of a multi-day range counts only the hours before the end
						// time.
						dblTemp = getHeureTravailleA(journee, dateFin.ToString("HHmm"));
					}
					else
					{
						// Whole days in between, and boundary days whose rduree is 0, take the
						// schedule's rduree as is.
						dblTemp = journee.rduree;
					}
				}
				retour += dblTemp;

			}
			return retour;
		}

		#endregion

		#region Constructeurs
		public BRIDATOTablePlan_theo(BRIDATOBddCnx bddcnx)
			: base(bddcnx)
		{
		}

		internal BRIDATOTablePlan_theo(BRIDATOBddCnx bddcnx, bool barchive = false)
			: base(bddcnx, barchive)
		{
		}
		#endregion

		#region Méthodes Protégées
		protected override Type getTypeEnregistrement()
		{
			return typeof(BRIDATOEnrPlan_theo);
		}
		#endregion
	}
}
