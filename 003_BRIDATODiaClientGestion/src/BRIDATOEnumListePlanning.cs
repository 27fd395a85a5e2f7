namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// The type values are stored in RD_LIEN_TYPE; the numbers start at 1 and must not be
    /// renumbered.
    /// </summary>
    public class BRIDATOEnumListePlanning
    {
        public enum premierJour
        {
            DateduJour = 1,
            PremierJourDuMois,
            DebutDeSemaine
        }
        public enum type
        {
            //Correspond aux champs RD_LIEN_TYPE dans la base de données
            _TYPE_COLLABORATEUR = 1,
            _TYPE_SÉLECTION_DYNAMIQUE
        }
    }
}
