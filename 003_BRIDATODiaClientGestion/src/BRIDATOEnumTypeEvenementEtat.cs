/*
 * Event states 1 to 3, each with a French Description label. 0 has no member.
 */
using System.ComponentModel;


namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumTypeEvenementEtat
    {
        [Description("Non réglé")]
        _NON_REGLE = 1,

        [Description("Vu")]
        _VU = 2,

        [Description("Réglé")]
        _REGLE = 3
    }
}
