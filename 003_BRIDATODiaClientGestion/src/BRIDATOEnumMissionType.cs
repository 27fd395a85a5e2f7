/*
 * Mission types 1 and 2, each with a French Description label.
 */
using System.ComponentModel;

namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumMissionType
    {
        [Description("Reconductible")]
        _RECONDUCTIBLE = 1,

        [Description("Ponctuelle")]
        _PONCTUELLE,
      
    }
}
