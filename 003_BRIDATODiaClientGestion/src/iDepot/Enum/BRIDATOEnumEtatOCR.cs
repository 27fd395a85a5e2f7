using System;
using System.Xml.Serialization;

namespace BRIDATO.DiaClient.Gestion.iDepot.Enum
{
    /// <summary>
    /// Enumérateur des états OCR
    /// </summary>
    public enum BRIDATOEnumEtatOCR
    {
        /// <summary>
        /// Aucun
        /// </summary>
        _AUCUN = 0,
        /// <summary>
        /// Erreur
        /// </summary>
        _ERREUR,
        /// <summary>
        /// Océrisé
        /// </summary>
        _OCERISE,
    }
}
