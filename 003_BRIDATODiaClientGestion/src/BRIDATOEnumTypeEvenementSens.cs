/*
 * Direction: _ENTRANT 1, _SORTANT 2.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumTypeEvenementSens
    {
        _ENTRANT = 1,
        _SORTANT
    }
}
