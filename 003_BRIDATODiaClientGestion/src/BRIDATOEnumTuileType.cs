/*
 * Tile filter: Toutes 0, Collaborateur 1, Dossier 2.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumTuileType
    {
        Toutes = 0,
        Collaborateur = 1,
        Dossier = 2
    }
}
