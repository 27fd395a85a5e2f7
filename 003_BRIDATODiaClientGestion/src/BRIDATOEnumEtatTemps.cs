/*
 * Four states numbered from 1, each carrying a French Description attribute as its readable label;
 * _ANNULE is labelled non-billable.
 */
using System.ComponentModel;

namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumEtatTemps
    {
        [Description("Non facturé")]
        _NON_FACTURE = 1,

        [Description("Reliquat")]
        _RELIQUAT = 2,

        [Description("Facturé")]
        _FACTURE = 3,

        [Description("Non facturable")]
        _ANNULE = 4
    }
}
