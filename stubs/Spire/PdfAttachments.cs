// Stand-in pour le SDK Spire.PDF (espaces de noms Spire.Pdf.*) : ce n'est pas le SDK.
// Spire.Pdf.Attachments : les fichiers joints d'un document, lus par PdfPig.
using System.Collections.Generic;

namespace Spire.Pdf.Attachments
{
    /// <summary>Fichiers joints d'un document</summary>
    public class PdfAttachmentCollection
    {
        private readonly List<PdfAttachment> _pieces;

        internal PdfAttachmentCollection(List<PdfAttachment> pieces)
        {
            _pieces = pieces;
        }

        public int Count
        {
            get { return _pieces.Count; }
        }

        public PdfAttachment this[int index]
        {
            get { return _pieces[index]; }
        }
    }

    /// <summary>Un fichier joint : son nom et son contenu</summary>
    public class PdfAttachment
    {
        internal PdfAttachment(string nom, byte[] contenu)
        {
            FileName = nom;
            Data = contenu;
        }

        public string FileName { get; }
        public byte[] Data { get; }
    }
}
