/*
 * Processing states 0 to 3, where Aucun is the default.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumEtatAssistantVirtuelCompta
    {
        Aucun = 0,
        Attente = 1,
        EnCours = 2,
        Termine = 3
    }
}
