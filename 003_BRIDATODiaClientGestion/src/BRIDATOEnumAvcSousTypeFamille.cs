/*
 * Sub-types start at 1, so the default value 0 has no named member.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumAvcSousTypeFamille
    {
        COMPTEUR = 1,
        AVANCEMENT = 2,
        MONTANT = 3
    }
}
