/*
 * Payment method codes with explicit values 0 to 7; _NON_DEFINI, value 0, is the default of an
 * unset field.
 */
using System;
using System.Text.Json.Serialization;

namespace BRIDATO.DiaClient.Gestion.Dossier.Enum
{
    public enum BRIDATOEnumTypeReglement
    {
        _NON_DEFINI = 0,
        _CHEQUE = 1,
        _ESPECE = 2,
        _TRAITE = 3,
        _PRELEVEMENT = 4,
        _LCR = 5,
        _VIREMENT = 6,
        _CARTE_BANCAIRE = 7
    }
}
