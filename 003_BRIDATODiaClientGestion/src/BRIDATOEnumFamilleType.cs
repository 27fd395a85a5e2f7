/*
 * Document family types numbered 1 to 5, each paired with a French Description label that can be
 * read through reflection for display.
 */
using System.ComponentModel;

namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumFamilleType
    {
        [Description("Facture achat")]
        _TYPE_FACTURES_ACHAT = 1,

        [Description("Divers")]
        _TYPE_DIVERS,

        [Description("Fichier de données")]
        _TYPE_DONNEES,

        [Description("Facture vente")]
        _TYPE_FACTURES_VENTE,

        [Description("Opérations Diverses")]
        _TYPE_OD
    }
}
