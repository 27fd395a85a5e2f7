using BRIDATO.DiaClient.Gestion.Planning.Liste_Windev;
using BRIDATO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace BRIDATO.DiaClient.Gestion.Planning
{
	/// <summary>
	/// Display settings read from the root of the planning XML: period, first day, row height, task
	/// state filter, font size, visible columns and agenda hours.
	/// </summary>
	public class BRIDATOListeConfigurationPlanningDia
	{
		#region Propriétés Champs Privés
		DateTime? _dateDebutPeriode = null;
		DateTime? _dateFinPeriode = null;
		#endregion

		#region Propriétés
		private XDocument ListeXml { get; }
		/// <summary>
		/// Nombre de semaines prises en compte dans le planning
		/// </summary>
		public int PeriodeVisualisation { get; set; }
		/// <summary>
		/// Définit quel est le premier jour affiché du planning
		/// </summary>
		public BRIDATOEnumListePlanning.premierJour PremierJour { get; set; }
		/// <summary>
		/// Hauteur de ligne pour les éléments affichés
		/// </summary>
		public int? HauteurLigneAffichage { get; set; }
		/// <summary>
		/// Filtre des états de tâche
		/// </summary>
		public BRIDATOEnumEtatTacheAffichage? EtatTaches { get; set; }
		/// <summary>
		/// Police d'affichage du planning
		/// </summary>
		public int? TaillePolice { get; set; }
		/// <summary>
		/// Configuration du planning
		/// </summary>
		public BRIDATOListeConfigurationPlanningPlanningDia Planning { get; set; }
		/// <summary>
		/// Configuration de la partie "Agenda"
		/// </summary>
		public BRIDATOListeConfigurationAgendaPlanningDia Agenda { get; set; }
		/// <summary>
		/// Configuration de la couleur des cellules de jour férié
		/// </summary>
		public BRIDATOListeChampsConfigurationCouleursDia ParametrageJourFerie { get; set; }
		/// <summary>
		/// Configuration de la couleur des cellules du weekend
		/// </summary>
		public BRIDATOListeChampsConfigurationCouleursDia ParametrageWeekEnd { get; set; }
		/// <summary>
		/// Calcul la date de début de période de visualisation
		/// </summary>
		public DateTime DateDebutPeriode {
			// Worked out once on first read, then cached; a later change to PremierJour does not
			// change the date already returned.
			get
			{
				if (!this._dateDebutPeriode.HasValue)
				{
					DateTime today = DateTime.Today;
					switch (this.PremierJour)
					{
						case BRIDATOEnumListePlanning.premierJour.PremierJourDuMois:
							this._dateDebutPeriode = new DateTime(today.Year, today.Month, 1).ToUniversalTime();
							break;
						case BRIDATOEnumListePlanning.premierJour.DebutDeSemaine:
							// Steps back to Monday: (DayOfWeek + 6) % 7 gives 0 for Monday and 6
							// for Sunday, so a Wednesday goes back 2 days.
							this._dateDebutPeriode = today.AddDays(-(((int)today.DayOfWeek + 6) % 7)).ToUniversalTime();
							break;
						case BRIDATOEnumListePlanning.premierJour.DateduJour:
						default:
							// Today is also the start used for any PremierJour value not listed
							// above.
							this._dateDebutPeriode = today.ToUniversalTime();
							break;
					}
				}
				return this._dateDebutPeriode.Value; 
			}
		}
		/// <summary>
		/// Calcul la date de fin de période de visualisation
		/// </summary>
		public DateTime DateFinPeriode
        {
			// Worked out once from DateDebutPeriode and cached.
			get
            {
				if (!this._dateFinPeriode.HasValue)
				{
					// Covers PeriodeVisualisation whole weeks, both ends included: 2 weeks from a
					// Monday end on the Sunday 13 days later.
					this._dateFinPeriode = this.DateDebutPeriode.AddDays(((this.PeriodeVisualisation * 7) - 1)).ToUniversalTime();
				}
				return this._dateFinPeriode.Value;
			}
        }
		#endregion

		#region Constructeurs
		public BRIDATOListeConfigurationPlanningDia()
		{
		}
		public BRIDATOListeConfigurationPlanningDia(BRIDATOListePlanningWeb listePlanningWeb)
		{
			this.PeriodeVisualisation = listePlanningWeb.Periode;
			this.PremierJour = listePlanningWeb.PremierJour;
		}
		/// <summary>
		/// The order matters: the miscellaneous settings come first, then Planning and Agenda are
		/// created while the visible fields are read.
		/// </summary>
		public BRIDATOListeConfigurationPlanningDia(XDocument listeXml)
		{
			this.ListeXml = listeXml;
			this.DeserialiserElementsConfigurationDivers();
			this.DeserialiserElementsChampsVisiblesPlanning();
			this.DeserialiserElementsChampsVisiblesAgenda();
		}
		#endregion

		/// <summary>
		/// Dezérialiser les éléments de configuration divers du XML
		/// </summary>
		private void DeserialiserElementsConfigurationDivers()
		{
			// Each value is set only when its element exists and is not empty; any other text that
			// is not an Int16 throws.
			string periodeValeur = this.ListeXml.Root.Element("TXT_PERIODE")?.Value;
			if (!String.IsNullOrEmpty(periodeValeur))
			{
				this.PeriodeVisualisation = Convert.ToInt16(periodeValeur);
			}
			string dateValeur = this.ListeXml.Root.Element("SEL_DATE")?.Value;
			if (!String.IsNullOrEmpty(dateValeur))
			{
				int valeur = Convert.ToInt16(dateValeur);
				this.PremierJour = (BRIDATOEnumListePlanning.premierJour)valeur;
			}
			string ligneValeur = this.ListeXml.Root.Element("LIGNE")?.Value;
			if (!String.IsNullOrEmpty(ligneValeur))
			{
				int valeur = Convert.ToInt16(ligneValeur);
				this.HauteurLigneAffichage = valeur;
			}
			string etatValeur = this.ListeXml.Root.Element("COMBO_ETAT")?.Value;
			if (!String.IsNullOrEmpty(etatValeur))
			{
				int valeur = Convert.ToInt16(etatValeur);
				this.EtatTaches = (BRIDATOEnumEtatTacheAffichage)valeur;
			}
			string police = this.ListeXml.Root.Element("POLICE")?.Value;
			if (!String.IsNullOrEmpty(police))
			{
				this.TaillePolice = Convert.ToInt16(police);
			}
		}
		/// <summary>
		/// Désérialiser les éléments des champs visibles du XML pour le planning
		/// </summary>
		private void DeserialiserElementsChampsVisiblesPlanning()
		{
			// INT_CHOIX elements go first, then INT_CHOIX3 elements, to match the property order
			// of BRIDATOListeChampsVisiblesPlanningDia.
			List<XElement> elementsChampsVisibles = new List<XElement>();
			// Cases à cocher du titre du planning
			IEnumerable<XElement> eChecks = this.ListeXml.Root.Descendants("INT_CHOIX");
			if (eChecks != null && eChecks.Count() > 0)
			{
				elementsChampsVisibles.AddRange(eChecks);
			}
			IEnumerable<XElement> eChecks3 = this.ListeXml.Root.Descendants("INT_CHOIX3");
			if (eChecks3 != null && eChecks3.Count() > 0)
			{
				elementsChampsVisibles.AddRange(eChecks3);
			}


			// Cases à cocher de la période des tâches
			if (Planning == null)
			{
				Planning = new BRIDATOListeConfigurationPlanningPlanningDia();
			}
			Planning.ChampsVisibles = new BRIDATOListeChampsVisiblesPlanningDia(elementsChampsVisibles?.ToArray());

			// Cases à cocher concernant l'affichage du service et de la fonction pour la liste des collaborateurs
			List<XElement> elementsCollaborateurs = new List<XElement>();
			IEnumerable<XElement> ecbx = this.ListeXml.Root.Descendants("INT_COLLAB_SERVICE");
			if (ecbx != null && ecbx.Count() > 0)
			{
				elementsCollaborateurs.AddRange(ecbx);
			}
			IEnumerable<XElement> ecbx1 = this.ListeXml.Root.Descendants("INT_COLLAB_FONCTION");
			if (ecbx1 != null && ecbx1.Count() > 0)
			{
				elementsCollaborateurs.AddRange(ecbx1);
			}
			this.Planning.ChampsVisiblesCollaborateur = new BRIDATOListeChampsVisiblesCollaborateurPlanningDia(elementsCollaborateurs?.ToArray());
		}
		/// <summary>
		/// Désérialiser les éléments des champs visibles du XML pour l'agenda
		/// </summary>
		private void DeserialiserElementsChampsVisiblesAgenda()
		{
			IEnumerable<XElement> eChecks1 = this.ListeXml.Root.Descendants("INT_CHOIX1");
			var checksTachesAgenda = eChecks1?.ToArray();
			if (this.Agenda == null)
			{
				this.Agenda = new BRIDATOListeConfigurationAgendaPlanningDia();
				
			}
			this.Agenda.ChampsVisibles = new BRIDATOListeChampsVisiblesAgendaDia(checksTachesAgenda);

			string heureDebutValeur = this.ListeXml.Root.Element("TXT_HEURE_DEB")?.Value;
			if (!String.IsNullOrEmpty(heureDebutValeur))
			{
				double heureDebut = Convert.ToDouble(heureDebutValeur);
				if (this.Agenda == null)
				{
					this.Agenda = new BRIDATOListeConfigurationAgendaPlanningDia();
				}
				// The hour is stored as a decimal number of hours and turned into a TimeSpan.
				this.Agenda.HeureDebut = BRIDATOHeure.ReelToTimeSpan(heureDebut, BRIDATOHeure.FormatDuree.Heure);
			}
			string heureFinValeur = this.ListeXml.Root.Element("TXT_HEURE_FIN")?.Value;
			if (!String.IsNullOrEmpty(heureFinValeur))
			{
				double heureFin = Convert.ToDouble(heureFinValeur);
				this.Agenda.HeureFin = BRIDATOHeure.ReelToTimeSpan(heureFin, BRIDATOHeure.FormatDuree.Heure);
			}
		}
	}
}
