/*
 * Alarm origins 0 to 3, with _ORIGINE_AUCUNE as 0.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumOrigineAlarme
    {
        _ORIGINE_AUCUNE = 0,
        _ORIGINE_PLANNING = 1,
        _ORIGINE_OBLIGATION = 2,
        _ORIGINE_EVENEMENT = 3
    }
}
