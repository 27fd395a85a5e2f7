namespace BRIDATO.PdfTools.Enum
{
    /// <summary>
    /// Résultat d'une analyse (PribeVia.getinfoAnalyse) ; le nom est pris par numéro depuis
    /// Pdftools.Pdf.PDFErrorLevel : même ordre (sans erreur, défauts non bloquants, erreurs)
    /// </summary>
    public enum BRIDATOEnumAnalyze
    {
        ERROR_FREE = 0,
        WARNINGS = 1,
        ERRORS = 2
    }
}
