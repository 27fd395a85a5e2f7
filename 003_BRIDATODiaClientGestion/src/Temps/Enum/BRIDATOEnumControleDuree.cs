using System.ComponentModel;

namespace BRIDATO.DiaClient.Gestion.Temps.Enum
{
    /// <summary>
    /// Enumérateur des contrôles de durées de temps
    /// </summary>
    public enum BRIDATOEnumControleDuree
    {
        /// <summary>
        /// Aucun
        /// </summary>
        [Description("Aucun")]
        Aucun = 0,
        /// <summary>
        /// Avertissement
        /// </summary>
        [Description("Message d'avertissement")]
        Avertissement,
        /// <summary>
        /// Blocage
        /// </summary>
        [Description("Blocage avec message")]
        Blocage
    }
}
