/*
 * Declares a single partner identity provider, RCA, valued zero.
 */
namespace BRIDATO.DiaClient.Gestion.Connexion.Enum
{
    public enum BRIDATOEnumFournisseurIdentitePartenaire
    {
        RCA = 0x0000
    }
}
