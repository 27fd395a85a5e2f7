// Stand-in pour le SDK PDF Tools AG (espaces de noms Pdftools.*) : ce n'est pas le SDK.
// Outils internes du stand-in : inventaire des polices (PDFsharp, ressources des pages et de leurs formulaires)
// et des images (PdfPig, avec leur résolution sur la page).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;

namespace Pdftools
{
    internal sealed class Police
    {
        public int Page;
        public string Nom;
        public string Type;
        public bool Incorporee;
    }

    internal static class Polices
    {
        /// <summary>Polices des ressources de chaque page (et des XObject formulaires qu'elle contient)</summary>
        internal static List<Police> Lister(PdfDocument document)
        {
            List<Police> polices = new List<Police>();
            for (int i = 0; i < document.PageCount; i++)
            {
                HashSet<PdfDictionary> vus = new HashSet<PdfDictionary>();
                Parcourir(document.Pages[i].Elements.GetDictionary("/Resources"), i + 1, polices, vus);
            }
            return polices;
        }

        private static void Parcourir(PdfDictionary ressources, int page, List<Police> polices, HashSet<PdfDictionary> vus)
        {
            if (ressources == null || !vus.Add(ressources))
                return;
            PdfDictionary fontes = ressources.Elements.GetDictionary("/Font");
            if (fontes != null)
            {
                foreach (string cle in fontes.Elements.Keys)
                {
                    PdfDictionary fonte = fontes.Elements.GetDictionary(cle);
                    if (fonte == null || !vus.Add(fonte))
                        continue;
                    string type = fonte.Elements.GetName("/Subtype");
                    PdfDictionary descripteur = fonte.Elements.GetDictionary("/FontDescriptor");
                    if (type == "/Type0")
                    {
                        PdfArray descendantes = fonte.Elements.GetArray("/DescendantFonts");
                        PdfDictionary cid = descendantes != null && descendantes.Elements.Count > 0 ? descendantes.Elements.GetDictionary(0) : null;
                        descripteur = cid?.Elements.GetDictionary("/FontDescriptor");
                    }
                    bool incorporee = type == "/Type3" || descripteur != null &&
                        (descripteur.Elements.ContainsKey("/FontFile") || descripteur.Elements.ContainsKey("/FontFile2") || descripteur.Elements.ContainsKey("/FontFile3"));
                    polices.Add(new Police
                    {
                        Page = page,
                        Nom = (fonte.Elements.GetName("/BaseFont") ?? cle).TrimStart('/'),
                        Type = (type ?? "").TrimStart('/'),
                        Incorporee = incorporee
                    });
                }
            }
            PdfDictionary objets = ressources.Elements.GetDictionary("/XObject");
            if (objets != null)
            {
                foreach (string cle in objets.Elements.Keys)
                {
                    PdfDictionary objet = objets.Elements.GetDictionary(cle);
                    if (objet != null && objet.Elements.GetName("/Subtype") == "/Form")
                        Parcourir(objet.Elements.GetDictionary("/Resources"), page, polices, vus);
                }
            }
        }

        /// <summary>Rapport des polices, une ligne par police et par page</summary>
        internal static string Rapport(PdfDocument document)
        {
            StringBuilder texte = new StringBuilder();
            texte.AppendLine("Page\tFont\tType\tEmbedded");
            foreach (Police p in Lister(document))
                texte.Append(p.Page).Append('\t').Append(p.Nom).Append('\t').Append(p.Type).Append('\t').AppendLine(p.Incorporee ? "yes" : "no");
            return texte.ToString();
        }

        /// <summary>
        /// Rapport des images, une ligne par image placée : page, taille en pixels, bits par composante, espace de
        /// couleur, filtres, octets, résolution sur la page (points par pouce)
        /// </summary>
        internal static string RapportImages(byte[] octets, string motDePasse)
        {
            StringBuilder texte = new StringBuilder();
            texte.AppendLine("Page\tImage\tWidth\tHeight\tBitsPerComponent\tColorSpace\tFilter\tBytes\tResolutionX\tResolutionY");
            using (UglyToad.PdfPig.PdfDocument lu = Documents.OuvrirPdfPig(octets, motDePasse))
            {
                foreach (UglyToad.PdfPig.Content.Page page in lu.GetPages())
                {
                    int n = 0;
                    foreach (UglyToad.PdfPig.Content.IPdfImage image in page.GetImages())
                    {
                        n++;
                        double largeur = image.Bounds.Width, hauteur = image.Bounds.Height;
                        string filtre = "";
                        if (image.ImageDictionary != null && image.ImageDictionary.TryGet(UglyToad.PdfPig.Tokens.NameToken.Filter, out UglyToad.PdfPig.Tokens.IToken f))
                            filtre = f.ToString().Replace("/", "");
                        texte.Append(page.Number).Append('\t').Append(n).Append('\t')
                            .Append(image.WidthInSamples).Append('\t').Append(image.HeightInSamples).Append('\t')
                            .Append(image.BitsPerComponent).Append('\t')
                            .Append(image.ColorSpaceDetails?.Type.ToString() ?? "").Append('\t')
                            .Append(filtre).Append('\t')
                            .Append(image.RawBytes.Length).Append('\t')
                            .Append(Resolution(image.WidthInSamples, largeur)).Append('\t')
                            .AppendLine(Resolution(image.HeightInSamples, hauteur));
                    }
                }
            }
            return texte.ToString();
        }

        private static string Resolution(int pixels, double points)
        {
            return points <= 0 ? "" : Math.Round(pixels * 72.0 / points).ToString(CultureInfo.InvariantCulture);
        }
    }
}
