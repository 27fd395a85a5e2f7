/*
 * Wraps one PribeVia instance so callers can run PDF operations on plain paths and get back a path
 * string, bool, int or array instead of exceptions. Every public method first calls raz to clear
 * errmsg and errmsgComplet, and most also log the request. Each then wraps the paths in FileInfo
 * and forwards to pdfTools, or to the static PribeVia checks for signature and security. Failures
 * return "", false, 0, null or an empty array, with a short French message in errmsg and, when an
 * exception was caught, its text in errmsgComplet. The PribeViaParam returned by
 * recupereParamProfil is what traiteDocument and traiteDocumentSansSupression expect.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BRIDATO.Log;
using BRIDATO.PdfTools;
using BRIDATO.PdfTools.Enum;

namespace ProxyWdl
{
    public class ProxyPDF : ProxyBRIDATOLog
    {
        /// <summary>
        /// Created once in the constructor and reused by every instance method; the static PribeVia
        /// calls in isDcoumentsigne and DocumentSecuriseEnOuverture do not use it.
        /// </summary>
        BRIDATO.PdfTools.PribeVia pdfTools;

        /// <summary>
        /// Short message for a failure of the last call; since raz clears it at the start of every
        /// public method, it never describes an earlier call.
        /// </summary>
        public string errmsg = "";
        /// <summary>
        /// Raw exception text from the last failure; stays empty when a failure is found without an
        /// exception, such as an unknown profile or no file to concatenate.
        /// </summary>
        public string errmsgComplet = "";

        public ProxyPDF()
        {
            pdfTools = new BRIDATO.PdfTools.PribeVia();
        }

        /// <summary>
        /// Returns null in two cases: no profile matches, where only errmsg is set, or the lookup
        /// throws, where both messages are set.
        /// </summary>
        public BRIDATO.PdfTools.PribeViaParam recupereParamProfil(BRIDATO.PdfTools.Enum.BRIDATOEnumProfileOptimize profil)
        {
            BRIDATO.Log.BRIDATOLog.Log(BRIDATO.Log.BRIDATOEnumLogMetier.PDF, BRIDATO.Log.BRIDATOEnumLogClasse.Proxy, "Récuperation du profil d'optimisation " + profil.ToString());
            raz();
            try
            {
                var e = pdfTools.getParamOptimize(profil);
                if (e != null) return e;

                errmsg = "Aucun profil d'optimisation ne correspond à la valeur " + profil.ToString();
                return null;
            }
            catch (Exception excep)
            {
                errmsg = "Erreur lors de la recuperation des parametre du profil " + profil.ToString();
                errmsgComplet = excep.Message;
                return null;
            }
        }

        /// <summary>
        /// Runs the processing described by param and deletes the input file only after pdfTools
        /// reports success, so a false result or an exception leaves the input in place and returns
        /// "". The delete targets pathFile, so passing the same path for input and output would
        /// remove the result.
        /// </summary>
        public string traiteDocument(BRIDATO.PdfTools.PribeViaParam param, string pathFile, string pathfileOut, string passwordFile = "")
        {
            BRIDATO.Log.BRIDATOLog.Log(BRIDATO.Log.BRIDATOEnumLogMetier.PDF, BRIDATO.Log.BRIDATOEnumLogClasse.Proxy, "Traitement du document " + pathFile);
            raz();
            try
            {
                var fi = new FileInfo(pathFile);
                var fo = new FileInfo(pathfileOut);

                if (pdfTools.traiteDocument(param, fi, fo, passwordFile))
                {
                    if (fi.Exists) fi.Delete(); // delete le doc orignal car il est transformer
                    return fo.FullName;
                }
            }
            catch (PribeVia.PDFisSigned)
            {
                // A signed file gets its own message with no technical detail; C# requires this
                // catch to stay before the general one.
                errmsg = "Le traitement du document n'est pas disponible car le fichier est signé";
                errmsgComplet = "";
            }
            catch (Exception excep)
            {
                errmsg = "Erreur lors du traitement du document";
                errmsgComplet = excep.Message;
            }

            // Reached when pdfTools returns false, with no message set, or after either catch.
            return "";
        }

        /// <summary>
        /// Same processing as traiteDocument, but the input file is kept; a PDFisSigned thrown here
        /// falls into the general catch with the generic message.
        /// </summary>
        public string traiteDocumentSansSupression(BRIDATO.PdfTools.PribeViaParam param, string pathFile, string pathfileOut, string passwordFile = "")
        {
            BRIDATO.Log.BRIDATOLog.Log(BRIDATO.Log.BRIDATOEnumLogMetier.PDF, BRIDATO.Log.BRIDATOEnumLogClasse.Proxy, "Traitement du document sans supression " + pathFile);
            raz();
            try
            {
                var fi = new FileInfo(pathFile);
                var fo = new FileInfo(pathfileOut);

                if (pdfTools.traiteDocument(param, fi, fo, passwordFile))
                {
                    return fo.FullName;
                }
            }
            catch (Exception excep)
            {
                errmsg = "Erreur lors du traitement du document";
                errmsgComplet = excep.Message;
            }

            return "";
        }

        /// <summary>
        /// Output path on success; "" both when pdfTools reports failure, leaving errmsg empty, and
        /// when it throws.
        /// </summary>
        public string analyseRepareDocument(string pathFile, string pathFileOut, string passwordFile = "")
        {
            BRIDATO.Log.BRIDATOLog.Log(BRIDATO.Log.BRIDATOEnumLogMetier.PDF, BRIDATO.Log.BRIDATOEnumLogClasse.Proxy, "Analyse et répare document " + pathFile);
            raz();
            try
            {
                var fi = new FileInfo(pathFile);
                var fo = new FileInfo(pathFileOut);

                if (pdfTools.AnalyseRepareDocument(fi, fo, passwordFile))
                {
                    return fo.FullName;
                }
            }
            catch (Exception excep)
            {
                errmsg = "Erreur lors de l'analyse/reparation du document";
                errmsgComplet = excep.Message;
            }

            return "";
        }

        /// <summary>
        /// Formats the analysis result as "[type] : code : message", e.g. type W, code 4 and
        /// message M give "[W] : 4 : M"; a null result throws on member access and ends in the
        /// catch.
        /// </summary>
        public string infoAnalyse(string pathFile, string passwordFile = "")
        {
            BRIDATO.Log.BRIDATOLog.Log(BRIDATO.Log.BRIDATOEnumLogMetier.PDF, BRIDATO.Log.BRIDATOEnumLogClasse.Proxy, "Information analyse document " + pathFile);
            raz();
            try
            {
                var e =
                    pdfTools.getinfoAnalyse(new FileInfo(pathFile), passwordFile);

                return "[" + e.type + "] : " + e.codeInfo + " : " + e.msgInfo;
            }
            catch (Exception excep)
            {
                errmsg = "Erreur lors de la récuperation des informations d'analyse du document";
                errmsgComplet = excep.Message;
                return "";
            }
        }

        /// <summary>
        /// Returns true whenever pdfTools.decoupeDocument returns without throwing; the page bounds
        /// go through unchanged, so their meaning and checks belong to pdfTools.
        /// </summary>
        public bool decoupeDocument(string pathFile, string pathOut, int pagedebut, int pagefin, string password = "")
        {
            BRIDATO.Log.BRIDATOLog.Log(BRIDATO.Log.BRIDATOEnumLogMetier.PDF, BRIDATO.Log.BRIDATOEnumLogClasse.Proxy, "Découpage du document " + pathFile + " de " + pagedebut + " à " + pagefin);
            raz();
            try
            {
                var fi = new FileInfo(pathFile);
                var fo = new FileInfo(pathOut);
                pdfTools.decoupeDocument(fi, fo, pagedebut, pagefin, password);
                return true;
            }
            catch (Exception excep)
            {
                errmsg = "Erreur lors du decoupage du document";
                errmsgComplet = excep.Message;
                return false;
            }
        }

        /// <summary>
        /// pathFilesIn must not be null, because its Length is read for the log before the try.
        /// Paths that do not exist are dropped and the rest keep their order, e.g. a.pdf,
        /// missing.pdf, b.pdf concatenates a.pdf then b.pdf.
        /// </summary>
        public bool concateneDocuments(string[] pathFilesIn, string pathFileOut)
        {
            BRIDATO.Log.BRIDATOLog.Log(BRIDATO.Log.BRIDATOEnumLogMetier.PDF, BRIDATO.Log.BRIDATOEnumLogClasse.Proxy, "Concatenation de " + pathFilesIn.Length + " document(s)");
            raz();
            try
            {
                var files = new List<FileInfo>();
                var fo = new FileInfo(pathFileOut);

                foreach (var s in pathFilesIn)
                {
                    var v = new FileInfo(s);
                    if (v.Exists) files.Add(v);
                }

                // Only reached when no listed path exists; errmsgComplet stays empty since no
                // exception occurred.
                if (files.Count == 0)
                {
                    errmsg = "Erreur lors de la concatenation des documents : aucun document à concatener.";
                    return false;
                }

                pdfTools.concatDocuments(files.ToArray(), fo);
                return true;
            }
            catch (Exception excep)
            {
                errmsg = "Erreur lors du decoupage du document";
                errmsgComplet = excep.Message;
                return false;
            }
        }

        /// <summary>
        /// Splits into one file per page with an empty password and returns the full paths of the
        /// produced files; an error also gives an empty array, so errmsg is what tells failure
        /// apart.
        /// </summary>
        public string[] decoupeDocumentenunepage(string pathFile)
        {
            BRIDATO.Log.BRIDATOLog.Log(BRIDATO.Log.BRIDATOEnumLogMetier.PDF, BRIDATO.Log.BRIDATOEnumLogClasse.Proxy, "Découpage de document en une page " + pathFile);
            raz();
            try
            {
                var fi = new FileInfo(pathFile);
                var r = pdfTools.decoupeDocumentUnePage(fi, "").ToList();
                if (r != null) return r.Select(T => T.FullName).ToArray();
            }
            catch (Exception excep)
            {
                errmsg = "Erreur lors du decoupage du document";
                errmsgComplet = excep.Message;
            }

            return new string[] { };
        }

        /// <summary>
        /// Uses the static PribeVia.alreadySigned with an empty password; false means either not
        /// signed or an error, told apart only by errmsg.
        /// </summary>
        public bool isDcoumentsigne(string pathFile)
        {
            BRIDATO.Log.BRIDATOLog.Log(BRIDATO.Log.BRIDATOEnumLogMetier.PDF, BRIDATO.Log.BRIDATOEnumLogClasse.Proxy, "Test de document signé " + pathFile);
            raz();
            try
            {
                var fi = new FileInfo(pathFile);
                return PribeVia.alreadySigned(fi, "");
            }
            catch (Exception excep)
            {
                errmsg = "Erreur lors de la verification de signature du document";
                errmsgComplet = excep.Message;
                return false;
            }
        }

        /// <summary>
        /// Has pdfTools.listImages write its image report to pathFileOut and returns that path when
        /// it reports success; unlike the other methods it writes no log entry.
        /// </summary>
        public string listeDocuments(string pathFile, string pathFileOut)
        {
            raz();
            try
            {
                var fi = new FileInfo(pathFile);
                var fo = new FileInfo(pathFileOut);
                if (pdfTools.listImages(fi, fo))
                {
                    return fo.FullName;
                }
            }
            catch (Exception excep)
            {
                errmsg = "Erreur lors de la récuperation des informations image d'un document";
                errmsgComplet = excep.Message;
            }

            return "";
        }

        /// <summary>
        /// Casts the signature type returned by pdfTools to int for the caller; an exception also
        /// yields 0, so errmsg tells an error apart from a genuine 0.
        /// </summary>
        public int recupereTypeSignature(string pathFile, string passwordFile = "")
        {
            BRIDATO.Log.BRIDATOLog.Log(BRIDATO.Log.BRIDATOEnumLogMetier.PDF, BRIDATO.Log.BRIDATOEnumLogClasse.Proxy, "Recupere type de signature document " + pathFile);
            raz();
            try
            {
                var fi = new FileInfo(pathFile);
                return (int)pdfTools.getTypeSign(fi, passwordFile);
            }
            catch (Exception excep)
            {
                errmsg = "Erreur lors de l'analyse/reparation du document";
                errmsgComplet = excep.Message;
            }

            return 0;
        }

        /// <summary>
        /// Called first by every public method so that messages from an earlier call never carry
        /// over into the next one.
        /// </summary>
        void raz()
        {
            errmsg = "";
            errmsgComplet = "";
        }

        /// <summary>
        /// Page count read with an empty password; any exception is swallowed without setting a
        /// message, so 0 is the only sign of failure.
        /// </summary>
        public int getNbPage(string pathFile)
        {
            raz();
            try
            {
                return pdfTools.getNbPages(new FileInfo(pathFile), "");
            }
            catch
            {
            }

            return 0;
        }

        /// <summary>
        /// Output path on success; "" on a false result with no message, or on an exception with
        /// both messages set.
        /// </summary>
        public string ReparationComplete(string pathFile, string pathFileOut, string passwordFile = "")
        {
            BRIDATO.Log.BRIDATOLog.Log(BRIDATO.Log.BRIDATOEnumLogMetier.PDF, BRIDATO.Log.BRIDATOEnumLogClasse.Proxy, "Réparation complete du document " + pathFile);
            raz();
            try
            {
                var fi = new FileInfo(pathFile);
                var fo = new FileInfo(pathFileOut);

                if (pdfTools.ReparationComplete(fi, fo, passwordFile))
                {
                    return fo.FullName;
                }
            }
            catch (Exception excep)
            {
                errmsg = "Erreur lors de la réparation complète du document";
                errmsgComplet = excep.Message;
            }

            return "";
        }

        /// <summary>
        /// False covers both a document that is not FactureX and an error, told apart by errmsg.
        /// </summary>
        public bool isFactureX(string pathFile, string passwordFile = "")
        {
            BRIDATO.Log.BRIDATOLog.Log(BRIDATO.Log.BRIDATOEnumLogMetier.PDF, BRIDATO.Log.BRIDATOEnumLogClasse.Proxy, "Test factureX du document " + pathFile);
            raz();
            try
            {
                var fi = new FileInfo(pathFile);
                return pdfTools.isFactureX(fi, passwordFile);
            }
            catch (Exception excep)
            {
                errmsg = "Erreur lors de la verification du type facturex.";
                errmsgComplet = excep.Message;
                return false;
            }
        }

        /// <summary>
        /// Combines the PDF at pathFile with the XML at pathFileXml into pathFileOut; both input
        /// files are kept.
        /// </summary>
        public string genereFactureX(string pathFile, string pathFileXml, string pathFileOut, string passwordFile = "")
        {
            BRIDATO.Log.BRIDATOLog.Log(BRIDATO.Log.BRIDATOEnumLogMetier.PDF, BRIDATO.Log.BRIDATOEnumLogClasse.Proxy, "Génère factureX du document " + pathFile);
            raz();
            try
            {
                var fi = new FileInfo(pathFile);
                var fx = new FileInfo(pathFileXml);
                var fo = new FileInfo(pathFileOut);

                if (pdfTools.genereFactureX(fi, fx, fo, passwordFile))
                {
                    return fo.FullName;
                }
            }
            catch (Exception excep)
            {
                errmsg = "Erreur lors de la génération de la factureX.";
                errmsgComplet = excep.Message;
            }

            return "";
        }

        /// <summary>
        /// Three outcomes: success deletes the input and returns the output path; a false result
        /// returns the untouched input path with no message, so the caller still has a usable file;
        /// an exception returns "".
        /// </summary>
        public string SupprimerSignatureScellement(string pathFile, string pathfileOut, string passwordFile = "")
        {
            BRIDATO.Log.BRIDATOLog.Log(BRIDATO.Log.BRIDATOEnumLogMetier.PDF, BRIDATO.Log.BRIDATOEnumLogClasse.Proxy, "Suppression Signature Scellement du document " + pathFile);
            raz();
            try
            {
                var fi = new FileInfo(pathFile);
                var fo = new FileInfo(pathfileOut);

                if (pdfTools.SupprimerSignature(fi, fo, passwordFile))
                {
                    if (fi.Exists) fi.Delete(); // delete le doc orignal car il est transformer
                    return fo.FullName;
                }

                return fi.FullName;
            }
            catch (Exception excep)
            {
                errmsg = "Erreur lors de la suppression de la signature/scellement du document";
                errmsgComplet = excep.Message;
            }

            return "";
        }

        /// <summary>
        /// Static PribeVia.isSecure with an empty password; false also covers an error, reported in
        /// errmsg.
        /// </summary>
        public bool DocumentSecuriseEnOuverture(string pathFile)
        {
            BRIDATO.Log.BRIDATOLog.Log(BRIDATO.Log.BRIDATOEnumLogMetier.PDF, BRIDATO.Log.BRIDATOEnumLogClasse.Proxy, "Verification de la securité du pdf. " + pathFile);
            raz();
            try
            {
                return PribeVia.isSecure(new FileInfo(pathFile), "");
            }
            catch (Exception excep)
            {
                errmsg = "Erreur lors de la Verification de sécurité du document";
                errmsgComplet = excep.Message;
                return false;
            }
        }
    }
}
