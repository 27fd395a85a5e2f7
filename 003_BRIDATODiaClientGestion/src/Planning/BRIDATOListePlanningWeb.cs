using System.Collections.Generic;
using Newtonsoft.Json;

namespace BRIDATO.DiaClient.Gestion.Planning
{
	/// <summary>
	/// Structure retournée par l'BRIDATOObjetWeb WEB_RecupCarteDuPlanning
	/// </summary>
	public class BRIDATOListePlanningWeb
	{
		/// <summary>
		/// Périodes de semaines montrées dans le scroll infini
		/// </summary>
		[JsonProperty("periode")]
		public int Periode { get; set; }
		/// <summary>
		/// Premier jour du planning
		/// </summary>
		[JsonProperty("premierJour")]
		public BRIDATOEnumListePlanning.premierJour PremierJour { get; set; }
		/// <summary>
		/// Définit la colonne service et fonction sont à afficher ou pas dans le planning
		/// </summary>
		[JsonProperty("serviceEtFonction")]
		public bool AvecServiceEtFonction { get; set; }
		/// <summary>
		/// Liste de collaborateurs du planning
		/// </summary>
		[JsonProperty("tabCollab")]
		public List<BRIDATOListeCollaborateurPlanningWeb> Collaborateurs { get; set; }
	}
}
