/*
 * Internal enum, as it has no access modifier, listing configurable field kinds as codes 1 to 11.
 */
namespace BRIDATO.DiaClient.Gestion
{
    enum BRIDATOEnumChampsParametrable
    {
        /// <summary>
        /// No member has value 0, so a default-initialised variable holds an unnamed value.
        /// </summary>
        _METATYPE_TEXTFIELD = 1,
        _METATYPE_TEXTFIELD_MEMO = 2,
        _METATYPE_INTERRUPTEUR = 3,
        _METATYPE_COMBO = 4,
        _METATYPE_ADRESSE = 5,
        _METATYPE_CORRESP_INT = 6,
        _METATYPE_CORRESP_EXT = 7,
        _METATYPE_REGIMEFISCAL = 8,
        _METATYPE_COLLAB = 9,
        _METATYPE_TEXTFIELD_CALCULE = 10,
        _METATYPE_EXERCICE = 11,
    }
}
