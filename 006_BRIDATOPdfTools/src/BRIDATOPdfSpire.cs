/*
 * Reads PDF files with the Spire.Pdf library, either to pull out an embedded attachment named
 * "factur-x.xml" or to extract the text of every page. Each public method first checks that the
 * file exists and has a .pdf extension, and throws a BRIDATOException if either check fails. The
 * document is opened in a using block, so it is disposed when the method returns, including on an
 * early return from inside the attachment loop. The class holds no fields, so calls share no
 * state.
 */
using System;
using System.IO;
using Spire.Pdf;
using Spire.Pdf.Attachments;
using Spire.Pdf.Exporting.Text;
using System.Text;

namespace BRIDATO.PdfTools
{
    public class BRIDATOPdfSpire
    {
        #region constructeur & destructeur

        public BRIDATOPdfSpire()
        {
        }
        #endregion

        #region Méthodes métier

        /// <summary>
        /// Recuperer le fichier Factur-X contenu dans un fichier pdf
        /// </summary>
        /// <param name="fichier">Fichier PDF</param>
        /// <returns>Contenu du fichier</returns>
        public byte[] RecupererFactureX(FileInfo fichier)
        {
            //==> Controles d'usages
            if (fichier == null || fichier.Exists == false)
                throw new Util.BRIDATOException("Le fichier " + fichier.FullName + " n'existe pas.");
            // Upper-casing makes the extension check case-insensitive: "Facture.Pdf" gives ".Pdf",
            // which becomes ".PDF" and is accepted.
            if (fichier.Extension.ToUpper() != ".PDF")
                throw new Util.BRIDATOException("Le fichier " + fichier.FullName + " n'est pas un pdf");


            //==> Chargement du pdf
            using (PdfDocument doc = new PdfDocument())
            {
                doc.LoadFromFile(fichier.FullName);

                //Récupération de la pièce jointe
                PdfAttachmentCollection attachments = doc.Attachments;
                // Attachments are scanned in order, and the first one whose name equals
                // "factur-x.xml" exactly wins; the comparison is case-sensitive, so "Factur-X.xml"
                // is not matched.
                for (int i = 0; i < attachments.Count; i++)
                {
                    //Factur-X
                    if (attachments[i].FileName == "factur-x.xml")
                        return attachments[i].Data;
                }
                // Reached when no attachment matches, including a PDF with no attachments, so
                // callers must test the result for null.
                return null;
            }
        }

        /// <summary>
        /// Recuperer le fichier Factur-X contenu dans un fichier pdf
        /// </summary>
        /// <param name="fichier">Fichier PDF</param>
        /// <param name="repertoire">Répertoire de recuperation de la facture X</param>
        /// <returns>Information sur le fichier</returns>
        public FileInfo RecupererFactureX(FileInfo fichier, DirectoryInfo repertoire)
        {
            //==> Controles d'usages
            if (fichier == null || fichier.Exists == false)
                throw new Util.BRIDATOException("Le fichier " + fichier.FullName + " n'existe pas.");
            if (fichier.Extension.ToUpper() != ".PDF")
                throw new Util.BRIDATOException("Le fichier " + fichier.FullName + " n'est pas un pdf");
            if (repertoire == null || repertoire.Exists == false)
                throw new Util.BRIDATOException("Le répertoire " + repertoire.FullName + " n'existe pas.");


            //==> Chargement du pdf
            using (PdfDocument doc = new PdfDocument())
            {
                doc.LoadFromFile(fichier.FullName);

                //Récupération de la pièce jointe
                PdfAttachmentCollection attachments = doc.Attachments;
                for (int i = 0; i < attachments.Count; i++)
                {
                    //Factur-X
                    if (attachments[i].FileName == "factur-x.xml")
                    {
                        // The file is written under the attachment's own name inside the target
                        // directory, replacing any file of that name already there.
                        File.WriteAllBytes(Path.Combine(repertoire.FullName, attachments[i].FileName), attachments[i].Data);
                        return new FileInfo(Path.Combine(repertoire.FullName, attachments[i].FileName));
                    }
                }
                // Null means nothing was written to the directory.
                return null;
            }
        }

        /// <summary>
        /// Recuperer le texte d'un document PDF
        /// </summary>
        /// <param name="fichier">Fichier PDF</param>
        /// <returns>texte du fichier</returns>
        public string RecupererTexte(FileInfo fichier)
        {
            //==> Controles d'usages
            if (fichier == null || fichier.Exists == false)
                throw new Util.BRIDATOException("Le fichier " + fichier.FullName + " n'existe pas.");
            if (fichier.Extension.ToUpper() != ".PDF")
                throw new Util.BRIDATOException("Le fichier " + fichier.FullName + " n'est pas un pdf");

            StringBuilder contenu = new StringBuilder();
            // A single strategy instance is reused for every page of the document.
            SimpleTextExtractionStrategy strategie = new SimpleTextExtractionStrategy();
            using (PdfDocument doc = new PdfDocument(fichier.FullName))
            {
                foreach (PdfPageBase page in doc.Pages)
                {
                    // A line break is added only once some text exists, so leading pages with no
                    // text add nothing. Pages "", "B" give "B", while "A", "", "B" give "A", a
                    // blank line, then "B".
                    if (contenu.Length > 0)
                    {
                        contenu.AppendLine();
                    }
                    contenu.Append(page.ExtractText(strategie));
                }
            }
            // Returns an empty string for a PDF whose pages yield no text.
            return contenu.ToString();
        }
#endregion
#region Méthodes internes

#endregion
    }
}
