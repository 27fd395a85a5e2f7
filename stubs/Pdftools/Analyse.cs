// Stand-in pour le SDK PDF Tools AG (espaces de noms Pdftools.*) : ce n'est pas le SDK.
// Outils internes du stand-in : analyse de la structure d'un PDF (marque de fin, table des références
// croisées et trailer, lecture des objets par PDFsharp, arbre des pages, lecture de chaque page par PdfPig).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Pdftools.Pdf;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Pdftools
{
    /// <summary>Défaut trouvé par l'analyse ; bloquant : le document ne se lit pas tel quel</summary>
    internal sealed class Constat
    {
        public PDFErrorCode Code;
        public string Message;
        public bool Bloquant;

        public Constat(PDFErrorCode code, string message, bool bloquant)
        {
            Code = code;
            Message = message;
            Bloquant = bloquant;
        }
    }

    internal static class Analyse
    {
        private static readonly Regex EnteteObjet = new Regex(@"\G\s*(\d+)\s+(\d+)\s+obj\b", RegexOptions.Compiled);

        /// <summary>Défauts du document, des plus structurels aux pages</summary>
        internal static List<Constat> Analyser(byte[] octets, string motDePasse)
        {
            List<Constat> constats = new List<Constat>();
            string texte = Documents.Latin1.GetString(octets);

            if (texte.LastIndexOf("%%EOF", StringComparison.Ordinal) < Math.Max(0, texte.Length - 1024))
                constats.Add(new Constat(PDFErrorCode.PDF_E_STR_TRAILER, "The end-of-file marker %%EOF is missing.", false));

            TableXref(texte, constats);

            // lecture des objets par PDFsharp : ses signalements sont des défauts non bloquants
            PdfDocument document = null;
            PdfReaderOptions options = new PdfReaderOptions
            {
                InvalidStreamLength = PdfReaderProblemBehavior.LogWarning,
                ReferenceToUndefinedObject = PdfReaderProblemBehavior.LogWarning
            };
            options.ReaderProblemCallback = probleme =>
            {
                PDFErrorCode code = probleme.Type == PdfReaderProblemType.InvalidObjectReference ? PDFErrorCode.PDF_E_DICT_NODE
                    : probleme.Type == PdfReaderProblemType.MultipleObjectId ? PDFErrorCode.PDF_E_STR_HREF
                    : PDFErrorCode.PDF_E_BROKEN_DICT;
                constats.Add(new Constat(code, (probleme.Title + " " + probleme.Description).Trim(), false));
            };
            try
            {
                document = PdfReader.Open(new MemoryStream(octets), motDePasse ?? "", PdfDocumentOpenMode.Import, options);
            }
            catch (Exception ex)
            {
                if (!constats.Any(c => c.Bloquant))
                    constats.Add(new Constat(PDFErrorCode.PDF_E_BROKEN_DICT, "The document structure cannot be read: " + ex.Message, true));
            }

            // arbre des pages : sur le document lu, ou tel qu'il se lit après reconstruction
            try
            {
                if (document == null)
                    document = Documents.Ouvrir(octets, motDePasse, false);
                HashSet<PdfDictionary> vus = new HashSet<PdfDictionary>();
                PdfDictionary racine = document.Internals.Catalog.Elements.GetDictionary("/Pages");
                if (racine == null)
                    constats.Add(new Constat(PDFErrorCode.PDF_E_STR_PAGES, "The catalog has no page tree.", true));
                else
                    Noeud(racine, constats, vus);
            }
            catch (ErreurSdk)
            {
            }
            catch (Exception ex)
            {
                constats.Add(new Constat(PDFErrorCode.PDF_E_STR_PAGES, "The page tree cannot be read: " + ex.Message, true));
            }

            // chaque page lue par PdfPig (contenu, polices, images)
            try
            {
                using (UglyToad.PdfPig.PdfDocument lu = UglyToad.PdfPig.PdfDocument.Open(octets, Documents.OptionsPdfPig(motDePasse)))
                {
                    for (int i = 1; i <= lu.NumberOfPages; i++)
                    {
                        try
                        {
                            UglyToad.PdfPig.Content.Page page = lu.GetPage(i);
                            int lettres = page.Letters.Count;
                            int images = page.GetImages().Count();
                        }
                        catch (Exception ex)
                        {
                            constats.Add(new Constat(PDFErrorCode.PDF_E_PAGE, "Page " + i + " cannot be read: " + ex.Message, true));
                        }
                    }
                }
            }
            catch (UglyToad.PdfPig.Exceptions.PdfDocumentEncryptedException)
            {
            }
            catch (Exception ex)
            {
                if (!constats.Any(c => c.Bloquant))
                    constats.Add(new Constat(PDFErrorCode.PDF_E_BROKEN_DICT, "The document cannot be read: " + ex.Message, true));
            }
            return constats;
        }

        /// <summary>startxref, sections xref classiques (et leurs /Prev) et trailer</summary>
        private static void TableXref(string texte, List<Constat> constats)
        {
            MatchCollection positions = Regex.Matches(texte, @"startxref\s+(\d+)");
            if (positions.Count == 0)
            {
                constats.Add(new Constat(PDFErrorCode.PDF_E_STR_HREF, "The startxref keyword is missing.", true));
                return;
            }
            long position = long.Parse(positions[positions.Count - 1].Groups[1].Value);
            HashSet<long> vues = new HashSet<long>();
            while (position >= 0 && vues.Add(position))
            {
                if (position >= texte.Length)
                {
                    constats.Add(new Constat(PDFErrorCode.PDF_E_STR_HREF, "The cross-reference offset " + position + " is beyond the end of the file.", true));
                    return;
                }
                int p = (int)position;
                if (EnteteObjet.Match(texte, p).Success)
                    return; // flux de références croisées (PDF 1.5) : PDFsharp et PdfPig le lisent
                if (string.CompareOrdinal(texte, p, "xref", 0, 4) != 0)
                {
                    constats.Add(new Constat(PDFErrorCode.PDF_E_STR_HREF, "The cross-reference offset " + position + " does not point to a cross-reference section.", true));
                    return;
                }

                int fausses = 0;
                string premiere = null;
                Regex sousSection = new Regex(@"\G\s*(\d+)\s+(\d+)[ \t]*\r?\n");
                Regex entree = new Regex(@"\G\s*(\d{10})\s+(\d{5})\s+([nf])");
                int curseur = p + 4;
                Match m;
                while ((m = sousSection.Match(texte, curseur)).Success)
                {
                    int numero = int.Parse(m.Groups[1].Value);
                    int nombre = int.Parse(m.Groups[2].Value);
                    curseur = m.Index + m.Length;
                    for (int i = 0; i < nombre; i++, numero++)
                    {
                        Match e = entree.Match(texte, curseur);
                        if (!e.Success)
                        {
                            constats.Add(new Constat(PDFErrorCode.PDF_E_STR_HREF, "The cross-reference section at " + position + " is truncated.", true));
                            return;
                        }
                        curseur = e.Index + e.Length;
                        if (e.Groups[3].Value != "n")
                            continue;
                        long decalage = long.Parse(e.Groups[1].Value);
                        Match objet = decalage < texte.Length ? EnteteObjet.Match(texte, (int)decalage) : Match.Empty;
                        if (!objet.Success || int.Parse(objet.Groups[1].Value) != numero)
                        {
                            fausses++;
                            premiere = premiere ?? numero.ToString();
                        }
                    }
                }
                if (fausses > 0)
                    constats.Add(new Constat(PDFErrorCode.PDF_E_STR_HREF, fausses + " cross-reference entries point to no object (first: object " + premiere + ").", true));

                Match trailer = new Regex(@"\G\s*trailer\s*<<").Match(texte, curseur);
                if (!trailer.Success)
                {
                    constats.Add(new Constat(PDFErrorCode.PDF_E_STR_TRAILER, "The trailer after the cross-reference section at " + position + " is missing.", true));
                    return;
                }
                int finTrailer = texte.IndexOf(">>", trailer.Index, StringComparison.Ordinal);
                string dictionnaire = finTrailer < 0 ? texte.Substring(trailer.Index) : texte.Substring(trailer.Index, finTrailer - trailer.Index);
                if (vues.Count == 1 && !Regex.IsMatch(dictionnaire, @"/Root\s+\d+\s+\d+\s+R"))
                    constats.Add(new Constat(PDFErrorCode.PDF_E_STR_TRAILER, "The trailer has no /Root entry.", true));
                Match precedente = Regex.Match(dictionnaire, @"/Prev\s+(\d+)");
                position = precedente.Success ? long.Parse(precedente.Groups[1].Value) : -1;
            }
        }

        /// <summary>Nœud de l'arbre des pages : /Kids présent, /Count égal au nombre de feuilles</summary>
        private static int Noeud(PdfDictionary noeud, List<Constat> constats, HashSet<PdfDictionary> vus)
        {
            if (!vus.Add(noeud))
            {
                constats.Add(new Constat(PDFErrorCode.PDF_E_STR_PAGES, "The page tree contains a loop.", true));
                return 0;
            }
            string type = noeud.Elements.GetName("/Type");
            PdfArray enfants = noeud.Elements.GetArray("/Kids");
            if (type == "/Page" || type == null && enfants == null)
            {
                if (type == null)
                    constats.Add(new Constat(PDFErrorCode.PDF_E_STR_PAGE, "A page object has no /Type entry.", false));
                return 1;
            }
            if (enfants == null)
            {
                constats.Add(new Constat(PDFErrorCode.PDF_E_STR_KIDS, "A page tree node has no /Kids array.", true));
                return 0;
            }
            int feuilles = 0;
            for (int i = 0; i < enfants.Elements.Count; i++)
            {
                PdfDictionary enfant = enfants.Elements.GetDictionary(i);
                if (enfant == null)
                    constats.Add(new Constat(PDFErrorCode.PDF_E_DICT_NODE, "A page tree node refers to a missing object.", true));
                else
                    feuilles += Noeud(enfant, constats, vus);
            }
            if (noeud.Elements.ContainsKey("/Count") && noeud.Elements.GetInteger("/Count") != feuilles)
                constats.Add(new Constat(PDFErrorCode.PDF_E_STR_PAGES, "A page tree node counts " + noeud.Elements.GetInteger("/Count") + " pages for " + feuilles + " found.", true));
            return feuilles;
        }
    }
}
