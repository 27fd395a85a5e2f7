namespace BRIDATO.DiaClient.Gestion.Planning.Liste
{
    /// <summary>
    /// Display settings of a planning list: the period shown, its first day and the colours of
    /// bank holidays, weekends and external calendar entries (missing colours are completed from
    /// the PLANNING parameters by BRIDATOTablePlanning).
    /// </summary>
    public class BRIDATOListeConfigurationPlanning
    {
        /// <summary>
        /// Number of weeks shown.
        /// </summary>
        public int PeriodeVisualisation { get; set; }

        /// <summary>
        /// First day shown.
        /// </summary>
        public BRIDATOEnumListePlanning.premierJour PremierJour { get; set; }

        public BRIDATOListeChampsConfigurationCouleurs ParametrageJourFerie { get; set; }

        public BRIDATOListeChampsConfigurationCouleurs ParametrageWeekEnd { get; set; }

        public BRIDATOListeChampsConfigurationCouleurs ParametrageCalendrierExterne { get; set; }
    }
}
