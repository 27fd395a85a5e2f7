namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Copie locale (XML) des tuiles web de la base, avec la somme de contrôle de la table à laquelle elle correspond
    /// </summary>
    public class BRIDATOModeleWebTuilesSwap
    {
        public string chechsum;
        public BRIDATOEnrWeb_tuiles[] tuiles;
    }
}
