/*
 * Origins numbered 1 to 3, counting up from the first explicit value.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumiOriginePp_tbord
    {
        _DIAPAIE = 1,
        _SALAIREEXPERT,
        _ACDPAIE


    }
}
