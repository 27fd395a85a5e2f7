/*
 * Error codes for deleting time lines: 0 means unknown and negative values are specific refusals.
 * Each code has a Description text that can be read through reflection.
 */
using System.ComponentModel;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Values run from 0 down to -4. A member appended without a value would get -3, the same value
    /// as _ERR_SUP_TEMPS_FACTURE.
    /// </summary>
    public enum BRIDATOEnumErrSuppressionTemps
    {
        [Description("Erreur inconnue")]
        _ERR_INCONNU = 0,

        [Description("Erreur validation compta-aux")]
        _ERR_SUP_TEMPS_COMPTAAUX = -1,

        [Description("Impossible de supprimer une ligne de temps validée")]
        _ERR_SUP_TEMPS_VALIDE = -2,

        [Description("Impossible de supprimer une ligne de temps facturée")]
        _ERR_SUP_TEMPS_FACTURE = -3,

        [Description("Impossible de supprimer une ligne de temps transferée")]
        _ERR_SUP_TEMPS_TRANSFERE = -4
    }
}
