// Stand-in pour le SDK PDF Tools AG (espaces de noms Pdftools.*) : ce n'est pas le SDK.
// Pdftools.PdfSecure, signature : une vraie signature PDF (CMS détaché adbe.pkcs7.detached, SHA-256/RSA) faite
// par BouncyCastle, la structure PDF (champ /Sig, /ByteRange, /Contents, /DocMDP) par PDFsharp. La clé est celle
// que le code désigne : certificat du magasin "MY" de l'utilisateur (SignerFingerprintStr, clé privée du magasin),
// ou token PKCS#11 par Pkcs11Interop quand Provider vaut "bibliothèque;slot;pin" (slot vide : premier token).
// Les tampons (AddStamps) suivent le XML pdfstamp : image ou texte posés sur les pages avant la signature.
// Le document est réécrit en entier : une signature déjà présente n'est plus valide après (pas d'ajout incrémental).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Linq;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Pdftools.Pdf;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using BcCertificat = Org.BouncyCastle.X509.X509Certificate;

namespace Pdftools.PdfSecure
{
    public partial class Signature
    {
        /// <summary>Nouvelle signature à poser par AddSignature / AddDocMDPSignature</summary>
        public Signature()
        {
        }

        /// <summary>Empreinte SHA-1 (hexadécimal) du certificat signataire</summary>
        public string SignerFingerprintStr { get; set; }

        /// <summary>"bibliothèque PKCS#11;slot;pin" pour signer par un token ; vide : magasin de certificats</summary>
        public string Provider { get; set; }

        /// <summary>Gardé : les informations de révocation ne sont pas jointes</summary>
        public bool EmbedRevocationInfo { get; set; } = true;

        /// <summary>Date de signature au format PDF "D:yyyyMMddHHmmss" ; vide : maintenant</summary>
        public string Date { get; set; }
    }

    public partial class Secure
    {
        // tailles de la réservation du /Contents (octets) et marque de /ByteRange
        private const int TailleContenu = 16384;
        private const string MarqueByteRange = "[0 1000000000 1000000000 1000000000]";

        private Signature _aSigner;
        private PdfDocument _documentASigner;
        private int _permissionsDocMdp;
        private readonly List<string> _tampons = new List<string>();
        private SessionPkcs11 _session;

        /// <summary>Pose une signature simple : elle est faite à l'enregistrement (SaveAs)</summary>
        public bool AddSignature(Signature signature)
        {
            return Poser(signature, 0);
        }

        /// <summary>Pose une signature de certification (/DocMDP, permissions 1, 2 ou 3)</summary>
        public bool AddDocMDPSignature(Signature signature, short permissions)
        {
            if (permissions < 1 || permissions > 3)
                return Echec(new ErreurSdk(PDFErrorCode.PDF_E_DICT_NODE, "DocMDP permissions must be 1, 2 or 3."));
            return Poser(signature, permissions);
        }

        private bool Poser(Signature signature, int permissions)
        {
            if (_document == null)
                return Echec(new ErreurSdk(PDFErrorCode.PDF_E_FILE_OPEN, "No document is open."));
            if (signature == null)
                return Echec(new ErreurSdk(PDFErrorCode.PDF_E_DICT_NODE, "No signature given."));
            _aSigner = signature;
            _documentASigner = _document;
            _permissionsDocMdp = permissions;
            ErrorCode = PDFErrorCode.PDF_E_OK;
            ErrorMessage = "";
            return true;
        }

        /// <summary>Tampons du fichier XML pdfstamp, posés à l'enregistrement</summary>
        public bool AddStamps(string fichierXml)
        {
            try
            {
                if (_document == null)
                    throw new ErreurSdk(PDFErrorCode.PDF_E_FILE_OPEN, "No document is open.");
                XDocument.Load(fichierXml);
                _tampons.Add(fichierXml);
                ErrorCode = PDFErrorCode.PDF_E_OK;
                ErrorMessage = "";
                return true;
            }
            catch (Exception ex)
            {
                return Echec(ex);
            }
        }

        /// <summary>Ouvre la session PKCS#11 du fournisseur "bibliothèque;slot;pin" (connexion avec le PIN)</summary>
        public bool BeginSession(string fournisseur)
        {
            try
            {
                EndSession();
                _session = SessionPkcs11.Ouvrir(fournisseur);
                ErrorCode = PDFErrorCode.PDF_E_OK;
                ErrorMessage = "";
                return true;
            }
            catch (Exception ex)
            {
                return Echec(ex);
            }
        }

        /// <summary>Ferme la session PKCS#11</summary>
        public void EndSession()
        {
            if (_session != null)
            {
                _session.Dispose();
                _session = null;
            }
        }

        /// <summary>Fin d'utilisation du SDK : rien à libérer ici</summary>
        public static void Terminate()
        {
        }

        /// <summary>Une signature est-elle en attente pour le document ouvert ?</summary>
        private bool SignatureEnAttente
        {
            get { return _aSigner != null && _document != null && ReferenceEquals(_documentASigner, _document); }
        }

        /// <summary>Enregistre le document ouvert en y posant tampons et signature</summary>
        private bool EnregistrerSigne(string chemin, string utilisateur, string proprietaire, int longueurCle, string filtreFlux)
        {
            Signature signature = _aSigner;
            try
            {
                PdfDocument document = _lectureSeule ? Documents.CopieModifiable(_document) : _document;
                Signataire signataire = TrouverSignataire(signature);
                foreach (string tampon in _tampons)
                    PoserTampons(document, tampon);

                DateTime date = DateSignature(signature.Date);
                PdfDictionary valeur = new PdfDictionary(document);
                valeur.Elements["/Type"] = new PdfName("/Sig");
                valeur.Elements["/Filter"] = new PdfName("/Adobe.PPKLite");
                valeur.Elements["/SubFilter"] = new PdfName("/adbe.pkcs7.detached");
                valeur.Elements["/Name"] = new PdfString(signataire.Nom ?? "");
                valeur.Elements["/M"] = new PdfString("D:" + date.ToString("yyyyMMddHHmmss", CultureInfo.InvariantCulture));
                valeur.Elements["/ByteRange"] = new PdfLiteral(MarqueByteRange);
                valeur.Elements["/Contents"] = new PdfLiteral("<" + new string('0', TailleContenu * 2) + ">");
                document.Internals.AddObject(valeur);
                if (_permissionsDocMdp > 0)
                {
                    PdfDictionary parametres = new PdfDictionary(document);
                    parametres.Elements["/Type"] = new PdfName("/TransformParams");
                    parametres.Elements["/P"] = new PdfInteger(_permissionsDocMdp);
                    parametres.Elements["/V"] = new PdfName("/1.2");
                    PdfDictionary reference = new PdfDictionary(document);
                    reference.Elements["/Type"] = new PdfName("/SigRef");
                    reference.Elements["/TransformMethod"] = new PdfName("/DocMDP");
                    reference.Elements["/TransformParams"] = parametres;
                    PdfArray references = new PdfArray(document);
                    references.Elements.Add(reference);
                    valeur.Elements["/Reference"] = references;
                    PdfDictionary perms = new PdfDictionary(document);
                    perms.Elements["/DocMDP"] = valeur.Reference;
                    document.Internals.Catalog.Elements["/Perms"] = perms;
                }

                // champ de signature invisible sur la première page
                PdfPage page = document.Pages[0];
                PdfDictionary champ = new PdfDictionary(document);
                champ.Elements["/Type"] = new PdfName("/Annot");
                champ.Elements["/Subtype"] = new PdfName("/Widget");
                champ.Elements["/FT"] = new PdfName("/Sig");
                champ.Elements["/T"] = new PdfString("Signature" + (Lister(document).Count + 1).ToString(CultureInfo.InvariantCulture));
                champ.Elements["/F"] = new PdfInteger(132);
                PdfArray rect = new PdfArray(document);
                for (int i = 0; i < 4; i++)
                    rect.Elements.Add(new PdfInteger(0));
                champ.Elements["/Rect"] = rect;
                champ.Elements["/P"] = page.Reference;
                champ.Elements["/V"] = valeur.Reference;
                document.Internals.AddObject(champ);
                PdfArray annotations = page.Elements.GetArray("/Annots");
                if (annotations == null)
                {
                    annotations = new PdfArray(document);
                    page.Elements["/Annots"] = annotations;
                }
                annotations.Elements.Add(champ.Reference);
                PdfDictionary formulaire = document.Internals.Catalog.Elements.GetDictionary("/AcroForm");
                if (formulaire == null)
                {
                    formulaire = new PdfDictionary(document);
                    document.Internals.AddObject(formulaire);
                    document.Internals.Catalog.Elements["/AcroForm"] = formulaire.Reference;
                }
                PdfArray champs = formulaire.Elements.GetArray("/Fields");
                if (champs == null)
                {
                    champs = new PdfArray(document);
                    formulaire.Elements["/Fields"] = champs;
                }
                champs.Elements.Add(champ.Reference);
                formulaire.Elements["/SigFlags"] = new PdfInteger(3);

                MemoryStream memoire = new MemoryStream();
                Documents.Enregistrer(document, memoire, utilisateur, proprietaire, longueurCle, filtreFlux);
                byte[] octets = memoire.ToArray();
                byte[] signe = Sceller(octets, signataire, date);
                Documents.Ecrire(chemin, signe);
                _aSigner = null;
                _documentASigner = null;
                _tampons.Clear();
                ErrorCode = PDFErrorCode.PDF_E_OK;
                ErrorMessage = "";
                return true;
            }
            catch (Exception ex)
            {
                // rien n'est écrit ; la signature et les tampons posés ne passent pas au document suivant
                _aSigner = null;
                _documentASigner = null;
                _tampons.Clear();
                return Echec(ex);
            }
        }

        /// <summary>Remplit /ByteRange et /Contents des octets enregistrés</summary>
        private static byte[] Sceller(byte[] octets, Signataire signataire, DateTime date)
        {
            Encoding latin1 = Documents.Latin1;
            string texte = latin1.GetString(octets);
            int posByteRange = texte.LastIndexOf(MarqueByteRange, StringComparison.Ordinal);
            string reserve = "<" + new string('0', TailleContenu * 2) + ">";
            int debut = texte.LastIndexOf(reserve, StringComparison.Ordinal);
            if (posByteRange < 0 || debut < 0)
                throw new ErreurSdk(PDFErrorCode.PDF_E_BROKEN_DICT, "The signature placeholder was not written.");
            int fin = debut + reserve.Length;
            string plage = string.Format(CultureInfo.InvariantCulture, "[0 {0} {1} {2}", debut, fin, octets.Length - fin);
            plage = plage.PadRight(MarqueByteRange.Length - 1) + "]";
            byte[] plageOctets = latin1.GetBytes(plage);
            Buffer.BlockCopy(plageOctets, 0, octets, posByteRange, plageOctets.Length);

            byte[] couvert = new byte[debut + (octets.Length - fin)];
            Buffer.BlockCopy(octets, 0, couvert, 0, debut);
            Buffer.BlockCopy(octets, fin, couvert, debut, octets.Length - fin);

            CmsSignedDataGenerator generateur = new CmsSignedDataGenerator();
            Asn1EncodableVector signes = new Asn1EncodableVector();
            signes.Add(new Org.BouncyCastle.Asn1.Cms.Attribute(PkcsObjectIdentifiers.Pkcs9AtSigningTime, new DerSet(new Org.BouncyCastle.Asn1.Cms.Time(date.ToUniversalTime()))));
            SignerInfoGenerator info = new SignerInfoGeneratorBuilder()
                .WithSignedAttributeGenerator(new DefaultSignedAttributeTableGenerator(new Org.BouncyCastle.Asn1.Cms.AttributeTable(signes)))
                .Build(new FabriqueSignature(signataire.Signer), signataire.Certificat);
            generateur.AddSignerInfoGenerator(info);
            generateur.AddCertificate(signataire.Certificat);
            CmsSignedData cms = generateur.Generate(new CmsProcessableByteArray(couvert), false);
            byte[] der = cms.GetEncoded("DER");
            if (der.Length > TailleContenu)
                throw new ErreurSdk(PDFErrorCode.PDF_E_BROKEN_DICT, "The signature does not fit in the reserved space.");
            byte[] hexa = latin1.GetBytes(BitConverter.ToString(der).Replace("-", ""));
            Buffer.BlockCopy(hexa, 0, octets, debut + 1, hexa.Length);
            return octets;
        }

        private static DateTime DateSignature(string date)
        {
            if (!string.IsNullOrEmpty(date))
            {
                string d = date.StartsWith("D:", StringComparison.Ordinal) ? date.Substring(2) : date;
                DateTime lue;
                if (d.Length >= 14 && DateTime.TryParseExact(d.Substring(0, 14), "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out lue))
                    return lue;
            }
            return DateTime.Now;
        }

        /// <summary>Le certificat désigné et la façon de signer avec sa clé</summary>
        private sealed class Signataire
        {
            internal BcCertificat Certificat;
            internal string Nom;
            internal Func<byte[], byte[]> Signer;
        }

        private Signataire TrouverSignataire(Signature signature)
        {
            string empreinte = (signature.SignerFingerprintStr ?? "").Replace(" ", "").ToUpperInvariant();
            if (empreinte.Length == 0)
                throw new ErreurSdk(PDFErrorCode.SIG_E_CERT_NOT_FOUND, "No signer fingerprint given.");
            if (!string.IsNullOrEmpty(signature.Provider))
            {
                if (_session == null || _session.Fournisseur != signature.Provider)
                    BeginSessionOuEchec(signature.Provider);
                return _session.Signataire(empreinte);
            }
            X509Store magasin = new X509Store("MY", StoreLocation.CurrentUser);
            magasin.Open(OpenFlags.ReadOnly);
            try
            {
                X509Certificate2 trouve = magasin.Certificates.Cast<X509Certificate2>()
                    .FirstOrDefault(c => string.Equals(c.Thumbprint, empreinte, StringComparison.OrdinalIgnoreCase) && c.HasPrivateKey);
                if (trouve == null)
                    throw new ErreurSdk(PDFErrorCode.SIG_E_CERT_NOT_FOUND, "No certificate with a private key has the fingerprint " + empreinte + " in the store MY.");
                RSA rsa = trouve.PrivateKey as RSA;
                if (rsa == null)
                    throw new ErreurSdk(PDFErrorCode.SIG_E_CERT_NOT_FOUND, "The private key of the certificate " + empreinte + " is not an RSA key.");
                return new Signataire
                {
                    Certificat = new Org.BouncyCastle.X509.X509CertificateParser().ReadCertificate(trouve.RawData),
                    Nom = trouve.GetNameInfo(X509NameType.SimpleName, false),
                    Signer = donnees => rsa.SignData(donnees, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1)
                };
            }
            finally
            {
                magasin.Close();
            }
        }

        private void BeginSessionOuEchec(string fournisseur)
        {
            EndSession();
            _session = SessionPkcs11.Ouvrir(fournisseur);
        }

        /// <summary>Session connectée d'un token PKCS#11</summary>
        private sealed class SessionPkcs11 : IDisposable
        {
            internal string Fournisseur;
            private IPkcs11Library _bibliotheque;
            private ISession _session;

            internal static SessionPkcs11 Ouvrir(string fournisseur)
            {
                string[] parties = (fournisseur ?? "").Split(';');
                string chemin = parties[0];
                string slot = parties.Length > 1 ? parties[1] : "";
                string pin = parties.Length > 2 ? string.Join(";", parties.Skip(2)) : "";
                SessionPkcs11 s = new SessionPkcs11 { Fournisseur = fournisseur };
                try
                {
                    Pkcs11InteropFactories fabriques = new Pkcs11InteropFactories();
                    try
                    {
                        s._bibliotheque = fabriques.Pkcs11LibraryFactory.LoadPkcs11Library(fabriques, chemin, AppType.MultiThreaded, InitType.WithFunctionList);
                    }
                    catch (Exception ex)
                    {
                        throw new ErreurSdk(PDFErrorCode.SIG_E_PROVIDER, "Cannot load the PKCS#11 library " + chemin + ": " + ex.Message);
                    }
                    List<ISlot> slots = s._bibliotheque.GetSlotList(SlotsType.WithTokenPresent);
                    ISlot choisi = null;
                    foreach (ISlot candidat in slots)
                    {
                        if (slot.Length > 0 && candidat.SlotId.ToString(CultureInfo.InvariantCulture) != slot)
                            continue;
                        try
                        {
                            if (candidat.GetTokenInfo().TokenFlags.TokenInitialized)
                            {
                                choisi = candidat;
                                break;
                            }
                        }
                        catch (Pkcs11Exception)
                        {
                            // slot sans token reconnu
                        }
                    }
                    if (choisi == null)
                        throw new ErreurSdk(PDFErrorCode.SIG_E_PROVIDER, "No initialised token in " + chemin + (slot.Length > 0 ? " slot " + slot : ""));
                    s._session = choisi.OpenSession(SessionType.ReadOnly);
                    try
                    {
                        s._session.Login(CKU.CKU_USER, pin);
                    }
                    catch (Pkcs11Exception ex) when (ex.RV == CKR.CKR_USER_ALREADY_LOGGED_IN)
                    {
                    }
                    catch (Pkcs11Exception ex) when (ex.RV == CKR.CKR_PIN_INCORRECT || ex.RV == CKR.CKR_PIN_LEN_RANGE || ex.RV == CKR.CKR_PIN_INVALID || ex.RV == CKR.CKR_PIN_LOCKED || ex.RV == CKR.CKR_ARGUMENTS_BAD)
                    {
                        throw new ErreurSdk(PDFErrorCode.SIG_E_PIN_INCORRECT, "The token refused the PIN (" + ex.RV + ").");
                    }
                    return s;
                }
                catch
                {
                    s.Dispose();
                    throw;
                }
            }

            /// <summary>Certificat du token d'empreinte donnée et sa clé privée (même CKA_ID)</summary>
            internal Signataire Signataire(string empreinte)
            {
                List<IObjectAttribute> modele = new List<IObjectAttribute>
                {
                    _session.Factories.ObjectAttributeFactory.Create(CKA.CKA_CLASS, CKO.CKO_CERTIFICATE),
                    _session.Factories.ObjectAttributeFactory.Create(CKA.CKA_CERTIFICATE_TYPE, CKC.CKC_X_509)
                };
                foreach (IObjectHandle h in _session.FindAllObjects(modele))
                {
                    List<IObjectAttribute> a = _session.GetAttributeValue(h, new List<CKA> { CKA.CKA_VALUE, CKA.CKA_ID, CKA.CKA_LABEL });
                    byte[] der = a[0].GetValueAsByteArray();
                    string sha1;
                    using (SHA1 algo = SHA1.Create())
                        sha1 = BitConverter.ToString(algo.ComputeHash(der)).Replace("-", "");
                    if (sha1 != empreinte)
                        continue;
                    byte[] id = a[1].GetValueAsByteArray();
                    List<IObjectAttribute> cle = new List<IObjectAttribute>
                    {
                        _session.Factories.ObjectAttributeFactory.Create(CKA.CKA_CLASS, CKO.CKO_PRIVATE_KEY),
                        _session.Factories.ObjectAttributeFactory.Create(CKA.CKA_ID, id)
                    };
                    IObjectHandle cleH = _session.FindAllObjects(cle).FirstOrDefault();
                    if (cleH == null)
                        throw new ErreurSdk(PDFErrorCode.SIG_E_CERT_NOT_FOUND, "The token has no private key for the certificate " + empreinte + ".");
                    ISession session = _session;
                    BcCertificat bc = new Org.BouncyCastle.X509.X509CertificateParser().ReadCertificate(der);
                    return new Signataire
                    {
                        Certificat = bc,
                        Nom = a[2].GetValueAsString(),
                        Signer = donnees => session.Sign(session.Factories.MechanismFactory.Create(CKM.CKM_SHA256_RSA_PKCS), cleH, donnees)
                    };
                }
                throw new ErreurSdk(PDFErrorCode.SIG_E_CERT_NOT_FOUND, "No certificate with the fingerprint " + empreinte + " on the token.");
            }

            public void Dispose()
            {
                try { _session?.Logout(); } catch (Pkcs11Exception) { }
                _session?.Dispose();
                _bibliotheque?.Dispose();
                _session = null;
                _bibliotheque = null;
            }
        }

        /// <summary>Fabrique de signatures SHA-256/RSA pour BouncyCastle qui confie le calcul à la clé désignée</summary>
        private sealed class FabriqueSignature : ISignatureFactory
        {
            private readonly Func<byte[], byte[]> _signer;

            internal FabriqueSignature(Func<byte[], byte[]> signer)
            {
                _signer = signer;
            }

            public object AlgorithmDetails
            {
                get { return new AlgorithmIdentifier(PkcsObjectIdentifiers.Sha256WithRsaEncryption, DerNull.Instance); }
            }

            public IStreamCalculator<IBlockResult> CreateCalculator()
            {
                return new Calcul(_signer);
            }

            private sealed class Calcul : IStreamCalculator<IBlockResult>
            {
                private readonly MemoryStream _flux = new MemoryStream();
                private readonly Func<byte[], byte[]> _signer;

                internal Calcul(Func<byte[], byte[]> signer)
                {
                    _signer = signer;
                }

                public Stream Stream
                {
                    get { return _flux; }
                }

                public IBlockResult GetResult()
                {
                    return new Resultat(_signer(_flux.ToArray()));
                }
            }

            private sealed class Resultat : IBlockResult
            {
                private readonly byte[] _valeur;

                internal Resultat(byte[] valeur)
                {
                    _valeur = valeur;
                }

                public byte[] Collect()
                {
                    return (byte[])_valeur.Clone();
                }

                public int Collect(byte[] destination, int decalage)
                {
                    Buffer.BlockCopy(_valeur, 0, destination, decalage, _valeur.Length);
                    return _valeur.Length;
                }

                public int GetMaxResultLength()
                {
                    return _valeur.Length;
                }
            }
        }

        // --- tampons pdfstamp ---

        private static void PoserTampons(PdfDocument document, string fichierXml)
        {
            XDocument xml = XDocument.Load(fichierXml);
            foreach (XElement tampon in xml.Root.Elements().Where(e => e.Name.LocalName == "stamp"))
            {
                string[] pos = ((string)tampon.Attribute("relativepos") ?? "0 0").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                double x = pos.Length > 0 ? double.Parse(pos[0], CultureInfo.InvariantCulture) : 0;
                double y = pos.Length > 1 ? double.Parse(pos[1], CultureInfo.InvariantCulture) : 0;
                string align = (string)tampon.Attribute("align") ?? "";
                foreach (int n in PagesDuTampon((string)tampon.Attribute("page"), document.PageCount))
                {
                    PdfPage page = document.Pages[n - 1];
                    using (XGraphics g = XGraphics.FromPdfPage(page, XGraphicsPdfPageOptions.Append))
                    {
                        foreach (XElement contenu in tampon.Elements())
                        {
                            if (contenu.Name.LocalName == "image")
                            {
                                string[] r = ((string)contenu.Attribute("rect") ?? "0 0 0 0").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                                double l = double.Parse(r[2], CultureInfo.InvariantCulture), h = double.Parse(r[3], CultureInfo.InvariantCulture);
                                using (XImage image = XImage.FromFile((string)contenu.Attribute("filename")))
                                {
                                    XPoint coin = Coin(page, x, y, l, h, align);
                                    g.DrawImage(image, coin.X, coin.Y, l, h);
                                }
                            }
                            else if (contenu.Name.LocalName == "text")
                            {
                                PreparerPolices();
                                double taille = double.Parse((string)contenu.Attribute("size") ?? "8", CultureInfo.InvariantCulture);
                                XFont police = new XFont((string)contenu.Attribute("font") ?? "Arial", taille);
                                XSize mesure = g.MeasureString(contenu.Value, police);
                                XPoint coin = Coin(page, x, y, mesure.Width, mesure.Height, align);
                                g.DrawString(contenu.Value, police, XBrushes.Black, new XRect(coin.X, coin.Y, mesure.Width, mesure.Height), XStringFormats.TopLeft);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>Pages (de 1 à n) : "first", "last", "all" ou une liste "1,3"</summary>
        private static IEnumerable<int> PagesDuTampon(string pages, int nombre)
        {
            pages = (pages ?? "").Trim().ToLowerInvariant();
            if (pages == "first")
                return new[] { 1 };
            if (pages == "last")
                return new[] { nombre };
            if (pages == "all" || pages.Length == 0)
                return Enumerable.Range(1, nombre);
            return pages.Split(',').Select(p => int.Parse(p.Trim(), CultureInfo.InvariantCulture)).Where(p => p >= 1 && p <= nombre).Distinct();
        }

        /// <summary>
        /// Coin haut gauche (repère XGraphics) : x positif depuis la gauche, négatif depuis la droite ; y positif depuis le
        /// bas, négatif depuis le haut ; "center" centre horizontalement, "middle" verticalement
        /// </summary>
        private static XPoint Coin(PdfPage page, double x, double y, double l, double h, string align)
        {
            double largeurPage = page.Width.Point, hauteurPage = page.Height.Point;
            double gauche = x >= 0 ? x : largeurPage + x - l;
            double haut = y >= 0 ? hauteurPage - y - h : -y;
            if (align.Contains("center"))
                gauche = (largeurPage - l) / 2;
            if (align.Contains("middle"))
                haut = (hauteurPage - h) / 2;
            return new XPoint(gauche, haut);
        }

        private static void PreparerPolices()
        {
            if (GlobalFontSettings.FontResolver == null && !GlobalFontSettings.UseWindowsFontsUnderWindows)
            {
                try
                {
                    GlobalFontSettings.FontResolver = new PolicesDejaVu();
                }
                catch (InvalidOperationException)
                {
                    // déjà fixé ailleurs
                }
            }
        }

        /// <summary>Toute police demandée est rendue par DejaVu Sans (Debian fonts-dejavu-core)</summary>
        private sealed class PolicesDejaVu : IFontResolver
        {
            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
            {
                // Family and italic are ignored, so every stamp text comes out in DejaVu Sans or
                // DejaVu Sans Bold. The SDK instead draws with the font that the pdfstamp font
                // attribute names.
                return new FontResolverInfo(isBold ? "DejaVuSans-Bold" : "DejaVuSans");
            }

            public byte[] GetFont(string faceName)
            {
                return File.ReadAllBytes("/usr/share/fonts/truetype/dejavu/" + faceName + ".ttf");
            }
        }
    }
}
