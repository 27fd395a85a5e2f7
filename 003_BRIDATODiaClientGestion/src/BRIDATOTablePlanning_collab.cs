/*
 * Manages the links between planning entries and collaborators: reading them by planning, load
 * charge or alarm, detecting overlaps for the collaborators of an entry, and deleting or saving
 * them along with their alarms. Each select fills enregistrements, which the methods return or
 * walk. Deletions go through DeleteEnregistrement so that each link's alarm is removed and a line
 * is written to the Outlook deletion log before the row goes.
 */
using System;
using System.Linq;
using System.Text;
using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	///    Classe de gestion de table PLANNING_COLLAB
	/// </summary>
	internal class BRIDATOTablePlanning_collab : BRIDATOTable<BRIDATOEnrPlanning_collab>
	{
        #region Méthodes Publiques

        public BRIDATOEnrPlanning_collab[] RecupererPlanningCollaborateur(long[] idsPlanning)
        {
            // An empty or null id list returns at once with no query; links without a collaborator
            // are dropped from the result.
            if (idsPlanning == null || !idsPlanning.Any()) return Array.Empty<BRIDATOEnrPlanning_collab>();
            SQLSelectEnregistrements(outilSQL.construitConditionIn(idsPlanning, "PLANNING.PLA_ID"));

			return enregistrements.Where(T => T.oCollab != null).ToArray();
        }

		public string VerifierChevauchementTache(BRIDATOEnrPlanning planning)
		{
			// si c'est une création d'une tâche et qu'il n'y a pas d'assigné
			BRIDATOEnrPlanning_collab [] collabs = planning.planning_collabs;
			// A new entry (id 0) with nobody assigned cannot clash with anything.
			if(planning.idId == 0 && (collabs == null || !collabs.Any())) { return string.Empty; }

			var sDateDeb = outilSQL.Quote(planning.dDateDeb + planning.hHeureDeb);
			var sDateFin = outilSQL.Quote(planning.dDateFin + planning.hHeureFin);
			// Start and end are compared as concatenated date and time strings with inclusive
			// bounds, and the entry itself is excluded by its id, so only other entries sharing
			// one of its collaborators are read.
			var sCondition = $@"PLANNING.PLA_ID <> {planning.idId}
                            AND {outilSQL.construitConditionIn(planning.planning_collabs.Select(T => T.oCollab.sCode).ToArray(), "PLANNING_COLLAB.COL_CODE")}
                            AND {sDateDeb} <= concat(pla_date_fin, pla_heure_fin)
                            AND {sDateFin} >= concat(pla_date_deb, pla_heure_deb)";
			SQLSelectEnregistrements(sCondition);

			StringBuilder sbLienVersPlanning = new StringBuilder();
			foreach (var planningCollab in enregistrements)
			{
				var sDateDebAAcomparer = planningCollab.oPlanning.dDateDeb + planningCollab.oPlanning.hHeureDeb;
				var sDateFinAcomparer = planningCollab.oPlanning.dDateFin + planningCollab.oPlanning.hHeureFin;
				// Entries that merely touch are not conflicts: one ending at 10:00 when this one
				// starts at 10:00 passes the SQL test but is skipped here.
				if (sDateDebAAcomparer != planning.dDateFin + planning.hHeureFin && sDateFinAcomparer != planning.dDateDeb + planning.hHeureDeb)
				{
					// The heading goes in only before the first conflict, so an empty string back
					// means no clash.
					if (sbLienVersPlanning.Length <= 0)
					{
						sbLienVersPlanning.AppendLine("La tâche en cours de traitement entre en conflit avec :");
					}

					var ssDateDebutFormatee = $"du {sDateDebAAcomparer.DateChaineVersDateTime(BRIDATODate.Format.AAAAMMJJHHMMSSWindows):dd/MM/yyyy HH:mm}";
					var ssDateFinFormatee = $"au {sDateFinAcomparer.DateChaineVersDateTime(BRIDATODate.Format.AAAAMMJJHHMMSSWindows):dd/MM/yyyy HH:mm}";
					// A private entry shows no subject, only the collaborator and the period.
					sbLienVersPlanning.AppendLine(planningCollab.oPlanning.bPrive
						? $" - Tâche privée, du collaborateur {planningCollab.oCollab.sNom} {planningCollab.oCollab.sPrenom} {ssDateDebutFormatee} {ssDateFinFormatee}"
						: $" - {planningCollab.oPlanning.sObjet}, du collaborateur {planningCollab.oCollab.sNom} {planningCollab.oCollab.sPrenom} {ssDateDebutFormatee} {ssDateFinFormatee}");
				}
			}
			return sbLienVersPlanning.ToString();
		}

		public BRIDATOEnrPlanning_collab [] RecupererDepuisIdentifiantLCharge(long lchargeId)
		{
			SQLSelectEnregistrements($"LCHARGE_ID={lchargeId}");
			return enregistrements;
		}

		public BRIDATOEnrPlanning_collab RecupererDepuisIdentifiantAlarme(long alarmeId)
		{
			SQLSelectEnregistrements($"PLANNING_COLLAB.ALARME_ID={alarmeId}");
			return PremierEnregistrementOuNull();
		}

		public void DeleteEnregistrement(BRIDATOEnrPlanning_collab enrPlanningCollab)
		{
			// The alarm is removed first, through the alarm table, with this link passed along.
			if (enrPlanningCollab.oAlarme != null)
			{
				BRIDATOTableAlarme ACDtableAlarme = new BRIDATOTableAlarme(cnx);
				ACDtableAlarme.DeleteEnregistrement(enrPlanningCollab.oAlarme, enrPlanningCollab);
			}

			var ssListeAdresses = (enrPlanningCollab.oPlanning.oAdresse != null && !string.IsNullOrEmpty(enrPlanningCollab.oPlanning.oAdresse.sNom))
				? $"{enrPlanningCollab.oPlanning.oAdresse.sNom} - "
				: string.Empty;

			var outlooksupable = new BRIDATOTableOutlooksuplog(cnx);
			try
			{
				// The log text is the address name, if any, then "start date time > end date
				// time"; if any conversion throws, the raw stored strings are used instead.
				ssListeAdresses += $"{enrPlanningCollab.oPlanning.dDateDeb.DateChaineVersDateTime(BRIDATODate.Format.AAAAMMJJ).ToShortDateString()} ";
				ssListeAdresses += $"{enrPlanningCollab.oPlanning.hHeureDeb.HeureToTimeSpan(BRIDATOHeure.Format.HHMMSS).ToString()} > ";
				ssListeAdresses += $"{enrPlanningCollab.oPlanning.dDateFin.DateChaineVersDateTime(BRIDATODate.Format.AAAAMMJJ).ToShortDateString()} ";
				ssListeAdresses += $"{enrPlanningCollab.oPlanning.hHeureFin.HeureToTimeSpan(BRIDATOHeure.Format.HHMMSS).ToString()}";
			}
			catch
			{

				ssListeAdresses += $"{enrPlanningCollab.oPlanning.dDateDeb} ";
				ssListeAdresses += $"{enrPlanningCollab.oPlanning.hHeureDeb} > ";
				ssListeAdresses += $"{enrPlanningCollab.oPlanning.dDateFin} ";
				ssListeAdresses += $"{enrPlanningCollab.oPlanning.hHeureFin}";
			}
			// The log line is written before the row itself is deleted.
			outlooksupable.addLog(BRIDATOEnumOutlookSupLog._TYPE_PLANNING, enrPlanningCollab.idId, ssListeAdresses, enrPlanningCollab.oCollab.sCode);
			base.DeleteEnregistrement(enrPlanningCollab);
		}

		public void DeleteEnregistrements(BRIDATOEnrPlanning_collab [] enrPlanningCollabs)
		{
			// Null deletes nothing; each item goes through DeleteEnregistrement to get the same
			// alarm removal and logging.
			if (enrPlanningCollabs == null) { return; }

			foreach (var planningCollab in enrPlanningCollabs)
			{
				DeleteEnregistrement(planningCollab);
			}
		}
		public override BRIDATOEnrPlanning_collab [] SauvegardeEnregistrements(BRIDATOEnrPlanning_collab [] enrPlanningCollabs)
		{
			// Alarms attached to the links are saved in one batch before the links themselves.
			var alarmes = enrPlanningCollabs.Where(T => T.oAlarme != null).Select(T => T.oAlarme).ToArray();
			if (alarmes.Any())
			{
				BRIDATOTableAlarme tableAlarme = new BRIDATOTableAlarme(cnx);
				tableAlarme.SauvegardeEnregistrements(alarmes);
			}

			return base.SauvegardeEnregistrements(enrPlanningCollabs);
		}
        #endregion

        #region Constructeurs
        public BRIDATOTablePlanning_collab(BRIDATOBddCnx bddcnx)
			: base(bddcnx)
		{
		}

		internal BRIDATOTablePlanning_collab(BRIDATOBddCnx bddcnx, bool barchive = false)
			: base(bddcnx, barchive)
		{
		}
		#endregion

		#region Propriétés
		/// <summary>
		/// Linked records read by relation name from the base table and cast to their record type.
		/// </summary>
		public BRIDATOEnrPlanning[] plannings => getArrayTableLie("plannings").Cast<BRIDATOEnrPlanning>().ToArray();
		public BRIDATOEnrCollab[] collabs => getArrayTableLie("collabs").Cast<BRIDATOEnrCollab>().ToArray();
		public BRIDATOEnrAlarme[] alarmes => getArrayTableLie("alarmes").Cast<BRIDATOEnrAlarme>().ToArray();
		#endregion

		#region Méthodes Protégées
		protected override Type getTypeEnregistrement()
		{
			return typeof(BRIDATOEnrPlanning_collab);
		}
		#endregion
	}
}
