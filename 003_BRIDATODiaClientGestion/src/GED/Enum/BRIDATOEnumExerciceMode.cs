/*
 * Three exercice modes with implicit values 0 to 2; ExerciceFacultatif is the default.
 */
using System;

namespace BRIDATO.DiaClient.Gestion.GED.Enum
{
    public enum BRIDATOEnumExerciceMode
    {
        ExerciceFacultatif,
        ExerciceObligatoire,
        ExerciceAucun
    }
}
