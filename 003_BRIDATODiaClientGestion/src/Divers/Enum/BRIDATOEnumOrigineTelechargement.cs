/*
 * Lists download origins; its single member, Qonto, is zero with a Description label.
 */
using System.ComponentModel;

namespace BRIDATO.DiaClient.Gestion.Divers.Enum
{
    public enum BRIDATOEnumOrigineTelechargement
    {
        /// <summary>
        /// Qonto
        /// </summary>
        [Description("Qonto")]
        Qonto = 0x0000
    }
}
