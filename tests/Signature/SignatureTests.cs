/*
 * xUnit tests that drive ProxySign against a SoftHSM2 token and a software certificate, then check
 * the signed PDFs with BouncyCastle. The JetonEtMagasin fixture runs a bash script to build the
 * token if jeton.der is missing and points libsofthsm2 at its config. It adds both certificates to
 * the CurrentUser MY store, writes the software key into the Mono key container, and undoes the
 * store and key changes in Dispose. CollectionSignature shares one fixture across the collection
 * with parallelization off, so tests see that state one at a time. Each SignatureTests instance
 * writes its PDFs into its own temporary directory, and Verifier checks the CMS signature over the
 * /ByteRange.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using BRIDATO.Sign;
using BRIDATO.Sign.Enum;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Cms;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using ProxyWdl;
using Xunit;

namespace BRIDATO.Tests.Signature
{
    /// <summary>
    /// Le token softhsm2 de scripts/softhsm (fait s'il manque) et, dans le magasin "MY" de l'utilisateur (Mono :
    /// ~/.config/.mono/certs), le certificat logiciel avec sa clé et le certificat du token sans clé ; retirés à la fin
    /// </summary>
    public class JetonEtMagasin : IDisposable
    {
        /// <summary>
        /// The middleware path passed to ProxySign in every token test; Pin is the only value the
        /// token signing test expects to succeed.
        /// </summary>
        public const string Bibliotheque = "/usr/lib/softhsm/libsofthsm2.so";
        public const string Pin = "1234";
        public readonly string Dossier;
        public readonly X509Certificate2 Logiciel;
        public readonly X509Certificate2 Jeton;

        public JetonEtMagasin()
        {
            // BRIDATO_SOFTHSM_DIR overrides the directory; jeton.der is the marker that the script
            // already ran, so later runs reuse the token.
            Dossier = Environment.GetEnvironmentVariable("BRIDATO_SOFTHSM_DIR") ?? "/tmp/bridato-softhsm";
            if (!File.Exists(Path.Combine(Dossier, "jeton.der")))
            {
                string script = Racine("scripts/softhsm");
                // A nonzero exit fails the fixture's construction, and with it every test in the
                // collection.
                Process p = Process.Start(new ProcessStartInfo("bash", script) { UseShellExecute = false });
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
            }
            // lue par libsofthsm2 à son initialisation
            Environment.SetEnvironmentVariable("SOFTHSM2_CONF", Path.Combine(Dossier, "softhsm2.conf"));
            // Exportable is required because the constructor exports the private parameters into
            // the Mono container below.
            Logiciel = new X509Certificate2(Path.Combine(Dossier, "logiciel.pfx"), "bridato", X509KeyStorageFlags.Exportable | X509KeyStorageFlags.PersistKeySet);
            // A DER file holds only the certificate, so this object has no private key; signing
            // with it must go through the token.
            Jeton = new X509Certificate2(Path.Combine(Dossier, "jeton.der"));
            // Both thumbprints are later looked up through ProxySign, so both certificates must be
            // in this store before any test runs.
            X509Store magasin = new X509Store("MY", StoreLocation.CurrentUser);
            magasin.Open(OpenFlags.ReadWrite);
            magasin.Add(Logiciel);
            magasin.Add(Jeton);
            magasin.Close();
            // Mono garde la clé d'un certificat du magasin dans le conteneur CSP (~/.config/.mono/keypairs) nommé par
            // l'empreinte SHA-256 (algorithme de la signature du certificat) de sa partie à signer ; X509Store.Add ne l'y met pas
            using (RSACryptoServiceProvider cle = new RSACryptoServiceProvider(ConteneurMono()))
            {
                // PersistKeyInCsp après l'import : c'est lui qui écrit la clé du conteneur
                cle.ImportParameters(((RSA)Logiciel.PrivateKey).ExportParameters(true));
                cle.PersistKeyInCsp = true;
            }
        }

        /// <summary>
        /// The container name is the SHA-256 of the TBS bytes as uppercase hex: BitConverter gives
        /// "AB-CD-…", and removing the dashes leaves 64 characters. The constructor and Dispose
        /// both call this, so they address the same container.
        /// </summary>
        private CspParameters ConteneurMono()
        {
            byte[] tbs = new Org.BouncyCastle.X509.X509CertificateParser().ReadCertificate(Logiciel.RawData).GetTbsCertificate();
            using (SHA256 sha = SHA256.Create())
                return new CspParameters { KeyContainerName = BitConverter.ToString(sha.ComputeHash(tbs)).Replace("-", "") };
        }

        /// <summary>
        /// Walks from the test binaries' directory up to the root and returns the first ancestor
        /// that contains the relative path; if none does, it returns a fixed prefix without
        /// checking that it exists.
        /// </summary>
        private static string Racine(string relatif)
        {
            for (DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); d != null; d = d.Parent)
            {
                if (File.Exists(Path.Combine(d.FullName, relatif)))
                    return Path.Combine(d.FullName, relatif);
            }
            return "/work/main/" + relatif;
        }

        /// <summary>
        /// Removes by thumbprint, so entries added by other means with the same thumbprint go too.
        /// The files in Dossier are left in place so that later runs skip the script.
        /// </summary>
        public void Dispose()
        {
            X509Store magasin = new X509Store("MY", StoreLocation.CurrentUser);
            magasin.Open(OpenFlags.ReadWrite);
            // ToList takes a snapshot first, so the store's collection is not enumerated while
            // entries are removed from it.
            foreach (X509Certificate2 c in magasin.Certificates.Cast<X509Certificate2>().Where(c => c.Thumbprint == Logiciel.Thumbprint || c.Thumbprint == Jeton.Thumbprint).ToList())
                magasin.Remove(c);
            magasin.Close();
            using (RSACryptoServiceProvider cle = new RSACryptoServiceProvider(ConteneurMono()))
            {
                // Turning persistence off before Clear makes disposal delete the container instead
                // of keeping it.
                cle.PersistKeyInCsp = false;
                cle.Clear();
            }
        }
    }

    /// <summary>
    /// One JetonEtMagasin is created for all classes in this collection, and these tests never run
    /// in parallel with each other, since they share the user store and the token.
    /// </summary>
    [CollectionDefinition("Signature", DisableParallelization = true)]
    public class CollectionSignature : ICollectionFixture<JetonEtMagasin>
    {
    }

    [Collection("Signature")]
    public class SignatureTests : IDisposable
    {
        private readonly JetonEtMagasin _f;
        private readonly DirectoryInfo _dossier;

        /// <summary>
        /// xUnit injects the shared fixture; the constructor and Dispose run around each test, so
        /// every test gets a fresh directory.
        /// </summary>
        public SignatureTests(JetonEtMagasin f)
        {
            _f = f;
            // The "N" format gives 32 hex digits without dashes, so the directory name is unique
            // per test instance.
            _dossier = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "signature_" + Guid.NewGuid().ToString("N")));
        }

        public void Dispose()
        {
            _dossier.Delete(true);
        }

        /// <summary>
        /// Each page gets one filled rectangle; pages defaults to 1, and S3 asks for 2 so that the
        /// first and last pages differ.
        /// </summary>
        private string NouveauPdf(string nom, int pages = 1)
        {
            string chemin = Path.Combine(_dossier.FullName, nom);
            PdfDocument document = new PdfDocument();
            for (int i = 0; i < pages; i++)
            {
                PdfPage page = document.AddPage();
                using (XGraphics g = XGraphics.FromPdfPage(page))
                    g.DrawRectangle(XBrushes.SteelBlue, 50, 50, 200, 100);
            }
            document.Save(chemin);
            return chemin;
        }

        /// <summary>
        /// Each call returns a new proxy with the SoftHSM middleware registered; no state carries
        /// over between tests through the proxy.
        /// </summary>
        private ProxySign ProxyAvecJeton()
        {
            ProxySign proxy = new ProxySign();
            proxy.utiliseMiddleware(JetonEtMagasin.Bibliotheque, true, "softhsm2");
            return proxy;
        }

        /// <summary>Vérifie la signature CMS sur la plage /ByteRange ; rend le certificat signataire et le texte du PDF</summary>
        private static X509Certificate2 Verifier(string chemin, out string texte)
        {
            byte[] octets = File.ReadAllBytes(chemin);
            // ISO-8859-1 maps each byte to exactly one character, so string offsets equal byte
            // offsets, which the Substring below depends on.
            texte = Encoding.GetEncoding("ISO-8859-1").GetString(octets);
            // Last picks the final /ByteRange in the file; Last throws if the file has none.
            Match m = Regex.Matches(texte, @"/ByteRange\s*\[\s*(\d+)\s+(\d+)\s+(\d+)\s+(\d+)\s*\]").Cast<Match>().Last();
            int[] br = Enumerable.Range(1, 4).Select(i => int.Parse(m.Groups[i].Value)).ToArray();
            // The second covered range must reach the end of the file.
            Assert.Equal(octets.Length, br[2] + br[3]);
            // For a ByteRange of [0 100 200 50], this joins bytes 0–99 and 200–249 of a 250-byte
            // file.
            byte[] couvert = octets.Take(br[1]).Concat(octets.Skip(br[2]).Take(br[3])).ToArray();
            // The gap holds "<hex>"; for the example, the substring starts at 101 with length 98,
            // which drops the '<' at offset 100 and the '>' at 199.
            string hexa = texte.Substring(br[1] + 1, br[2] - br[1] - 2);
            // Reads two hex digits per byte; an odd trailing digit is ignored.
            byte[] der = Enumerable.Range(0, hexa.Length / 2).Select(i => Convert.ToByte(hexa.Substring(i * 2, 2), 16)).ToArray();
            // le DER de la signature, sans le remplissage de zéros de la réserve
            Asn1Object contenu = new Asn1InputStream(der).ReadObject();
            // The covered bytes are passed as detached content, so Verify checks the signature
            // against exactly those bytes.
            CmsSignedData cms = new CmsSignedData(new CmsProcessableByteArray(couvert), Org.BouncyCastle.Asn1.Cms.ContentInfo.GetInstance(contenu));
            // Single makes the check fail unless there is exactly one signer, and likewise exactly
            // one matching embedded certificate.
            SignerInformation signataire = cms.GetSignerInfos().GetSigners().Cast<SignerInformation>().Single();
            Org.BouncyCastle.X509.X509Certificate cert = cms.GetCertificates().EnumerateMatches(signataire.SignerID).Single();
            Assert.True(signataire.Verify(cert));
            // Returned as an X509Certificate2 so that callers can compare thumbprints with the
            // fixture's certificates.
            return new X509Certificate2(cert.GetEncoded());
        }

        [Fact]
        public void S1_MiddlewareSoftHsmAccepte()
        {
            // Checks both the static and the instance form, then that registration itself does not
            // throw.
            Assert.True(ProxySign.isInterop(JetonEtMagasin.Bibliotheque, "softhsm2"));
            Assert.True(new ProxySign.BRIDATOProxyMiddleware(JetonEtMagasin.Bibliotheque, true, "softhsm2").isInterop());
            ProxyAvecJeton();
        }

        [Fact]
        public void S1_BibliothequeNonPkcs11Refusee()
        {
            // libz is a real shared library that is not PKCS#11. First throws if no libz exists
            // under this multiarch directory.
            string pasPkcs11 = Directory.GetFiles("/usr/lib/x86_64-linux-gnu", "libz.so*").First();
            Assert.False(ProxySign.isInterop(pasPkcs11, "libz"));
            Assert.False(ProxySign.isInterop("/nulle/part/lib.so", "absent"));
            // Any exception type passes; only the message text is checked.
            Exception ex = Assert.ThrowsAny<Exception>(() => new ProxySign().utiliseMiddleware(pasPkcs11, true, "libz"));
            Assert.Contains("n'est pas un middleware valide", ex.Message);
        }

        [Fact]
        public void S2_CertificatsLogicielEtJeton()
        {
            ProxySign proxy = ProxyAvecJeton();
            // Single means the software certificate must be listed exactly once, with no error
            // text and no authentication required.
            BRIDATOCertificate logiciel = proxy.recupereCertificatsLogiciels().Single(c => c.thumbprint == _f.Logiciel.Thumbprint);
            Assert.Equal("", logiciel.erreur);
            Assert.False(logiciel.isNecessaryAuthentification());
            // The token must expose exactly one certificate, the fixture's token certificate, and
            // signing with it needs authentication.
            BRIDATOCertificate jeton = proxy.recupereCertificatsDongles().Single();
            Assert.Equal(_f.Jeton.Thumbprint, jeton.thumbprint);
            Assert.Equal("Jeton BRIDATO", jeton.name);
            Assert.True(jeton.isNecessaryAuthentification());
            // sans middleware, plus de certificat de token
            proxy.resetMiddleWare();
            Assert.Empty(proxy.recupereCertificatsDongles());
        }

        [Fact]
        public void S3_ParametresAppliquesALaSignature()
        {
            ProxySign proxy = ProxyAvecJeton();
            string image = Path.Combine(_dossier.FullName, "tampon.png");
            // Writes a stamp image from a fixed base64 PNG.
            File.WriteAllBytes(image, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAQAAAAECAIAAAAmkwkpAAAAEElEQVR4nGP4z8AARwzEcQCukw/x0F8jngAAAABJRU5ErkJggg=="));
            proxy.definiParamEmpreinte(_f.Logiciel.Thumbprint);
            proxy.definiParamType(BRIDATOEnumSignature.CERTIFICATION);
            // Fourteen digits, which must appear verbatim as the PDF date "(D:…)".
            string horodatage = DateTime.Now.ToString("yyyyMMddHHmmss");
            proxy.definiParamHorodatage(horodatage);
            proxy.definiParamTamponVisuel(image, BRIDATOEnumPagination.LAST, BRIDATOEnumRelativePosition.BAS_DROITE, 40, 40);
            proxy.definiParamUser("lecteur");
            // Every setter above must leave errmsg empty.
            Assert.Equal("", proxy.errmsg);
            string sortie = Path.Combine(_dossier.FullName, "certifie.pdf");
            proxy.ajouteDocument(NouveauPdf("source.pdf", 2), sortie);
            proxy.signeDocuments();
            Assert.Equal("", proxy.errmsg + proxy.errmsgComplet);

            Verifier(sortie, out string texte);
            // Certification is expected to produce a DocMDP transform with permission level 2; the
            // \b keeps values such as /P 23 from matching.
            Assert.Matches(@"/TransformMethod\s*/DocMDP", texte);
            Assert.Matches(@"/P\s+2\b", texte);
            Assert.Contains("(D:" + horodatage + ")", texte);
            PdfDocument lu = PdfSharp.Pdf.IO.PdfReader.Open(sortie, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Import);
            // The stamp was placed on LAST, so only the second page should gain an XObject
            // resource.
            Assert.Null(lu.Pages[0].Resources.Elements.GetDictionary("/XObject"));
            Assert.NotNull(lu.Pages[1].Resources.Elements.GetDictionary("/XObject"));
        }

        [Fact]
        public void S3_EmpreinteInconnueOuAbsente()
        {
            ProxySign proxy = ProxyAvecJeton();
            // Setting the type before any thumbprint already reports an error.
            proxy.definiParamType(BRIDATOEnumSignature.SIGNATURE);
            Assert.NotEqual("", proxy.errmsg);
            // A thumbprint that matches no certificate is rejected when it is set, and signing
            // then fails with the generic message and writes no output.
            proxy.definiParamEmpreinte("00112233445566778899AABBCCDDEEFF00112233");
            Assert.NotEqual("", proxy.errmsg);
            proxy.ajouteDocument(NouveauPdf("a.pdf"), Path.Combine(_dossier.FullName, "b.pdf"));
            proxy.signeDocuments();
            Assert.Equal("Erreur lors de la signature du document", proxy.errmsg);
            Assert.False(File.Exists(Path.Combine(_dossier.FullName, "b.pdf")));

            // une empreinte vide après une empreinte connue est refusée, et l'ancien certificat n'est pas repris
            proxy.definiParamEmpreinte(_f.Logiciel.Thumbprint);
            proxy.definiParamEmpreinte("");
            Assert.NotEqual("", proxy.errmsg);
            // The empty thumbprint leaves no usable certificate, so no output is written.
            proxy.ajouteDocument(NouveauPdf("c.pdf"), Path.Combine(_dossier.FullName, "d.pdf"));
            proxy.signeDocuments();
            Assert.False(File.Exists(Path.Combine(_dossier.FullName, "d.pdf")));
        }

        [Fact]
        public void S4_SignatureLogicielleUnDocumentEtUnLot()
        {
            ProxySign proxy = ProxyAvecJeton();
            proxy.definiParamEmpreinte(_f.Logiciel.Thumbprint);
#pragma warning disable CS0618
            // CS0618 is suppressed because signeDocument is marked obsolete; this covers the
            // single-document path.
            proxy.signeDocument(NouveauPdf("seul.pdf"), Path.Combine(_dossier.FullName, "seul_signe.pdf"));
#pragma warning restore CS0618
            Assert.Equal("", proxy.errmsg + proxy.errmsgComplet);
            Assert.Equal(_f.Logiciel.Thumbprint, Verifier(Path.Combine(_dossier.FullName, "seul_signe.pdf"), out string texte).Thumbprint);
            // Without an explicit type, the signature must not be a certification.
            Assert.DoesNotMatch(@"/DocMDP", texte);

            proxy.ajouteDocument(NouveauPdf("l1.pdf"), Path.Combine(_dossier.FullName, "l1_signe.pdf"));
            proxy.ajouteDocument(NouveauPdf("l2.pdf"), Path.Combine(_dossier.FullName, "l2_signe.pdf"));
            // A missing source is reported by ajouteDocument, yet the batch below still ends with
            // no error and signs the two valid entries.
            proxy.ajouteDocument(Path.Combine(_dossier.FullName, "absent.pdf"), Path.Combine(_dossier.FullName, "x.pdf"));
            Assert.NotEqual("", proxy.errmsg);
            proxy.signeDocuments();
            Assert.Equal("", proxy.errmsg + proxy.errmsgComplet);
            foreach (string f in new[] { "l1_signe.pdf", "l2_signe.pdf" })
                Assert.Equal(_f.Logiciel.Thumbprint, Verifier(Path.Combine(_dossier.FullName, f), out _).Thumbprint);
        }

        [Fact]
        public void S4_SignatureParJetonAvecPin()
        {
            ProxySign proxy = ProxyAvecJeton();
            proxy.definiParamEmpreinte(_f.Jeton.Thumbprint);
            // Only the first argument carries the PIN; the second is left empty.
            proxy.definiParamPin(JetonEtMagasin.Pin, "");
            string sortie = Path.Combine(_dossier.FullName, "jeton_signe.pdf");
            proxy.ajouteDocument(NouveauPdf("jeton.pdf"), sortie);
            proxy.signeDocuments();
            Assert.Equal("", proxy.errmsg + proxy.errmsgComplet);
            Assert.Equal(_f.Jeton.Thumbprint, Verifier(sortie, out _).Thumbprint);
        }

        [Fact]
        public void S4_PinErroneOuAbsentRefuse()
        {
            ProxySign proxy = ProxyAvecJeton();
            proxy.definiParamEmpreinte(_f.Jeton.Thumbprint);
            proxy.ajouteDocument(NouveauPdf("p.pdf"), Path.Combine(_dossier.FullName, "p_signe.pdf"));
            // Without a PIN, the full message must say that the PIN is required.
            proxy.signeDocuments();
            Assert.Contains("code Pin est obligatoire", proxy.errmsgComplet);

            proxy.definiParamPin("9999", "");
            // Retried with a wrong PIN and no new document added; the short message stays generic
            // while the full one names the invalid PIN, and no file is produced.
            proxy.signeDocuments();
            Assert.Equal("Erreur lors de la signature du document", proxy.errmsg);
            Assert.Contains("Le code pin de la clé n'est pas valide", proxy.errmsgComplet);
            Assert.False(File.Exists(Path.Combine(_dossier.FullName, "p_signe.pdf")));
        }
    }
}
