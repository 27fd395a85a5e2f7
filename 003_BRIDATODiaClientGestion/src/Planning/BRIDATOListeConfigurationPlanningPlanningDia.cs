/*
 * Holds the planning part of a list's settings: which task fields show in the planning, and
 * whether the service and function columns show for collaborators.
 */
using BRIDATO.DiaClient.Gestion.Planning.Liste_Windev;

namespace BRIDATO.DiaClient.Gestion.Planning
{
	public class BRIDATOListeConfigurationPlanningPlanningDia
	{
		public BRIDATOListeChampsVisiblesPlanningDia ChampsVisibles { get; set; }
		public BRIDATOListeChampsVisiblesCollaborateurPlanningDia ChampsVisiblesCollaborateur { get; set; }
	}
}
