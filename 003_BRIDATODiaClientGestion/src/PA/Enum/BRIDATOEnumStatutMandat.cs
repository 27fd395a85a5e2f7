/*
 * Mandate states 0 to 2, each with a French Description label; Aucun, value 0, is the default.
 */
using System;
using System.ComponentModel;
using System.Security.AccessControl;

namespace BRIDATO.DiaClient.Gestion.PA.Enum
{
    public enum BRIDATOEnumStatutMandat
    {
        [Description("Aucun")]
        Aucun = 0,
        [Description("Mandat envoyé pour validation au client final.")]
        MandatEnvoye = 1,
        [Description("Mandat validé par le client final.")]
        MandatValide = 2
    }
}
