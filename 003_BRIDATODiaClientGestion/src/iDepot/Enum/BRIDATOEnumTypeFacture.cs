using System;
using System.Xml.Serialization;

namespace BRIDATO.DiaClient.Gestion.iDepot.Enum
{
    /// <summary>
    /// Enumérateur des types de facture
    /// </summary>
    public enum BRIDATOEnumTypeFacture
    {
        /// <summary>
        /// Aucune
        /// </summary>
        _AUCUNE = 0,
        /// <summary>
        /// Export Factur-X
        /// </summary>
        _FACTUREX,
    }
}
