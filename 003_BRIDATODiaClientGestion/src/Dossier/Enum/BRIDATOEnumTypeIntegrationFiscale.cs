namespace BRIDATO.DiaClient.Gestion.Dossier.Enum
{
    /// <summary>
    /// Starts at 1, so 0 matches no member. Aucune is 1, not the default.
    /// </summary>
    public enum BRIDATOEnumTypeIntegrationFiscale
    {
        /// <summary>
        /// Aucune
        /// </summary>
        Aucune = 1,

        /// <summary>
        /// Fille
        /// </summary>
        Fille = 2,

        /// <summary>
        /// Mere
        /// </summary>
        Mere = 3
    }
}
