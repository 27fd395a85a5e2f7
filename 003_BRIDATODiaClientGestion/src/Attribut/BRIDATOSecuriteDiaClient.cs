namespace BRIDATO.DiaClient.Gestion.Attribut
{
    /// <summary>
    /// Chooses which DiaClient security filter applies. The zero member means no filtering, so a
    /// default-initialised value switches security off.
    /// </summary>
    public enum BRIDATOSecuriteDiaClient
    {
        /// <summary>
        /// Permet de ne pas prendre en compte la sécurité DiaClient
        /// </summary>
        Aucune = 0,

        /// <summary>
        /// Permet d'appliquer la sécurité DiaClient sur l'adresse
        /// </summary>
        Adresse = 1,

        /// <summary>
        /// Permet d'appliquer la sécurité DiaClient sur le collaborateur
        /// </summary>
        Collaborateur = 2
    }
}
