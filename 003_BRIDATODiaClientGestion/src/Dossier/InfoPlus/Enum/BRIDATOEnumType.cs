/*
 * Value kinds numbered explicitly from 1, so a default value of 0 names no member.
 */
using System;

namespace BRIDATO.DiaClient.Gestion.Dossier.InfoPlus.Enum
{
    public enum BRIDATOEnumType //Table MAINCOM.TYPELIG
    {
        Numerique = 1,
        Chaine = 2,
        Date = 3,
        Heure = 4,
        Monetaire = 5,
        Blob = 6,
        Cle = 7
    }
}
