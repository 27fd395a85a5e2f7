namespace BRIDATO.DiaClient.Gestion.Planning.Liste
{
    /// <summary>
    /// Background and font colours (hexadecimal) of a kind of planning cell: bank holidays,
    /// weekends or external calendar entries.
    /// </summary>
    public class BRIDATOListeChampsConfigurationCouleurs
    {
        /// <summary>
        /// Couleur de fond
        /// </summary>
        public string CouleurFond { get; set; }

        /// <summary>
        /// Couleur de police
        /// </summary>
        public string CouleurPolice { get; set; }
    }
}
