namespace BRIDATO.DiaClient.Gestion.IA
{
    /// <summary>
    /// Résultat interne d'un appel à un moteur d'IA.
    /// </summary>
    internal class ResultatMoteurIA
    {
        public string ReponseIA { get; set; }
        /// <summary>
        /// Total cost of the call, stored in a decimal to avoid rounding.
        /// </summary>
        public decimal CoutTotal { get; set; }
    }
}
