/*
 * Signature providers with implicit values 0 to 3, where Aucun is the default 0.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumDaaSignatureFournisseur
    {
        Aucun,
        Jse,
        DocuSign,
        YouSign
    }
}
