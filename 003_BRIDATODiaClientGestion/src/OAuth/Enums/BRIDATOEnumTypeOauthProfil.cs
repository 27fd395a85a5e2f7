namespace BRIDATO.DiaClient.Gestion.OAuth.Enums
{
    /// <summary>
    /// Liste des types d'OAuth disponible dans notre système, utilisé dans la table OAUTH_CONFIG
    /// </summary>
    public enum BRIDATOEnumTypeOauthProfil
    {
        /// <summary>
        /// Values match OAUTH_CONFIG rows, so they must not be renumbered.
        /// </summary>
        EmailEnvoieSMTP = 1,
        EmailAccesOutlookEnLigne = 2,
        PIC = 3,
        ArchivageAutoMail = 4,
        GedSharepointCollaborative = 5
    }
}
