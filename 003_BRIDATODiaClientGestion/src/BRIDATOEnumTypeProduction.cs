/*
 * Two production types, 1 and 2, so 0 has no name.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumTypeProduction
    {
        ComptaExpert = 1,
        SalaireExpert = 2
    }
}
