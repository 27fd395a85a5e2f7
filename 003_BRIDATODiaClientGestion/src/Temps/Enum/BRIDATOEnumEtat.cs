using System.ComponentModel;

namespace BRIDATO.DiaClient.Gestion.Temps.Enum
{
    /// <summary>
    /// Enumérateur des états du temps.
    /// </summary>
    public enum BRIDATOEnumEtat
    {
        /// <summary>
        /// 	Non facturé
        /// </summary>
        [Description("Non facturé")]
        NonFacture = 1,
        /// <summary>
        /// 	Reliquat
        /// </summary>
        [Description("Reliquat")]
        Reliquat = 2,
        /// <summary>
        /// Facturé
        /// </summary>
        [Description("Facturé")]
        Facture = 3,
        /// <summary>
        /// 	Non facturable
        /// </summary>
        [Description("Non facturable")]
        Annule = 4
    }
}
