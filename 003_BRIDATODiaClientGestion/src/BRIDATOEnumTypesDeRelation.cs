/*
 * Relation types: Associe 0, Banque 1.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumTypesDeRelation
    {
      Associe=0,
      Banque=1
    }
}
