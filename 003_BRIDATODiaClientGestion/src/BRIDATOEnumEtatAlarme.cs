/*
 * Alarm states start at 2, so 1 and the default 0 have no named member.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumEtatAlarme
    {

        _ETAT_ENCOURS = 2,
        _etatAlarme_Caduc = 3,
        _ETAT_TERMINEE = 4,
        _ETAT_RETARD = 5

    }
}
