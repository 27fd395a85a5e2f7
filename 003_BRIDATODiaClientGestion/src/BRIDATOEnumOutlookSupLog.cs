/*
 * Item types numbered 1 to 4, counting up from the first explicit value.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumOutlookSupLog
    {
        _TYPE_ALARME = 1,
        _TYPE_CONTACT,
        _TYPE_PLANNING,
        _TYPE_CORRESP

    }
}
