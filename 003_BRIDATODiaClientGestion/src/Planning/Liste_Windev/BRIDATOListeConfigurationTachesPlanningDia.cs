/*
 * The predefined task type is null unless CBX_TYPE minus one matches an enum value.
 */
using System.Collections.Generic;

namespace BRIDATO.DiaClient.Gestion.Planning.Liste_Windev
{
	public class BRIDATOListeConfigurationTachesPlanningDia
	{
		public BRIDATOEnumPlanningTypeTache? TypeTachePredefini { get; set; }
		public List<BRIDATOListeTachePlanningDia> Taches { get; set; }
	}
}
