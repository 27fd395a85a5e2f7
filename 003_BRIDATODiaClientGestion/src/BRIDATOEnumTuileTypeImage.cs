/*
 * Image kinds 0 to 2, each carrying a Description text that can be looked up through reflection.
 */
using System.ComponentModel;

namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumTuileTypeImage
    {
        [Description("WTUI_BLOB")]
        Tuile = 0,

        [Description("WTUI_BLOB_G_BANDEAU")]
        BandeauGauche = 1,

        [Description("WTUI_BLOB_D_BANDEAU")]
        BandeauDroite = 2
    }
}
