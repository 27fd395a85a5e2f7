namespace BRIDATO.DiaClient.Gestion.Cache.Enum
{
    /// <summary>
    /// Names the cache compartments. No explicit values are set, so the members are numbered 0 to 4
    /// in order, and inserting a member shifts every later value.
    /// </summary>
    public enum BRIDATOEnumCompartiment
    {
        /// <summary>
        /// compartiment listant les paramètres
        /// </summary>
        Parametres,
        /// <summary>
        /// compartiment listant les paramètres web
        /// </summary>
        ParametresWeb,
        /// <summary>
        /// Compartiment listant l'environnement d'exécution d'DiaClient
        /// </summary>
        Environnements,
        /// <summary>
        /// Compartiment listant les informations de sécurité
        /// </summary>
        Securite,
        /// <summary>
        /// Compartiment listant les informations de planning
        /// </summary>
        Planning
    }
}
