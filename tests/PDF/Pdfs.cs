/*
 * Builds the PDF fixtures used by the tests with PDFsharp; each builder returns the path it wrote,
 * so calls can be chained. Pages and Numerotees write pages of text, and AvecImage draws a small
 * PNG. Protege, Signe, Certifie and Abime each open an existing file and write a changed copy;
 * Certifie expects a file made by Signe. Signe uses the nested Signataire, which creates an RSA
 * key and self-signed certificate with BouncyCastle and returns a detached CMS signature, and
 * Cadre, which draws the visible signature box. Facture writes a Factur-X XML file, and Xmp reads
 * a catalog's XMP metadata back.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Utilities.Collections;
using Org.BouncyCastle.X509;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Annotations;
using PdfSharp.Pdf.IO;
using PdfSharp.Pdf.Signatures;

namespace BRIDATO.Tests.PDF
{
    /// <summary>
    /// Les PDF des tests, faits avec PDFsharp : pages de texte (Helvetica), image, mot de passe, signature
    /// (CMS BouncyCastle, certificat autosigné), certification, fichier abîmé, facture Factur-X
    /// </summary>
    internal static class Pdfs
    {
        /// <summary>Une page par texte donné</summary>
        public static string Pages(string chemin, params string[] textes)
        {
            PdfDocument document = new PdfDocument();
            foreach (string texte in textes)
            {
                PdfPage page = document.AddPage();
                // Each page gets its own Type1 Helvetica font dictionary. Helvetica is one of the
                // standard PDF fonts, so no font program has to be embedded.
                PdfDictionary police = new PdfDictionary(document);
                police.Elements["/Type"] = new PdfName("/Font");
                police.Elements["/Subtype"] = new PdfName("/Type1");
                police.Elements["/BaseFont"] = new PdfName("/Helvetica");
                // Registering the dictionary as an indirect object gives it the Reference used as
                // /F1 in the page resources.
                document.Internals.AddObject(police);
                PdfDictionary polices = new PdfDictionary(document);
                polices.Elements["/F1"] = police.Reference;
                page.Resources.Elements["/Font"] = polices;
                // Content stream: begin text, select /F1 at 24 points, move to (72, 720), one inch
                // from the left and ten inches up, show the text, end text. The text goes
                // unescaped into a literal string and is ASCII-encoded, so it should avoid
                // parentheses, backslashes and non-ASCII characters.
                page.Contents.AppendContent().CreateStream(Encoding.ASCII.GetBytes("BT /F1 24 Tf 72 720 Td (" + texte + ") Tj ET"));
            }
            document.Save(chemin);
            return chemin;
        }

        /// <summary>Pages numérotées "Page 1" à "Page n"</summary>
        public static string Numerotees(string chemin, int nombre)
        {
            // For nombre = 3 the texts are "Page 1", "Page 2" and "Page 3". For 0 the document has
            // no pages.
            string[] textes = new string[nombre];
            for (int i = 0; i < nombre; i++)
                textes[i] = "Page " + (i + 1);
            return Pages(chemin, textes);
        }

        /// <summary>Image PNG rouge de 4 x 3 pixels</summary>
        public static byte[] Png()
        {
            return Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAQAAAADCAIAAAA7ljmRAAAAEElEQVR4nGM4IScHRww4OQD1xwwxB+utmQAAAABJRU5ErkJggg==");
        }

        /// <summary>Une page avec l'image PNG posée sur 72 x 54 points (72 points par pouce)</summary>
        public static string AvecImage(string chemin)
        {
            PdfDocument document = new PdfDocument();
            PdfPage page = document.AddPage();
            // XGraphics measures from the top-left corner. 72 x 54 points is 1 x 0.75 inch, the
            // same 4:3 ratio as the 4 x 3 pixel image.
            using (XGraphics dessin = XGraphics.FromPdfPage(page))
            using (XImage image = XImage.FromStream(new MemoryStream(Png())))
                dessin.DrawImage(image, 100, 100, 72, 54);
            document.Save(chemin);
            return chemin;
        }

        /// <summary>Copie protégée par un mot de passe à l'ouverture</summary>
        public static string Protege(string source, string chemin, string motDePasse)
        {
            // Modify mode is required to save the reopened document.
            PdfDocument document = PdfReader.Open(source, PdfDocumentOpenMode.Modify);
            document.SecuritySettings.UserPassword = motDePasse;
            // The owner password is the user password plus a suffix, so "abc" gives
            // "abc-proprietaire".
            document.SecuritySettings.OwnerPassword = motDePasse + "-proprietaire";
            document.Save(chemin);
            return chemin;
        }

        /// <summary>Copie signée (signature CMS détachée, visible sur la première page)</summary>
        public static string Signe(string source, string chemin)
        {
            PdfDocument document = PdfReader.Open(source, PdfDocumentOpenMode.Modify);
            // The signature appears on the first page in a 200 x 50 point box at (36, 36). Cadre
            // draws only a rectangle, so no font has to be resolved.
            DigitalSignatureHandler.ForDocument(document, new Signataire(), new DigitalSignatureOptions
            {
                Reason = "Accord",
                Location = "Lyon",
                PageIndex = 0,
                Rectangle = new XRect(36, 36, 200, 50),
                AppearanceHandler = new Cadre()
            });
            document.Save(chemin);
            return chemin;
        }

        /// <summary>
        /// Copie d'un document signé dont la signature certifie (référence /DocMDP, P = 2, citée par /Perms) ;
        /// la réécriture rend l'empreinte fausse, seule la structure compte ici
        /// </summary>
        public static string Certifie(string signe, string chemin)
        {
            PdfDocument document = PdfReader.Open(signe, PdfDocumentOpenMode.Modify);
            // Takes the first entry of /Fields, which in a file from Signe is the signature field,
            // and reads its /V signature dictionary.
            PdfDictionary champ = document.AcroForm.Elements.GetArray("/Fields").Elements.GetDictionary(0);
            PdfDictionary valeur = champ.Elements.GetDictionary("/V");
            PdfDictionary parametres = new PdfDictionary(document);
            parametres.Elements["/Type"] = new PdfName("/TransformParams");
            // The /P value and /V 1.2 are the DocMDP transform parameters the certification
            // structure refers to.
            parametres.Elements["/P"] = new PdfInteger(2);
            parametres.Elements["/V"] = new PdfName("/1.2");
            PdfDictionary reference = new PdfDictionary(document);
            reference.Elements["/Type"] = new PdfName("/SigRef");
            reference.Elements["/TransformMethod"] = new PdfName("/DocMDP");
            reference.Elements["/TransformParams"] = parametres;
            PdfArray references = new PdfArray(document);
            references.Elements.Add(reference);
            valeur.Elements["/Reference"] = references;
            PdfDictionary permissions = new PdfDictionary(document);
            // /Perms /DocMDP points by indirect reference to that same signature dictionary.
            permissions.Elements["/DocMDP"] = valeur.Reference;
            document.Internals.Catalog.Elements["/Perms"] = permissions;
            document.Save(chemin);
            return chemin;
        }

        /// <summary>Copie abîmée : des octets insérés après l'en-tête décalent tous les objets de la table xref</summary>
        public static string Abime(string source, string chemin)
        {
            byte[] octets = File.ReadAllBytes(source);
            // ISO-8859-1 maps each byte to exactly one character and back, so binary streams
            // survive the round trip and string positions equal byte offsets.
            string texte = Encoding.GetEncoding("ISO-8859-1").GetString(octets);
            // Text inserted before the first object moves every object after it, so the xref
            // offsets no longer match. If "1 0 obj" is absent the index is -1 and Substring
            // throws.
            int premier = texte.IndexOf("1 0 obj", StringComparison.Ordinal);
            texte = texte.Substring(0, premier) + "% octets inseres par une copie defectueuse\n" + texte.Substring(premier);
            File.WriteAllBytes(chemin, Encoding.GetEncoding("ISO-8859-1").GetBytes(texte));
            return chemin;
        }

        /// <summary>Facture Factur-X BASIC minimale (CII)</summary>
        public static string Facture(string chemin)
        {
            // UTF8Encoding(false) writes no byte order mark, so the file starts directly with the
            // XML declaration.
            File.WriteAllText(chemin,
                "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
                "<rsm:CrossIndustryInvoice xmlns:rsm=\"urn:un:unece:uncefact:data:standard:CrossIndustryInvoice:100\" xmlns:ram=\"urn:un:unece:uncefact:data:standard:ReusableAggregateBusinessInformationEntity:100\">\n" +
                "<rsm:ExchangedDocumentContext><ram:GuidelineSpecifiedDocumentContextParameter><ram:ID>urn:cen.eu:en16931:2017#compliant#urn:factur-x.eu:1p0:basic</ram:ID></ram:GuidelineSpecifiedDocumentContextParameter></rsm:ExchangedDocumentContext>\n" +
                "<rsm:ExchangedDocument><ram:ID>FA-2024-0042</ram:ID><ram:TypeCode>380</ram:TypeCode></rsm:ExchangedDocument>\n" +
                "</rsm:CrossIndustryInvoice>\n", new UTF8Encoding(false));
            return chemin;
        }

        /// <summary>Métadonnées XMP du catalogue d'un PDF</summary>
        public static string Xmp(string chemin)
        {
            PdfDocument document = PdfReader.Open(chemin, PdfDocumentOpenMode.Import);
            PdfDictionary meta = document.Internals.Catalog.Elements.GetDictionary("/Metadata");
            // Returns an empty string when the catalog has no /Metadata. UnfilteredValue gives the
            // stream bytes with their filters decoded.
            return meta == null ? "" : Encoding.UTF8.GetString(meta.Stream.UnfilteredValue);
        }

        /// <summary>Apparence de la signature sans texte (pas de police à résoudre)</summary>
        private sealed class Cadre : IAnnotationAppearanceHandler
        {
            public void DrawAppearance(XGraphics dessin, XRect cadre)
            {
                dessin.DrawRectangle(XPens.DarkBlue, cadre);
            }
        }

        /// <summary>Signature CMS détachée SHA-256 par une clé RSA et un certificat autosigné faits par BouncyCastle</summary>
        private sealed class Signataire : IDigitalSigner
        {
            private readonly AsymmetricCipherKeyPair _cles;
            private readonly X509Certificate _certificat;

            public Signataire()
            {
                RsaKeyPairGenerator generateur = new RsaKeyPairGenerator();
                // A new 2048-bit key pair is generated for each Signataire, so each Signe call
                // signs with a different key.
                generateur.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
                _cles = generateur.GenerateKeyPair();
                X509Name nom = new X509Name("CN=Cabinet BRIDATO Test");
                X509V3CertificateGenerator certificat = new X509V3CertificateGenerator();
                // Issuer and subject share one name, making the certificate self-signed. Validity
                // starts a day back to absorb clock differences and runs for a year.
                certificat.SetSerialNumber(BigInteger.One);
                certificat.SetIssuerDN(nom);
                certificat.SetSubjectDN(nom);
                certificat.SetNotBefore(DateTime.UtcNow.AddDays(-1));
                certificat.SetNotAfter(DateTime.UtcNow.AddYears(1));
                certificat.SetPublicKey(_cles.Public);
                _certificat = certificat.Generate(new Asn1SignatureFactory("SHA256WithRSA", _cles.Private));
            }

            public string CertificateName => "Cabinet BRIDATO Test";

            /// <summary>
            /// 8192 bytes are reserved in the file for the signature, so the encoded CMS must not
            /// be larger.
            /// </summary>
            public Task<int> GetSignatureSizeAsync() => Task.FromResult(8192);

            public Task<byte[]> GetSignatureAsync(Stream contenu)
            {
                MemoryStream octets = new MemoryStream();
                byte[] tampon = new byte[8192];
                int lus;
                // Reads the whole signed byte range into memory before signing.
                while ((lus = contenu.Read(tampon, 0, tampon.Length)) > 0)
                    octets.Write(tampon, 0, lus);
                CmsSignedDataGenerator generateur = new CmsSignedDataGenerator();
                generateur.AddSigner(_cles.Private, _certificat, CmsSignedGenerator.DigestSha256);
                generateur.AddCertificates(CollectionUtilities.CreateStore(new[] { _certificat }));
                // Passing false to Generate makes the signature detached: the content is hashed
                // with SHA-256 but not embedded, and the certificate store goes in with it.
                return Task.FromResult(generateur.Generate(new CmsProcessableByteArray(octets.ToArray()), false).GetEncoded());
            }
        }
    }
}
