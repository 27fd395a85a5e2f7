namespace BRIDATO.DiaClient.Gestion.Connexion.Enum
{
    /// <summary>
    /// Distributor codes start at 1, so a default of 0 matches no member.
    /// </summary>
    public enum BRIDATOEnumDistributeur
    {
        /// <summary>
        /// Azur.
        /// </summary>
        AZUR = 1,
        /// <summary>
        /// Cador.
        /// </summary>
        CADOR = 2
    }
}
