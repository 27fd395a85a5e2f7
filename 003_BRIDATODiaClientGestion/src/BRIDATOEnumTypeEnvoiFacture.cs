/*
 * Invoice sending modes 0 to 3, where NON_DEFINI is the default.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumTypeEnvoiFacture
    {
        NON_DEFINI = 0,
        EMAIL = 1,
        PAPIER = 2,
        ELECTRONIQUE = 3
    }
}
