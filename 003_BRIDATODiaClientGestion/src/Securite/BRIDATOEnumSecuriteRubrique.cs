namespace BRIDATO.DiaClient.Gestion.Securite
{
    /// <summary> 
    /// Rubrique § droit
    /// </summary> 
    public enum BRIDATOEnumSecuriteRubrique
    {
        /// <summary>
        /// Aucun droit
        /// </summary>
        Aucune = 1,
        /// <summary>
        /// Rubrique grisée non modifiable
        /// </summary>
        GriseNonModifiable = 2,
        /// <summary>
        /// Rubrique invisible
        /// </summary>
        Invisible = 3
    }
}
