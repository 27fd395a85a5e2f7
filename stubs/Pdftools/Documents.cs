// Stand-in pour le SDK PDF Tools AG (espaces de noms Pdftools.*) : ce n'est pas le SDK.
// Outils internes du stand-in : lecture tolérante d'un PDF par PDFsharp (reconstruction de la table xref,
// puis copie des pages par PdfPig), enregistrement avec ou sans mot de passe, erreurs au format du SDK.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Pdftools.Pdf;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Pdftools
{
    /// <summary>Erreur d'un appel du SDK : code et message, rendus par ErrorCode et ErrorMessage</summary>
    internal sealed class ErreurSdk : Exception
    {
        public readonly PDFErrorCode Code;

        public ErreurSdk(PDFErrorCode code, string message) : base(message)
        {
            Code = code;
        }
    }

    /// <summary>Le document ne se modifie qu'avec le mot de passe propriétaire</summary>
    internal sealed class ProprietaireRequis : Exception
    {
    }

    internal static class Documents
    {
        internal static readonly Encoding Latin1 = Encoding.GetEncoding("ISO-8859-1");

        /// <summary>Contenu d'un fichier ; PDF_E_FILE_OPEN s'il ne se lit pas</summary>
        internal static byte[] Lire(string chemin)
        {
            try
            {
                return File.ReadAllBytes(chemin);
            }
            catch (Exception ex)
            {
                throw new ErreurSdk(PDFErrorCode.PDF_E_FILE_OPEN, "Failed to open the file " + chemin + ": " + ex.Message);
            }
        }

        /// <summary>Contenu d'un flux depuis sa position</summary>
        internal static byte[] Lire(Stream flux)
        {
            if (flux == null)
                throw new ErreurSdk(PDFErrorCode.PDF_E_FILE_OPEN, "No input stream.");
            MemoryStream copie = new MemoryStream();
            flux.CopyTo(copie);
            return copie.ToArray();
        }

        /// <summary>Un PDF commence par %PDF- dans ses 1024 premiers octets</summary>
        internal static bool EstPdf(byte[] octets)
        {
            string debut = Latin1.GetString(octets, 0, Math.Min(octets.Length, 1024));
            return debut.Contains("%PDF-");
        }

        /// <summary>Le fichier déclare-t-il un chiffrement (/Encrypt dans un trailer ou un dictionnaire xref) ?</summary>
        internal static bool EstChiffre(byte[] octets)
        {
            return Regex.IsMatch(Latin1.GetString(octets), @"/Encrypt\s*\d+\s+\d+\s+R|/Encrypt\s*<<");
        }

        /// <summary>
        /// Ouvre un PDF avec PDFsharp. Lecture seule (Import) ou modifiable (Modify) ; un document chiffré
        /// ouvert avec le seul mot de passe utilisateur ne se modifie pas sous PDFsharp : ses pages sont alors
        /// copiées dans un document neuf (sans les éléments de niveau document). Une structure abîmée est lue
        /// après reconstruction de la table xref, sinon par copie des pages lues par PdfPig.
        /// </summary>
        internal static PdfDocument Ouvrir(byte[] octets, string motDePasse, bool modifiable, bool copieSiProtege = true)
        {
            if (!EstPdf(octets))
                throw new ErreurSdk(PDFErrorCode.PDF_E_NOT_PDF, "The file is not a PDF document.");
            motDePasse = motDePasse ?? "";

            Exception premiere;
            try
            {
                return OuvrirPdfSharp(octets, motDePasse, modifiable, copieSiProtege);
            }
            catch (ErreurSdk)
            {
                throw;
            }
            catch (ProprietaireRequis)
            {
                throw;
            }
            catch (Exception ex)
            {
                premiere = ex;
            }

            // structure abîmée : table xref reconstruite à partir des objets trouvés dans le fichier
            byte[] reconstruit = Reconstruction.Reconstruire(octets);
            if (reconstruit != null)
            {
                try
                {
                    return OuvrirPdfSharp(reconstruit, motDePasse, modifiable, copieSiProtege);
                }
                catch (ErreurSdk)
                {
                    throw;
                }
                catch (ProprietaireRequis)
                {
                    throw;
                }
                catch (Exception)
                {
                }
            }

            // en dernier recours, les pages telles que PdfPig les lit (lecture tolérante)
            byte[] copie = Reconstruction.CopiePages(octets, motDePasse);
            if (copie != null)
                return OuvrirPdfSharp(copie, "", modifiable, copieSiProtege);

            throw new ErreurSdk(PDFErrorCode.PDF_E_BROKEN_DICT, "The document structure cannot be read: " + premiere.Message);
        }

        private static PdfDocument OuvrirPdfSharp(byte[] octets, string motDePasse, bool modifiable, bool copieSiProtege)
        {
            try
            {
                return PdfReader.Open(new MemoryStream(octets), motDePasse, modifiable ? PdfDocumentOpenMode.Modify : PdfDocumentOpenMode.Import);
            }
            catch (PdfReaderException ex) when (modifiable && ex.Message.IndexOf("owner password", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                if (!copieSiProtege)
                    throw new ProprietaireRequis();
                // mot de passe utilisateur seulement : copie des pages déchiffrées dans un document neuf
                return CopieModifiable(PdfReader.Open(new MemoryStream(octets), motDePasse, PdfDocumentOpenMode.Import));
            }
            catch (PdfReaderException ex) when (ex.Message.IndexOf("password", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                throw new ErreurSdk(PDFErrorCode.PDF_E_SECURITY_HANDLER, "The document is protected: " + ex.Message);
            }
        }

        /// <summary>Copie des pages d'un document lu en lecture seule dans un document neuf, modifiable</summary>
        internal static PdfDocument CopieModifiable(PdfDocument source)
        {
            PdfDocument copie = new PdfDocument();
            foreach (PdfPage page in source.Pages)
                copie.AddPage(page);
            return copie;
        }

        /// <summary>
        /// Enregistre un document ; chiffré (RC4 ou AES selon la longueur de clé et le filtre) si un mot de passe
        /// est donné, sinon en clair. Toutes les permissions pour ALL et DEFAULT.
        /// </summary>
        internal static void Enregistrer(PdfDocument document, Stream sortie, string utilisateur, string proprietaire, int longueurCle = 128, string filtre = "")
        {
            utilisateur = utilisateur ?? "";
            proprietaire = proprietaire ?? "";
            if (utilisateur.Length == 0 && proprietaire.Length == 0)
            {
                // un document ouvert chiffré (avec son mot de passe propriétaire) est enregistré en clair
                document.SecurityHandler.SetEncryptionToNoneAndResetPasswords();
            }
            else
            {
                if (Metadonnees.EstPdfA(document))
                    throw new ErreurSdk(PDFErrorCode.PDF_E_PDFA_NO_ENCRYPT, "The file is PDF/A and must not be encrypted.");
                document.SecuritySettings.UserPassword = utilisateur;
                // sans mot de passe propriétaire, PDFsharp en demande un : celui de l'utilisateur
                document.SecuritySettings.OwnerPassword = proprietaire.Length > 0 ? proprietaire : utilisateur;
                string f = (filtre ?? "").ToUpperInvariant();
                if (f == "AESV3" || longueurCle >= 256)
                    document.SecurityHandler.SetEncryptionToV5(false);
                else if (f == "AESV2")
                    document.SecurityHandler.SetEncryptionToV4UsingAES(false);
                else if (longueurCle <= 40)
                    document.SecurityHandler.SetEncryptionToV1();
                else
                    document.SecurityHandler.SetEncryptionToV2With128Bits();
                document.SecuritySettings.PermitPrint = true;
                document.SecuritySettings.PermitModifyDocument = true;
                document.SecuritySettings.PermitExtractContent = true;
                document.SecuritySettings.PermitAnnotations = true;
                document.SecuritySettings.PermitFormsFill = true;
                document.SecuritySettings.PermitAssembleDocument = true;
                document.SecuritySettings.PermitFullQualityPrint = true;
            }
            document.Save(sortie, false);
        }

        /// <summary>Enregistre dans un fichier ; PDF_E_FILE_CREATE s'il ne s'écrit pas</summary>
        internal static void Enregistrer(PdfDocument document, string chemin, string utilisateur, string proprietaire, int longueurCle = 128, string filtre = "")
        {
            MemoryStream memoire = new MemoryStream();
            Enregistrer(document, memoire, utilisateur, proprietaire, longueurCle, filtre);
            Ecrire(chemin, memoire.ToArray());
        }

        internal static void Ecrire(string chemin, byte[] octets)
        {
            try
            {
                File.WriteAllBytes(chemin, octets);
            }
            catch (Exception ex)
            {
                throw new ErreurSdk(PDFErrorCode.PDF_E_FILE_CREATE, "Failed to create the file " + chemin + ": " + ex.Message);
            }
        }

        /// <summary>Octets d'un document enregistré en clair</summary>
        internal static byte[] Octets(PdfDocument document)
        {
            MemoryStream memoire = new MemoryStream();
            document.Save(memoire, false);
            return memoire.ToArray();
        }

        /// <summary>Options de lecture PdfPig : tolérante, avec le mot de passe</summary>
        internal static UglyToad.PdfPig.ParsingOptions OptionsPdfPig(string motDePasse, bool tolerant = true)
        {
            return new UglyToad.PdfPig.ParsingOptions
            {
                UseLenientParsing = tolerant,
                SkipMissingFonts = true,
                Password = motDePasse ?? ""
            };
        }

        /// <summary>Ouvre avec PdfPig ; mot de passe faux : PDF_E_SECURITY_HANDLER</summary>
        internal static UglyToad.PdfPig.PdfDocument OuvrirPdfPig(byte[] octets, string motDePasse)
        {
            if (!EstPdf(octets))
                throw new ErreurSdk(PDFErrorCode.PDF_E_NOT_PDF, "The file is not a PDF document.");
            try
            {
                return UglyToad.PdfPig.PdfDocument.Open(octets, OptionsPdfPig(motDePasse));
            }
            catch (UglyToad.PdfPig.Exceptions.PdfDocumentEncryptedException ex)
            {
                throw new ErreurSdk(PDFErrorCode.PDF_E_SECURITY_HANDLER, "The document is protected: " + ex.Message);
            }
        }

        /// <summary>Fichiers joints du document (nom de la spécification de fichier, ou clé de l'arbre des noms)</summary>
        internal static List<KeyValuePair<string, byte[]>> FichiersJoints(UglyToad.PdfPig.PdfDocument document)
        {
            List<KeyValuePair<string, byte[]>> fichiers = new List<KeyValuePair<string, byte[]>>();
            if (document.Advanced.TryGetEmbeddedFiles(out IReadOnlyList<UglyToad.PdfPig.Content.EmbeddedFile> joints) && joints != null)
            {
                foreach (UglyToad.PdfPig.Content.EmbeddedFile joint in joints)
                {
                    string nom = string.IsNullOrEmpty(joint.FileSpecification) ? joint.Name : joint.FileSpecification;
                    fichiers.Add(new KeyValuePair<string, byte[]>(nom, joint.Bytes.ToArray()));
                }
            }
            return fichiers;
        }
    }
}
