/*
 * Validation states 0 to 2, each with a French Description label; AucuneValidation, value 0, is
 * the default.
 */
using System;
using System.ComponentModel;

namespace BRIDATO.DiaClient.Gestion.GED.Enum
{
    public enum BRIDATOEnumValidation
    {
        [Description("Document ne devant pas être validé")]
        AucuneValidation = 0,
        [Description("Document à valider")]
        ValidationNecessaire = 1,
        [Description("Document validé")]
        ValidationEffective = 2
    }
}
