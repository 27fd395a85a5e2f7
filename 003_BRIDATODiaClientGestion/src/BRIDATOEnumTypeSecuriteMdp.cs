/*
 * Password security types with explicit values 0 to 3.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumTypeSecuriteMdp
    {
        COLLAB = 0,
        COLLAB_ADMIN = 1,
        ISUITEEXPERT = 2,
        ACCES_API = 3
    }
}
