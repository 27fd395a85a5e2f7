namespace BRIDATO.DiaClient.Gestion.OAuth.Enums
{
    /// <summary>
    /// Liste des origines possibles pour un jeton d'OAuth
    /// </summary>
    public enum BRIDATOEnumOrigineOauthJeton
    {
        /// <summary>
        /// Explicit values from 1; keep them stable because they identify the token origin.
        /// </summary>
        Microsoft = 1,
        Google = 2,
        Qonto = 3,
        DocuSign = 4
    }
}
