// Stand-in pour le SDK PDF Tools AG (espaces de noms Pdftools.*) : ce n'est pas le SDK.
// Pdftools.PdfSecure : état de protection et signatures d'un PDF, par PDFsharp. Une signature est un champ
// de formulaire /FT /Sig qui porte une valeur /V ; elle certifie (DocMdpPermissions) quand sa valeur a une
// référence /DocMDP. Retirer une signature retire le champ, son annotation et la permission qui la cite ;
// l'enregistrement réécrit tout le fichier. La vérification cryptographique n'est pas faite ici.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Pdftools.Pdf;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;

namespace Pdftools.PdfSecure
{
    /// <summary>Une signature du document</summary>
    public partial class Signature : IDisposable
    {
        internal PdfDictionary Champ;
        internal PdfDictionary Valeur;

        internal Signature(PdfDictionary champ, PdfDictionary valeur)
        {
            Champ = champ;
            Valeur = valeur;
            DocMdpPermissions = PermissionsDocMdp(valeur);
        }

        /// <summary>
        /// Permissions de certification (1 : aucune modification, 2 : remplissage et signature, 3 : et annotations) ;
        /// 0 pour une signature qui ne certifie pas
        /// </summary>
        public int DocMdpPermissions { get; set; }

        private static int PermissionsDocMdp(PdfDictionary valeur)
        {
            PdfArray references = valeur?.Elements.GetArray("/Reference");
            if (references == null)
                return 0;
            for (int i = 0; i < references.Elements.Count; i++)
            {
                PdfDictionary reference = references.Elements.GetDictionary(i);
                if (reference != null && reference.Elements.GetName("/TransformMethod") == "/DocMDP")
                {
                    PdfDictionary parametres = reference.Elements.GetDictionary("/TransformParams");
                    // sans /P, la valeur par défaut de la norme est 2
                    return parametres != null && parametres.Elements.ContainsKey("/P") ? parametres.Elements.GetInteger("/P") : 2;
                }
            }
            return 0;
        }

        public void Dispose()
        {
        }
    }

    public partial class Secure : IDisposable
    {
        private static string _cleLicence;
        private PdfDocument _document;
        private bool _lectureSeule;
        private List<Signature> _signatures = new List<Signature>();

        /// <summary>Clé de licence : gardée telle quelle, jamais jugée</summary>
        public static void SetLicenseKey(string cle)
        {
            _cleLicence = cle;
        }

        public PDFErrorCode ErrorCode { get; private set; } = PDFErrorCode.PDF_E_OK;
        public string ErrorMessage { get; private set; } = "";

        /// <summary>
        /// Ouvre le document ; faux avec PDF_E_SECURITY_HANDLER s'il est protégé et que le mot de passe ne l'ouvre pas
        /// </summary>
        public bool Open(string chemin, string motDePasse)
        {
            try
            {
                Close();
                byte[] octets = Documents.Lire(chemin);
                try
                {
                    _document = Documents.Ouvrir(octets, motDePasse, true, false);
                }
                catch (ProprietaireRequis)
                {
                    // protégé contre la modification : lu tel quel, les pages seront copiées à l'enregistrement
                    _document = Documents.Ouvrir(octets, motDePasse, false);
                    _lectureSeule = true;
                }
                _signatures = Lister(_document);
                ErrorCode = PDFErrorCode.PDF_E_OK;
                ErrorMessage = "";
                return true;
            }
            catch (Exception ex)
            {
                _document = null;
                return Echec(ex);
            }
        }

        /// <summary>Nombre de signatures du document ouvert</summary>
        public int SignatureCount
        {
            get { return _signatures.Count; }
        }

        /// <summary>La signature de rang donné (0 pour la première), null s'il n'y en a pas</summary>
        public Signature GetSignature(int rang)
        {
            return rang >= 0 && rang < _signatures.Count ? _signatures[rang] : null;
        }

        /// <summary>Retire le champ de la signature, ses annotations et la permission /DocMDP qui la cite</summary>
        public bool RemoveSignatureField(Signature signature)
        {
            if (_document == null || signature == null || !_signatures.Contains(signature))
                return Echec(new ErreurSdk(PDFErrorCode.PDF_E_DICT_NODE, "The signature is not in the open document."));

            PdfDictionary formulaire = _document.Internals.Catalog.Elements.GetDictionary("/AcroForm");
            PdfArray champs = formulaire?.Elements.GetArray("/Fields");
            Retirer(champs, signature.Champ);
            PdfDictionary parent = signature.Champ.Elements.GetDictionary("/Parent");
            Retirer(parent?.Elements.GetArray("/Kids"), signature.Champ);

            // annotations du champ (le champ lui-même, ou ses enfants) sur toutes les pages
            List<PdfDictionary> widgets = new List<PdfDictionary> { signature.Champ };
            PdfArray enfants = signature.Champ.Elements.GetArray("/Kids");
            for (int i = 0; enfants != null && i < enfants.Elements.Count; i++)
            {
                PdfDictionary enfant = enfants.Elements.GetDictionary(i);
                if (enfant != null)
                    widgets.Add(enfant);
            }
            foreach (PdfPage page in _document.Pages)
            {
                PdfArray annotations = page.Elements.GetArray("/Annots");
                foreach (PdfDictionary w in widgets)
                    Retirer(annotations, w);
                if (annotations != null && annotations.Elements.Count == 0)
                    page.Elements.Remove("/Annots");
            }

            PdfDictionary permissions = _document.Internals.Catalog.Elements.GetDictionary("/Perms");
            if (permissions != null)
            {
                foreach (string cle in permissions.Elements.Keys.ToList())
                {
                    if (ReferenceEquals(permissions.Elements.GetDictionary(cle), signature.Valeur))
                        permissions.Elements.Remove(cle);
                }
                if (permissions.Elements.Count == 0)
                    _document.Internals.Catalog.Elements.Remove("/Perms");
            }

            _signatures.Remove(signature);
            if (formulaire != null && _signatures.Count == 0)
                formulaire.Elements.Remove("/SigFlags");
            ErrorCode = PDFErrorCode.PDF_E_OK;
            ErrorMessage = "";
            return true;
        }

        /// <summary>
        /// Enregistre le document ; chiffré si un mot de passe est donné (clé de 40 bits : RC4 40, 128 : RC4 128,
        /// filtre AESV2 : AES 128, AESV3 ou 256 bits : AES 256)
        /// </summary>
        public bool SaveAs(string chemin, string utilisateur, string proprietaire, PDFPermission permission, int longueurCle, string filtreChaines, string filtreFlux)
        {
            // signature posée par AddSignature / AddDocMDPSignature (PdfSecureSignature.cs)
            if (SignatureEnAttente)
                return EnregistrerSigne(chemin, utilisateur, proprietaire, longueurCle, filtreFlux);
            try
            {
                if (_document == null)
                    throw new ErreurSdk(PDFErrorCode.PDF_E_FILE_OPEN, "No document is open.");
                PdfDocument document = _lectureSeule ? Documents.CopieModifiable(_document) : _document;
                Documents.Enregistrer(document, chemin, utilisateur, proprietaire, longueurCle, filtreFlux);
                ErrorCode = PDFErrorCode.PDF_E_OK;
                ErrorMessage = "";
                return true;
            }
            catch (Exception ex)
            {
                return Echec(ex);
            }
        }

        public void Close()
        {
            _document = null;
            _lectureSeule = false;
            _signatures = new List<Signature>();
        }

        /// <summary>Champs de signature signés, dans l'ordre de l'arbre du formulaire</summary>
        private static List<Signature> Lister(PdfDocument document)
        {
            List<Signature> signatures = new List<Signature>();
            PdfArray champs = document.Internals.Catalog.Elements.GetDictionary("/AcroForm")?.Elements.GetArray("/Fields");
            Parcourir(champs, null, signatures, new HashSet<PdfDictionary>());
            return signatures;
        }

        private static void Parcourir(PdfArray champs, string typeHerite, List<Signature> signatures, HashSet<PdfDictionary> vus)
        {
            for (int i = 0; champs != null && i < champs.Elements.Count; i++)
            {
                PdfDictionary champ = champs.Elements.GetDictionary(i);
                if (champ == null || !vus.Add(champ))
                    continue;
                string type = champ.Elements.GetName("/FT") ?? typeHerite;
                PdfDictionary valeur = champ.Elements.GetDictionary("/V");
                if (type == "/Sig" && valeur != null)
                    signatures.Add(new Signature(champ, valeur));
                Parcourir(champ.Elements.GetArray("/Kids"), type, signatures, vus);
            }
        }

        private static void Retirer(PdfArray tableau, PdfDictionary objet)
        {
            if (tableau == null)
                return;
            for (int i = tableau.Elements.Count - 1; i >= 0; i--)
            {
                if (ReferenceEquals(tableau.Elements.GetDictionary(i), objet))
                    tableau.Elements.RemoveAt(i);
            }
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
