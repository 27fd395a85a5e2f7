/*
 * Two mailbox roots with implicit values 0 and 1.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumGedRacineEmailBoite
    {
        ELEMENTS_ENVOYES,
        ELEMENTS_RECUS
    }
}
