// Stand-in pour le SDK PDF Tools AG (espaces de noms Pdftools.*) : ce n'est pas le SDK.
// Outils internes du stand-in : marques PDF/A (métadonnées XMP pdfaid, profil de sortie sRGB, MarkInfo) et
// pièce jointe Factur-X (factur-x.xml, /AF, schéma XMP fx). Ce n'est pas une conversion PDF/A complète :
// polices, couleurs des contenus et transparences restent tels quels.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Text.RegularExpressions;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Advanced;
using PdfSharp.Pdf.IO;

namespace Pdftools
{
    internal static class Metadonnees
    {
        internal const string NomFactureX = "factur-x.xml";

        private static byte[] _profilSrgb;

        /// <summary>XMP du catalogue, "" s'il n'y en a pas</summary>
        internal static string Xmp(PdfDocument document)
        {
            PdfDictionary meta = document.Internals.Catalog.Elements.GetDictionary("/Metadata");
            if (meta == null || meta.Stream == null)
                return "";
            return Encoding.UTF8.GetString(meta.Stream.UnfilteredValue);
        }

        /// <summary>Le document se déclare-t-il PDF/A (pdfaid:part dans son XMP) ?</summary>
        internal static bool EstPdfA(PdfDocument document)
        {
            return Xmp(document).Contains("pdfaid:part");
        }

        /// <summary>Niveau PDF/A déclaré par un XMP ("2A"), null s'il n'y en a pas</summary>
        internal static string NiveauPdfA(string xmp)
        {
            Match partie = Regex.Match(xmp ?? "", @"pdfaid:part(?:>|=""|=')\s*(\d)");
            if (!partie.Success)
                return null;
            Match conformite = Regex.Match(xmp, @"pdfaid:conformance(?:>|=""|=')\s*([ABUabu])");
            return partie.Groups[1].Value + (conformite.Success ? conformite.Groups[1].Value.ToUpperInvariant() : "");
        }

        /// <summary>Profil ICC sRGB, tel que PdfPig l'écrit dans l'intention de sortie de ses documents PDF/A</summary>
        internal static byte[] ProfilSrgb()
        {
            if (_profilSrgb == null)
            {
                using (UglyToad.PdfPig.Writer.PdfDocumentBuilder modele = new UglyToad.PdfPig.Writer.PdfDocumentBuilder { ArchiveStandard = UglyToad.PdfPig.Writer.PdfAStandard.A2B })
                {
                    modele.AddPage(UglyToad.PdfPig.Content.PageSize.A4);
                    PdfDocument lu = PdfReader.Open(new MemoryStream(modele.Build()), PdfDocumentOpenMode.Import);
                    PdfDictionary intention = (PdfDictionary)lu.Internals.Catalog.Elements.GetArray("/OutputIntents").Elements.GetDictionary(0);
                    _profilSrgb = intention.Elements.GetDictionary("/DestOutputProfile").Stream.UnfilteredValue;
                }
            }
            return _profilSrgb;
        }

        /// <summary>
        /// Marque le document PDF/A-partie, conformité A : intention de sortie sRGB si aucune, /MarkInfo,
        /// factures jointes ; rend le XMP à poser après l'enregistrement (pdfaid, et le schéma Factur-X s'il y a
        /// une facture), PDFsharp refaisant le sien à chaque enregistrement (voir AjouterXmp)
        /// </summary>
        internal static byte[] MarquerPdfA(PdfDocument document, int partie, IList<KeyValuePair<string, string>> factures)
        {
            PdfCatalog catalogue = document.Internals.Catalog;

            if (catalogue.Elements.GetArray("/OutputIntents") == null)
            {
                PdfDictionary profil = new PdfDictionary(document);
                profil.CreateStream(ProfilSrgb());
                profil.Elements["/N"] = new PdfInteger(3);
                document.Internals.AddObject(profil);

                PdfDictionary intention = new PdfDictionary(document);
                intention.Elements["/Type"] = new PdfName("/OutputIntent");
                intention.Elements["/S"] = new PdfName("/GTS_PDFA1");
                intention.Elements["/OutputCondition"] = new PdfString("sRGB IEC61966-2.1");
                intention.Elements["/OutputConditionIdentifier"] = new PdfString("sRGB IEC61966-2.1");
                intention.Elements["/RegistryName"] = new PdfString("http://www.color.org");
                intention.Elements["/Info"] = new PdfString("sRGB IEC61966-2.1");
                intention.Elements["/DestOutputProfile"] = profil.Reference;
                PdfArray intentions = new PdfArray(document);
                intentions.Elements.Add(intention);
                catalogue.Elements["/OutputIntents"] = intentions;
            }

            PdfDictionary marque = new PdfDictionary(document);
            marque.Elements["/Marked"] = new PdfBoolean(true);
            catalogue.Elements["/MarkInfo"] = marque;

            // PDF/A interdit le JavaScript et les actions de lancement au niveau du document
            PdfDictionary noms = catalogue.Elements.GetDictionary("/Names");
            if (noms != null)
                noms.Elements.Remove("/JavaScript");
            catalogue.Elements.Remove("/AA");

            string conformite = null;
            foreach (KeyValuePair<string, string> facture in factures)
            {
                JoindreFacture(document, File.ReadAllBytes(facture.Value));
                conformite = facture.Key;
            }

            return Xmp(document, partie, conformite);
        }

        /// <summary>
        /// Joint factur-x.xml (type text/xml, relation /Alternative) : arbre des fichiers joints et /AF du catalogue
        /// </summary>
        private static void JoindreFacture(PdfDocument document, byte[] xml)
        {
            PdfCatalog catalogue = document.Internals.Catalog;
            string date = "D:" + DateTime.UtcNow.ToString("yyyyMMddHHmmss") + "Z";

            PdfDictionary contenu = new PdfDictionary(document);
            contenu.CreateStream(xml);
            contenu.Elements["/Type"] = new PdfName("/EmbeddedFile");
            contenu.Elements["/Subtype"] = new PdfName("/text/xml");
            PdfDictionary parametres = new PdfDictionary(document);
            parametres.Elements["/Size"] = new PdfInteger(xml.Length);
            parametres.Elements["/ModDate"] = new PdfString(date);
            contenu.Elements["/Params"] = parametres;
            document.Internals.AddObject(contenu);

            PdfDictionary specification = new PdfDictionary(document);
            specification.Elements["/Type"] = new PdfName("/Filespec");
            specification.Elements["/F"] = new PdfString(NomFactureX);
            specification.Elements["/UF"] = new PdfString(NomFactureX);
            specification.Elements["/Desc"] = new PdfString("Factur-X invoice");
            specification.Elements["/AFRelationship"] = new PdfName("/Alternative");
            PdfDictionary fichier = new PdfDictionary(document);
            fichier.Elements["/F"] = contenu.Reference;
            fichier.Elements["/UF"] = contenu.Reference;
            specification.Elements["/EF"] = fichier;
            document.Internals.AddObject(specification);

            // arbre des noms /EmbeddedFiles (une feuille, noms triés), sans doublon de factur-x.xml
            PdfDictionary noms = catalogue.Elements.GetDictionary("/Names");
            if (noms == null)
            {
                noms = new PdfDictionary(document);
                catalogue.Elements["/Names"] = noms;
            }
            PdfDictionary joints = noms.Elements.GetDictionary("/EmbeddedFiles");
            if (joints == null)
            {
                joints = new PdfDictionary(document);
                noms.Elements["/EmbeddedFiles"] = joints;
            }
            PdfArray feuilles = joints.Elements.GetArray("/Names");
            SortedDictionary<string, PdfItem> entrees = new SortedDictionary<string, PdfItem>(StringComparer.Ordinal);
            if (feuilles != null)
            {
                for (int i = 0; i + 1 < feuilles.Elements.Count; i += 2)
                {
                    string nom = (feuilles.Elements[i] as PdfString)?.Value;
                    if (nom != null)
                        entrees[nom] = feuilles.Elements[i + 1];
                }
            }
            entrees[NomFactureX] = specification.Reference;
            PdfArray nouvelles = new PdfArray(document);
            foreach (KeyValuePair<string, PdfItem> e in entrees)
            {
                nouvelles.Elements.Add(new PdfString(e.Key));
                nouvelles.Elements.Add(e.Value);
            }
            joints.Elements.Remove("/Kids");
            joints.Elements["/Names"] = nouvelles;

            PdfArray associes = new PdfArray(document);
            associes.Elements.Add(specification.Reference);
            catalogue.Elements["/AF"] = associes;
        }

        /// <summary>XMP neuf : titre, producteur, dates, pdfaid, et le schéma Factur-X (déclaré en extension PDF/A)</summary>
        private static byte[] Xmp(PdfDocument document, int partie, string conformiteFacture)
        {
            string titre = SecurityElement.Escape(document.Info.Title ?? "");
            string date = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:sszzz");
            StringBuilder x = new StringBuilder();
            x.Append("<?xpacket begin=\"\uFEFF\" id=\"W5M0MpCehiHzreSzNTczkc9d\"?>\n");
            x.Append("<x:xmpmeta xmlns:x=\"adobe:ns:meta/\">\n<rdf:RDF xmlns:rdf=\"http://www.w3.org/1999/02/22-rdf-syntax-ns#\">\n");
            x.Append("<rdf:Description rdf:about=\"\" xmlns:dc=\"http://purl.org/dc/elements/1.1/\" xmlns:xmp=\"http://ns.adobe.com/xap/1.0/\" xmlns:pdf=\"http://ns.adobe.com/pdf/1.3/\">\n");
            x.Append("<dc:format>application/pdf</dc:format>\n");
            if (titre.Length > 0)
                x.Append("<dc:title><rdf:Alt><rdf:li xml:lang=\"x-default\">").Append(titre).Append("</rdf:li></rdf:Alt></dc:title>\n");
            x.Append("<xmp:CreateDate>").Append(date).Append("</xmp:CreateDate>\n");
            x.Append("<xmp:ModifyDate>").Append(date).Append("</xmp:ModifyDate>\n");
            x.Append("<xmp:MetadataDate>").Append(date).Append("</xmp:MetadataDate>\n");
            x.Append("<pdf:Producer>Pdftools stand-in (PDFsharp)</pdf:Producer>\n");
            x.Append("</rdf:Description>\n");
            x.Append("<rdf:Description rdf:about=\"\" xmlns:pdfaid=\"http://www.aiim.org/pdfa/ns/id/\">\n");
            x.Append("<pdfaid:part>").Append(partie).Append("</pdfaid:part>\n<pdfaid:conformance>A</pdfaid:conformance>\n</rdf:Description>\n");
            if (conformiteFacture != null)
            {
                x.Append("<rdf:Description rdf:about=\"\" xmlns:fx=\"urn:factur-x:pdfa:CrossIndustryDocument:invoice:1p0#\">\n");
                x.Append("<fx:DocumentType>INVOICE</fx:DocumentType>\n<fx:DocumentFileName>").Append(NomFactureX).Append("</fx:DocumentFileName>\n");
                x.Append("<fx:Version>1.0</fx:Version>\n<fx:ConformanceLevel>").Append(conformiteFacture).Append("</fx:ConformanceLevel>\n</rdf:Description>\n");
                x.Append("<rdf:Description rdf:about=\"\" xmlns:pdfaExtension=\"http://www.aiim.org/pdfa/ns/extension/\" xmlns:pdfaSchema=\"http://www.aiim.org/pdfa/ns/schema#\" xmlns:pdfaProperty=\"http://www.aiim.org/pdfa/ns/property#\">\n");
                x.Append("<pdfaExtension:schemas><rdf:Bag><rdf:li rdf:parseType=\"Resource\">\n");
                x.Append("<pdfaSchema:schema>Factur-X PDFA Extension Schema</pdfaSchema:schema>\n");
                x.Append("<pdfaSchema:namespaceURI>urn:factur-x:pdfa:CrossIndustryDocument:invoice:1p0#</pdfaSchema:namespaceURI>\n");
                x.Append("<pdfaSchema:prefix>fx</pdfaSchema:prefix>\n<pdfaSchema:property><rdf:Seq>\n");
                foreach (string[] p in new[]
                {
                    new[] { "DocumentFileName", "The name of the embedded XML document" },
                    new[] { "DocumentType", "The type of the hybrid document in capital letters, e.g. INVOICE or ORDER" },
                    new[] { "Version", "The actual version of the standard applying to the embedded XML document" },
                    new[] { "ConformanceLevel", "The conformance level of the embedded XML document" }
                })
                {
                    x.Append("<rdf:li rdf:parseType=\"Resource\"><pdfaProperty:name>").Append(p[0]).Append("</pdfaProperty:name><pdfaProperty:valueType>Text</pdfaProperty:valueType><pdfaProperty:category>external</pdfaProperty:category><pdfaProperty:description>").Append(p[1]).Append("</pdfaProperty:description></rdf:li>\n");
                }
                x.Append("</rdf:Seq></pdfaSchema:property>\n</rdf:li></rdf:Bag></pdfaExtension:schemas>\n</rdf:Description>\n");
            }
            x.Append("</rdf:RDF>\n</x:xmpmeta>\n<?xpacket end=\"w\"?>");

            return Encoding.UTF8.GetBytes(x.ToString());
        }

        /// <summary>
        /// Pose le XMP donné comme métadonnées du catalogue d'un PDF enregistré par PDFsharp, par une mise à jour
        /// incrémentale (nouvelle version de l'objet /Metadata, section xref et trailer /Prev) ; le PDF tel quel
        /// si son catalogue n'a pas de /Metadata
        /// </summary>
        internal static byte[] AjouterXmp(byte[] pdf, byte[] xmp)
        {
            string texte = Documents.Latin1.GetString(pdf);
            int trailer = texte.LastIndexOf("trailer", StringComparison.Ordinal);
            Match precedent = Regex.Match(texte.Substring(Math.Max(0, trailer)), @"startxref\s+(\d+)");
            if (trailer < 0 || !precedent.Success)
                return pdf;
            string dictionnaire = texte.Substring(trailer, precedent.Index);
            Match taille = Regex.Match(dictionnaire, @"/Size\s+(\d+)");
            Match racine = Regex.Match(dictionnaire, @"/Root\s+(\d+)\s+(\d+)\s+R");
            if (!taille.Success || !racine.Success)
                return pdf;
            Match catalogue = Regex.Match(texte, @"(?<![\d])" + racine.Groups[1].Value + @"\s+" + racine.Groups[2].Value + @"\s+obj\b");
            if (!catalogue.Success)
                return pdf;
            int fin = texte.IndexOf("endobj", catalogue.Index, StringComparison.Ordinal);
            Match meta = Regex.Match(texte.Substring(catalogue.Index, (fin < 0 ? texte.Length : fin) - catalogue.Index), @"/Metadata\s+(\d+)\s+(\d+)\s+R");
            if (!meta.Success)
                return pdf;

            string suite = "";
            foreach (string cle in new[] { @"/Root\s+\d+\s+\d+\s+R", @"/Info\s+\d+\s+\d+\s+R", @"/ID\s*\[[^\]]*\]" })
            {
                Match m = Regex.Match(dictionnaire, cle);
                if (m.Success)
                    suite += " " + m.Value;
            }

            MemoryStream sortie = new MemoryStream();
            sortie.Write(pdf, 0, pdf.Length);
            Action<string> ecrire = t => { byte[] b = Documents.Latin1.GetBytes(t); sortie.Write(b, 0, b.Length); };
            ecrire("\n");
            long position = sortie.Length;
            ecrire(meta.Groups[1].Value + " " + meta.Groups[2].Value + " obj\n<< /Type /Metadata /Subtype /XML /Length " + xmp.Length + " >>\nstream\n");
            sortie.Write(xmp, 0, xmp.Length);
            ecrire("\nendstream\nendobj\n");
            long xref = sortie.Length;
            ecrire("xref\n0 1\n0000000000 65535 f\r\n" + meta.Groups[1].Value + " 1\n" + position.ToString("D10") + " " + int.Parse(meta.Groups[2].Value).ToString("D5") + " n\r\n");
            ecrire("trailer\n<< /Size " + taille.Groups[1].Value + suite + " /Prev " + precedent.Groups[1].Value + " >>\nstartxref\n" + xref + "\n%%EOF\n");
            return sortie.ToArray();
        }
    }
}
