/*
 * Link publication kinds numbered 1 to 3; 0 names no member.
 */
using System;

namespace BRIDATO.DiaClient.Gestion.GED.Enum
{
    public enum BRIDATOEnumTypePublication
    {
        LIEN_PRIVE = 1,
        LIEN_PUBLIC = 2,
        LIEN_PUBLIC_LIMITE = 3
    }
}
