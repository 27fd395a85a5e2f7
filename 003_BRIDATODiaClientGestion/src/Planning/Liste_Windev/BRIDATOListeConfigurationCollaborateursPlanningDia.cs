/*
 * Holds the selected collaborators and a map from sort field to "Croissant" or "Décroissant".
 */
using System.Collections.Generic;

namespace BRIDATO.DiaClient.Gestion.Planning.Liste_Windev
{
	public class BRIDATOListeConfigurationCollaborateursPlanningDia
	{
		public Dictionary<string, string> TypesTri { get; set; }
		public List<BRIDATOListeCollaborateurPlanningDia> Collaborateurs { get; set; }
	}
}
