using System.ComponentModel;

namespace BRIDATO.DiaClient.Gestion.iSuite.Enum
{
    /// <summary>
    /// Enumérations des applications IIS existantes.
    /// </summary>
    public enum BRIDATOEnumApplicationIIS
    {
        /// <summary>
        /// Valeur vide.
        /// </summary>
        [Description("")]
        AUCUNE,

        /// <summary>
        /// Endpoint iSuiteExpert.
        /// </summary>
        [Description("/iSuiteExpert")]
        ISUITEEXPERT,

        /// <summary>
        /// Endpoint iSuiteExpert version mobile.
        /// </summary>
        [Description("/iSuiteExpert/mobile")]
        ISUITEEXPERTMOBILE,

        /// <summary>
        /// Endpoint API.
        /// </summary>
        [Description("/api")]
        API,

        /// <summary>
        /// Endpoint AddInOutlook.
        /// </summary>
        [Description("/AddInOutlook")]
        ADDINOUTLOOK,

        /// <summary>
        /// Endpoint Comptabilite.
        /// </summary>
        [Description("/Comptabilite")]
        COMPTABILITE,

        [Description("")]
        Transitique
    }
}
