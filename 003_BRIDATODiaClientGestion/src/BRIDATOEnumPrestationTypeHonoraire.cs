/*
 * Fee types with explicit values 0 to 7, where Aucun is the default.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumPrestationTypeHonoraire
    {
        Aucun = 0,
        Forfait = 1,
        Realise = 2,
        Provisionnel = 3,
        FraisChancellerie = 4,
        Bulletin = 5,
        Ecriture = 6,
        TableauAvancement = 7
    }
}
