/*
 * GED entry modes numbered from 1, with the implicit members continuing up to 6 for
 * _MODE_PRODUCTION.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumCriteGedMode
    {
        _MODE_SAISIE_ASSIST = 1,
        _MODE_SAISIE_LIBRE,
        _MODE_NON_MODIFIABLE,
        _MODE_DOSSIER,
        _MODE_SAISIE_LIBRE_SANS_ASSISTANCE,
        _MODE_PRODUCTION
    }
}
