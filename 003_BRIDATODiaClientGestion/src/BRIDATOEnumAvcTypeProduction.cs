/*
 * Explicit values: COMPTA 10, PAIE 20, and Null as the default 0.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumAvcTypeProduction
    {
        PAIE = 20,
        COMPTA = 10,
        Null = 0
    }
}
