/*
 * Fiscal regime codes RN, RS and SS numbered from 1, with Aucun as zero.
 */
namespace BRIDATO.DiaClient.Gestion.Dossier.Enum
{
    public enum BRIDATOEnumRegimeFiscal
    {
        Aucun = 0,

        RN = 1,

        RS = 2,

        SS = 3
    }
}
