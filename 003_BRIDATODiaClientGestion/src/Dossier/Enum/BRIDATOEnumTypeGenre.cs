namespace BRIDATO.DiaClient.Gestion.Dossier.Enum
{
    /// <summary>
    /// Kind of third party. Client = 0 is the default for any unset field.
    /// </summary>
    public enum BRIDATOEnumTypeGenre
    {
        /// <summary>
        /// Client
        /// </summary>
        Client = 0,

        /// <summary>
        /// Sous traitant.
        /// </summary>
        Soustraitant = 1,

        /// <summary>
        /// Fournisseur
        /// </summary>
        Fournisseur = 2,

        /// <summary>
        /// Members from 3 to 6 have no summary. Their values are consecutive after Fournisseur.
        /// </summary>
        Conseil = 3,

        /// <summary>
        /// Value 4.
        /// </summary>
        Oga = 4,

        /// <summary>
        /// Value 5.
        /// </summary>
        Sie = 5,

        /// <summary>
        /// Value 6.
        /// </summary>
        Banque = 6,
    }
}
