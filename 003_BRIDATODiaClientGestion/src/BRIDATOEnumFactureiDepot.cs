/*
 * The single member _FACTURE is 1, so a default value of 0 matches no declared member.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumFactureiDepot
    {
        _FACTURE = 1
    }
}
