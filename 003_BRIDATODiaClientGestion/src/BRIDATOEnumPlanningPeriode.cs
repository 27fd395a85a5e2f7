/*
 * Three planning enums: day periods, the start and end bounds of morning and afternoon hours, and
 * a collaborator presence filter.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumPlanningPeriode
    {
        JourneeEntiere = 0,
        Matin = 1,
        ApresMidi = 2,
        Personnalise = 3
        
    }
    public enum BRIDATOEnumPlanningTypeHeure
    {
        DebutAM = 0,
        FinAM = 1,
        DebutPM = 2,
        FinPM = 3

    }


    /// <summary>
    /// Starts at 1, so 0 is not a named presence filter.
    /// </summary>
    public enum BRIDATOEnumPresenceCollaborateur
    {
        Tous = 1,
        Present = 2,
        Sorti = 3
    }

}
