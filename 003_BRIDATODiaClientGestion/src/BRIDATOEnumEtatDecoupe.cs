/*
 * Declares three enum states; _AUCUNE is 0 and so the default of an unset field.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumEtatDecoupe
    {
        _AUCUNE,
        _ATTENTE,
        _DECOUPE
    }
}
