using System.ComponentModel;

namespace BRIDATO.DiaClient.Gestion.Temps.Enum
{
    /// <summary>
    /// Enumérateur des types de temps.
    /// </summary>
    public enum BRIDATOEnumTempsType
    {
        /// <summary>
        /// Tout temps confondus
        /// </summary>
        [Description("Global")]
        Global = 0,
        /// <summary>
        /// Prestation affectable
        /// </summary>
        [Description("Temps affectable")]
        Affectable = 1,
        /// <summary>
        /// Temps passé non affectable
        /// </summary>
        [Description("Temps non affectable")]
        NonAffectable = 2,
        /// <summary>
        /// Frais collaborateurs affectables
        /// </summary>
        [Description("Frais collaborateurs affectables")]
        FraisCollaborateurAffectable = 3,
        /// <summary>
        /// Frais collaborateurs non affectables
        /// </summary>
        [Description("Frais collaborateurs non affectables")]
        FraisCollaborateurNonAffectable = 4,
        /// <summary>
        /// Débours affectables
        /// </summary>
        [Description("Débours affectables")]
        DeboursAffectables = 5,
        /// <summary>
        /// Sous traitance
        /// </summary>
        [Description("Sous traitance")]
        SousTraitance = 6
    }
}
