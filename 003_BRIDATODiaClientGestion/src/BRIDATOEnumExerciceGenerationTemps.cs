/*
 * Aucun is 0, then NP1, N, NM1, NM2 and NM3 take 1 to 5 in that order.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumExerciceGenerationTemps
    {
        Aucun = 0,
        NP1 = 1,
        N = 2,
        NM1 = 3,
        NM2 = 4,
        NM3 = 5
    }
}
