/*
 * Mission kinds, each carrying a Description attribute from System.ComponentModel that holds its
 * label; no member has value 0.
 */
using System.ComponentModel;

namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumTypeMission
    {
        /// <summary>
        /// Reconductible.
        /// </summary>
        [Description("Reconductible")]
        _RECONDUCTIBLE = 1,

        /// <summary>
        /// Ponctuelle.
        /// </summary>
        [Description("Ponctuelle")]        
        _PONCTUELLE = 2,        
    }
}
