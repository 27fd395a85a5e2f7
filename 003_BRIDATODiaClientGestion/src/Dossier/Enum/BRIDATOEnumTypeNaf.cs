/*
 * Marks a NAF entry as _LIGNE or _TITRE, zero meaning _NON_DEFINI.
 */
using System;

namespace BRIDATO.DiaClient.Gestion.Dossier.Enum
{
    public enum BRIDATOEnumTypeNaf
    {
        _NON_DEFINI = 0,

        _LIGNE = 1,

        _TITRE = 2
    }
}
