/*
 * List visibility: Prive 1, Publique 2, so 0 has no name.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumListeType
    {
        Prive = 1,
        Publique = 2
    }
}
