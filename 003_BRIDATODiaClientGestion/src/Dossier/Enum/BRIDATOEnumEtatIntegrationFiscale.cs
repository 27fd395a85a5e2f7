/*
 * Aucun (-1), Non (0), Oui (1); zero-initialised fields read as Non, not Aucun.
 */
namespace BRIDATO.DiaClient.Gestion.Dossier.Enum
{
    public enum BRIDATOEnumEtatIntegrationFiscale
    {
        Aucun = -1,

        Non = 0,

        Oui = 1
    }
}
