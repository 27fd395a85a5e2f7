/*
 * Shares values 1 to 3 with BRIDATOEnumAvcEtatSuivi, uses AUCUN for 0 and adds ATTENTE as 4.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumAvcEtatSuiviGlobal
    {
        AUCUN = 0,
        ACCEPTER = 1,
        ACCEPTER_PARTIELLEMENT = 2,
        REFUSER = 3,
        ATTENTE = 4
    }
}
