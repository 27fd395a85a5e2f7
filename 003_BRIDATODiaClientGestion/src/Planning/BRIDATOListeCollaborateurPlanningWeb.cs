using Newtonsoft.Json;

namespace BRIDATO.DiaClient.Gestion.Planning
{
	/// <summary>
	/// Objet retourné par WEB_AffichageCollaboPlanning
	/// </summary>
	public class BRIDATOListeCollaborateurPlanningWeb
	{
		/// <summary>
		/// Collaborateur sorti
		/// </summary>
		[JsonProperty("bSorti")]
		public bool Sorti { get; set; }
		/// <summary>
		/// Code du cabinet
		/// </summary>
		[JsonProperty("cabinet")]
		public string Cabinet { get; set; }
		/// <summary>
		/// Code de la fonction
		/// </summary>
		[JsonProperty("fonction")]
		public string Fonction { get; set; }
		/// <summary>
		/// Libellé de la fonction
		/// </summary>
		[JsonProperty("fonctionLibelle")]
		public string LibelleFonction { get; set; }
		/// <summary>
		/// Code du collaborateur
		/// </summary>
		[JsonProperty("sCode")]
		public string Code { get; set; }
		/// <summary>
		/// Email du collaborateur
		/// </summary>
		[JsonProperty("sEmail")]
		public string Email { get; set; }
		/// <summary>
		/// Nom-Prenom du collaborateur
		/// </summary>
		[JsonProperty("sNomPrenom")]
		public string NomPrenom { get; set; }
		/// <summary>
		/// Code du service
		/// </summary>
		[JsonProperty("sServCode")]
		public string CodeService { get; set; }
		/// <summary>
		/// Libellé du service
		/// </summary>
		[JsonProperty("sServLibelle")]
		public string LibelleService { get; set; }
		/// <summary>
		/// Code de la société
		/// </summary>
		[JsonProperty("sSocCode")]
		public string CodeCabinet { get; set; }
		/// <summary>
		/// Téléphone 1 du collaborateur
		/// </summary>
		[JsonProperty("sTel1")]
		public string Telephone1 { get; set; }
		/// <summary>
		/// Téléphone 2 du collaborateur
		/// </summary>
		[JsonProperty("sTel2")]
		public string Telephone2 { get; set; }
		/// <summary>
		/// Téléphone mobile du collaborateur
		/// </summary>
		[JsonProperty("sTelMobile")]
		public string TelephoneMobile { get; set; }
	};
}
