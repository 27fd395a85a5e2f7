/*
 * Add modes with implicit values 0 to 2; Normal is the default.
 */
using System;

namespace BRIDATO.DiaClient.Gestion.GED.Enum
{
    public enum BRIDATOEnumModeAjout
    {
        Normal,
        Forcer,
        Critique
    }
}
