using System;
using System.ComponentModel;
using BRIDATO.DiaClient.Gestion.Tuiles.Attribut;

namespace BRIDATO.DiaClient.Gestion.Tuiles.Enum
{
    /// <summary>
    /// Enumérateurs des groupes de tuiles
    /// </summary>
    public enum BRIDATOEnumTuileGroupe
    {
        /// <summary>
        /// GRC / GED
        /// </summary>
        [BRIDATOAttributTuileGroupe(Ordre = 1)]
        [Description("GRC / GED")]
        GrcGed,

        /// <summary>
        /// Comptabilite
        /// </summary>
        [BRIDATOAttributTuileGroupe(Ordre = 2)]
        [Description("Comptabilité")]
        Comptabilite,
        /// <summary>
        /// Gestion interne
        /// </summary>
        [BRIDATOAttributTuileGroupe(Ordre = 3)]
        [Description("Gestion Interne")]
        GestionInterne,
        /// <summary>
        /// BRIDATOPaie
        /// </summary>
        [BRIDATOAttributTuileGroupe(Ordre = 4)]
        [Description("BRIDATOPaie")]
        BRIDATOPaie,
        /// <summary>
        /// Paie
        /// </summary>
        [BRIDATOAttributTuileGroupe(Ordre = 5)]
        [Description("Paie")]
        Paie,
        /// <summary>
        /// Autres accès
        /// </summary>
        [BRIDATOAttributTuileGroupe(Ordre = 6)]
        [Description("Autres Accès")]
        AutresAcces,
        /// <summary>
        /// Accès Client
        /// </summary>
        [BRIDATOAttributTuileGroupe(Ordre = 7)]
        [Description("Accès Client")]
        AccesClient
    }
}
