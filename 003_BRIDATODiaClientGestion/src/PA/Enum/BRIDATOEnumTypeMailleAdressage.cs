using System;
using System.ComponentModel;

namespace BRIDATO.DiaClient.Gestion.PA.Enum
{
    /// <summary>
    /// Enumération des types de mailles d'adressage pour la PA
    /// </summary>
    public enum BRIDATOEnumTypeMailleAdressage
    {
        /// <summary>
        /// Aucun
        /// </summary>
        [Description("Aucun")]
        Aucun,
        /// <summary>
        /// SIREN
        /// </summary>
        [Description("SIREN")]
        Siren,
        /// <summary>
        /// SIREN_SIRET
        /// </summary>
        [Description("SIREN_SIRET")]
        SirenSiret,
        /// <summary>
        /// SIREN_SIRET_CODEROUTAGE
        /// </summary>
        [Description("SIREN_SIRET_CODEROUTAGE")]
        SirenSiretCodeRoutage,
        /// <summary>
        /// SIREN_SUFFIXE
        /// </summary>
        [Description("SIREN_SUFFIXE")]
        SirenSuffixe
    }
}
