// Stand-in pour le SDK Spire.PDF (espaces de noms Spire.Pdf.*) : ce n'est pas le SDK.
// Spire.Pdf.Exporting.Text.SimpleTextExtractionStrategy : l'extraction de texte dans l'ordre du contenu.
namespace Spire.Pdf.Exporting.Text
{
    /// <summary>Extraction du texte dans l'ordre où la page le dessine (PdfPig, ContentOrderTextExtractor)</summary>
    public class SimpleTextExtractionStrategy
    {
    }
}
