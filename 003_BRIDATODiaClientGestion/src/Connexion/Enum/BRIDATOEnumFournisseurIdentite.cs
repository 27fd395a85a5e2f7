using System;

namespace BRIDATO.DiaClient.Gestion.Connexion.Enum
{
    /// <summary>
    /// Enumération des fournisseurs d'identité possibles
    /// </summary>
    public enum BRIDATOEnumFournisseurIdentite
    {
        /// <summary>
        /// Values start at 1, so an unset 0 is no provider.
        /// </summary>
        Microsoft = 1,
        Google = 2
    }
}
