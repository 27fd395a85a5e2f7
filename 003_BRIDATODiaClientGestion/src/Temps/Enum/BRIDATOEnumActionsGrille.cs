using System.ComponentModel;

namespace BRIDATO.DiaClient.Gestion.Temps.Enum
{
    /// <summary>
    /// Enumérateur des actions de la grille en mode batch
    /// </summary>
    public enum BRIDATOEnumActionsGrille
    {
        /// <summary>
        /// Aucun
        /// </summary>
        [Description("Sélectionner une action")]
        Aucune = 1,
        /// <summary>
        /// Valider
        /// </summary>
        [Description("Valider")]
        Valider,
        /// <summary>
        /// Supprimer
        /// </summary>
        [Description("Supprimer")]
        Supprimer,
        /// <summary>
        /// Dupliquer
        /// </summary>
        [Description("Dupliquer")]
        Dupliquer
    }
}
