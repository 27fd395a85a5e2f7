/*
 * System types 0 to 2, where _AUCUN is the default.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumTypePDCSysteme
    {
        _AUCUN = 0,
        _COMPTA = 1,
        _PAIE = 2
    }
}
