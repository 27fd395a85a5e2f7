/*
 * Four obligation states numbered 1 to 4, with Total last.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumChargeObligation
    {
        Terminee = 1,
        Retard = 2,
        Echeance_proche = 3,
        Total = 4
    }
}
