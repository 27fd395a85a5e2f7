namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Régime du déclarant net-entreprises.fr.
    /// </summary>
    public enum BRIDATOEnumRegimeNetEntreprise
    {
        /// <summary>Régime général</summary>
        General = 1,
        /// <summary>Régime agricole (MSA)</summary>
        Agricole = 2
    }
}
