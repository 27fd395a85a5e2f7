using BRIDATO.PdfTools.Enum;

namespace BRIDATO.PdfTools
{
    /// <summary>
    /// Règles de traitement d'un document par PribeVia.traiteDocument : profil d'optimisation, réglages
    /// d'optimisation, conversion finale en PDF/A (PribeVia.getParamOptimize en donne les préréglages)
    /// </summary>
    public class PribeViaParam
    {
        /// <summary>Profil d'optimisation ; PERSONALISE_QUALITE applique paramOptimiseDocument tel quel</summary>
        public BRIDATOEnumProfileOptimize profile { get; set; }

        /// <summary>Vrai : le document optimisé est ensuite converti en PDF/A</summary>
        public bool convertirEnPdfA { get; set; }

        /// <summary>Réglages d'optimisation ; null : aucune optimisation des images</summary>
        public PribeViaParamOptimize paramOptimiseDocument { get; set; }

        /// <summary>Réglages d'optimisation d'un document</summary>
        public class PribeViaParamOptimize
        {
            /// <summary>Vrai : images recompressées et objets redondants retirés</summary>
            public bool optimisePdf { get; set; }

            /// <summary>Résolution maximale des images en points par pouce (0 : inchangée)</summary>
            public int resolutionDpiMaxImage { get; set; }

            /// <summary>Conversion de couleur des images</summary>
            public BRIDATOEnumConversionCouleur conversionCouleur { get; set; }
        }
    }
}
