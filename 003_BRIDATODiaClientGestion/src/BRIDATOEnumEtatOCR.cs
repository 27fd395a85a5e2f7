/*
 * Declares three states; _AUCUN is 0, the default of any unset field of this type.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumEtatOCR
    {
        _AUCUN,
        _ERREUR,
        _OCERISE
    }
}
