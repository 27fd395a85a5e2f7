/*
 * Time entry kinds 0 to 6, where Aucun is the default.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumPrestationTypeTemps
    {
        Aucun = 0,
        Quantite = 1,
        Duree = 2,
        QuantiteEtDuree = 3,
        QuantiteOuDuree = 4,
        QuantiteUniquement = 5,
        DureeUniquement = 6
    }
}
