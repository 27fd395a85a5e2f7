/*
 * Lists the fiscal regime codes; Aucun comes first, so it has value 0 and is the default.
 */
using System;

namespace BRIDATO.DiaClient.Gestion.Dossier.Enum
{
    public enum BRIDATOEnumTypeRegimeFiscal
    {
        Aucun,
        AGR,
        ASS,
        AES,
        BIC,
        BNA,
        BNC,
        CE,
        SCI,
        SCM,
        NOT
    }
}
