/*
 * List component identifiers with implicit values 0 to 11. Their order fixes their numbers, so a
 * new member must go at the end to keep existing values.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumListesComposant
    {
        _LST_CP_ETAT,
        _LST_CP_PREFACT,
        _LST_CP_TEMPS,
        _LST_CP_ASSMULTIDOSS,
        _LST_CP_PLANNING,
        _LST_CP_EVENEMENT,
        _LST_CP_GED,
        _LST_CP_CONTACT_ADRESSE,
        _LST_CP_CONTACT_CORRESP,
        _LST_CP_TRANSFERT_CPTA,
        _LST_CP_FILTRE_GED,
        _LST_WEB_PLANNING_COLLAB
    }
}
