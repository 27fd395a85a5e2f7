/*
 * Payment subtypes numbered 1 to 3, with _NON_DEFINI as the zero default.
 */
namespace BRIDATO.DiaClient.Gestion.Dossier.Enum
{
    public enum BRIDATOEnumSousTypeReglement
    {
        _NON_DEFINI = 0,

        _ACCEPTEE = 1,

        _NON_ACCEPTEE = 2,

        _BILLET_A_ORDRE = 3
    }
}
