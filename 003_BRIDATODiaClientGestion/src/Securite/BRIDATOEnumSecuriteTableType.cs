using System;

namespace BRIDATO.DiaClient.Gestion.Securite
{
    /// <summary>
    /// Type de droit dans l'onglet sécurité.
    /// </summary>
    public enum BRIDATOEnumSecuriteTableType
    {
        /// <summary>Type ajout.</summary>
        Ajout = 1,
        /// <summary>Type suppression.</summary>
        Suppression = 2,
        /// <summary>Type modification.</summary>
        Modification = 3,
        /// <summary>Type impression.</summary>
        Impression = 4
    }
}
