/*
 * Optimization profiles run from low to high quality, followed by a custom profile.
 */
namespace BRIDATO.PdfTools.Enum
{
    /// <summary>Profil d'optimisation d'un document (PribeVia.getParamOptimize)</summary>
    public enum BRIDATOEnumProfileOptimize
    {
        BASSE_QUALITE,
        MOYENNE_QUALITE,
        HAUTE_QUALITE,
        /// <summary>
        /// With this profile, PribeViaParam applies paramOptimiseDocument unchanged.
        /// </summary>
        PERSONALISE_QUALITE
    }
}
