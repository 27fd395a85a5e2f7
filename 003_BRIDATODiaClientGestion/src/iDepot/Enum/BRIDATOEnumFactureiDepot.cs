using System;
using System.Xml.Serialization;

namespace BRIDATO.DiaClient.Gestion.iDepot.Enum
{
    /// <summary>
    /// Enumérateur des factures iDepot
    /// </summary>
    public enum BRIDATOEnumFactureiDepot
    {
        /// <summary>
        /// Facture
        /// </summary>
        _FACTURE = 1,
    }
}
