// Stand-in pour le SDK PDF Tools AG (espaces de noms Pdftools.*) : ce n'est pas le SDK.
// Pdftools.Pdf2Pdf.Pdf2Pdf : analyse d'un PDF (journal des fichiers joints et de ce qui s'écarte de PDF/A) et
// « conversion » PDF/A-2A ou 3A avec facture Factur-X jointe, par PDFsharp (profil sRGB pris à PdfPig).
// La conversion est un stand-in simple : elle pose les marques PDF/A (XMP, intention de sortie, MarkInfo,
// pas de chiffrement ni de JavaScript) mais ne convertit ni polices, ni couleurs, ni transparences.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Pdftools.Pdf;
using PdfSharp.Pdf;

namespace Pdftools.Pdf2Pdf
{
    public class Pdf2Pdf : IDisposable
    {
        private static string _cleLicence;
        private readonly List<KeyValuePair<string, string>> _factures = new List<KeyValuePair<string, string>>();

        /// <summary>Clé de licence : gardée telle quelle, jamais jugée</summary>
        public static void SetLicenseKey(string cle)
        {
            _cleLicence = cle;
        }

        /// <summary>Vrai : analyse seulement, le journal est écrit et aucun document ne l'est</summary>
        public bool AnalyzeOnly { get; set; }

        /// <summary>Vrai : le document produit est analysé à son tour (au journal)</summary>
        public bool PostAnalyze { get; set; }

        /// <summary>Niveau PDF/A visé</summary>
        public PDFCompliance Compliance { get; set; } = PDFCompliance.PDFA_2_A;

        public PDFErrorCode ErrorCode { get; private set; } = PDFErrorCode.PDF_E_OK;
        public string ErrorMessage { get; private set; } = "";

        /// <summary>
        /// Facture XML à joindre au prochain document converti (sous le nom factur-x.xml) ; le dernier
        /// paramètre, que le code laisse vide, n'est pas utilisé
        /// </summary>
        public void AddInvoiceXml(PDFInvoiceType type, string cheminXml, string complement)
        {
            _factures.Add(new KeyValuePair<string, string>(NiveauFacture(type), cheminXml));
        }

        private static string NiveauFacture(PDFInvoiceType type)
        {
            switch (type)
            {
                case PDFInvoiceType.FACTURX_BASIC:
                default:
                    return "BASIC";
            }
        }

        /// <summary>Convertit (ou analyse) un fichier ; journal écrit dans cheminJournal s'il est donné</summary>
        public bool Convert(string cheminEntree, string motDePasse, string cheminSortie, string cheminJournal)
        {
            StringBuilder journal = new StringBuilder();
            try
            {
                byte[] entree = Documents.Lire(cheminEntree);
                byte[] sortie = Traiter(entree, motDePasse, journal);
                if (sortie != null)
                    Documents.Ecrire(cheminSortie, sortie);
                return Reussite();
            }
            catch (Exception ex)
            {
                return Echec(ex, journal);
            }
            finally
            {
                if (!string.IsNullOrEmpty(cheminJournal))
                    File.WriteAllText(cheminJournal, journal.ToString());
            }
        }

        /// <summary>Convertit (ou analyse) un flux, lu depuis sa position ; journal écrit dans le flux donné</summary>
        public bool ConvertStream(Stream entree, string motDePasse, Stream sortie, Stream journalFlux)
        {
            StringBuilder journal = new StringBuilder();
            try
            {
                byte[] resultat = Traiter(Documents.Lire(entree), motDePasse, journal);
                if (resultat != null && sortie != null)
                    sortie.Write(resultat, 0, resultat.Length);
                return Reussite();
            }
            catch (Exception ex)
            {
                return Echec(ex, journal);
            }
            finally
            {
                if (journalFlux != null)
                {
                    byte[] texte = Encoding.UTF8.GetBytes(journal.ToString());
                    journalFlux.Write(texte, 0, texte.Length);
                }
            }
        }

        /// <summary>Analyse, puis (sauf AnalyzeOnly) le document converti ; null en analyse seule</summary>
        private byte[] Traiter(byte[] entree, string motDePasse, StringBuilder journal)
        {
            Analyser(entree, motDePasse, journal);
            if (AnalyzeOnly)
                return null;

            int partie = Compliance == PDFCompliance.PDFA_3_A ? 3 : 2;
            PdfDocument document = Documents.Ouvrir(entree, motDePasse, true);
            if (_factures.Count > 0 && partie < 3)
                journal.AppendLine("Embedding an invoice requires PDF/A-3: converting to PDF/A-3A");
            if (_factures.Count > 0)
                partie = 3;
            journal.AppendLine("Converting to PDF/A-" + partie + "A");
            foreach (KeyValuePair<string, string> facture in _factures)
            {
                if (!File.Exists(facture.Value))
                    throw new ErreurSdk(PDFErrorCode.PDF_E_FILE_OPEN, "Failed to open the file " + facture.Value + ".");
                journal.AppendLine("Embedding invoice " + Path.GetFileName(facture.Value) + " as " + Metadonnees.NomFactureX + " (Factur-X " + facture.Key + ")");
            }
            byte[] xmp = Metadonnees.MarquerPdfA(document, partie, _factures);
            MemoryStream resultat = new MemoryStream();
            Documents.Enregistrer(document, resultat, "", "");
            byte[] octets = Metadonnees.AjouterXmp(resultat.ToArray(), xmp);

            if (PostAnalyze)
            {
                journal.AppendLine("Post-analysis of the output:");
                Analyser(octets, "", journal);
            }
            return octets;
        }

        /// <summary>
        /// Journal d'analyse : chaque fichier joint ("Processing embedded file NOM"), le niveau PDF/A déclaré, le
        /// chiffrement, l'intention de sortie et les polices non incorporées
        /// </summary>
        private void Analyser(byte[] octets, string motDePasse, StringBuilder journal)
        {
            bool chiffre;
            using (UglyToad.PdfPig.PdfDocument lu = Documents.OuvrirPdfPig(octets, motDePasse))
            {
                journal.AppendLine("Analyzing document: " + lu.NumberOfPages + " page(s)");
                foreach (KeyValuePair<string, byte[]> joint in Documents.FichiersJoints(lu))
                    journal.AppendLine("Processing embedded file " + joint.Key + " (" + joint.Value.Length + " bytes)");
                chiffre = lu.IsEncrypted;
            }

            PdfDocument document = Documents.Ouvrir(octets, motDePasse, false);
            string niveau = Metadonnees.NiveauPdfA(Metadonnees.Xmp(document));
            journal.AppendLine(niveau == null ? "The document does not claim PDF/A conformance" : "The document claims conformance to PDF/A-" + niveau);
            if (chiffre)
                journal.AppendLine("The document is encrypted, which PDF/A forbids");
            if (document.Internals.Catalog.Elements.GetArray("/OutputIntents") == null)
                journal.AppendLine("The document has no output intent");
            foreach (string police in Polices.Lister(document).Where(p => !p.Incorporee).Select(p => p.Nom).Distinct())
                journal.AppendLine("The font " + police + " is not embedded");
        }

        private bool Reussite()
        {
            ErrorCode = PDFErrorCode.PDF_E_OK;
            ErrorMessage = "";
            return true;
        }

        private bool Echec(Exception ex, StringBuilder journal)
        {
            ErreurSdk sdk = ex as ErreurSdk;
            ErrorCode = sdk != null ? sdk.Code : PDFErrorCode.PDF_E_BROKEN_DICT;
            ErrorMessage = ex.Message;
            journal.AppendLine("Error: " + ex.Message);
            return false;
        }

        public void Dispose()
        {
            _factures.Clear();
        }
    }
}
