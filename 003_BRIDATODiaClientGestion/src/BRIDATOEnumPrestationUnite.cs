/*
 * Units 0 to 4, where Aucune is the default.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumPrestationUnite
    {
        Aucune = 0,
        Quantite = 1,
        Bulletin = 2,
        Ecriture = 3,
        Temps = 4
    }
}
