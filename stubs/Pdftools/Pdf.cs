// Stand-in pour le SDK PDF Tools AG (espaces de noms Pdftools.*) : ce n'est pas le SDK.
// Énumérations communes de Pdftools.Pdf : seuls les noms que le code appelle.
using System;

namespace Pdftools.Pdf
{
    /// <summary>Niveau PDF/A visé par Pdf2Pdf.Convert</summary>
    public enum PDFCompliance
    {
        PDFA_2_A,
        PDFA_3_A
    }

    /// <summary>Type de facture électronique jointe par Pdf2Pdf.AddInvoiceXml</summary>
    public enum PDFInvoiceType
    {
        FACTURX_BASIC
    }

    /// <summary>Ce que OutDoc.CopyPages2 reprend des pages copiées</summary>
    [Flags]
    public enum PDFCopyOptions
    {
        ANNOTATIONS = 1,
        BOOKMARKS = 2,
        LINKS = 4,
        ACRO_FORM_FIELDS = 8,
        THREADS = 16,
        NAMED_DESTINATIONS = 32,
        OUTLINES = 64,
        STRUCTURE_TREE = 128,
        RICH_MEDIA = 256,
        OP = 512
    }

    /// <summary>Droits accordés au document enregistré avec un mot de passe</summary>
    public enum PDFPermission
    {
        ALL,
        DEFAULT,
        /// <summary>Enregistrement d'un document signé : droits d'un document non chiffré (tous)</summary>
        ePermNoEncryption
    }

    /// <summary>Code de la dernière erreur d'un objet du SDK (ErrorCode)</summary>
    public enum PDFErrorCode
    {
        PDF_E_OK = 0,
        PDF_E_NOT_PDF,
        PDF_E_SECURITY_HANDLER,
        PDF_E_FILE_OPEN,
        PDF_E_FILE_CREATE,
        PDF_E_APPEARANCE_GEN_FAILED,
        PDF_E_SIGNATURE_FIELD_REMOVED,
        PDF_E_PDFA_NO_ENCRYPT,
        PDF_E_BROKEN_DICT,
        PDF_E_STR_TRAILER,
        PDF_E_STR_HREF,
        PDF_E_PAGE,
        PDF_E_STR_PAGE,
        PDF_E_STR_PAGES,
        PDF_E_STR_KIDS,
        PDF_E_DICT_NODE,
        PDF_E_STR_SPEC,
        /// <summary>Signature : le certificat désigné (empreinte) est introuvable ou sans clé privée utilisable</summary>
        SIG_E_CERT_NOT_FOUND,
        /// <summary>Signature : la bibliothèque PKCS#11 ne se charge pas ou n'a pas de token</summary>
        SIG_E_PROVIDER,
        /// <summary>Signature : le code PIN du token est refusé (valeur testée par le code appelant)</summary>
        SIG_E_PIN_INCORRECT = unchecked((int)0x8A130102)
    }

    /// <summary>
    /// Gravité de ce que PdfRepair.Analyze a trouvé : rien, des défauts qui n'empêchent pas la lecture
    /// (Analyze rend vrai), des erreurs de structure (Analyze rend faux)
    /// </summary>
    public enum PDFErrorLevel
    {
        PDF_ERROR_FREE = 0,
        PDF_ERROR_WARNINGS = 1,
        PDF_ERROR_ERRORS = 2
    }

    /// <summary>Option de récupération de PdfRepair (gardée, la réparation est la même)</summary>
    public enum PDFRecoveryOption
    {
        SEPARATE_GOTO,
        REPAIR
    }

    /// <summary>Profil de l'optimiseur (gardé)</summary>
    public enum PDFOptimizationProfile
    {
        IMAGE_ONLY
    }

    /// <summary>Ce que l'optimiseur retire du document</summary>
    [Flags]
    public enum PDFStripType
    {
        THUMBNAILS = 1
    }

    /// <summary>Compressions d'images tentées par l'optimiseur (gardées)</summary>
    [Flags]
    public enum PDFComprAttempt
    {
        JPEG = 1,
        JBIG2_LOSSY = 2,
        FLATE = 4
    }

    /// <summary>Conversion de couleur des images par l'optimiseur (gardée)</summary>
    public enum PDFColorConversion
    {
        NO_COLOR
    }
}
