/*
 * Event categories numbered 1 to 8, counting up from the first explicit value.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumTypeEvenementCategorie
    {
        _APPEL = 1,
        _COURRIER,
        _TELECOPIE,
        _TACHE,
        _AFFAIRE,
        _EMAIL,
        _MEMO,
        _SMS
    }
}
