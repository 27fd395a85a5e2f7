// Stand-in pour le SDK PDF Tools AG (espaces de noms Pdftools.*) : ce n'est pas le SDK.
// Outils internes du stand-in : reconstruction de la table des références croisées d'un PDF abîmé et
// copie des pages d'un PDF illisible autrement (lecture tolérante de PdfPig).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Pdftools
{
    internal static class Reconstruction
    {
        private static readonly Regex Objet = new Regex(@"(?<![\d])(\d{1,10})\s+(\d{1,5})\s+obj\b", RegexOptions.Compiled);

        /// <summary>
        /// Ajoute à la fin du fichier une table xref et un trailer refaits à partir des objets "n g obj" trouvés
        /// dans le fichier (la dernière définition d'un numéro l'emporte) ; null si aucun catalogue n'est trouvé.
        /// Les objets rangés dans des flux d'objets (PDF 1.5) ne sont pas retrouvés ainsi.
        /// </summary>
        internal static byte[] Reconstruire(byte[] octets)
        {
            string texte = Documents.Latin1.GetString(octets);
            SortedDictionary<int, KeyValuePair<long, int>> objets = new SortedDictionary<int, KeyValuePair<long, int>>();
            foreach (Match m in Objet.Matches(texte))
            {
                int numero = int.Parse(m.Groups[1].Value);
                int generation = int.Parse(m.Groups[2].Value);
                if (numero == 0)
                    continue;
                objets[numero] = new KeyValuePair<long, int>(m.Index, generation);
            }
            if (objets.Count == 0)
                return null;

            // racine : celle du dernier trailer lisible, sinon l'objet /Type /Catalog
            string racine = DernierMatch(texte, @"/Root\s+(\d+\s+\d+\s+R)");
            if (racine == null || !objets.ContainsKey(int.Parse(racine.Split(' ')[0])))
            {
                racine = null;
                foreach (KeyValuePair<int, KeyValuePair<long, int>> o in objets)
                {
                    int debut = (int)o.Value.Key;
                    int fin = texte.IndexOf("endobj", debut, StringComparison.Ordinal);
                    string corps = texte.Substring(debut, (fin < 0 ? texte.Length : fin) - debut);
                    if (Regex.IsMatch(corps, @"/Type\s*/Catalog\b"))
                        racine = o.Key + " " + o.Value.Value + " R";
                }
            }
            if (racine == null)
                return null;
            string info = DernierMatch(texte, @"/Info\s+(\d+\s+\d+\s+R)");
            string chiffrement = DernierMatch(texte, @"/Encrypt\s+(\d+\s+\d+\s+R)");
            string id = DernierMatch(texte, @"/ID\s*(\[\s*<[0-9A-Fa-f]*>\s*<[0-9A-Fa-f]*>\s*\])");

            int taille = objets.Keys.Max() + 1;
            StringBuilder table = new StringBuilder();
            table.Append("\nxref\n0 ").Append(taille).Append('\n');
            table.Append("0000000000 65535 f\r\n");
            for (int n = 1; n < taille; n++)
            {
                if (objets.TryGetValue(n, out KeyValuePair<long, int> o))
                    table.Append(o.Key.ToString("D10")).Append(' ').Append(o.Value.ToString("D5")).Append(" n\r\n");
                else
                    table.Append("0000000000 00000 f\r\n");
            }
            table.Append("trailer\n<< /Size ").Append(taille).Append(" /Root ").Append(racine);
            if (info != null)
                table.Append(" /Info ").Append(info);
            if (chiffrement != null)
                table.Append(" /Encrypt ").Append(chiffrement);
            if (id != null)
                table.Append(" /ID ").Append(id);
            table.Append(" >>\n");

            byte[] fin2 = Documents.Latin1.GetBytes(table.ToString());
            long positionXref = octets.Length + 1; // après le saut de ligne qui précède "xref"
            byte[] queue = Documents.Latin1.GetBytes("startxref\n" + positionXref + "\n%%EOF\n");
            byte[] resultat = new byte[octets.Length + fin2.Length + queue.Length];
            Buffer.BlockCopy(octets, 0, resultat, 0, octets.Length);
            Buffer.BlockCopy(fin2, 0, resultat, octets.Length, fin2.Length);
            Buffer.BlockCopy(queue, 0, resultat, octets.Length + fin2.Length, queue.Length);
            return resultat;
        }

        private static string DernierMatch(string texte, string motif)
        {
            MatchCollection m = Regex.Matches(texte, motif);
            return m.Count == 0 ? null : Regex.Replace(m[m.Count - 1].Groups[1].Value, @"\s+", " ");
        }

        /// <summary>
        /// Pages du document lues par PdfPig en mode tolérant, copiées dans un PDF neuf (sans chiffrement) ;
        /// null si PdfPig ne lit pas le document
        /// </summary>
        internal static byte[] CopiePages(byte[] octets, string motDePasse)
        {
            try
            {
                using (UglyToad.PdfPig.PdfDocument source = UglyToad.PdfPig.PdfDocument.Open(octets, Documents.OptionsPdfPig(motDePasse)))
                using (UglyToad.PdfPig.Writer.PdfDocumentBuilder copie = new UglyToad.PdfPig.Writer.PdfDocumentBuilder())
                {
                    int lues = 0;
                    for (int i = 1; i <= source.NumberOfPages; i++)
                    {
                        try
                        {
                            copie.AddPage(source, i);
                            lues++;
                        }
                        catch (Exception)
                        {
                            // page illisible : laissée de côté
                        }
                    }
                    return lues == 0 ? null : copie.Build();
                }
            }
            catch (UglyToad.PdfPig.Exceptions.PdfDocumentEncryptedException ex)
            {
                throw new ErreurSdk(Pdf.PDFErrorCode.PDF_E_SECURITY_HANDLER, "The document is protected: " + ex.Message);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
