// Stand-in pour le SDK PDF Tools AG (espaces de noms Pdftools.*) : ce n'est pas le SDK.
// Pdftools.PdfOptimize.Optimizer : réécriture d'un PDF par PDFsharp (flux de contenu compressés, objets
// inutilisés écartés, vignettes retirées si demandé), inventaires des images (PdfPig) et des polices.
// Le rééchantillonnage des images aux seuils de résolution, leur recompression (JPEG, JBIG2) et la conversion
// de couleur ne sont faits par aucun paquet servi : ces réglages sont gardés et sans effet.
using System;
using System.IO;
using System.Text;
using Pdftools.Pdf;
using PdfSharp.Pdf;

namespace Pdftools.PdfOptimize
{
    public class Optimizer : IDisposable
    {
        private static string _cleLicence;
        private PdfDocument _document;
        private byte[] _octets;
        private string _motDePasse;

        /// <summary>Clé de licence : gardée telle quelle, jamais jugée</summary>
        public static void SetLicenseKey(string cle)
        {
            _cleLicence = cle;
        }

        public PDFErrorCode ErrorCode { get; private set; } = PDFErrorCode.PDF_E_OK;
        public string ErrorMessage { get; private set; } = "";

        // réglages d'optimisation des images et des couleurs : gardés, sans effet (voir l'en-tête)
        public bool ReduceColorComplexity { get; set; }
        public bool ClipImages { get; set; }
        public PDFOptimizationProfile Profile { get; set; }
        public PDFComprAttempt ContinuousCompressions { get; set; }
        public PDFComprAttempt BitonalCompressions { get; set; }
        public PDFComprAttempt IndexedCompressions { get; set; }
        public PDFColorConversion ColorConversion { get; set; }
        public float ColorThresholdDPI { get; set; }
        public float MonochromeThresholdDPI { get; set; }
        public float BitonalThresholdDPI { get; set; }
        public bool ForceRecompression { get; set; }
        public bool ForceCompressionTypes { get; set; }

        /// <summary>Vrai : les objets que rien ne référence ne sont pas réécrits (PDFsharp ne les écrit jamais)</summary>
        public bool RemoveRedundantObjects { get; set; }

        /// <summary>Vrai : flux de contenu compressés au mieux (Flate)</summary>
        public bool OptimizeResources { get; set; }

        /// <summary>Ce qui est retiré à l'enregistrement ; par défaut les vignettes des pages</summary>
        public PDFStripType Strip { get; set; } = PDFStripType.THUMBNAILS;

        /// <summary>Nombre de pages du document ouvert (0 sans document)</summary>
        public int PageCount
        {
            get { return _document == null ? 0 : _document.PageCount; }
        }

        public bool Open(string chemin, string motDePasse)
        {
            try
            {
                Close();
                _octets = Documents.Lire(chemin);
                _motDePasse = motDePasse ?? "";
                _document = Documents.Ouvrir(_octets, _motDePasse, true);
                return Reussite();
            }
            catch (Exception ex)
            {
                _document = null;
                return Echec(ex);
            }
        }

        /// <summary>Enregistre le document optimisé ; chiffré si un mot de passe est donné</summary>
        public bool SaveAs(string chemin, string utilisateur, string proprietaire)
        {
            try
            {
                if (_document == null)
                    throw new ErreurSdk(PDFErrorCode.PDF_E_FILE_OPEN, "No document is open.");
                _document.Options.CompressContentStreams = true;
                _document.Options.NoCompression = false;
                _document.Options.FlateEncodeMode = OptimizeResources ? PdfFlateEncodeMode.BestCompression : PdfFlateEncodeMode.Default;
                if ((Strip & PDFStripType.THUMBNAILS) != 0)
                {
                    foreach (PdfPage page in _document.Pages)
                        page.Elements.Remove("/Thumb");
                }
                Documents.Enregistrer(_document, chemin, utilisateur, proprietaire);
                // le document enregistré reste ouvert : on le relit pour un éventuel second enregistrement
                _octets = File.ReadAllBytes(chemin);
                _document = Documents.Ouvrir(_octets, utilisateur ?? "", true);
                return Reussite();
            }
            catch (Exception ex)
            {
                return Echec(ex);
            }
        }

        /// <summary>Écrit l'inventaire des images du document ouvert</summary>
        public bool ListImages(string chemin)
        {
            try
            {
                if (_document == null)
                    throw new ErreurSdk(PDFErrorCode.PDF_E_FILE_OPEN, "No document is open.");
                File.WriteAllText(chemin, Polices.RapportImages(_octets, _motDePasse), Encoding.UTF8);
                return Reussite();
            }
            catch (Exception ex)
            {
                return Echec(ex is IOException ? new ErreurSdk(PDFErrorCode.PDF_E_FILE_CREATE, "Failed to create the file " + chemin + ".") : ex);
            }
        }

        /// <summary>Écrit l'inventaire des polices du document ouvert</summary>
        public bool ListFonts(string chemin)
        {
            try
            {
                if (_document == null)
                    throw new ErreurSdk(PDFErrorCode.PDF_E_FILE_OPEN, "No document is open.");
                File.WriteAllText(chemin, Polices.Rapport(_document), Encoding.UTF8);
                return Reussite();
            }
            catch (Exception ex)
            {
                return Echec(ex is IOException ? new ErreurSdk(PDFErrorCode.PDF_E_FILE_CREATE, "Failed to create the file " + chemin + ".") : ex);
            }
        }

        public bool Close()
        {
            _document = null;
            _octets = null;
            return true;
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
