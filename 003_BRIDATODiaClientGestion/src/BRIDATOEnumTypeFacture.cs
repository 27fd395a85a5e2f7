/*
 * _AUCUNE is 0 and so the default value; _FACTUREX is 1.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumTypeFacture
    {
        _AUCUNE,
        _FACTUREX
    }
}
