/*
 * Periodicity codes; _NON_DEFINI is zero, and _SEMAINE (3) follows _TRIMESTRE, not length order.
 */
using System;

namespace BRIDATO.DiaClient.Gestion.Dossier.Enum
{
    public enum BRIDATOEnumPeriodiciteReglement
    {
        _NON_DEFINI = 0,

        _MOIS = 1,

        _TRIMESTRE = 2,

        _SEMAINE = 3,

        _ANNEE = 4
    }
}
