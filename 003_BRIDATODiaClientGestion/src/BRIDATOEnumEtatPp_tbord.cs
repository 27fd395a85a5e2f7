/*
 * Three states with implicit values 0, 1 and 2.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumEtatPp_tbord
    {
        _A_VALIDER,
        _VALIDE,
        _INTEGRATION

    }
}
