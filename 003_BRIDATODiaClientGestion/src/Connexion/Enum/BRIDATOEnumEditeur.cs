/*
 * Lists editors with explicit hexadecimal values, each tagged by a Description attribute that
 * reflection can read as its display label.
 */
using System.ComponentModel;

namespace BRIDATO.DiaClient.Gestion.Connexion.Enum
{
    public enum BRIDATOEnumEditeur
    {
        /// <summary>
        /// Autres.
        /// </summary>
        [Description("Autres")]
        Autres = 0x0000,

        /// <summary>
        /// TS Facture.
        /// </summary>
        [Description("TS Facture")]
        TSFacture = 0x0001,


        [Description("Chift")]
        Chift = 0x0002,
    }
}
