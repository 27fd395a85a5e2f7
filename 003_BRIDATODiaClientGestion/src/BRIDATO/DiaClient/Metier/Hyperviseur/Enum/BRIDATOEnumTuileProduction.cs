/*
 * Declares seven enum values, implicitly numbered 0 to 6 in declaration order.
 */
using System;

namespace BRIDATO.DiaClient.Metier.Hyperviseur.Enum
{
    public enum BRIDATOEnumTuileProduction
    {
        GedGrc,
        Comptabilite,
        BRIDATOPaie,
        Paie,
        GestionInterne,
        AccueilClient,
        RCA
    }
}
