/*
 * Three-way reservation filter; _Tous, at 0, is the default value.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumReservation
    {
        _Tous = 0,

        _Reservés = 1,

        _Non_Reservés = 2
    }
}
