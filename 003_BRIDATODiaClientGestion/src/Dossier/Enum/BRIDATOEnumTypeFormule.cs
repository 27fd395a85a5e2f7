/*
 * Formula types numbered 1 to 3, with Aucun as the zero default.
 */
namespace BRIDATO.DiaClient.Gestion.Dossier.Enum
{
    public enum BRIDATOEnumTypeFormule
    {
        Aucun = 0,

        EDI = 1,

        Balance = 2,

        EnSaisie = 3
    }
}
