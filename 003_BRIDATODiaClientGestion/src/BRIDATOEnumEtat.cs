/*
 * Three-value internal enum, 0 to 2, visible only within this assembly.
 */
namespace BRIDATO.DiaClient.Gestion
{
    enum BRIDATOEnumEtat
    {
        _TOUS = 0, _PRESENT = 1, _SORTI = 2
    }
}
