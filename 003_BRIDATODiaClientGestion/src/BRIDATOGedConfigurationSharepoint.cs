namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Result of a SharePoint (GED participative) configuration check: one flag per step that
    /// succeeded, and the message of the step that failed.
    /// </summary>
    public class BRIDATOGedConfigurationSharepoint
    {
        public bool GenerationToken { get; set; }
        public bool RecuperationClient { get; set; }
        public bool VerificationTemplateSite { get; set; }
        public bool CreationDossier { get; set; }
        public bool UploadFichier { get; set; }
        public bool SuppressionFichier { get; set; }
        public string MessageErreur { get; set; }
    }
}
