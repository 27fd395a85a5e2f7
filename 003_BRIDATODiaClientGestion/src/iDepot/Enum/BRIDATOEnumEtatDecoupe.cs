using System;
using System.Xml.Serialization;

namespace BRIDATO.DiaClient.Gestion.iDepot.Enum
{
    /// <summary>
    /// Enumérateur des états de découpe
    /// </summary>
    public enum BRIDATOEnumEtatDecoupe
    {
        /// <summary>
        /// Aucune
        /// </summary>
        _AUCUNE = 0,
        /// <summary>
        /// En attente de découpe
        /// </summary>
        _ATTENTE,
        /// <summary>
        /// Découpé
        /// </summary>
        _DECOUPE,
    }
}
