using System;

namespace BRIDATO.DiaClient.Gestion.PA.Enum
{
    /// <summary>
    /// Enumeration d'origine d'erreur pour l'adhesion de la PA
    /// </summary>
    public enum BRIDATOEnumOrigineErreurAdhesion
    {
        /// <summary>
        /// Aucune erreur
        /// </summary>
        Aucun,
        /// <summary>
        /// Le code OD
        /// </summary>
        OD,
        /// <summary>
        /// Le code PIC
        /// </summary>
        PIC,
        /// <summary>
        /// Le code PDP
        /// </summary>
        PDP
    }
}
