namespace BRIDATO.DiaClient.Gestion.Planning.Liste
{
    /// <summary>
    /// One task type of a planning list: its code and whether it is shown.
    /// </summary>
    public class BRIDATOListeTachePlanning
    {
        /// <summary>
        /// Task code (TACHE.TACHE_CODE).
        /// </summary>
        public string Code { get; set; }

        public bool Visible { get; set; }
    }
}
