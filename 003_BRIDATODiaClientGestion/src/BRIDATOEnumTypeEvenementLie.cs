/*
 * Linked object types numbered 1 to 8 by implicit steps after _OBJ_TYPE_EVENEMENT.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumTypeEvenementLie
    {
        _OBJ_TYPE_EVENEMENT = 1
        , _OBJ_TYPE_MAIL
        , _OBJ_TYPE_DOCUMENT
        , _OBJ_TYPE_TACHE
        , _OBJ_TYPE_ALARME
        , _OBJ_TYPE_TEMPS
        , _OBJ_TYPE_OBLIGATION
        , _OBJ_TYPE_CHARGE
    }
}
