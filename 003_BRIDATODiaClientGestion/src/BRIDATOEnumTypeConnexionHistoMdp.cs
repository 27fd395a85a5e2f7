namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumTypeConnexionHistoMdp
    {
        /// <summary>
        /// Starts at 1, unlike BRIDATOEnumTypeConnexion, so values with the same names do not
        /// match across the two enums.
        /// </summary>
        Collaborateur = 1,
        Collaborateur_Web,
        Client,
        Utilisateur
    }
}
