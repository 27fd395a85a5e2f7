/*
 * Taxation regime: Aucun is zero, IR is one, IS is two.
 */
namespace BRIDATO.DiaClient.Gestion.Dossier.Enum
{
    public enum BRIDATOEnumRegimeImposition
    {
        Aucun = 0,

        IR = 1,

        IS = 2
    }
}
