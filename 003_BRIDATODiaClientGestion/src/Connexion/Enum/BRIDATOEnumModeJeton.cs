namespace BRIDATO.DiaClient.Gestion.Connexion.Enum
{
    /// <summary>
    /// Web, Mobile and Waibi take 0, 1 and 2. The unnumbered members continue implicitly, so
    /// Manerty comes out at 12 and TSFacture = 13 follows on without a gap.
    /// </summary>
    public enum BRIDATOEnumModeJeton
    {
        /// <summary>
        /// Application BRIDATOOpenId
        /// </summary>
        Web,

        /// <summary>
        /// Application Waibi
        /// </summary>
        Mobile,

        /// <summary>
        /// Application BRIDATOOpenId via Waibi
        /// </summary>
        Waibi,

        /// <summary>
        /// Value 3. Inserting a member anywhere above TSFacture would collide with its explicit 13.
        /// </summary>
        Comptabilite,

        SecondFacteur,

        ChangementMotDePasse,

        CreationMotDePasse,

        LiaisonSociale,

        ConnexionSociale,

        ConnexionRCA,

        AddInOutlook,

        API,

        Manerty,

        /// <summary>
        /// TSFacture.
        /// </summary>
        TSFacture = 13,

        /// <summary>
        /// Chift = 14 matches Chift in the editor enum only by name. The numeric values differ (14
        /// here, 2 there).
        /// </summary>
        Chift = 14
    }
}
