/*
 * Single member at value 0, which is also the enum's default.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumCodeLogo
    {
        ADRESSE_ISUITE_WEB = 0
    }
}
