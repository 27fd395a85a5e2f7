/*
 * Public set of field-type codes, numbered from 1, with no member at 0.
 */
namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Shares values 1 to 11 with BRIDATOEnumChampsParametrable; _METATYPE_WEB = 12 exists only
    /// here.
    /// </summary>
    public enum Metatype
    {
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
        /// <summary>
        /// Casting this member to BRIDATOEnumChampsParametrable yields 12, a value with no name in
        /// that enum.
        /// </summary>
        _METATYPE_WEB = 12
    }
}
