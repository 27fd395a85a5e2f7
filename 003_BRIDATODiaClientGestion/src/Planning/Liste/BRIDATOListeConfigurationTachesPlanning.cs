using System.Collections.Generic;

namespace BRIDATO.DiaClient.Gestion.Planning.Liste
{
    /// <summary>
    /// Task settings of a planning list. Taches stays null until tasks are configured
    /// (BRIDATOTablePlanning then shows every task of a web list).
    /// </summary>
    public class BRIDATOListeConfigurationTachesPlanning
    {
        public List<BRIDATOListeTachePlanning> Taches { get; set; }
    }
}
