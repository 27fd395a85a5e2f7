using System;
using System.ComponentModel;

namespace BRIDATO.DiaClient.Gestion.PA.Enum
{
    /// <summary>
    /// Enumération des types de mandat de délégation
    /// </summary>
    public enum BRIDATOEnumTypeMandatDelegation
    {
        /// <summary>
        /// Aucun
        /// </summary>
        [Description("Aucun")]
        Aucun,
        /// <summary>
        /// Le mandat est à l'origine de l'expert mais ne sera pas validé par le client final
        /// </summary>
        [Description("Mandat émis de façon interne")]
        MandatInterne,
        /// <summary>
        /// Le mandat sera émis et signé par le client final
        /// </summary>
        [Description("Mandat émis et validé de façon externe")]
        MandatExterne,
    }
}
