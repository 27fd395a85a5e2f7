/*
 * Production values are grouped in a 100 block and a 200 block, with Aucune at 0 as the default.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumCabinetTypeProduction
    {
        Aucune = 0,
        DiaCompta = 100,
        ComptaExpert = 101,
        SalaireExpert = 201,
        DiaPaie = 200,
        BridatoPaie = 202

    }
}
