/*
 * These tests drive the PDF operations the way the host calls them through ProxyPDF, each on files
 * built by the Pdfs helpers inside a private temporary folder. Every test calls a proxy method,
 * then checks the returned path or flag, the output files and, on refusal, the errmsg and
 * errmsgComplet texts that the proxy leaves for the caller. BRIDATOPdfSpire and PribeVia are
 * called directly as a second reader, so a result is never confirmed only by the code that
 * produced it. The constructor creates the folder before any test runs and Dispose removes it with
 * everything inside.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using BRIDATO.PdfTools;
using BRIDATO.PdfTools.Enum;
using ProxyWdl;
using Xunit;

namespace BRIDATO.Tests.PDF
{
    /// <summary>
    /// Les traitements PDF tels que l'hôte les appelle par ProxyPDF (P1 à P6), puis les règles du code
    /// </summary>
    public class ProxyPDFTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits with no hyphens, so each test instance works in its
        /// own fresh folder under the shared temp root.
        /// </summary>
        private readonly string _dossier = Path.Combine(Path.GetTempPath(), "BRIDATO.Tests.PDF", Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Within one test, successive calls share this proxy, so errmsg and errmsgComplet must be
        /// read right after the call whose failure they describe.
        /// </summary>
        private readonly ProxyPDF _proxy = new ProxyPDF();

        public ProxyPDFTests()
        {
            Directory.CreateDirectory(_dossier);
        }

        public void Dispose()
        {
            // The delete is recursive because tests leave several files and the "extraction"
            // subfolder here; a plain delete would throw on a non-empty folder.
            Directory.Delete(_dossier, true);
        }

        /// <summary>
        /// Expected paths are built with this same combination, so string equality with the paths
        /// the proxy returns holds.
        /// </summary>
        private string Chemin(string nom)
        {
            return Path.Combine(_dossier, nom);
        }

        private static string Texte(string chemin)
        {
            // Extraction goes through BRIDATOPdfSpire rather than the proxy, so page content is
            // checked by a second reader.
            return new BRIDATOPdfSpire().RecupererTexte(new FileInfo(chemin));
        }

        [Fact]
        public void P1_traitement_optimise_et_convertit_en_PDF_A_puis_retire_la_source()
        {
            string source = Pdfs.Numerotees(Chemin("courrier.pdf"), 3);
            PribeViaParam profil = _proxy.recupereParamProfil(BRIDATOEnumProfileOptimize.MOYENNE_QUALITE);
            // The medium profile caps images at 200 dpi and turns on PDF/A conversion, which the
            // XMP check below relies on.
            Assert.Equal(200, profil.paramOptimiseDocument.resolutionDpiMaxImage);
            Assert.True(profil.convertirEnPdfA);

            string sortie = _proxy.traiteDocument(profil, source, Chemin("courrier_traite.pdf"));

            // Both messages are concatenated so that a single assert proves neither carries text.
            Assert.Equal("", _proxy.errmsg + _proxy.errmsgComplet);
            Assert.Equal(Chemin("courrier_traite.pdf"), sortie);
            // A successful run removes the source file; the refusal tests check that refused files
            // stay in place.
            Assert.False(File.Exists(source));
            Assert.Equal(3, _proxy.getNbPage(sortie));
            // A pdfaid:part of 2 in the XMP metadata marks the output as PDF/A-2.
            Assert.Contains("<pdfaid:part>2</pdfaid:part>", Pdfs.Xmp(sortie));
            Assert.Contains("Page 2", Texte(sortie));
        }

        [Fact]
        public void P2_analyse_d_un_pdf_abime_puis_reparation()
        {
            string sain = Pdfs.Numerotees(Chemin("sain.pdf"), 3);
            string abime = Pdfs.Abime(sain, Chemin("abime.pdf"));

            // The analysis text has the form "[status] : code : message"; a sound file has an
            // empty message after the code.
            Assert.Equal("[ERROR_FREE] : PDF_E_OK : ", _proxy.infoAnalyse(sain));
            // Only the start is compared, because the message after the code is not fixed.
            Assert.StartsWith("[ERRORS] : PDF_E_STR_HREF : ", _proxy.infoAnalyse(abime));

            string repare = _proxy.analyseRepareDocument(abime, Chemin("repare.pdf"));
            Assert.Equal(Chemin("repare.pdf"), repare);
            Assert.Equal("[ERROR_FREE] : PDF_E_OK : ", _proxy.infoAnalyse(repare));
            Assert.Equal(3, _proxy.getNbPage(repare));

            // ReparationComplete is a second repair route on the same damaged file, and it must
            // also give a clean analysis and keep the page text.
            string complet = _proxy.ReparationComplete(abime, Chemin("complet.pdf"));
            Assert.Equal(Chemin("complet.pdf"), complet);
            Assert.Equal("[ERROR_FREE] : PDF_E_OK : ", _proxy.infoAnalyse(complet));
            Assert.Contains("Page 3", Texte(complet));
        }

        [Fact]
        public void P3_decoupe_fusion_et_nombre_de_pages()
        {
            string source = Pdfs.Numerotees(Chemin("dossier.pdf"), 5);
            Assert.Equal(5, _proxy.getNbPage(source));

            // Bounds are inclusive: pages 2 to 4 of 5 give 3 pages, and the text starts with "Page
            // 2".
            Assert.True(_proxy.decoupeDocument(source, Chemin("extrait.pdf"), 2, 4));
            Assert.Equal(3, _proxy.getNbPage(Chemin("extrait.pdf")));
            Assert.StartsWith("Page 2", Texte(Chemin("extrait.pdf")));

            // One file per page, in page order, so index 4 holds page 5.
            string[] unitaires = _proxy.decoupeDocumentenunepage(source);
            Assert.Equal(5, unitaires.Length);
            Assert.All(unitaires, f => Assert.Equal(1, _proxy.getNbPage(f)));
            Assert.Contains("Page 5", Texte(unitaires[4]));

            // The missing file is skipped without failing the merge: 1 page plus 3 pages gives 4,
            // in array order.
            Assert.True(_proxy.concateneDocuments(new[] { unitaires[4], Chemin("extrait.pdf"), Chemin("absent.pdf") }, Chemin("fusion.pdf")));
            Assert.Equal(4, _proxy.getNbPage(Chemin("fusion.pdf")));
            // Lines are split on CR and LF with empty entries dropped and then trimmed, so the
            // page order can be compared without line-ending differences.
            Assert.Equal(new[] { "Page 5", "Page 2", "Page 3", "Page 4" }, Texte(Chemin("fusion.pdf")).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()).ToArray());
        }

        [Fact]
        public void P4_etat_de_signature_et_de_protection_puis_retrait_de_la_signature()
        {
            string simple = Pdfs.Numerotees(Chemin("simple.pdf"), 2);
            string signe = Pdfs.Signe(simple, Chemin("signe.pdf"));
            string protege = Pdfs.Protege(simple, Chemin("protege.pdf"), "secret");

            Assert.False(_proxy.isDcoumentsigne(simple));
            Assert.True(_proxy.isDcoumentsigne(signe));
            // Type 0 means no signature and 1 a plain signature; the certified case is checked in
            // a later test.
            Assert.Equal(0, _proxy.recupereTypeSignature(simple));
            Assert.Equal(1, _proxy.recupereTypeSignature(signe));
            Assert.False(_proxy.DocumentSecuriseEnOuverture(simple));
            Assert.True(_proxy.DocumentSecuriseEnOuverture(protege));

            // Removing the signature writes a new file, returns its path and deletes the signed
            // source.
            string sortie = _proxy.SupprimerSignatureScellement(signe, Chemin("sans_signature.pdf"));
            Assert.Equal(Chemin("sans_signature.pdf"), sortie);
            Assert.False(File.Exists(signe));
            Assert.False(_proxy.isDcoumentsigne(sortie));
            Assert.Equal(2, _proxy.getNbPage(sortie));
        }

        [Fact]
        public void P5_facture_X_generee_detectee_et_extraite()
        {
            string pdf = Pdfs.Pages(Chemin("facture.pdf"), "Facture FA-2024-0042");
            string xml = Pdfs.Facture(Chemin("FA-2024-0042.xml"));

            string sortie = _proxy.genereFactureX(pdf, xml, Chemin("facture_x.pdf"));

            Assert.Equal(Chemin("facture_x.pdf"), sortie);
            Assert.True(_proxy.isFactureX(sortie));
            Assert.False(_proxy.isFactureX(pdf));
            // A pdfaid:part of 3 shows PDF/A-3; BASIC is the level read back from the fx namespace
            // in the same metadata.
            Assert.Contains("<pdfaid:part>3</pdfaid:part>", Pdfs.Xmp(sortie));
            Assert.Contains("<fx:ConformanceLevel>BASIC</fx:ConformanceLevel>", Pdfs.Xmp(sortie));
            // The embedded XML must come back byte for byte identical to the file it was built
            // from.
            Assert.Equal(File.ReadAllBytes(xml), new BRIDATOPdfSpire().RecupererFactureX(new FileInfo(sortie)));
        }

        [Fact]
        public void P6_liste_des_images_et_des_polices()
        {
            string pdf = Pdfs.AvecImage(Chemin("scan.pdf"));

            string liste = _proxy.listeDocuments(pdf, Chemin("images.txt"));

            Assert.Equal(Chemin("images.txt"), liste);
            string[] lignes = File.ReadAllLines(liste);
            // Only the second line is checked: page 1, image 1, then size, bit depth and colour
            // space, with the resolution in the last two columns.
            Assert.Equal(2, lignes.Length);
            // page 1, image 1 : 4 x 3 pixels, 8 bits, RGB, posée sur 72 x 54 points, soit 4 x 4 points par pouce
            Assert.StartsWith("1\t1\t4\t3\t8\tDeviceRGB\t", lignes[1]);
            Assert.EndsWith("\t4\t4", lignes[1]);

            string texte = Pdfs.Numerotees(Chemin("texte.pdf"), 2);
            // The font list goes through PribeVia directly; each line holds page, name, font type
            // and an embedded flag, here "no".
            Assert.True(new PribeVia().listFonts(new FileInfo(texte), new FileInfo(Chemin("polices.txt"))));
            Assert.Contains("1\tHelvetica\tType1\tno", File.ReadAllLines(Chemin("polices.txt")));
        }

        [Fact]
        public void Texte_et_facture_X_par_Spire_et_formes_flux_du_panier()
        {
            string pdf = Pdfs.Pages(Chemin("facture.pdf"), "Facture FA-2024-0042", "Conditions");
            string xml = Pdfs.Facture(Chemin("FA-2024-0042.xml"));
            string facture = _proxy.genereFactureX(pdf, xml, Chemin("facture_x.pdf"));
            BRIDATOPdfSpire spire = new BRIDATOPdfSpire();
            PribeVia outils = new PribeVia();

            // Page texts are joined with Environment.NewLine and no trailing separator.
            Assert.Equal("Facture FA-2024-0042" + Environment.NewLine + "Conditions", spire.RecupererTexte(new FileInfo(pdf)));
            // A PDF without an attached invoice gives null rather than empty bytes.
            Assert.Null(spire.RecupererFactureX(new FileInfo(pdf)));
            // The overload that takes a folder writes the attachment as factur-x.xml and returns
            // its FileInfo.
            Assert.Equal(Chemin("extraction/factur-x.xml"), spire.RecupererFactureX(new FileInfo(facture), Directory.CreateDirectory(Chemin("extraction"))).FullName);

            // le panier lit le flux avant de le passer : il est relu depuis son début
            using (FileStream flux = File.OpenRead(facture))
            {
                flux.Seek(0, SeekOrigin.End);
                Assert.True(outils.EstFactureX(flux));
                // Both calls get the same stream, so after EstFactureX has read it,
                // RecupererFactureX must still seek back to the start to get the full XML.
                Assert.Equal(File.ReadAllText(xml), outils.RecupererFactureX(flux));
            }
            using (FileStream flux = File.OpenRead(pdf))
                Assert.False(outils.EstFactureX(flux));

            MemoryStream converti = new MemoryStream();
            // ToArray below copies everything written to the stream, whatever its position, so the
            // output needs no rewind before it is saved.
            Assert.True(outils.ConvertirImageEnPdf(new MemoryStream(Pdfs.Png()), converti));
            File.WriteAllBytes(Chemin("image.pdf"), converti.ToArray());
            Assert.Equal(1, _proxy.getNbPage(Chemin("image.pdf")));
            // Bytes that are not an image give false instead of an exception.
            Assert.False(outils.ConvertirImageEnPdf(new MemoryStream(Encoding.ASCII.GetBytes("pas une image")), new MemoryStream()));
        }

        [Fact]
        public void Regle_un_document_signe_ou_protege_n_est_pas_traite()
        {
            string simple = Pdfs.Numerotees(Chemin("simple.pdf"), 2);
            string signe = Pdfs.Signe(simple, Chemin("signe.pdf"));
            string protege = Pdfs.Protege(simple, Chemin("protege.pdf"), "secret");
            PribeViaParam profil = _proxy.recupereParamProfil(BRIDATOEnumProfileOptimize.BASSE_QUALITE);

            // A refusal returns "" rather than null and leaves the source file in place.
            Assert.Equal("", _proxy.traiteDocument(profil, signe, Chemin("signe_traite.pdf")));
            Assert.Equal("Le traitement du document n'est pas disponible car le fichier est signé", _proxy.errmsg);
            Assert.True(File.Exists(signe));

            Assert.Equal("", _proxy.traiteDocument(profil, protege, Chemin("protege_traite.pdf")));
            // For a protected file the reason is read from errmsgComplet, while for a signed file
            // it is read from errmsg.
            Assert.Equal("Traitement impossible, le fichier est protégé", _proxy.errmsgComplet);
            Assert.True(File.Exists(protege));

            // The signed case keeps the PDF_E_OK code under an [ERRORS] status, so the status and
            // the code must both be checked.
            Assert.Equal("[ERRORS] : PDF_E_OK : Analyse impossible, le fichier est signé", _proxy.infoAnalyse(signe));
            Assert.Equal("[ERRORS] : PDF_E_SECURITY_HANDLER : Analyse impossible, le fichier est protégé", _proxy.infoAnalyse(protege));
            // A refused count returns 0, the same value as for an unreadable file.
            Assert.Equal(0, _proxy.getNbPage(signe));
            Assert.Empty(_proxy.decoupeDocumentenunepage(signe));
            Assert.Equal("Erreur lors du decoupage du document", _proxy.errmsg);

            // avec son mot de passe, le document protégé se découpe en lots, puis est traité
            string[] lots = new PribeVia().DecoupeMultiple(protege, new[] { new[] { 2 }, new[] { 1, 2 } }, "secret");
            // The groups {2} and {1, 2} give one file each, of 1 and 2 pages, in group order.
            Assert.Equal(new[] { 1, 2 }, lots.Select(l => _proxy.getNbPage(l)).ToArray());
            // The overload with the password processes the protected file that was refused without
            // it.
            Assert.Equal(Chemin("protege_traite.pdf"), _proxy.traiteDocument(profil, protege, Chemin("protege_traite.pdf"), "secret"));
            Assert.Equal(2, _proxy.getNbPage(Chemin("protege_traite.pdf")));
        }

        [Fact]
        public void Regle_signature_certifiee_et_document_sans_signature()
        {
            string simple = Pdfs.Numerotees(Chemin("simple.pdf"), 1);
            string certifie = Pdfs.Certifie(Pdfs.Signe(simple, Chemin("signe.pdf")), Chemin("certifie.pdf"));

            // The method returns an int, so the enum value is cast before comparing.
            Assert.Equal((int)BRIDATOEnumTypeSignature.CERTIFICATED, _proxy.recupereTypeSignature(certifie));

            // sans signature à retirer, la source est rendue telle quelle et gardée
            Assert.Equal(simple, _proxy.SupprimerSignatureScellement(simple, Chemin("sortie.pdf")));
            Assert.True(File.Exists(simple));
            // No output file is created when the source is returned unchanged.
            Assert.False(File.Exists(Chemin("sortie.pdf")));
        }

        [Fact]
        public void Regle_profils_pages_et_entrees_refusees()
        {
            // PERSONALISE_QUALITE has no preset, so the proxy gives null and names the value in
            // errmsg.
            Assert.Null(_proxy.recupereParamProfil(BRIDATOEnumProfileOptimize.PERSONALISE_QUALITE));
            Assert.Equal("Aucun profil d'optimisation ne correspond à la valeur PERSONALISE_QUALITE", _proxy.errmsg);
            PribeViaParam basse = _proxy.recupereParamProfil(BRIDATOEnumProfileOptimize.BASSE_QUALITE);
            // The low profile converts colours to grey scale and caps images at 100 dpi.
            Assert.Equal(BRIDATOEnumConversionCouleur.CONVERSION_NUANCES_GRIS, basse.paramOptimiseDocument.conversionCouleur);
            Assert.Equal(100, basse.paramOptimiseDocument.resolutionDpiMaxImage);

            string source = Pdfs.Numerotees(Chemin("source.pdf"), 3);
            // Page 7 is past the end of a 3-page file, so the split fails and errmsgComplet starts
            // with the PDF_E_PAGE code.
            Assert.False(_proxy.decoupeDocument(source, Chemin("hors.pdf"), 2, 7));
            Assert.Equal("Erreur lors du decoupage du document", _proxy.errmsg);
            Assert.StartsWith("PDF_E_PAGE ", _proxy.errmsgComplet);

            // When every input is missing there is nothing to merge, and the call returns false
            // with a message.
            Assert.False(_proxy.concateneDocuments(new[] { Chemin("absent.pdf") }, Chemin("fusion.pdf")));
            Assert.Equal("Erreur lors de la concatenation des documents : aucun document à concatener.", _proxy.errmsg);

            File.WriteAllText(Chemin("facture.txt"), "<facture/>");
            // XML that is not an invoice gives "" and a generic message.
            Assert.Equal("", _proxy.genereFactureX(source, Chemin("facture.txt"), Chemin("fx.pdf")));
            Assert.Equal("Erreur lors de la génération de la factureX.", _proxy.errmsg);

            File.WriteAllText(Chemin("faux.pdf"), "pas un pdf");
            // A file that is not a PDF gives 0 pages rather than throwing, and its analysis
            // carries PDF_E_NOT_PDF.
            Assert.Equal(0, _proxy.getNbPage(Chemin("faux.pdf")));
            Assert.Equal("[ERRORS] : PDF_E_NOT_PDF : The file is not a PDF document.", _proxy.infoAnalyse(Chemin("faux.pdf")));
        }
    }
}
