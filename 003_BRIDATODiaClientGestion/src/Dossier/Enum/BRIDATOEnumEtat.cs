/*
 * Dossier states; Tous is zero, so an unset field reads as Tous.
 */
namespace BRIDATO.DiaClient.Gestion.Dossier.Enum
{
    public enum BRIDATOEnumEtat
    {
        Tous = 0,
        Present,
        Sorti,
    }
}
