// Stand-in pour le SDK PDF Tools AG (espaces de noms Pdftools.*) : ce n'est pas le SDK.
// Pdftools.PdfSplMrg : découpe et fusion de PDF par PDFsharp. InDoc est le document source (lecture seule),
// OutDoc le document produit : les pages copiées y sont importées, le fichier est écrit à la fermeture.
// Des options de copie, seules les annotations et les liens des pages sont suivis (PDFsharp ne reprend pas
// signets, formulaires, articles, destinations nommées ni arbre de structure à l'import de pages).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Pdftools.Pdf;
using PdfSharp.Pdf;

namespace Pdftools.PdfSplMrg
{
    /// <summary>Document source d'une découpe ou d'une fusion</summary>
    public class InDoc : IDisposable
    {
        internal PdfDocument Document;

        public PDFErrorCode ErrorCode { get; private set; } = PDFErrorCode.PDF_E_OK;
        public string ErrorMessage { get; private set; } = "";

        /// <summary>Nombre de pages (0 sans document ouvert)</summary>
        public int PageCount
        {
            get { return Document == null ? 0 : Document.PageCount; }
        }

        /// <summary>Ouvre (ou rouvre) un PDF avec son mot de passe</summary>
        public bool Open(string chemin, string motDePasse)
        {
            try
            {
                Document = Documents.Ouvrir(Documents.Lire(chemin), motDePasse, false);
                ErrorCode = PDFErrorCode.PDF_E_OK;
                ErrorMessage = "";
                return true;
            }
            catch (Exception ex)
            {
                Document = null;
                ErreurSdk sdk = ex as ErreurSdk;
                ErrorCode = sdk != null ? sdk.Code : PDFErrorCode.PDF_E_BROKEN_DICT;
                ErrorMessage = ex.Message;
                return false;
            }
        }

        public void Close()
        {
            Document = null;
        }

        public void Dispose()
        {
            Close();
        }
    }

    /// <summary>Document produit : créé, rempli de pages copiées, écrit à Close (ou Dispose)</summary>
    public class OutDoc : IDisposable
    {
        private static string _cleLicence;
        private PdfDocument _document;
        private string _chemin;
        private string _utilisateur;
        private string _proprietaire;

        /// <summary>Clé de licence : gardée telle quelle, jamais jugée</summary>
        public static void SetLicenseKey(string cle)
        {
            _cleLicence = cle;
        }

        public PDFErrorCode ErrorCode { get; private set; } = PDFErrorCode.PDF_E_OK;
        public string ErrorMessage { get; private set; } = "";

        /// <summary>Crée le document de sortie (le fichier doit pouvoir s'écrire) ; chiffré à la fermeture si un mot de passe est donné</summary>
        public bool Create(string chemin, string utilisateur, string proprietaire, PDFPermission permission)
        {
            try
            {
                using (new FileStream(chemin, FileMode.Create, FileAccess.Write))
                {
                }
                _document = new PdfDocument();
                _chemin = chemin;
                _utilisateur = utilisateur ?? "";
                _proprietaire = proprietaire ?? "";
                return Reussite();
            }
            catch (Exception ex)
            {
                _document = null;
                return Echec(PDFErrorCode.PDF_E_FILE_CREATE, "Failed to create the file " + chemin + ": " + ex.Message);
            }
        }

        /// <summary>Copie les pages de premiere à derniere (1 pour la première, -1 pour la dernière) à la suite</summary>
        public bool CopyPages2(InDoc source, int premiere, int derniere, PDFCopyOptions options)
        {
            if (_document == null)
                return Echec(PDFErrorCode.PDF_E_FILE_CREATE, "The output document has not been created.");
            if (source == null || source.Document == null)
                return Echec(PDFErrorCode.PDF_E_FILE_OPEN, "The input document is not open.");
            int nombre = source.PageCount;
            if (derniere == -1)
                derniere = nombre;
            if (premiere < 1 || premiere > nombre || derniere < premiere || derniere > nombre)
                return Echec(PDFErrorCode.PDF_E_PAGE, "Page range " + premiere + "-" + derniere + " is outside the document (" + nombre + " pages).");
            try
            {
                for (int i = premiere; i <= derniere; i++)
                {
                    PdfPage copie = _document.AddPage(source.Document.Pages[i - 1]);
                    FiltrerAnnotations(copie, options);
                }
                return Reussite();
            }
            catch (Exception ex)
            {
                return Echec(PDFErrorCode.PDF_E_PAGE, ex.Message);
            }
        }

        /// <summary>Garde les liens avec LINKS, les autres annotations avec ANNOTATIONS (les champs de formulaire avec ACRO_FORM_FIELDS)</summary>
        private static void FiltrerAnnotations(PdfPage page, PDFCopyOptions options)
        {
            PdfArray annotations = page.Elements.GetArray("/Annots");
            if (annotations == null)
                return;
            List<PdfItem> gardees = new List<PdfItem>();
            for (int i = 0; i < annotations.Elements.Count; i++)
            {
                PdfDictionary annotation = annotations.Elements.GetDictionary(i);
                string type = annotation?.Elements.GetName("/Subtype") ?? "";
                bool garder = type == "/Link" ? (options & PDFCopyOptions.LINKS) != 0
                    : type == "/Widget" ? (options & PDFCopyOptions.ACRO_FORM_FIELDS) != 0
                    : (options & PDFCopyOptions.ANNOTATIONS) != 0;
                if (garder)
                    gardees.Add(annotations.Elements[i]);
            }
            if (gardees.Count == annotations.Elements.Count)
                return;
            if (gardees.Count == 0)
            {
                page.Elements.Remove("/Annots");
                return;
            }
            annotations.Elements.Clear();
            foreach (PdfItem a in gardees)
                annotations.Elements.Add(a);
        }

        /// <summary>Écrit le document (s'il a au moins une page) ; faux si rien n'a pu être écrit</summary>
        public bool Close()
        {
            if (_document == null)
                return true;
            PdfDocument document = _document;
            _document = null;
            try
            {
                if (document.PageCount == 0)
                    return Echec(PDFErrorCode.PDF_E_PAGE, "The output document has no page.");
                Documents.Enregistrer(document, _chemin, _utilisateur, _proprietaire);
                return Reussite();
            }
            catch (Exception ex)
            {
                ErreurSdk sdk = ex as ErreurSdk;
                return Echec(sdk != null ? sdk.Code : PDFErrorCode.PDF_E_FILE_CREATE, ex.Message);
            }
        }

        private bool Reussite()
        {
            ErrorCode = PDFErrorCode.PDF_E_OK;
            ErrorMessage = "";
            return true;
        }

        private bool Echec(PDFErrorCode code, string message)
        {
            ErrorCode = code;
            ErrorMessage = message;
            return false;
        }

        public void Dispose()
        {
            Close();
        }
    }
}
