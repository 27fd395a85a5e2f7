/*
 * Agenda settings: visible task fields plus start and end hours, which stay null when absent.
 */
using System;

namespace BRIDATO.DiaClient.Gestion.Planning.Liste_Windev
{
	public class BRIDATOListeConfigurationAgendaPlanningDia
	{
		public BRIDATOListeChampsVisiblesAgendaDia ChampsVisibles { get; set; }
		public TimeSpan? HeureDebut { get; set; }
		public TimeSpan? HeureFin { get; set; }
	}
}
