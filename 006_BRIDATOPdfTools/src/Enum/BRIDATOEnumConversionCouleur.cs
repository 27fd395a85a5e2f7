namespace BRIDATO.PdfTools.Enum
{
    /// <summary>Conversion de couleur des images à l'optimisation ; SANS_CONVERSION est la valeur par défaut</summary>
    public enum BRIDATOEnumConversionCouleur
    {
        SANS_CONVERSION,
        CONVERSION_NUANCES_GRIS
    }
}
