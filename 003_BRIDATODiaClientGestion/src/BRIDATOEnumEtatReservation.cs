/*
 * Reservation filter: Tous 0, Reserves 1, NonReserves 2.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumEtatReservation
    {
        Tous = 0,
        Reserves = 1,
        NonReserves = 2
    }
}
