/*
 * Follow-up states with explicit values 0 to 3, where GENERE is 0 and therefore the default.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumAvcEtatSuivi
    {
        GENERE = 0,
        ACCEPTER = 1,
        ACCEPTER_PARTIELLEMENT = 2,
        REFUSER = 3
    }
}
