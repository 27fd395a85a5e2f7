/*
 * Origin codes 1 to 4, DiaClientSQL through API, with Inconnue as zero and default.
 */
namespace BRIDATO.DiaClient.Gestion.Dossier.Enum
{
    public enum BRIDATOEnumTypeOrigine
    {
        Inconnue = 0,
        DiaClientSQL = 1,

        /// <summary>
        /// Production
        /// </summary>
        Production = 2,

        Import = 3,

        API = 4,
    }
}
