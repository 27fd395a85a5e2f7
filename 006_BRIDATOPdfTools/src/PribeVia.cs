/*
 * Wraps the Pdftools components and PDFsharp in file- and stream-based helpers for Factur-X
 * invoices, image-to-PDF conversion, splitting and merging, repair, optimisation, PDF/A conversion
 * and signature handling. Creating an instance registers the license key on each Pdftools
 * component, so the instance methods are meant to be called on a constructed object. Many
 * operations begin with the same guard chain: the file exists, has the .PDF extension, and is
 * neither signed nor protected, through the static alreadySigned and isSecure checks. They then
 * work on temporary files from BRIDATOFile and copy the result to the caller's output path.
 * traiteDocument chains AnalyseRepareDocument, optimiseDocument and optionally convertToPdfA, with
 * each step's output file becoming the next step's input. Library failures become BRIDATOException
 * messages built from the component's ErrorCode and ErrorMessage, while the analysis and repair
 * reports return arrays of info objects instead.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BRIDATO.PdfTools.Enum;
using BRIDATO.SQL;
using BRIDATO.Util;
using Pdftools.Pdf2Pdf;
using Pdftools.PdfOptimize;
using Pdftools.PdfRepair;
using Pdftools.PdfSecure;
using Pdftools.PdfSplMrg;

namespace BRIDATO.PdfTools
{
    public class PribeVia
    {

        /// <summary>
        /// classe renvoyer apres une analyse pour l'affichage au client
        /// </summary>
        public class PDFinfoAnalyse 
        {


            /// <summary>
            /// Holds the name of a BRIDATOEnumAnalyze member: getinfoAnalyse sets either ERRORS or
            /// the member whose numeric value matches the library's error level.
            /// </summary>
            public string type { get; set; }
            /// <summary>
            /// Name of a Pdftools PDFErrorCode value as produced by ToString, for example PDF_E_OK
            /// or PDF_E_SECURITY_HANDLER.
            /// </summary>
            public string codeInfo { get; set; }
            /// <summary>
            /// Readable message: either a fixed French text for a refused file, or the library's
            /// ErrorMessage, or the message of the first analysis error.
            /// </summary>
            public string msgInfo { get; set; }

        }

        /// <summary>
        /// classe renvoyer apres une analyse d'errur pour l'affichage au client
        /// </summary>
        public class PDFinfoErreurAnalyse
        {

            /// <summary>
            /// Either the string "0" for a file refused before analysis (missing, not a PDF, signed
            /// or protected) or the name of a library error code.
            /// </summary>
            public string codeInfo { get; set; }
            /// <summary>
            /// Message text: a fixed French sentence for refusals, otherwise the message of the
            /// individual analysis error or of the failed repair.
            /// </summary>
            public string msgInfo { get; set; }
            /// <summary>
            /// Page number as text; none of the methods in this class assign it, so the reports
            /// they return leave it null.
            /// </summary>
            public string NoPage { get; set; }

        }

        /// <summary>
        /// Classe d'exception specfique au pdf
        /// </summary>    
        public class PDFisSigned : BRIDATOException
        {
            /// <summary>
            /// Thrown when processing is refused because the document carries a signature;
            /// ReparationComplete rewraps it into a plain BRIDATOException, so only callers of the
            /// other methods can catch this type.
            /// </summary>
            public PDFisSigned(string message) : base(message)
            {
            }

        }

        /// <summary>
        /// Classe d'exception specfique au pdf
        /// </summary>    
        public class PDFisSecure : BRIDATOException
        {
            /// <summary>
            /// Thrown when the document cannot be opened because of its security handler, as
            /// detected by isSecure or by a failed open in SupprimerSignature.
            /// </summary>
            public PDFisSecure(string message) : base(message)
            {
            }

        }

        /// <summary>
        /// constructeur par defaut : cle de décodage
        /// </summary>
        public PribeVia()
        {
            // The same decrypted key is registered on each of the five library components this
            // class uses: repair, optimiser, converter, split/merge output and security. The
            // instance methods rely on the constructor having run first.
            Pdftools.PdfRepair.PdfRepair.SetLicenseKey(BRIDATOCryptographie.BRIDATODecrypte("r+S+JmijUtDtuaH1s6fFcisuf04b", false));
            Pdftools.PdfOptimize.Optimizer.SetLicenseKey(BRIDATOCryptographie.BRIDATODecrypte("r+S+JmijUtDtuaH1s6fFcisuf04b", false));
            Pdftools.Pdf2Pdf.Pdf2Pdf.SetLicenseKey(BRIDATOCryptographie.BRIDATODecrypte("r+S+JmijUtDtuaH1s6fFcisuf04b", false));
            Pdftools.PdfSplMrg.OutDoc.SetLicenseKey(BRIDATOCryptographie.BRIDATODecrypte("r+S+JmijUtDtuaH1s6fFcisuf04b", false));
            Pdftools.PdfSecure.Secure.SetLicenseKey(BRIDATOCryptographie.BRIDATODecrypte("r+S+JmijUtDtuaH1s6fFcisuf04b", false));

        }

        /// <summary>
        /// verifier si un pdf est factures 
        /// </summary>
        /// <param name="fichier"></param>
        /// <returns></returns>
        public bool isFactureX(FileInfo fichier, String password = "")
        {
            // verification si le fichier existe
            if (fichier == null || !fichier.Exists) { throw new BRIDATOException("Le fichier " + fichier.FullName + " n'existe pas"); }

            // verification si le fichier est bien un pdf 
            if (fichier.Extension.ToUpper() != ".PDF") { return false; }

            // The file is opened read-only, and the using block closes it once the stream-based
            // check has finished, whatever that check returns or throws.
            using (var _inStream = new FileStream(fichier.FullName, FileMode.Open, FileAccess.Read))
            {
                return EstFactureX(_inStream, password);
            }
        }

        /// <summary>
        /// verifier si un pdf donné en flux est une facture X (le flux est relu depuis son début)
        /// </summary>
        /// <param name="flux"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool EstFactureX(Stream flux, String password = "")
        {
            // A null stream is an error, not a negative answer, unlike a wrong file extension in
            // isFactureX, which returns false.
            if (flux == null) { throw new BRIDATOException("Aucun document à analyser."); }

            // le flux a pu être lu avant (stockage, sauvegarde) : l'analyse porte sur tout le document
            if (flux.CanSeek) { flux.Seek(0, SeekOrigin.Begin); }

            // Pdf2Pdf is used here only as an analyser: the call writes a report, and that report
            // is scanned for the Factur-X attachment.
            using (var _pdf2Pdf = new Pdf2Pdf())
            {
                // With AnalyzeOnly set, the component inspects the input instead of producing a
                // converted document, so the first output stream only serves as a required sink.
                _pdf2Pdf.AnalyzeOnly = true; // convertion false verif true

                // Receives the document output of ConvertStream; it is discarded when the using
                // block ends.
                using (var _PODstr = new MemoryStream())
                {
                    // Receives the analysis report text that is searched below.
                    using (var _analystr = new MemoryStream())
                    {
                        // The password is forwarded so that protected documents can be analysed;
                        // the decision that follows rests only on the content of the report.
                        _pdf2Pdf.ConvertStream(flux, password, _PODstr, _analystr); // convertion avec mot de passe
                        // The report bytes are decoded with the system default encoding and
                        // lowercased, so the match ignores case. The result is true only when the
                        // report mentions processing an embedded file named factur-x.xml.
                        return Encoding.Default.GetString(_analystr.ToArray()).ToLower().Contains("processing embedded file factur-x.xml");
                    }
                }
            }
        }

        /// <summary>
        /// recuperer le contenu du fichier factur-x.xml joint à un pdf donné en flux (le flux est relu depuis son début)
        /// </summary>
        /// <param name="flux"></param>
        /// <returns>le XML de la facture</returns>
        public string RecupererFactureX(Stream flux)
        {
            // Same null rule as EstFactureX: missing input throws rather than returning an empty
            // string.
            if (flux == null) { throw new BRIDATOException("Aucun document à analyser."); }
            if (flux.CanSeek) { flux.Seek(0, SeekOrigin.Begin); }

            // The extraction helper works on files, so the stream is first written out to a
            // temporary file with a .pdf extension.
            FileInfo _fileTemp = BRIDATOFile.getFichierTemporaire(".pdf");
            try
            {
                using (var _out = new FileStream(_fileTemp.FullName, FileMode.Create, FileAccess.Write))
                {
                    // Copies from the current position, which is the start whenever the stream is
                    // seekable; a non-seekable stream that was already partly read yields only its
                    // remaining bytes.
                    flux.CopyTo(_out);
                }
                // Refresh updates the cached FileInfo state after the write, so the helper sees
                // the file as it now is.
                _fileTemp.Refresh();

                // BRIDATOPdfSpire returns the raw bytes of the attachment, or null when there is
                // none; a null result is turned into an error.
                byte[] _xml = new BRIDATOPdfSpire().RecupererFactureX(_fileTemp);
                if (_xml == null) { throw new BRIDATOException("Le document ne contient pas de facture X (factur-x.xml)."); }

                // le XML Factur-X est en UTF-8 ; une marque d'ordre d'octets éventuelle est respectée
                using (var _reader = new StreamReader(new MemoryStream(_xml), Encoding.UTF8, true))
                {
                    // Reads the whole decoded XML; a byte order mark at the start chooses the
                    // decoding, otherwise UTF-8 is used.
                    return _reader.ReadToEnd();
                }
            }
            finally
            {
                // The finally block runs on success and on every exception, so the temporary copy
                // never outlives the call; Refresh is needed because Exists is cached.
                _fileTemp.Refresh();
                if (_fileTemp.Exists) { _fileTemp.Delete(); }
            }
        }

        /// <summary>
        /// convertir une image (JPEG, PNG, BMP) donnée en flux en un pdf d'une page à la taille de l'image
        /// </summary>
        /// <param name="fluxImage">image, relue depuis son début</param>
        /// <param name="fluxPdf">reçoit le pdf, laissé ouvert</param>
        /// <returns>faux si l'image n'a pas pu être lue (rien n'est écrit)</returns>
        public bool ConvertirImageEnPdf(Stream fluxImage, Stream fluxPdf)
        {
            // Missing streams give false rather than an exception, in line with the contract that
            // false means nothing was written.
            if (fluxImage == null || fluxPdf == null) { return false; }
            if (fluxImage.CanSeek) { fluxImage.Seek(0, SeekOrigin.Begin); }

            try
            {
                // The image is buffered in memory so that PDFsharp gets a seekable stream
                // positioned at zero, whatever kind of stream the caller passed.
                var _image = new MemoryStream();
                fluxImage.CopyTo(_image);
                _image.Seek(0, SeekOrigin.Begin);

                using (var _doc = new PdfSharp.Pdf.PdfDocument())
                using (var _xImage = PdfSharp.Drawing.XImage.FromStream(_image))
                {
                    var _page = _doc.AddPage();
                    // The page takes the image's size in points (1/72 inch), so the image fills
                    // the page exactly; for example, an image 1200 pixels wide at 300 dpi gives a
                    // page 288 points wide.
                    _page.Width = PdfSharp.Drawing.XUnit.FromPoint(_xImage.PointWidth);
                    _page.Height = PdfSharp.Drawing.XUnit.FromPoint(_xImage.PointHeight);
                    // The graphics context is disposed before saving, so its drawing is committed
                    // to the page.
                    using (var _gfx = PdfSharp.Drawing.XGraphics.FromPdfPage(_page))
                    {
                        // Drawn at the origin with the page's own dimensions, so no scaling or
                        // margin is applied.
                        _gfx.DrawImage(_xImage, 0, 0, _xImage.PointWidth, _xImage.PointHeight);
                    }

                    var _pdf = new MemoryStream();
                    // Saving to an intermediate buffer first means fluxPdf receives bytes only
                    // once the whole document has been produced; the false argument leaves the
                    // buffer open for WriteTo.
                    _doc.Save(_pdf, false);
                    // WriteTo copies the entire buffer whatever its position, writing at fluxPdf's
                    // current position and leaving fluxPdf open.
                    _pdf.WriteTo(fluxPdf);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, such as an unreadable image or a save error, is logged at trace
                // level and reported as false instead of being passed on.
                BRIDATO.Log.BRIDATOLog.Log(BRIDATO.Log.BRIDATOEnumLogMetier.PDF, BRIDATO.Log.BRIDATOEnumLogClasse.TRC, "Conversion de l'image en pdf impossible : " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// genere une facture X
        /// </summary>
        /// <param name="file"></param>
        /// <param name="xmlfile"></param>
        /// <param name="Out"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool genereFactureX(FileInfo file, FileInfo xmlfile, FileInfo Out, String password = "")
        {
            // verification si le fichier existe
            if (file == null || !file.Exists) { throw new BRIDATOException("Le fichier " + file.FullName + " n'existe pas."); }

            // verification si le fichier xml existe
            if (xmlfile == null || !xmlfile.Exists) { throw new BRIDATOException("Le fichier " + xmlfile.FullName + " n'existe pas."); }

            // verification si le fichier xml est bien un xml 
            if (xmlfile.Extension.ToLower() != ".xml") { throw new BRIDATOException("Le fichier " + xmlfile.FullName + " doit etre de type xml."); }

            // The conversion writes a new file at Out; the source file is only read.
            using (var _pdf2Pdf = new Pdf2Pdf())
            {
                // Skips the converter's analysis step after conversion.
                _pdf2Pdf.PostAnalyze = false;
                // Factur-X carries the XML as an attachment inside a PDF/A-3 document; conformance
                // level A is requested here.
                _pdf2Pdf.Compliance = Pdftools.Pdf.PDFCompliance.PDFA_3_A;
                // Registers the XML under the Factur-X BASIC profile; this registration has to
                // come before the Convert call that produces the file.
                _pdf2Pdf.AddInvoiceXml(Pdftools.Pdf.PDFInvoiceType.FACTURX_BASIC, xmlfile.FullName, ""); // association de la facture au pdf 
                // The password is used to open the input file.
                if (!_pdf2Pdf.Convert(file.FullName, password, Out.FullName, "")) // creation du pdf a retourner 
                {
                    // A failure throws with the converter's code and message, so the method
                    // returns true whenever it returns at all.
                    throw new BRIDATOException(_pdf2Pdf.ErrorCode.ToString() + " " + _pdf2Pdf.ErrorMessage);
                }
                return true;
            }
        }

        /// <summary>
        /// concatener des pdf a la suite
        /// </summary>
        /// <param name="files"></param>
        /// <param name="Out"></param>
        public void concatDocuments(FileInfo[] files, FileInfo Out)
        {
            // Only the output name is checked up front; each input is checked inside the loop, so
            // a bad input found later stops the merge after earlier inputs have already been
            // copied.
            if (Out.Extension.ToUpper() != ".PDF")
            {
                throw new BRIDATOException("Le fichier de sorti " + Out.FullName + " n'est pas un pdf");
            }

            // The copy options keep annotations, bookmarks, links, form fields, article threads,
            // named destinations, outlines, the structure tree, rich media and the OP option, so
            // merged pages keep their interactive content.
            Pdftools.Pdf.PDFCopyOptions _options = Pdftools.Pdf.PDFCopyOptions.ANNOTATIONS | Pdftools.Pdf.PDFCopyOptions.BOOKMARKS | Pdftools.Pdf.PDFCopyOptions.LINKS | Pdftools.Pdf.PDFCopyOptions.ACRO_FORM_FIELDS | Pdftools.Pdf.PDFCopyOptions.THREADS | Pdftools.Pdf.PDFCopyOptions.NAMED_DESTINATIONS | Pdftools.Pdf.PDFCopyOptions.OUTLINES | Pdftools.Pdf.PDFCopyOptions.STRUCTURE_TREE | Pdftools.Pdf.PDFCopyOptions.RICH_MEDIA | Pdftools.Pdf.PDFCopyOptions.OP;
            using (var _out = new OutDoc())
            {
                // The output is created with two empty password arguments and every permission
                // granted.
                if (!_out.Create(Out.FullName, String.Empty, String.Empty, Pdftools.Pdf.PDFPermission.ALL))
                {
                    throw new BRIDATOException(_out.ErrorCode.ToString() + " " + _out.ErrorMessage);
                }

                // Inputs are appended in array order; with an empty array the output receives no
                // pages.
                foreach (FileInfo _fPDF in files)
                {
                    if (_fPDF.Extension.ToUpper() != ".PDF")
                    {
                        throw new BRIDATOException("Le fichier " + _fPDF.FullName + " n'est pas un pdf");
                    }

                    using (var _in = new Pdftools.PdfSplMrg.InDoc())
                    {
                        // No password can be supplied for the inputs; each one is opened with an
                        // empty password.
                        if (!_in.Open(_fPDF.FullName, ""))
                        {
                            throw new BRIDATOException(_in.ErrorCode.ToString() + " " + _in.ErrorMessage);
                        }
                        // First page 1 and last page -1 are passed to copy the input from its
                        // first page through to its end.
                        if (!_out.CopyPages2(_in, 1, -1, _options))
                        {
                            throw new BRIDATOException(_out.ErrorCode.ToString() + " " + _out.ErrorMessage);
                        }
                        // Each input is closed right after its pages are copied, so only one input
                        // is open at a time.
                        _in.Close();
                    }
                }
            }
        }

        /// <summary>
        /// decoupe un document
        /// </summary>
        /// <param name="file"></param>
        /// <param name="Out"></param>
        /// <param name="pagedebut"></param>
        /// <param name="pagefin"></param>
        /// <param name="password"></param>
        public void decoupeDocument(FileInfo file, FileInfo Out, int pagedebut, int pagefin, String password = "")
        {
            if (file == null || !file.Exists) { throw new BRIDATOException("Le fichier " + file.FullName + " n'existe pas"); }

            // An existing output is deleted first so that Create starts from a fresh file.
            if (Out.Exists) { Out.Delete(); }

            using (var pdf = new InDoc())
            {
                if (!pdf.Open(file.FullName, password))
                {
                    // A file that is not a PDF gets its own message; any other open failure
                    // reports the library code and message.
                    if (pdf.ErrorCode == Pdftools.Pdf.PDFErrorCode.PDF_E_NOT_PDF) { throw new BRIDATOException("Le fichier " + file.FullName + " n'est pas un pdf"); }
                    else { throw new BRIDATOException(pdf.ErrorCode.ToString() + " " + pdf.ErrorMessage); }
                }

                if (pdf.Open(file.FullName, password))
                {
                    using (var _Out = new OutDoc())
                    {
                        // The source password is passed again to Create for the extract.
                        if (!_Out.Create(Out.FullName, password, "", Pdftools.Pdf.PDFPermission.DEFAULT))
                        {
                            throw new BRIDATOException(_Out.ErrorCode.ToString() + " " + _Out.ErrorMessage);
                        }
                        // Copies the inclusive range from pagedebut to pagefin and keeps links
                        // only; the wider option set of concatDocuments is not requested here.
                        if (!_Out.CopyPages2(pdf, pagedebut, pagefin, Pdftools.Pdf.PDFCopyOptions.LINKS))
                        {
                            throw new BRIDATOException(_Out.ErrorCode.ToString() + " " + _Out.ErrorMessage);
                        }

                        // Close is called explicitly to finish the file before the using block
                        // disposes it.
                        _Out.Close();
                    }
                }
            }
        }

        /// <summary>
        /// decoupe un document en autant de fichier dupplicat
        /// </summary>
        /// <param name="file"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public FileInfo[] decoupeDocumentUnePage(FileInfo file, String password = "")
        {
            // Collects the created files in page order.
            List<FileInfo> _file = new List<FileInfo>();
            int nbpage = 0;

            if (file == null || !file.Exists) { throw new BRIDATOException("Le fichier " + file.FullName + " n'existe pas"); }

            if (file.Extension.ToUpper() != ".PDF") { throw new BRIDATOException("Le fichier " + file.FullName + " n'est pas un pdf"); }

            // Signed files are refused with a plain BRIDATOException, not with PDFisSigned as in
            // traiteDocument.
            if (alreadySigned(file)) { throw new BRIDATOException("traitement impossible le fichier est signé"); }

            using (var pdf = new InDoc())
            {
                if (!pdf.Open(file.FullName, password))
                {
                    throw new BRIDATOException(pdf.ErrorCode.ToString() + " " + pdf.ErrorMessage);
                }

                if (pdf.Open(file.FullName, password))
                {
                    nbpage = pdf.PageCount;
                    // Number of digits in the page count, used to zero-pad the suffix so that the
                    // file names sort in page order.
                    int numbZero = NbZero(nbpage);
                    for (int i = 1; i <= nbpage; i++)
                    {
                        using (var _Out = new OutDoc())
                        {
                            // Each page is written next to the source as name_decoupe_N with the
                            // source extension; for example, a 12-page report.pdf gives
                            // report_decoupe_01.pdf through report_decoupe_12.pdf.
                            string _fileName = Path.GetDirectoryName(file.FullName) + "\\" + Path.GetFileNameWithoutExtension(file.FullName) + "_decoupe_" + i.ToString().PadLeft(numbZero, '0') + file.Extension;
                            if (!_Out.Create(_fileName, password, "", Pdftools.Pdf.PDFPermission.DEFAULT))
                            {
                                throw new BRIDATOException(_Out.ErrorCode.ToString() + " " + _Out.ErrorMessage);
                            }
                            // Copies exactly page i, keeping links.
                            if (!_Out.CopyPages2(pdf, i, i, Pdftools.Pdf.PDFCopyOptions.LINKS))
                            {
                                throw new BRIDATOException(_Out.ErrorCode.ToString() + " " + _Out.ErrorMessage);
                            }
                            _Out.Close();
                            // A file is added only after Create, CopyPages2 and Close have all
                            // succeeded; any failure throws and leaves the earlier page files on
                            // disk.
                            _file.Add(new FileInfo(_fileName));
                        }
                    }
                }
            }
            // Returns the array when every page produced a file, otherwise null.
            if (nbpage == _file.Count)
            {
                return _file.ToArray();
            }
            return null;

        }

        /// <summary>
        /// Counts the decimal digits of inbpage by dividing it by successive powers of 10 until the
        /// quotient drops below 1. The division is done in double because div is a double, so 15/10
        /// is 1.5. Trace: 9/10 = 0.9 gives 1; 10/10 = 1 and then 10/100 = 0.1 gives 2; 150 gives 3;
        /// zero or a negative value gives 1.
        /// </summary>
        private int NbZero(int inbpage)
        {
            double level = 1;
            double ilevel = 10;
            bool block = true;
            double div = 0;
            while (block)
            {
                div = Math.Pow(ilevel, level);
                if (((double)(inbpage / div)) < 1)
                {
                    block = false;
                }
                else
                {
                    level++;
                }

            }

            return (int)level;
        }

        /// <summary>
        /// appliquer des regles de traitement sur pdf donné en entré
        /// Attention si document signé, aucun traitement possible
        /// Les regles sont dans param
        /// </summary>
        /// <param name="param"></param>
        /// <param name="file"></param>
        /// <param name="fileOut"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool traiteDocument(PribeViaParam param, FileInfo file, FileInfo fileOut, String password = "")
        {
            if (file == null || !file.Exists) { throw new BRIDATOException("Le fichier " + file.FullName + " n'existe pas"); }

            if (file.Extension.ToUpper() != ".PDF") { throw new BRIDATOException("Le fichier " + file.FullName + " n'est pas un pdf"); }

            // Signed and protected files are rejected before any temporary file is created, and
            // the two exception types let callers tell the refusals apart.
            if (alreadySigned(file)) { throw new PDFisSigned("Traitement impossible, le fichier est signé"); }

            if (isSecure(file, password)) { throw new PDFisSecure("Traitement impossible, le fichier est protégé"); }

            // param is checked only after the file checks, so a bad file is reported before a
            // missing parameter.
            if (param == null) { throw new BRIDATOException("Aucun paramettre de traitement n'est difini"); }

            // analyse du PDF 
            FileInfo _fileTempPdf = BRIDATOFile.getFichierTemporaire();
            // Temporary files are renamed to .pdf because each file written here becomes the input
            // of the next step, and that step rejects names without the .PDF extension; the rename
            // helper returns null if the temporary file was not there.
            FileInfo fileTempAnalyse = temporaryFileToPdf(_fileTempPdf);
            if (fileTempAnalyse == null || !fileTempAnalyse.Exists) { throw new BRIDATOException("Le fichier " + fileTempAnalyse.FullName + " n'existe pas"); }
            // Writes fileTempAnalyse in every case that does not throw: a repaired copy when
            // problems were found, otherwise a plain copy of the source, so the boolean result is
            // not needed.
            AnalyseRepareDocument(file, fileTempAnalyse, password);

            // appel de l'optimisation de PDF
            FileInfo _fileTempOptimise = BRIDATOFile.getFichierTemporaire();
            FileInfo fileTempOptimise = temporaryFileToPdf(_fileTempOptimise);
            // Optimisation reads the analysed copy; it throws on library errors itself, so this
            // branch covers only a false return.
            if (!optimiseDocument(param, fileTempAnalyse, fileTempOptimise, password)) { throw new BRIDATOException("Erreur lors de l'l'optimisation du fichier"); }
            // The intermediate file is removed once the optimised copy exists.
            fileTempAnalyse.Delete();

            // PDF/A-2A conversion is an optional last step; getParamOptimize switches it on for
            // each of its fixed profiles.
            if (param.convertirEnPdfA)
            {
                FileInfo _fileTempconvert = BRIDATOFile.getFichierTemporaire();
                FileInfo _fileConvert = temporaryFileToPdf(_fileTempconvert);

                if (!convertToPdfA(fileTempOptimise, _fileConvert, password))  { throw new BRIDATOException("Erreur lors de la conversion du fichier"); }

                // Overwrites fileOut if it already exists, then removes both temporaries.
                _fileConvert.CopyTo(fileOut.FullName, true);
                _fileConvert.Delete();
                fileTempOptimise.Delete();
            }
            else
            {
                fileTempOptimise.CopyTo(fileOut.FullName, true);
                fileTempOptimise.Delete();
            }

            // Success is judged by fileOut's Exists flag.
            if (fileOut.Exists)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// lister les erreus de analyse
        /// </summary>
        /// <param name="file"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public PDFinfoErreurAnalyse[] RetourneErruerAnalyse(FileInfo file, String password)
        {

            // Report built up for the caller; problems here are returned as entries instead of
            // being thrown.
            List<PDFinfoErreurAnalyse> listInfo = new List<PDFinfoErreurAnalyse>() { };

            Pdftools.PdfRepair.PdfRepair pdfr = new Pdftools.PdfRepair.PdfRepair();
            PdfError err;

            // verification si le fichier existe
            if (file == null || !file.Exists)
            {
                // A refusal before analysis returns a single entry whose code is "0".
                PDFinfoErreurAnalyse _infoAnalyse = new PDFinfoErreurAnalyse();
                _infoAnalyse.codeInfo = "0";
                _infoAnalyse.msgInfo = "Le fichier " + file.FullName + " n'existe pas";
                listInfo.Add(_infoAnalyse);

                return listInfo.ToArray();
            }

            // verification si le fichier est bien un pdf 
            if (file.Extension.ToUpper() != ".PDF")
            {
                PDFinfoErreurAnalyse _infoAnalyse = new PDFinfoErreurAnalyse();
                _infoAnalyse.codeInfo = "0";
                _infoAnalyse.msgInfo = "Le fichier " + file.FullName + " n'est pas un pdf";
                listInfo.Add(_infoAnalyse);
                return listInfo.ToArray();
            }

            // verification si le fichier est déjà signé
            if (alreadySigned(file))
            {
                PDFinfoErreurAnalyse _infoAnalyse = new PDFinfoErreurAnalyse();
                _infoAnalyse.codeInfo = "0";
                _infoAnalyse.msgInfo = "Traitement impossible, le fichier est signé";
                listInfo.Add(_infoAnalyse);
                return listInfo.ToArray();
            }

            // verification si le fichier est déjà protégé
            if (isSecure(file, password))
            {
                PDFinfoErreurAnalyse _infoAnalyse = new PDFinfoErreurAnalyse();
                _infoAnalyse.codeInfo = "0";
                _infoAnalyse.msgInfo = "Traitement impossible, le fichier est protégé";
                listInfo.Add(_infoAnalyse);
                return listInfo.ToArray();
            }

            // ouvre le fichier
            pdfr.Open(file.FullName, password);
            // lance l'analye direct
            pdfr.Analyze();

            // récupérer les erreurs de l'analyse
            err = pdfr.GetFirstError();
            // Walks the library's error list from GetFirstError through GetNextError until null,
            // adding one entry per error with its own code and message; a clean file yields an
            // empty array.
            while (err != null)
            {
                PDFinfoErreurAnalyse _infoAnalyse = new PDFinfoErreurAnalyse();
                _infoAnalyse.codeInfo = err.ErrorCode.ToString();
                _infoAnalyse.msgInfo = err.Message;
                listInfo.Add(_infoAnalyse);
                err = pdfr.GetNextError();
            }

            // fermer le fichier
            pdfr.Close();

            // retourner un tableau d'info sur les erreurs
            return listInfo.ToArray();

        }

        /// <summary>
        /// lancer une Réparatiuon
        /// </summary>
        /// <param name="file"></param>
        /// <param name="fileOut"></param>
        /// <returns></returns>
        public PDFinfoErreurAnalyse[] Reparation(FileInfo file, FileInfo fileOut, String password)
        {
            // Entries describe refusals, a failed repair and the repair's error list; an empty
            // array means the file opened without error and nothing was written.
            List<PDFinfoErreurAnalyse> listInfo = new List<PDFinfoErreurAnalyse>() { };
            PDFinfoErreurAnalyse _infoAnalyse;

            // verification si le fichier existe
            if (file == null || !file.Exists)
            {
                _infoAnalyse = new PDFinfoErreurAnalyse();
                _infoAnalyse.codeInfo = "0";
                _infoAnalyse.msgInfo = "Le fichier " + file.FullName + " n'existe pas";
                listInfo.Add(_infoAnalyse);
                return listInfo.ToArray();
            }

            // verification si le fichier est bien un pdf 
            if (file.Extension.ToUpper() != ".PDF")
            {
                _infoAnalyse = new PDFinfoErreurAnalyse();
                _infoAnalyse.codeInfo = "0";
                _infoAnalyse.msgInfo = "Le fichier " + file.FullName + " n'est pas un pdf";
                listInfo.Add(_infoAnalyse);
                return listInfo.ToArray();
            }

            // verification si le fichier est déjà signé
            if (alreadySigned(file))
            {
                _infoAnalyse = new PDFinfoErreurAnalyse();
                _infoAnalyse.codeInfo = "0";
                _infoAnalyse.msgInfo = "Traitement impossible, le fichier est signé";
                listInfo.Add(_infoAnalyse);
                return listInfo.ToArray();
            }

            // verification si le fichier est déjà protégé
            if (isSecure(file, password))
            {
                _infoAnalyse = new PDFinfoErreurAnalyse();
                _infoAnalyse.codeInfo = "0";
                _infoAnalyse.msgInfo = "Traitement impossible, le fichier est protégé";
                listInfo.Add(_infoAnalyse);
                return listInfo.ToArray();
            }

            // A repair is attempted only when the open itself leaves an error code other than
            // PDF_E_OK.
            Pdftools.PdfRepair.PdfRepair pdfr = new Pdftools.PdfRepair.PdfRepair();
            pdfr.Open(file.FullName, password);

            if (pdfr.ErrorCode != Pdftools.Pdf.PDFErrorCode.PDF_E_OK)
            {
                // Writes the repaired document to fileOut and a log beside it named fileOut plus
                // .log, for example out.pdf.log.
                pdfr.Repair(file.FullName, fileOut.FullName, fileOut.FullName + ".log");
                // A failed repair adds one entry prefixed with "Réparation impossible", and the
                // error list is still collected below.
                if (pdfr.ErrorCode != Pdftools.Pdf.PDFErrorCode.PDF_E_OK)
                {
                    _infoAnalyse = new PDFinfoErreurAnalyse();
                    _infoAnalyse.codeInfo = pdfr.ErrorCode.ToString();
                    _infoAnalyse.msgInfo = "Réparation impossible: " + pdfr.ErrorMessage;
                    listInfo.Add(_infoAnalyse);
                }

                // Every error message from the repair is listed; the code stored for each entry is
                // the name of the repair object's current ErrorCode, so all these entries share
                // the same code text.
                PdfError err = pdfr.GetFirstError();
                while (null != err)
                {
                    _infoAnalyse = new PDFinfoErreurAnalyse();
                    _infoAnalyse.codeInfo = System.Enum.GetName(typeof(Pdftools.Pdf.PDFErrorCode), pdfr.ErrorCode);
                    _infoAnalyse.msgInfo = err.Message;
                    listInfo.Add(_infoAnalyse);
                    err = pdfr.GetNextError();
                }

                pdfr.Close();
                return listInfo.ToArray();
            }

            // The open succeeded without error: the file is closed, an empty report is returned
            // and fileOut is not written.
            pdfr.Close();

            return listInfo.ToArray();
        }

        /// <summary>
        /// savoir si un document doit être reparé
        /// </summary>
        /// <param name="file"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool shouldRepair(FileInfo file, String password)
        {

            // verification si le fichier existe
            if (file == null || !file.Exists) { throw new BRIDATOException("Le fichier " + file.FullName + " n'existe pas"); }

            // verification si le fichier est bien un pdf 
            if (file.Extension.ToUpper() != ".PDF") { throw new BRIDATOException("Le fichier " + file.FullName + " n'est pas un pdf"); }

            // verification si le fichier est déjà signé
            if (alreadySigned(file)) { throw new PDFisSigned("Traitement impossible, le fichier est signé"); }


            // verification si le fichier est déjà protégé
            if (isSecure(file, password)) {throw new PDFisSecure("Traitement impossible, le fichier est protégé");}

            // True means the analysis found a blocking problem.
            bool _erreurfolder = false;
            using (var pdfr = new Pdftools.PdfRepair.PdfRepair())
            {
                pdfr.Open(file.FullName, password);

                // Analyze returning false is read as "needs repair"; issues that still let Analyze
                // return true give false here, whereas AnalyseRepareDocument also repairs those.
                _erreurfolder = !pdfr.Analyze();

            }

            return _erreurfolder;
        }

        /// <summary>
        /// simple analyse et reparation du fichier 
        /// </summary>
        /// <param name="file"></param>
        /// <param name="fileOut"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool AnalyseRepareDocument(FileInfo file, FileInfo fileOut, String password)
        {

            // verification si le fichier existe
            if (file == null || !file.Exists) { throw new BRIDATOException("Le fichier " + file.FullName + " n'existe pas"); }

            // verification si le fichier est bien un pdf 
            if (file.Extension.ToUpper() != ".PDF") { throw new BRIDATOException("Le fichier " + file.FullName + " n'est pas un pdf"); }

            // verification si le fichier est déjà signé
            if (alreadySigned(file)) { throw new PDFisSigned("Traitement impossible, le fichier est signé"); }


            // verification si le fichier est déjà protégé
            if (isSecure(file, password)) { throw new PDFisSecure("Traitement impossible, le fichier est protégé"); }

            // There are three outcomes: blocking errors are repaired according to the first
            // reported error, non-blocking errors get a repair with the current options, and an
            // error-free file is copied unchanged.
            using (var r = new Pdftools.PdfRepair.PdfRepair())
            {
                r.Open(file.FullName, password);


                if (!r.Analyze())
                {
                    // Only the first error decides the recovery strategy.
                    PdfError err = r.GetFirstError();
                    // The repaired output goes to a temporary file first and is copied to fileOut
                    // only after the library call has succeeded.
                    FileInfo _fileTemp = BRIDATOFile.getFichierTemporaire();
                    bool success;

                    // Dictionary, trailer and cross-reference errors use the SEPARATE_GOTO
                    // recovery option; PDF_E_STR_TRAILER is also in the page list, but this branch
                    // is tested first and so takes it.
                    if (isErrorHref(err))
                    {
                        r.RecoveryOptions = Pdftools.Pdf.PDFRecoveryOption.SEPARATE_GOTO;

                        success = r.Repair(file.FullName, _fileTemp.FullName);
                    }
                    else if (isErrorPage(err))
                    {
                        // Page-tree errors use the REPAIR recovery option.
                        r.RecoveryOptions = Pdftools.Pdf.PDFRecoveryOption.REPAIR;
                        success = r.Repair(file.FullName, _fileTemp.FullName);
                    }
                    else
                    {
                        // Other blocking errors are handled by saving the document again through
                        // the library rather than repairing it; a failed save throws with the
                        // first analysis error rather than the save error.
                        success = r.SaveAs(_fileTemp.FullName, password, "");
                        if (!success)
                        {
                            throw new BRIDATOException(err.ErrorCode.ToString() + " " + err.Message);
                        }
                    }
                    if (!success)
                    {
                        throw new BRIDATOException(r.ErrorCode.ToString() + " " + r.ErrorMessage);
                    }

                    // fileOut is overwritten if present; returning true tells the caller that the
                    // output was rewritten by the library and is not a plain copy.
                    _fileTemp.CopyTo(fileOut.FullName, true);
                    r.Close();

                    return true;

                }

                // appel de la fonction repair si l'analyse est en erreur mais pas bloquante 
                if (r.ErrorLevel != Pdftools.Pdf.PDFErrorLevel.PDF_ERROR_FREE)
                {
                    // Analyze succeeded but the error level is not PDF_ERROR_FREE, so a repair
                    // with the current recovery options is still run.
                    FileInfo _fileTemp = BRIDATOFile.getFichierTemporaire();

                    if (!r.Repair(file.FullName, _fileTemp.FullName))
                    {
                        throw new BRIDATOException(r.ErrorCode.ToString() + " " + r.ErrorMessage);
                    }

                    _fileTemp.CopyTo(fileOut.FullName, true);
                    r.Close();
                    return true;
                }
                else
                {
                    // No problem was found: fileOut receives an exact copy, and false signals that
                    // nothing was repaired.
                    file.CopyTo(fileOut.FullName, true);
                    r.Close();
                    return false;
                }
            }
        }
    
        /// <summary>
        /// reparer totalement un PD
        /// </summary>
        /// <param name="file"></param>
        /// <param name="fileOut"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool ReparationComplete(FileInfo file, FileInfo fileOut, String password)
        {
            // The try covers every check, so PDFisSigned, PDFisSecure and library failures all
            // reach the caller as a BRIDATOException with a common prefix.
            try
            {
                // verification si le fichier existe
                if (file == null || !file.Exists) { throw new BRIDATOException("Le fichier " + file.FullName + " n'existe pas"); }

                // verification si le fichier est bien un pdf 
                if (file.Extension.ToUpper() != ".PDF") { throw new BRIDATOException("Le fichier " + file.FullName + " n'est pas un pdf"); }

                // verification si le fichier est déjà signé
                if (alreadySigned(file)) { throw new PDFisSigned("Traitement impossible, le fichier est signé"); }


                // verification si le fichier est déjà protégé
                if (isSecure(file, password)) { throw new PDFisSecure("Traitement impossible, le fichier est protégé"); }

                using (var r = new Pdftools.PdfRepair.PdfRepair())
                {
                    // Each step returns false on failure instead of throwing: the open, the
                    // combined analyse-and-repair, then the save.
                    if (r.Open(file.FullName, password))
                    {
                        if (r.AnalyzeAndRepair())
                        {
                            FileInfo _fileTemp = BRIDATOFile.getFichierTemporaire();
                            // The repaired document is saved directly to fileOut with the source
                            // password.
                            if (r.SaveAs(fileOut.FullName, password, ""))
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new BRIDATOException("Erreur lors du traitement global de la réparation du document : " + ex.Message);
            }
        }

        /// <summary>
        ///  retourne des info detaille sur l'analyse
        /// </summary>
        /// <param name="file"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public PDFinfoAnalyse getinfoAnalyse(FileInfo file, String password)
        {

            // verification si le fichier existe
            if (file == null || !file.Exists) { throw new BRIDATOException("Le fichier " + file.FullName + " n'existe pas"); }

            // verification si le fichier est bien un pdf 
            if (file.Extension.ToUpper() != ".PDF") { throw new BRIDATOException("Le fichier " + file.FullName + " n'est pas un pdf"); }

            // Filled by exactly one of the branches below and returned as the report.
            PDFinfoAnalyse _PDFinfoAnalyse = new PDFinfoAnalyse();
            // verification si le fichier est déjà signé
            if (alreadySigned(file))
            {
                // A signed file is reported as ERRORS but with code PDF_E_OK, since no library
                // error occurred; only the message explains the refusal.
                _PDFinfoAnalyse.type = System.Enum.GetName(typeof(Enum.BRIDATOEnumAnalyze), Enum.BRIDATOEnumAnalyze.ERRORS);
                _PDFinfoAnalyse.codeInfo = Pdftools.Pdf.PDFErrorCode.PDF_E_OK.ToString();
                _PDFinfoAnalyse.msgInfo = "Analyse impossible, le fichier est signé";
                return _PDFinfoAnalyse;
            }


            // verification si le fichier est déjà protégé
            if (isSecure(file, password))
            {
                // A protected file is reported with PDF_E_SECURITY_HANDLER, the code that isSecure
                // tests for.
                _PDFinfoAnalyse.type = System.Enum.GetName(typeof(Enum.BRIDATOEnumAnalyze), Enum.BRIDATOEnumAnalyze.ERRORS);
                _PDFinfoAnalyse.codeInfo = Pdftools.Pdf.PDFErrorCode.PDF_E_SECURITY_HANDLER.ToString();
                _PDFinfoAnalyse.msgInfo = "Analyse impossible, le fichier est protégé";
                return _PDFinfoAnalyse;
            }

            using (var pdfr = new Pdftools.PdfRepair.PdfRepair())
            {
                if (!pdfr.Open(file.FullName, password))
                {
                    // When the open fails, the type is the BRIDATOEnumAnalyze name whose numeric
                    // value equals the library's error level.
                    _PDFinfoAnalyse.type = System.Enum.GetName(typeof(Enum.BRIDATOEnumAnalyze), pdfr.ErrorLevel);
                    _PDFinfoAnalyse.codeInfo = pdfr.ErrorCode.ToString();
                    _PDFinfoAnalyse.msgInfo = pdfr.ErrorMessage;
                    return _PDFinfoAnalyse;
                }

                if (!pdfr.Analyze())
                {
                    // Cross-reference and page-tree errors are reported with the first error's own
                    // code and message, and both of these branches set the type to ERRORS.
                    if (isErrorHref(pdfr.GetFirstError()))
                    {
                        _PDFinfoAnalyse.type = System.Enum.GetName(typeof(Enum.BRIDATOEnumAnalyze), Enum.BRIDATOEnumAnalyze.ERRORS);
                        _PDFinfoAnalyse.codeInfo = pdfr.GetFirstError().ErrorCode.ToString();
                        _PDFinfoAnalyse.msgInfo = pdfr.GetFirstError().Message;
                        return _PDFinfoAnalyse;
                    }

                    else if (isErrorPage(pdfr.GetFirstError()))
                    {
                        _PDFinfoAnalyse.type = System.Enum.GetName(typeof(Enum.BRIDATOEnumAnalyze), Enum.BRIDATOEnumAnalyze.ERRORS);
                        _PDFinfoAnalyse.codeInfo = pdfr.GetFirstError().ErrorCode.ToString();
                        _PDFinfoAnalyse.msgInfo = pdfr.GetFirstError().Message;
                        return _PDFinfoAnalyse;
                    }
                    else
                    {
                        // Other blocking errors fall back to the component's overall error level,
                        // code and message.
                        _PDFinfoAnalyse.type = System.Enum.GetName(typeof(Enum.BRIDATOEnumAnalyze), pdfr.ErrorLevel);
                        _PDFinfoAnalyse.codeInfo = pdfr.ErrorCode.ToString();
                        _PDFinfoAnalyse.msgInfo = pdfr.ErrorMessage;
                        return _PDFinfoAnalyse;
                    }
                }
                // The analysis passed, so the current level, code and message are reported; they
                // may still describe non-blocking issues.
                _PDFinfoAnalyse.type = System.Enum.GetName(typeof(Enum.BRIDATOEnumAnalyze), pdfr.ErrorLevel);
                _PDFinfoAnalyse.codeInfo = pdfr.ErrorCode.ToString();
                _PDFinfoAnalyse.msgInfo = pdfr.ErrorMessage;
            }
            return _PDFinfoAnalyse;
        }

        /// <summary>
        /// optimiser le document
        /// </summary>
        /// <param name="param"></param>
        /// <param name="file"></param>
        /// <param name="fileOut"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        private bool optimiseDocument(PribeViaParam param, FileInfo file, FileInfo fileOut, String password = "")
        {
            // verification si le fichier existe
            if (file == null || !file.Exists) { throw new BRIDATOException("Le fichier " + file.FullName + " n'existe pas"); }

            // verification si le fichier est bien un pdf 
            if (file.Extension.ToUpper() != ".PDF") { throw new BRIDATOException("Le fichier " + file.FullName + " n'est pas un pdf"); }

            // verification si le fichier est déjà signé
            if (alreadySigned(file)) { throw new PDFisSigned("Optimisation impossible, le fichier est signé."); }

            // Checked after the file guards but before the optimiser is created.
            if (param == null)	{	throw new BRIDATOException("Aucun paramettre d'optimisation n'est difini");	}

            using (var _optim = new Optimizer())
            {

                // The output is first saved to this temporary file and then copied to fileOut.
                FileInfo _fileTemp = BRIDATOFile.getFichierTemporaire();

                //analyse document
                if (!_optim.Open(file.FullName, password))
                {
                    // The message comes from getErrorMsgOptimize, which knows only a few codes and
                    // gives an empty text for the others.
                    throw new BRIDATOException(_optim.ErrorCode.ToString() + " " + getErrorMsgOptimize(_optim.ErrorCode));
                }

                // traitment si le client veux obimiser le document
                if (param.paramOptimiseDocument != null && param.paramOptimiseDocument.optimisePdf)
                {
                    // General optimisation switches applied when optimisePdf is set; the profile
                    // switch below runs afterwards and may overwrite ContinuousCompressions.
                    _optim.ReduceColorComplexity = true;
                    _optim.ClipImages = true;
                    _optim.RemoveRedundantObjects = true;
                    _optim.Profile = Pdftools.Pdf.PDFOptimizationProfile.IMAGE_ONLY;
                    // Clears the THUMBNAILS flag from the current Strip set and keeps every other
                    // flag.
                    _optim.Strip &= ~Pdftools.Pdf.PDFStripType.THUMBNAILS;
                    _optim.ContinuousCompressions = Pdftools.Pdf.PDFComprAttempt.JPEG;
                    _optim.ForceCompressionTypes = true;
                }

                // switch sur les type d'optimisation
                switch (param.profile)
                {
                    // Low quality: lossy JBIG2 for bitonal images, JPEG for continuous-tone
                    // images, Flate for indexed images, colour conversion NO_COLOR and a 100 dpi
                    // threshold for all three image kinds.
                    case BRIDATO.PdfTools.Enum.BRIDATOEnumProfileOptimize.BASSE_QUALITE:
                        _optim.BitonalCompressions = Pdftools.Pdf.PDFComprAttempt.JBIG2_LOSSY;
                        _optim.ContinuousCompressions = Pdftools.Pdf.PDFComprAttempt.JPEG;
                        _optim.IndexedCompressions = Pdftools.Pdf.PDFComprAttempt.FLATE;
                        _optim.ColorConversion = Pdftools.Pdf.PDFColorConversion.NO_COLOR;
                        _optim.ColorThresholdDPI = 100f;
                        _optim.MonochromeThresholdDPI = 100f;
                        _optim.BitonalThresholdDPI = 100f;
                        _optim.OptimizeResources = true;
                        break;
                    // Medium quality changes only the dpi thresholds, to 200; the compression
                    // settings stay as set above or at the optimiser's own values.
                    case BRIDATO.PdfTools.Enum.BRIDATOEnumProfileOptimize.MOYENNE_QUALITE:
                        _optim.ColorThresholdDPI = 200;
                        _optim.MonochromeThresholdDPI = 200;
                        _optim.BitonalThresholdDPI = 200;
                        break;
                    // High quality uses 299 dpi, not 300, for all three thresholds.
                    case BRIDATO.PdfTools.Enum.BRIDATOEnumProfileOptimize.HAUTE_QUALITE:
                        _optim.ColorThresholdDPI = 299;
                        _optim.MonochromeThresholdDPI = 299;
                        _optim.BitonalThresholdDPI = 299;
                        break;
                    case BRIDATO.PdfTools.Enum.BRIDATOEnumProfileOptimize.PERSONALISE_QUALITE:

                        if (param.paramOptimiseDocument !=null)
                        {
                            //resolution Dpi
                            if (param.paramOptimiseDocument.resolutionDpiMaxImage > 0)                            
                            {
                                // A requested 300 dpi is lowered to 299 to match the HAUTE_QUALITE
                                // threshold, and the change is written back into the caller's
                                // param object; a value of 0 or below leaves the optimiser's
                                // thresholds untouched.
                                if (param.paramOptimiseDocument.resolutionDpiMaxImage == 300)
                                {
                                    param.paramOptimiseDocument.resolutionDpiMaxImage = 299;
                                }
                                _optim.ColorThresholdDPI = param.paramOptimiseDocument.resolutionDpiMaxImage;
                                _optim.MonochromeThresholdDPI = param.paramOptimiseDocument.resolutionDpiMaxImage;
                                _optim.BitonalThresholdDPI = param.paramOptimiseDocument.resolutionDpiMaxImage;
                            }

                            //conversion couleur
                            if (param.paramOptimiseDocument.conversionCouleur != default(BRIDATOEnumConversionCouleur))
                            {
                                // Any colour conversion other than the enum default forces
                                // recompression and resource optimisation; only
                                // CONVERSION_NUANCES_GRIS adds the compression and NO_COLOR
                                // settings used by the low profile.
                                _optim.ForceRecompression = true;
                                _optim.OptimizeResources = true;
                            
                                if (param.paramOptimiseDocument.conversionCouleur == BRIDATOEnumConversionCouleur.CONVERSION_NUANCES_GRIS)// conversion gris )
                                {
                                    _optim.BitonalCompressions = Pdftools.Pdf.PDFComprAttempt.JBIG2_LOSSY;
                                    _optim.ContinuousCompressions = Pdftools.Pdf.PDFComprAttempt.JPEG;
                                    _optim.IndexedCompressions = Pdftools.Pdf.PDFComprAttempt.FLATE;
                                    _optim.ColorConversion = Pdftools.Pdf.PDFColorConversion.NO_COLOR;
                                }
                               
                            }

                        }                       
                        break;
                }
                // Saved with the input password; the result of Close is checked too, and a failed
                // close also throws.
                if (!_optim.SaveAs(_fileTemp.FullName, password, ""))
                {
                    throw new BRIDATOException(_optim.ErrorCode.ToString() + " " + getErrorMsgOptimize(_optim.ErrorCode));
                }
              
                if (!_optim.Close())
                {
                    throw new BRIDATOException(_optim.ErrorCode.ToString() + " " + getErrorMsgOptimize(_optim.ErrorCode));
                }


                // The temporary file is deleted only if fileOut's Exists flag is true; the method
                // returns true in either case.
                _fileTemp.CopyTo(fileOut.FullName, true);

                if (fileOut.Exists)
                {
                    _fileTemp.Delete();
                }
                return true;
            }

        }

        /// <summary>
        /// convertir en pdf/A
        /// </summary>
        /// <param name="file"></param>
        /// <param name="fileOut"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        private bool convertToPdfA(FileInfo file, FileInfo fileOut, String password = "")
        {
            // verification si le fichier existe
            if (file == null || !file.Exists) { throw new BRIDATOException("Le fichier " + file.FullName + " n'existe pas"); }

            // verification si le fichier est bien un pdf 
            if (file.Extension.ToUpper() != ".PDF") { throw new BRIDATOException("Le fichier " + file.FullName + " n'est pas un pdf"); }

            // verification si le fichier est déjà signé
            if (alreadySigned(file)) { throw new PDFisSigned("Conversion impossible,  le fichier est signé"); }

            // Converts to a temporary file with PDF/A-2A compliance, then copies that file to
            // fileOut.
            using (var _pdf2Pdf = new Pdf2Pdf())
            {
                FileInfo _fileTemp = BRIDATOFile.getFichierTemporaire();

                _pdf2Pdf.Compliance = Pdftools.Pdf.PDFCompliance.PDFA_2_A;

                if (!_pdf2Pdf.Convert(file.FullName, password, _fileTemp.FullName, ""))
                {
                    throw new BRIDATOException(_pdf2Pdf.ErrorCode.ToString() + " " + _pdf2Pdf.ErrorMessage);
                }

                // fileOut is overwritten if it exists.
                _fileTemp.CopyTo(fileOut.FullName, true);

                if (fileOut.Exists)
                {
                    _fileTemp.Delete();
                }

                return true;

            }
        }
        
        /// <summary>
        /// obtenir les parametres d'un profils d'optimisation
        /// </summary>
        /// <param name="profil"></param>
        /// <returns></returns>
        public PribeViaParam getParamOptimize(BRIDATO.PdfTools.Enum.BRIDATOEnumProfileOptimize profil)
        {
            // Builds a ready-made parameter set for the three fixed profiles; any exception gives
            // null.
            try
            {
                PribeViaParam _param = new PribeViaParam();
                _param.paramOptimiseDocument = new PribeViaParam.PribeViaParamOptimize();
                // Each fixed profile requests the final PDF/A conversion in traiteDocument.
                _param.convertirEnPdfA = true;
                
                switch (profil)
                {
                    case BRIDATOEnumProfileOptimize.BASSE_QUALITE:
                        _param.profile = BRIDATOEnumProfileOptimize.BASSE_QUALITE;
                        // The low profile pairs grey conversion with 100 dpi; optimiseDocument's
                        // BASSE_QUALITE case does not read these values and applies its own fixed
                        // settings.
                        _param.paramOptimiseDocument.conversionCouleur = BRIDATOEnumConversionCouleur.CONVERSION_NUANCES_GRIS;
                        _param.paramOptimiseDocument.optimisePdf = true;
                        _param.paramOptimiseDocument.resolutionDpiMaxImage = 100;
                        break;
                    case BRIDATOEnumProfileOptimize.MOYENNE_QUALITE:
                        _param.profile = BRIDATOEnumProfileOptimize.MOYENNE_QUALITE;
                        _param.paramOptimiseDocument.conversionCouleur = BRIDATOEnumConversionCouleur.SANS_CONVERSION;
                        _param.paramOptimiseDocument.optimisePdf = true;
                        _param.paramOptimiseDocument.resolutionDpiMaxImage = 200;
                        break;

                    case BRIDATOEnumProfileOptimize.HAUTE_QUALITE:
                        _param.profile = BRIDATOEnumProfileOptimize.HAUTE_QUALITE;
                        _param.paramOptimiseDocument.conversionCouleur = BRIDATOEnumConversionCouleur.SANS_CONVERSION;
                        _param.paramOptimiseDocument.optimisePdf = true;
                        // This 300 is not lowered to 299, because that adjustment happens only in
                        // optimiseDocument's PERSONALISE_QUALITE case, which this profile does not
                        // reach.
                        _param.paramOptimiseDocument.resolutionDpiMaxImage = 300;
                        break;

                    case BRIDATOEnumProfileOptimize.PERSONALISE_QUALITE:
                        // Custom quality has no preset, so null is returned and the caller has to
                        // build its own PribeViaParam.
                        _param = null;
                        break;

                  
                }
                // An enum value without a case returns a fresh PribeViaParam with only the
                // optimisation object and convertirEnPdfA set.
                return _param;
            }
            catch 
            {

                return null;
            }
        }

        /// <summary>
        /// savoir si un document est alrewady signé
        /// </summary>
        /// <param name="file"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static bool alreadySigned(FileInfo file, string password = "")
        {
            // Static, so it can be called without an instance; every error, including the checks
            // below, is rethrown as a plain Exception that carries the file and the original
            // message.
            try
            {
                // verification si le fichier existe
                if (file == null || !file.Exists) { throw new BRIDATOException("Le fichier " + file.FullName + " n'existe pas"); }

                // verification si le fichier est bien un pdf 
                if (file.Extension.ToUpper() != ".PDF") { throw new BRIDATOException("Le fichier " + file.FullName + " n'est pas un pdf"); }

                using (var p = new Pdftools.PdfSecure.Secure())
                {
                    // A signature at index 0 marks the file as signed.
                    p.Open(file.FullName, password);
                    if (p.GetSignature(0) != null)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {

                throw new Exception("Error when trying to check if file is signed:" + file + " --> " + ex.Message);
            }
        }

        /// <summary>
        /// le fichier est il secure
        /// </summary>
        /// <param name="file"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public static bool isSecure(FileInfo file, string password = "")
        {
            try
            {
                // verification si le fichier existe
                if (file == null || !file.Exists) { throw new BRIDATOException("Le fichier " + file.FullName + " n'existe pas"); }

                // verification si le fichier est bien un pdf 
                if (file.Extension.ToUpper() != ".PDF") { throw new BRIDATOException("Le fichier " + file.FullName + " n'est pas un pdf"); }

                // Protection is detected only through a failed open whose code is
                // PDF_E_SECURITY_HANDLER; a correct password, or any other open failure, gives
                // false.
                using (var p = new Pdftools.PdfSecure.Secure())
                {
                    if (!p.Open(file.FullName, password))
                    {
                        if (p.ErrorCode == Pdftools.Pdf.PDFErrorCode.PDF_E_SECURITY_HANDLER)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                throw new Exception("Error when trying to check if file is secure:" + file + " --> " + ex.Message);
            }
        }

        /// <summary>
        /// renomme le fichier en .pdf
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        private FileInfo temporaryFileToPdf(FileInfo file)
        {
            if (file != null && file.Exists)
            {
                // Same directory and base name with the extension replaced, so tmp123.tmp becomes
                // tmp123.pdf; Move throws if a file with that name already exists.
                string _filename = Path.ChangeExtension(file.FullName, ".pdf");
                System.IO.File.Move(file.FullName, _filename);

                file.Delete();

                // A new FileInfo is returned because the one passed in still refers to the old
                // name.
                return new FileInfo(_filename);
            }
            // Null when the temporary file was missing; traiteDocument checks for null right after
            // the call.
            return null;
        }


        /// <summary>
        /// verifier le type de signature 
        /// </summary>
        /// <param name="file"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public BRIDATO.PdfTools.Enum.BRIDATOEnumTypeSignature getTypeSign(FileInfo file, string password = "")
        {
            try
            {
                // verification si le fichier existe
                if (file == null || !file.Exists) { throw new BRIDATOException("Le fichier " + file.FullName + " n'existe pas"); }

                // verification si le fichier est bien un pdf 
                if (file.Extension.ToUpper() != ".PDF") { throw new BRIDATOException("Le fichier " + file.FullName + " n'est pas un pdf"); }

                using (var p = new Pdftools.PdfSecure.Secure())
                {

                    p.Open(file.FullName, password);
                    // Only the first signature is examined.
                    Pdftools.PdfSecure.Signature signature = p.GetSignature(0);
                    if (signature != null)
                    {
                        // A DocMdpPermissions value of 2 maps to CERTIFICATED; any other value
                        // maps to SIGN.
                        if (signature.DocMdpPermissions == 2)
                        {
                            return BRIDATO.PdfTools.Enum.BRIDATOEnumTypeSignature.CERTIFICATED; 
                        }

                        return BRIDATO.PdfTools.Enum.BRIDATOEnumTypeSignature.SIGN;
                    }
                }
                return BRIDATO.PdfTools.Enum.BRIDATOEnumTypeSignature.NO_SIGNATURE;
            }
            catch (Exception ex)
            {
                throw new Exception("Error when trying to check type signature :" + file + " --> " + ex.Message);
            }
        }

        /// <summary>
        /// supprimer la signagte sur un document signé
        /// </summary>
        /// <param name="file"></param>
        /// <param name="fileTemp"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public bool SupprimerSignature(FileInfo file, FileInfo fileTemp, string password = "")
        {

            try
            {

                // verification si le fichier existe
                if (file == null || !file.Exists) { throw new BRIDATOException("Le fichier " + file.FullName + " n'existe pas"); }
                // verification si le fichier est bien un pdf 
                if (file.Extension.ToUpper() != ".PDF") { throw new BRIDATOException("Le fichier " + file.FullName + " n'est pas un pdf"); }


                using (var p = new Pdftools.PdfSecure.Secure())
                {

                    if (!p.Open(file.FullName, password))
                    {
                        // An open failure is reported as protection, and the catch below rewraps
                        // it as a plain Exception.
                        throw new PDFisSecure("Traitement impossible, le fichier " + file.FullName + " est protégé");
                    }

                    // False means there was nothing to remove and fileTemp was not written.
                    if (p.SignatureCount < 1)
                    {
                        return false;
                    }


                    // Fields are removed from the last index down to 0, so that if a removal
                    // renumbers later entries the indices still to visit are unaffected; with 3
                    // signatures the indices removed are 2, then 1, then 0.
                    for (int i = (p.SignatureCount - 1); i >= 0; i--)
                    {
                        p.RemoveSignatureField(p.GetSignature(i));
                    }

                    // The result is written to fileTemp with the source password for both password
                    // arguments, default permissions, and 128 and the two "V2" strings as the
                    // remaining arguments.
                    p.SaveAs(fileTemp.FullName, password, password, Pdftools.Pdf.PDFPermission.DEFAULT, 128, "V2"	, "V2");

                }

                // Refresh lets the caller's FileInfo see the newly written file.
                fileTemp.Refresh();
                return true;
            }
            catch (Exception ex)
            {

                throw new Exception(String.Format("Erreur pendant la suppression des signature : {0} --> {1}", file, ex.Message));
            }

        }

        /// <summary>
        /// recupeer les codegeErreurs
        /// </summary>
        /// <param name="erroCode"></param>
        /// <returns></returns>
        private string getErrorMsgOptimize(Pdftools.Pdf.PDFErrorCode erroCode)
        {
            // Codes without a case return an empty string, so the exception text then holds only
            // the code name.
            string _errorMSG = "";
            switch (erroCode)
            {
                case Pdftools.Pdf.PDFErrorCode.PDF_E_FILE_OPEN:
                    _errorMSG = "Failed to open the file.";
                    break;
                case Pdftools.Pdf.PDFErrorCode.PDF_E_FILE_CREATE:
                    _errorMSG = "Failed to create the file.";
                    break;

                case Pdftools.Pdf.PDFErrorCode.PDF_E_APPEARANCE_GEN_FAILED:
                    _errorMSG = "Cannot create appearance for annotation.";
                    break;

                case Pdftools.Pdf.PDFErrorCode.PDF_E_SIGNATURE_FIELD_REMOVED:
                    _errorMSG = "A signature annotation was removed.";
                    break;

                case Pdftools.Pdf.PDFErrorCode.PDF_E_PDFA_NO_ENCRYPT:
                    _errorMSG = "The file is PDF/A and must not be encrypted";
                    break;
            }
            return _errorMSG;
        }

        /// <summary>
        /// erreur de type HREF
        /// </summary> 
        private bool isErrorHref(PdfError err)
        {
            // Callers pass the first analysis error, which they request only after Analyze has
            // returned false.
            return (err.ErrorCode == Pdftools.Pdf.PDFErrorCode.PDF_E_BROKEN_DICT ||
                    err.ErrorCode == Pdftools.Pdf.PDFErrorCode.PDF_E_STR_TRAILER ||
                    err.ErrorCode == Pdftools.Pdf.PDFErrorCode.PDF_E_STR_HREF);
        }

        // return true if error of type PAGE
        private bool isErrorPage(PdfError err)
        {
            // PDF_E_STR_TRAILER also appears in isErrorHref, and callers test isErrorHref first.
            return (
              err.ErrorCode == Pdftools.Pdf.PDFErrorCode.PDF_E_PAGE ||
              err.ErrorCode == Pdftools.Pdf.PDFErrorCode.PDF_E_STR_PAGE ||
              err.ErrorCode == Pdftools.Pdf.PDFErrorCode.PDF_E_STR_PAGES ||
              err.ErrorCode == Pdftools.Pdf.PDFErrorCode.PDF_E_STR_KIDS ||
              err.ErrorCode == Pdftools.Pdf.PDFErrorCode.PDF_E_DICT_NODE ||
              err.ErrorCode == Pdftools.Pdf.PDFErrorCode.PDF_E_STR_SPEC ||
              err.ErrorCode == Pdftools.Pdf.PDFErrorCode.PDF_E_STR_TRAILER);
        }

        /// <summary>
        /// liste des images utilisé
        /// </summary> 
        public bool listImages(FileInfo file, FileInfo fileOut)
        {
            // verification si le fichier existe
            if (file == null || !file.Exists) { throw new BRIDATOException("Le fichier " + file.FullName + " n'existe pas"); }

            // verification si le fichier est bien un pdf 
            if (file.Extension.ToUpper() != ".PDF") { throw new BRIDATOException("Le fichier " + file.FullName + " n'est pas un pdf"); }

            // Opens the document without a password, has the optimiser write its image list to a
            // temporary path, closes it, then copies the list to fileOut.
            using (var _optim = new Optimizer())
            {
                FileInfo _fileTemp = BRIDATOFile.getFichierTemporaire();
                System.IO.File.Move(_fileTemp.FullName, Path.ChangeExtension(_fileTemp.FullName, ".txt"));

                //analyse document
                if (!_optim.Open(file.FullName, ""))
                {
                    throw new BRIDATOException(_optim.ErrorCode.ToString() + " " + getErrorMsgOptimize(_optim.ErrorCode));
                }
                // A false return from the listing throws with the code and the mapped message.
                if (!_optim.ListImages(_fileTemp.FullName))
                {
                    throw new BRIDATOException(_optim.ErrorCode.ToString() + " " + getErrorMsgOptimize(_optim.ErrorCode));
                }

                if (!_optim.Close())
                {
                    throw new BRIDATOException(_optim.ErrorCode.ToString() + " " + getErrorMsgOptimize(_optim.ErrorCode));
                }

                // fileOut is overwritten, and the result is its Exists flag.
                _fileTemp.CopyTo(fileOut.FullName, true);

                if (fileOut.Exists)
                {
                    return true;
                }
                return false;
            }

        }

        /// <summary>
        /// liste des fonts
        /// </summary> 
        public bool listFonts(FileInfo file, FileInfo fileOut)
        {
            // verification si le fichier existe
            if (file == null || !file.Exists) { throw new BRIDATOException("Le fichier " + file.FullName + " n'existe pas"); }

            // verification si le fichier est bien un pdf 
            if (file.Extension.ToUpper() != ".PDF") { throw new BRIDATOException("Le fichier " + file.FullName + " n'est pas un pdf"); }

            using (var _optim = new Optimizer())
            {
                FileInfo _fileTemp = BRIDATOFile.getFichierTemporaire();
                // ChangeExtension replaces only the last extension, so tmp123.tmp becomes
                // tmp123.Fonts.txt.
                System.IO.File.Move(_fileTemp.FullName, Path.ChangeExtension(_fileTemp.FullName, "Fonts.txt"));

                //analyse document
                if (!_optim.Open(file.FullName, ""))
                {
                    throw new BRIDATOException(_optim.ErrorCode.ToString() + " " + getErrorMsgOptimize(_optim.ErrorCode));
                }
                // Same flow as listImages, but with the font list.
                if (!_optim.ListFonts(_fileTemp.FullName))
                {
                    throw new BRIDATOException(_optim.ErrorCode.ToString() + " " + getErrorMsgOptimize(_optim.ErrorCode));
                }

                if (!_optim.Close())
                {
                    throw new BRIDATOException(_optim.ErrorCode.ToString() + " " + getErrorMsgOptimize(_optim.ErrorCode));
                }

                _fileTemp.CopyTo(fileOut.FullName, true);

                if (fileOut.Exists)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// obtenir le nmobre de pages d'un PDF
        /// </summary>
        /// <param name="file"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public int getNbPages(FileInfo file, String password = "")
        {

            if (file == null || !file.Exists) { throw new BRIDATOException("Le fichier " + file.FullName + " n'existe pas"); }

            // verification si le fichier est bien un pdf 
            if (file.Extension.ToUpper() != ".PDF") { throw new BRIDATOException("Le fichier " + file.FullName + " n'est pas un pdf"); }

            // Signed files are refused even though counting pages only reads the file.
            if (alreadySigned(file)) { throw new BRIDATOException("traitement impossible le fichier est signé"); }

            using (var pdf = new InDoc())
            {
                if (!pdf.Open(file.FullName, password))
                {
                    throw new BRIDATOException(pdf.ErrorCode.ToString() + " " + pdf.ErrorMessage);
                }

                if (pdf.Open(file.FullName, password))
                {
                    // The page count comes from the split/merge input document.
                    return pdf.PageCount;
                }
            }

            return 0;
        }

        /// <summary>
        /// methode pour decouper un document pdf en plusieurs lots de fichiers contenant chacun la ou les pages specifiees dans les tableaux 
        /// </summary>
        /// <param name="pdfPath">le chemin absolu de fichier pdf à decouper (avec le nom du fichier pdf) </param>
        /// <param name="pageADecouper">les pages à exporter de notre document pdf (ex : new int[] {1,2,3} / {1,3,5,7} / {5} ) </param>
        /// <param name="password"></param>
        /// <returns>un tableau de string contenant les chemins absolus des fichiers ( ex : {"C:/Users/MonFichier.pdf"} )</returns>
        public string[] DecoupeMultiple(string pdfPath, int[][] pageADecouper, string password = "")
        {
            #region variables
            List<string> ListePdfSortie = new List<string>();
            // A null or empty path is rejected before the FileInfo is built.
            if (string.IsNullOrEmpty(pdfPath)) { throw new BRIDATOException("Le chemin est vide, veuillez saisir un chemin de fichier valide."); }
            List<string> listDecoupagePdf;
            string singleDecoupagePdf;
            string temporaryPdf;
            #endregion

            FileInfo fichierPDF = new FileInfo(pdfPath);

            // vérification du fichier pdf 
            if (!fichierPDF.Exists) { throw new BRIDATOException("Le document : " + fichierPDF.FullName + " n'existe pas, vérifiez que le chemin saisi est correct."); }
            // verification si le fichier est bien un pdf 
            if (fichierPDF.Extension.ToUpper() != ".PDF") { throw new BRIDATOException("Le fichier " + fichierPDF.FullName + " n'est pas un pdf"); }
            // verification si le fichier est déjà signé
            if (alreadySigned(fichierPDF)) { throw new BRIDATOException("Découpe impossible, le fichier est signé."); }


            #region opérations sur les documents
            // The source stays open for all groups, so every page is read from the same opened
            // document.
            using (InDoc in_doc = new InDoc())
            {
                if (!in_doc.Open(fichierPDF.FullName, password)) { throw new BRIDATOException(in_doc.ErrorCode + " " + in_doc.ErrorMessage); }
                // Each inner array becomes one output file; for example, {{1,2},{5}} gives two
                // files, the first with pages 1 and 2 and the second with page 5. Pages keep the
                // order given and may repeat.
                foreach (int[] ids in pageADecouper)
                {
                    // A new temporary directory for each group holds its single-page files and the
                    // merged result.
                    DirectoryInfo directoryTemp = BRIDATOFile.RecupererRepertoireTemporaire();
                    listDecoupagePdf = new List<string>();
                    foreach (int id in ids)
                    {
                        // Each requested page is first written as its own file, named with the
                        // temporary file path plus .PDF.
                        singleDecoupagePdf = BRIDATOFile.getFichierTemporaire(directoryTemp).FullName + ".PDF";
                        // The using block disposes each single-page document before
                        // concatDocuments reads it.
                        using (OutDoc outDoc = new OutDoc())
                        {
                            if (!outDoc.Create(singleDecoupagePdf, "", "", Pdftools.Pdf.PDFPermission.DEFAULT)) { throw new BRIDATOException(outDoc.ErrorCode + " " + outDoc.ErrorMessage); }
                            // Copies one page with links only; a false return throws with the
                            // library error.
                            if (!outDoc.CopyPages2(in_doc, id, id, Pdftools.Pdf.PDFCopyOptions.LINKS)) { throw new BRIDATOException(outDoc.ErrorCode + " " + outDoc.ErrorMessage); }
                            listDecoupagePdf.Add(singleDecoupagePdf);
                        }
                    }
                    // The group's merged file sits in the same temporary directory; only its path
                    // is returned, and the single-page files stay on disk.
                    temporaryPdf = BRIDATOFile.getFichierTemporaire(directoryTemp).FullName + ".PDF";
                    // concatenation des documents crée
                    concatDocuments(listDecoupagePdf.Select(T => new FileInfo(T)).ToArray(), new FileInfo(temporaryPdf));
                    // ajout du fichier à la liste de fichier crée
                    ListePdfSortie.Add(temporaryPdf);
                }
            }
            #endregion


            // retour d'un tableau de chemin de fichier 
            return ListePdfSortie.ToArray();
        }

        /// <summary>
        /// méthode pour obtenir le nombre de page d'un pdf
        /// </summary>
        /// <param name="file"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public int getNombrePages(string file, String password = "")
        {
            // Unlike getNbPages, this counts pages through the optimiser and skips the extension
            // and signature checks.
            if (string.IsNullOrEmpty(file)) { throw new BRIDATOException("Le chemin est vide, veuillez saisir un chemin de fichier valide."); }
            using (var _optim = new Optimizer())
            {
                if (!_optim.Open(file, password)) { throw new BRIDATOException(_optim.ErrorCode + " " + _optim.ErrorMessage); }
                return _optim.PageCount;
            }
            
        }

        /// <summary>
        /// Méthode pour decouper un pdf 
        /// </summary>
        /// <param name="pdfSource"></param>
        /// <param name="pages"></param>
        /// <param name="password"></param>
        /// <returns></returns>
       public string DecoupePdf(FileInfo pdfSource, int[] pages, String password = "")
        {
            // vérification du fichier pdf 
            if (!pdfSource.Exists) { throw new BRIDATOException("Le document : " + pdfSource.FullName + " n'existe pas, vérifiez que le chemin saisi est correct."); }
            // A temporary .PDF name is reserved and the file itself deleted, so that Create can
            // make it.
            FileInfo tempDirectory = BRIDATOFile.getFichierTemporaire(".PDF");
            tempDirectory.Delete();
            using (InDoc inDoc = new InDoc())
            {
                if (!inDoc.Open(pdfSource.FullName, password)) { throw new BRIDATOException(inDoc.ErrorCode + " " + inDoc.ErrorMessage); }
                using (OutDoc outDoc = new OutDoc())
                {
                    // The source password is passed again to Create for the extract.
                    if (!outDoc.Create(tempDirectory.FullName, password, "", Pdftools.Pdf.PDFPermission.DEFAULT)) { throw new BRIDATOException(outDoc.ErrorCode + " " + outDoc.ErrorMessage); }
                    // Pages are appended one at a time in array order, so {3,1,3} gives page 3,
                    // then page 1, then page 3 again.
                    foreach (int pageId in pages)
                    {
                        if (!outDoc.CopyPages2(inDoc, pageId, pageId, Pdftools.Pdf.PDFCopyOptions.LINKS)) { throw new BRIDATOException(outDoc.ErrorCode + " " + outDoc.ErrorMessage); }
                    }
                }
            }


            // Returns the path of the extract; the temporary file is not removed here.
            return tempDirectory.FullName;
        }
    }
}
