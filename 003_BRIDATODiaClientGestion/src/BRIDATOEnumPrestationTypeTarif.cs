/*
 * Price kinds numbered 1 to 8: the first four name prices and formulas, and the last four name the
 * matching found tariff ids. 0 has no name.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumPrestationTypeTarif
    {
        PrixDeRevientPrestation = 1,
        PrixDeVentePrestation = 2,
        FormulePrixDeVente = 3,
        FormulePrixDeRevient = 4,
        IdTarifPrixDeVenteTrouve = 5,
        IdTarifCoutDeRevientTrouve = 6,
        IdTarifFormuleFormulePrixDeVenteTrouve = 7,
        IdTarifFormuleFormuleCoutDeRevientTrouve = 8

    }
}
