/*
 * Template families numbered 1 to 8, with _PA last.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumModeleEmailFamille
    {
        _COLLABORATEUR = 1,
        _DOSSIER,
        _UTILISATEUR,
        _IPAIE,
        _ISALARIE,
        _DIACLIENT,
        _IDEPOT,
        _PA
    }
}
