/*
 * Tri-state flag; Aucun is -1, so an unset field defaults to Non.
 */
namespace BRIDATO.DiaClient.Gestion.Dossier.Enum
{
    public enum BRIDATOEnumEtatDepenseRecette
    {
        Aucun = -1,
        Non = 0,

        Oui = 1
    }
}
