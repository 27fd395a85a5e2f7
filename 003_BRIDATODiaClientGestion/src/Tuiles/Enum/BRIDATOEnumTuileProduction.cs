using System;

namespace BRIDATO.DiaClient.Gestion.Tuiles.Enum
{
    /// <summary>
    /// Enumerateur des types de tuile
    /// </summary>
    public enum BRIDATOEnumTuileProduction
    {
        /// <summary>
        /// Groupe de tuiles GED
        /// </summary>
        GrcGed,
        /// <summary>
        /// Groupe de tuiles Comptabilité
        /// </summary>
        Comptabilite,
        /// <summary>
        /// Groupe de tuiles Paie
        /// </summary>
        BRIDATOPaie,
        /// <summary>
        /// Groupe de tuile Paie
        /// </summary>
        Paie,
        /// <summary>
        /// Groupe de tuile Gestion Interne
        /// </summary>
        GestionInterne,
        /// <summary>
        /// Groupe de tuile Accueil client
        /// </summary>
        AccueilClient,
        /// <summary>
        /// Groupe de tuile RCA
        /// </summary>
        RCA,
        /// <summary>
        /// Groupe de tuile Alarmes
        /// </summary>
        MesAlarmes,
        /// <summary>
        /// Groupe de tuile Charges
        /// </summary>
        MesCharges,
        /// <summary>
        /// Groupe de tuile Obligations
        /// </summary>
        MesObligations
    }
}
