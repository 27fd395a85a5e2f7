// Stand-in pour le SDK Spire.PDF (espaces de noms Spire.Pdf.*) : ce n'est pas le SDK.
// Spire.Pdf.PdfDocument : un PDF lu par PdfPig (lecture tolérante), ses pièces jointes et ses pages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Spire.Pdf.Attachments;
using Spire.Pdf.Exporting.Text;

namespace Spire.Pdf
{
    public class PdfDocument : IDisposable
    {
        private UglyToad.PdfPig.PdfDocument _document;

        public PdfDocument()
        {
        }

        public PdfDocument(string chemin)
        {
            LoadFromFile(chemin);
        }

        /// <summary>Charge un PDF (remplace le document chargé)</summary>
        public void LoadFromFile(string chemin)
        {
            Dispose();
            _document = UglyToad.PdfPig.PdfDocument.Open(chemin, new UglyToad.PdfPig.ParsingOptions { UseLenientParsing = true, SkipMissingFonts = true });
        }

        /// <summary>Fichiers joints du document (arbre des noms /EmbeddedFiles)</summary>
        public PdfAttachmentCollection Attachments
        {
            get
            {
                List<PdfAttachment> pieces = new List<PdfAttachment>();
                if (Document.Advanced.TryGetEmbeddedFiles(out IReadOnlyList<UglyToad.PdfPig.Content.EmbeddedFile> joints) && joints != null)
                {
                    foreach (UglyToad.PdfPig.Content.EmbeddedFile joint in joints)
                        pieces.Add(new PdfAttachment(string.IsNullOrEmpty(joint.FileSpecification) ? joint.Name : joint.FileSpecification, joint.Bytes.ToArray()));
                }
                return new PdfAttachmentCollection(pieces);
            }
        }

        /// <summary>Pages du document, dans l'ordre</summary>
        public PdfPageCollection Pages
        {
            get { return new PdfPageCollection(Document); }
        }

        private UglyToad.PdfPig.PdfDocument Document
        {
            get
            {
                if (_document == null)
                    throw new InvalidOperationException("No document is loaded.");
                return _document;
            }
        }

        public void Dispose()
        {
            _document?.Dispose();
            _document = null;
        }
    }

    /// <summary>Pages d'un document, énumérées dans l'ordre</summary>
    public class PdfPageCollection : IEnumerable<PdfPageBase>
    {
        private readonly UglyToad.PdfPig.PdfDocument _document;

        internal PdfPageCollection(UglyToad.PdfPig.PdfDocument document)
        {
            _document = document;
        }

        public IEnumerator<PdfPageBase> GetEnumerator()
        {
            for (int i = 1; i <= _document.NumberOfPages; i++)
                yield return new PdfPageBase(_document.GetPage(i));
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>Une page</summary>
    public class PdfPageBase
    {
        private readonly UglyToad.PdfPig.Content.Page _page;

        internal PdfPageBase(UglyToad.PdfPig.Content.Page page)
        {
            _page = page;
        }

        /// <summary>Texte de la page dans l'ordre du contenu, lignes séparées par des sauts de ligne</summary>
        public string ExtractText(SimpleTextExtractionStrategy strategie)
        {
            return UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor.ContentOrderTextExtractor.GetText(_page);
        }
    }
}
