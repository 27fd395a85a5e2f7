
/*
 * Planning enums for the recurrence period (Aucune = 0 to Annuelle = 4), the task display filter
 * (from 1) and the task type (Tous = 0).
 */
namespace BRIDATO.DiaClient.Gestion.Planning
{
    public enum BRIDATOEnumPeriodicitePeriode
    {
        Aucune = 0,
        Quotidienne = 1,
        Hebdomadaire = 2,
        Mensuelle = 3,
        Annuelle = 4
    }

    public enum BRIDATOEnumEtatTacheAffichage
    {
        Toutes = 1,
        Confirmees = 2,
        NonConfirmees = 3
    }

    public enum BRIDATOEnumPlanningTypeTache
    {
        Tous = 0,
        Travaille = 1,
        Chome = 2,
        Personnelle = 3
    }
}
