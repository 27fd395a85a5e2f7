/*
 * Mission states 1 to 3, each with a French Description label for display through reflection.
 */
using System.ComponentModel;

namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumMissionEtat
    {
        [Description("Potentiel")]
        _POTENTIEL = 1,

        [Description("En cours")]
        _ENCOURS,

        [Description("Clôturée")]
        _TERMINE
    }
}
