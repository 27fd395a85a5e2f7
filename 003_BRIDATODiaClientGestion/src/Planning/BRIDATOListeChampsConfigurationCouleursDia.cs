namespace BRIDATO.DiaClient.Gestion.Planning
{
	/// <summary>
	/// Objet qui permet de stocker les informations de couleurs de fond et de police pour les samedi et dimanche et les jours fériés
	/// </summary>
	public class BRIDATOListeChampsConfigurationCouleursDia
	{
		#region Propriétés
		/// <summary>
		/// Couleur de fond
		/// </summary>
		public string CouleurFond { get; set; }
		/// <summary>
		/// Couleur de police
		/// </summary>
		public string CouleurPolice { get; set; }
		#endregion
	}
}
