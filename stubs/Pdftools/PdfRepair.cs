// Stand-in pour le SDK PDF Tools AG (espaces de noms Pdftools.*) : ce n'est pas le SDK.
// Pdftools.PdfRepair : analyse de la structure d'un PDF (voir Analyse.cs) et réparation par réécriture
// PDFsharp, après reconstruction de la table xref ou, à défaut, copie des pages lues par PdfPig.
// Les options de récupération sont gardées : la réparation est la même pour toutes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Pdftools.Pdf;
using PdfSharp.Pdf;

namespace Pdftools.PdfRepair
{
    /// <summary>Une erreur trouvée par l'analyse</summary>
    public class PdfError
    {
        public PDFErrorCode ErrorCode { get; }
        public string Message { get; }

        internal PdfError(PDFErrorCode code, string message)
        {
            ErrorCode = code;
            Message = message;
        }
    }

    public class PdfRepair : IDisposable
    {
        private static string _cleLicence;
        private byte[] _octets;
        private string _motDePasse = "";
        private PdfDocument _document;
        private List<Constat> _constats = new List<Constat>();
        private int _erreurCourante;

        /// <summary>Clé de licence : gardée telle quelle, jamais jugée</summary>
        public static void SetLicenseKey(string cle)
        {
            _cleLicence = cle;
        }

        public PDFErrorCode ErrorCode { get; private set; } = PDFErrorCode.PDF_E_OK;
        public string ErrorMessage { get; private set; } = "";

        /// <summary>Gravité de ce que la dernière analyse a trouvé</summary>
        public PDFErrorLevel ErrorLevel { get; private set; } = PDFErrorLevel.PDF_ERROR_FREE;

        /// <summary>Option de récupération (gardée)</summary>
        public PDFRecoveryOption RecoveryOptions { get; set; }

        /// <summary>
        /// Ouvre un PDF, même abîmé : faux seulement si le fichier ne se lit pas, n'est pas un PDF ou si le mot
        /// de passe ne l'ouvre pas (ErrorLevel est alors PDF_ERROR_ERRORS)
        /// </summary>
        public bool Open(string chemin, string motDePasse)
        {
            try
            {
                Close();
                _octets = Documents.Lire(chemin);
                _motDePasse = motDePasse ?? "";
                if (!Documents.EstPdf(_octets))
                    throw new ErreurSdk(PDFErrorCode.PDF_E_NOT_PDF, "The file is not a PDF document.");
                if (Documents.EstChiffre(_octets))
                {
                    // le mot de passe est vérifié par PdfPig, qui lit aussi un fichier abîmé
                    using (Documents.OuvrirPdfPig(_octets, _motDePasse))
                    {
                    }
                }
                return Reussite();
            }
            catch (Exception ex)
            {
                _octets = null;
                ErrorLevel = PDFErrorLevel.PDF_ERROR_ERRORS;
                return Echec(ex);
            }
        }

        /// <summary>Analyse le document ouvert ; faux s'il a des erreurs bloquantes (lues par GetFirstError)</summary>
        public bool Analyze()
        {
            if (_octets == null)
                return Echec(new ErreurSdk(PDFErrorCode.PDF_E_FILE_OPEN, "No document is open."));
            _constats = Analyse.Analyser(_octets, _motDePasse);
            _erreurCourante = 0;
            ErrorLevel = _constats.Any(c => c.Bloquant) ? PDFErrorLevel.PDF_ERROR_ERRORS
                : _constats.Count > 0 ? PDFErrorLevel.PDF_ERROR_WARNINGS
                : PDFErrorLevel.PDF_ERROR_FREE;
            Constat principal = _constats.FirstOrDefault(c => c.Bloquant) ?? _constats.FirstOrDefault();
            ErrorCode = principal == null ? PDFErrorCode.PDF_E_OK : principal.Code;
            ErrorMessage = principal == null ? "" : principal.Message;
            return ErrorLevel != PDFErrorLevel.PDF_ERROR_ERRORS;
        }

        /// <summary>Analyse puis répare en mémoire ; le document réparé est celui que SaveAs écrit</summary>
        public bool AnalyzeAndRepair()
        {
            Analyze();
            try
            {
                _document = Documents.Ouvrir(_octets, _motDePasse, true);
                return Reussite();
            }
            catch (Exception ex)
            {
                return Echec(ex);
            }
        }

        /// <summary>Répare le fichier donné (avec le mot de passe de Open) dans le fichier de sortie</summary>
        public bool Repair(string entree, string sortie)
        {
            return Repair(entree, sortie, null);
        }

        /// <summary>Répare, et écrit dans cheminJournal les défauts trouvés et la réparation faite</summary>
        public bool Repair(string entree, string sortie, string cheminJournal)
        {
            StringBuilder journal = new StringBuilder();
            try
            {
                byte[] octets = Documents.Lire(entree);
                foreach (Constat c in Analyse.Analyser(octets, _motDePasse))
                    journal.AppendLine(c.Code + ": " + c.Message);
                PdfDocument document = Documents.Ouvrir(octets, _motDePasse, true);
                int pages = document.PageCount;
                Documents.Enregistrer(document, sortie, "", "");
                journal.AppendLine("The document was rewritten (" + pages + " pages).");
                return Reussite();
            }
            catch (Exception ex)
            {
                journal.AppendLine("Repair failed: " + ex.Message);
                return Echec(ex);
            }
            finally
            {
                if (!string.IsNullOrEmpty(cheminJournal))
                    File.WriteAllText(cheminJournal, journal.ToString());
            }
        }

        /// <summary>Écrit le document ouvert (réparé par AnalyzeAndRepair, sinon relu et réécrit) ; chiffré si un mot de passe est donné</summary>
        public bool SaveAs(string chemin, string utilisateur, string proprietaire)
        {
            try
            {
                if (_octets == null)
                    throw new ErreurSdk(PDFErrorCode.PDF_E_FILE_OPEN, "No document is open.");
                PdfDocument document = _document ?? Documents.Ouvrir(_octets, _motDePasse, true);
                Documents.Enregistrer(document, chemin, utilisateur, proprietaire);
                _document = null;
                return Reussite();
            }
            catch (Exception ex)
            {
                return Echec(ex);
            }
        }

        /// <summary>Première erreur de la dernière analyse (null s'il n'y en a pas)</summary>
        public PdfError GetFirstError()
        {
            _erreurCourante = 0;
            return GetNextError();
        }

        /// <summary>Erreur suivante de la dernière analyse (null à la fin)</summary>
        public PdfError GetNextError()
        {
            if (_erreurCourante >= _constats.Count)
                return null;
            Constat c = _constats[_erreurCourante++];
            return new PdfError(c.Code, c.Message);
        }

        public void Close()
        {
            _octets = null;
            _document = null;
            _constats = new List<Constat>();
            _erreurCourante = 0;
            ErrorLevel = PDFErrorLevel.PDF_ERROR_FREE;
        }

        private bool Reussite()
        {
            ErrorCode = PDFErrorCode.PDF_E_OK;
            ErrorMessage = "";
            return true;
        }

        private bool Echec(Exception ex)
        {
            ErreurSdk sdk = ex as ErreurSdk;
            ErrorCode = sdk != null ? sdk.Code : PDFErrorCode.PDF_E_BROKEN_DICT;
            ErrorMessage = ex.Message;
            return false;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
