/*
 * Two follow-up types numbered 1 and 2, so 0 has no name.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumAvcTypeSuivi
    {
        ACS = 1,
        ARS = 2
    }
}
