/*
 * Distinguishes two transaction types, Scellement (0) and Signature (1).
 */
namespace BRIDATO.DiaClient.Gestion.DaaSignature.Enum
{
    public enum BRIDATOEnumDaaSignatureTypeTransaction
    {
        Scellement = 0,
        Signature = 1,
    }
}
