/*
 * Turns a raw .eml file into a MailMessage. The whole file is read as one byte per character, so
 * MIME splitting and header parsing work on the raw text. The message is split into a tree of
 * parts. LirePartie separates each part's headers from its body, and Parcourir walks the tree
 * recursively and collects into one Contenu the first plain text, the first HTML, inline resources
 * and attachments. Composer then builds the message body from that Contenu. Decoding only happens
 * at the leaves: transfer encodings, charsets, RFC 2047 encoded words and RFC 2231 parameters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Net.Mime;
using System.Text;
using System.Text.RegularExpressions;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Lecture d'un fichier .eml (message MIME, RFC 5322 / 2045-2047) en MailMessage prêt pour SmtpClient :
    /// expéditeur et destinataires (To, Cc, Bcc, Reply-To), objet, corps texte et HTML, ressources liées (Content-ID)
    /// et pièces jointes ; les en-têtes X- sont repris, sauf ceux de l'envoi en lot (X-BRIDATO-).
    /// </summary>
    internal static class BRIDATOLectureEml
    {
        /// <summary>Chaque octet est un caractère : le découpage MIME travaille sur le texte brut sans le décoder</summary>
        private static readonly Encoding brut = Encoding.GetEncoding(28591);

        /// <summary>
        /// Message du fichier ; entetes reçoit les en-têtes du message (noms en majuscules, valeurs décodées)
        /// </summary>
        internal static MailMessage Lire(string chemin, out Dictionary<string, string> entetes)
        {
            Partie racine = LirePartie(brut.GetString(File.ReadAllBytes(chemin)));
            // When a header repeats, only its first value is kept: two To lines keep only the
            // first. Header names are already uppercase, so callers look up "FROM",
            // "X-BRIDATO-FACT-ID" and so on.
            entetes = racine.Entetes.GroupBy(e => e.Key).ToDictionary(g => g.Key, g => DecoderMots(g.First().Value));

            MailMessage message = new MailMessage();
            // On any failure the partly built message is disposed before the exception is
            // rethrown, so attachments already added are released with it.
            try
            {
                if (entetes.TryGetValue("FROM", out string de) && !string.IsNullOrWhiteSpace(de))
                    message.From = new MailAddress(de.Trim());
                AjouteAdresses(message.To, entetes, "TO");
                AjouteAdresses(message.CC, entetes, "CC");
                AjouteAdresses(message.Bcc, entetes, "BCC");
                AjouteAdresses(message.ReplyToList, entetes, "REPLY-TO");
                // Decoded encoded words can still hold line breaks; they are removed so the
                // subject stays on one line.
                message.Subject = entetes.TryGetValue("SUBJECT", out string objet) ? objet.Replace("\r", "").Replace("\n", "") : "";
                message.SubjectEncoding = Encoding.UTF8;
                // Uses the raw header list rather than the dictionary, so a repeated X- header is
                // copied once per occurrence. Names are copied in uppercase.
                foreach (KeyValuePair<string, string> entete in racine.Entetes.Where(e => e.Key.StartsWith("X-") && !e.Key.StartsWith("X-BRIDATO-")))
                    message.Headers.Add(entete.Key, DecoderMots(entete.Value));

                Contenu contenu = new Contenu();
                // Walks the tree starting outside any multipart/related; the body is composed only
                // after the whole tree has been read.
                Parcourir(racine, contenu, false);
                Composer(message, contenu);
                return message;
            }
            catch
            {
                message.Dispose();
                throw;
            }
        }

        #region Structure MIME

        private sealed class Partie
        {
            /// <summary>
            /// Header names are trimmed and uppercased when read, and values keep their original
            /// order, duplicates included.
            /// </summary>
            public List<KeyValuePair<string, string>> Entetes = new List<KeyValuePair<string, string>>();
            public string Corps = "";

            public string Entete(string nom)
            {
                // Returns the first header with this exact uppercase name, or null when it is
                // absent (the default pair has a null value).
                return Entetes.FirstOrDefault(e => e.Key == nom).Value;
            }
        }

        /// <summary>Textes, ressources liées et pièces jointes trouvés dans l'arbre des parties</summary>
        private sealed class Contenu
        {
            /// <summary>
            /// Null until the first matching part is found; later text or HTML parts become
            /// attachments or resources instead.
            /// </summary>
            public string Texte;
            public string Html;
            public List<LinkedResource> Ressources = new List<LinkedResource>();
            public List<Attachment> PiecesJointes = new List<Attachment>();
        }

        /// <summary>En-têtes (dépliés) jusqu'à la première ligne vide, puis le corps</summary>
        private static Partie LirePartie(string texte)
        {
            Partie partie = new Partie();
            // The headers end at the first empty line. Without one, the whole text is headers and
            // the body is empty.
            Match fin = Regex.Match(texte, @"\r?\n\r?\n");
            string entetes = fin.Success ? texte.Substring(0, fin.Index) : texte;
            partie.Corps = fin.Success ? texte.Substring(fin.Index + fin.Length) : "";
            // Unfolds headers first by removing a line break followed by a space or tab: "Subject:
            // a\r\n b" becomes "Subject: a b".
            foreach (string ligne in Regex.Split(Regex.Replace(entetes, @"\r?\n(?=[ \t])", ""), @"\r?\n"))
            {
                int deuxPoints = ligne.IndexOf(':');
                // Skips lines that have no colon or that start with one.
                if (deuxPoints > 0)
                    partie.Entetes.Add(new KeyValuePair<string, string>(ligne.Substring(0, deuxPoints).Trim().ToUpperInvariant(), ligne.Substring(deuxPoints + 1).Trim()));
            }
            return partie;
        }

        private static void Parcourir(Partie partie, Contenu contenu, bool dansRelated)
        {
            ContentType type = TypeDe(partie);
            if (type.MediaType.StartsWith("multipart/"))
            {
                if (string.IsNullOrEmpty(type.Boundary))
                    throw new BRIDATOException("Partie " + type.MediaType + " sans délimiteur (boundary)");
                // Once inside multipart/related, every nested part keeps the flag, so its
                // Content-ID parts become linked resources.
                bool related = dansRelated || type.MediaType == "multipart/related";
                // Each sub-part is parsed into headers and body and walked in the same way, in
                // file order.
                foreach (string sousPartie in Decouper(partie.Corps, type.Boundary))
                    Parcourir(LirePartie(sousPartie), contenu, related);
                return;
            }

            string disposition = partie.Entete("CONTENT-DISPOSITION") ?? "";
            bool pieceJointe = disposition.StartsWith("attachment", StringComparison.OrdinalIgnoreCase);
            // Every leaf is decoded, even one that ends up as an attachment.
            byte[] octets = Decoder(partie.Corps, partie.Entete("CONTENT-TRANSFER-ENCODING"));
            // Only the first inline text/plain part becomes the plain body; a text part marked as
            // an attachment skips both body checks.
            if (!pieceJointe && type.MediaType == "text/plain" && contenu.Texte == null)
            {
                contenu.Texte = Texte(octets, type.CharSet);
                return;
            }
            if (!pieceJointe && type.MediaType == "text/html" && contenu.Html == null)
            {
                contenu.Html = Texte(octets, type.CharSet);
                return;
            }

            // Strips the angle brackets: "<logo@x>" becomes "logo@x".
            string contentId = (partie.Entete("CONTENT-ID") ?? "").Trim().TrimStart('<').TrimEnd('>');
            if (dansRelated && !pieceJointe && contentId != "")
            {
                contenu.Ressources.Add(new LinkedResource(new MemoryStream(octets), type) { ContentId = contentId });
                return;
            }
            // The file name comes from the Content-Disposition filename, then the Content-Type
            // name, then a numbered default: with two attachments already found, the next unnamed
            // one is "piece_jointe_3".
            string nom = DecoderMots(Parametre(disposition, "filename") ?? Parametre(partie.Entete("CONTENT-TYPE"), "name") ?? "piece_jointe_" + (contenu.PiecesJointes.Count + 1));
            Attachment piece = new Attachment(new MemoryStream(octets), type);
            piece.Name = nom;
            piece.ContentDisposition.FileName = nom;
            // The inline disposition is kept, so a Content-ID part outside multipart/related still
            // goes out as an inline attachment.
            piece.ContentDisposition.Inline = disposition.StartsWith("inline", StringComparison.OrdinalIgnoreCase);
            if (contentId != "")
                piece.ContentId = contentId;
            contenu.PiecesJointes.Add(piece);
        }

        /// <summary>
        /// Corps du message : texte seul, HTML seul, ou les deux en vues alternatives (le HTML avec ses ressources)
        /// </summary>
        private static void Composer(MailMessage message, Contenu contenu)
        {
            // HTML with plain text or with resources goes into an alternate view so the resources
            // can be attached to it. The plain text (empty if none) becomes the main body.
            if (contenu.Html != null && (contenu.Texte != null || contenu.Ressources.Count > 0))
            {
                message.Body = contenu.Texte ?? "";
                message.BodyEncoding = Encoding.UTF8;
                AlternateView vue = AlternateView.CreateAlternateViewFromString(contenu.Html, Encoding.UTF8, MediaTypeNames.Text.Html);
                foreach (LinkedResource ressource in contenu.Ressources)
                    vue.LinkedResources.Add(ressource);
                message.AlternateViews.Add(vue);
            }
            else
            {
                // Here at most one body exists; the body is HTML only when an HTML part was found
                // and there is neither plain text nor resources.
                message.Body = contenu.Html ?? contenu.Texte ?? "";
                message.BodyEncoding = Encoding.UTF8;
                message.IsBodyHtml = contenu.Html != null;
            }
            foreach (Attachment piece in contenu.PiecesJointes)
                message.Attachments.Add(piece);
        }

        /// <summary>Parties entre "--délimiteur" et "--délimiteur--" (préambule et épilogue ignorés)</summary>
        private static IEnumerable<string> Decouper(string corps, string delimiteur)
        {
            // Matches delimiter lines at the start of the body or after a line break. Group 1
            // catches the closing "--", and a part's trailing line break belongs to the next
            // delimiter.
            MatchCollection lignes = Regex.Matches(corps, @"(?:^|\r?\n)--" + Regex.Escape(delimiteur) + @"(--)?[ \t]*(?:\r?\n|$)");
            List<string> parties = new List<string>();
            // Takes the text between each pair of consecutive delimiter lines and stops at the
            // closing delimiter, so anything after it is dropped.
            for (int i = 0; i < lignes.Count - 1 && !lignes[i].Groups[1].Success; i++)
            {
                int debut = lignes[i].Index + lignes[i].Length;
                parties.Add(corps.Substring(debut, lignes[i + 1].Index - debut));
            }
            return parties;
        }

        #endregion

        #region Décodage

        private static ContentType TypeDe(Partie partie)
        {
            string valeur = partie.Entete("CONTENT-TYPE");
            ContentType type;
            try
            {
                // A part with no Content-Type is read as text/plain.
                type = string.IsNullOrWhiteSpace(valeur) ? new ContentType("text/plain") : new ContentType(valeur);
            }
            catch (FormatException)
            {
                // Type mal formé : on garde le type et le délimiteur lisibles
                string media = Regex.Match(valeur, @"^\s*([\w.+-]+/[\w.+-]+)").Groups[1].Value;
                // A malformed Content-Type keeps its readable media type (application/octet-stream
                // if none) and its boundary, so a multipart can still be split.
                type = new ContentType(media == "" ? "application/octet-stream" : media);
                string delimiteur = Parametre(valeur, "boundary");
                if (delimiteur != null)
                    type.Boundary = delimiteur;
            }
            // Lowercased so the comparisons with lowercase literals in Parcourir match any case.
            type.MediaType = type.MediaType.ToLowerInvariant();
            return type;
        }

        /// <summary>
        /// Paramètre d'un en-tête : nom=valeur, nom="valeur", ou RFC 2231 (nom*=jeu'langue'valeur%XX, suites nom*0*=, nom*1*= ...)
        /// </summary>
        private static string Parametre(string entete, string nom)
        {
            SortedDictionary<int, string> suites = new SortedDictionary<int, string>();
            string jeu = null, simple = null;
            // Group 2 is the continuation rank, group 3 the star marking a percent-encoded value,
            // group 4 a quoted value and group 5 an unquoted one.
            foreach (Match m in Regex.Matches(entete ?? "", @";\s*" + Regex.Escape(nom) + @"(\*(\d+))?(\*)?\s*=\s*(?:""([^""]*)""|([^;\s]+))", RegexOptions.IgnoreCase))
            {
                string valeur = m.Groups[4].Success ? m.Groups[4].Value : m.Groups[5].Value;
                int rang = m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 0;
                if (m.Groups[3].Success)
                {
                    int apostrophe = valeur.IndexOf('\''), seconde = apostrophe < 0 ? -1 : valeur.IndexOf('\'', apostrophe + 1);
                    // Only the first piece carries charset'language'. For
                    // filename*=utf-8''%C3%A9.pdf, the charset is utf-8 and the value is
                    // "%C3%A9.pdf".
                    if (rang == 0 && seconde > 0)
                    {
                        jeu = valeur.Substring(0, apostrophe);
                        valeur = valeur.Substring(seconde + 1);
                    }
                    // Each %XX becomes one byte-valued character; the bytes are decoded with the
                    // charset only at the end.
                    valeur = Regex.Replace(valeur, "%([0-9A-Fa-f]{2})", h => ((char)Convert.ToByte(h.Groups[1].Value, 16)).ToString());
                }
                if (m.Groups[1].Success || m.Groups[3].Success)
                    suites[rang] = valeur;
                else
                    simple = valeur;
            }
            // Continuation pieces are joined in rank order and win over a plain value. In the
            // example above, the bytes C3 A9 read as UTF-8 give "é.pdf". A plain value is returned
            // as written.
            return suites.Count > 0 ? Jeu(jeu ?? "utf-8").GetString(brut.GetBytes(string.Concat(suites.Values))) : simple;
        }

        private static byte[] Decoder(string corps, string encodage)
        {
            switch ((encodage ?? "").Trim().ToLowerInvariant())
            {
                case "base64":
                    // Drops line breaks and any other non-base64 characters before decoding.
                    return Convert.FromBase64String(Regex.Replace(corps, @"[^A-Za-z0-9+/=]", ""));
                case "quoted-printable":
                    return DecoderQuotedPrintable(corps, false);
                default:
                    // For 7bit, 8bit or binary content, the byte-per-character encoding gives back
                    // the original file bytes exactly.
                    return brut.GetBytes(corps);
            }
        }

        private static byte[] DecoderQuotedPrintable(string texte, bool entete)
        {
            // In body mode, soft line breaks "=\r\n" are removed. In header Q mode, an underscore
            // stands for a space.
            texte = entete ? texte.Replace('_', ' ') : Regex.Replace(texte, @"=\r?\n", "");
            List<byte> octets = new List<byte>();
            for (int i = 0; i < texte.Length; i++)
            {
                // "=C3=A9" gives the bytes C3 and A9. An "=" not followed by two hex digits is
                // kept as it is.
                if (texte[i] == '=' && i + 2 < texte.Length && Uri.IsHexDigit(texte[i + 1]) && Uri.IsHexDigit(texte[i + 2]))
                {
                    octets.Add(Convert.ToByte(texte.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else
                    octets.Add((byte)texte[i]);
            }
            return octets.ToArray();
        }

        /// <summary>Jeu de caractères nommé ; ISO-8859-1 et US-ASCII sont lus en Windows-1252 (leur surensemble courant)</summary>
        private static Encoding Jeu(string charset)
        {
            string nom = (charset ?? "").Trim().Trim('"').ToLowerInvariant();
            // An empty or unknown charset falls back to one byte per character, so decoding never
            // fails on the name.
            if (nom == "")
                return brut;
            if (nom == "iso-8859-1" || nom == "latin1" || nom == "us-ascii" || nom == "ascii")
                nom = "windows-1252";
            try
            {
                return Encoding.GetEncoding(nom);
            }
            catch (Exception ex) when (ex is ArgumentException || ex is NotSupportedException)
            {
                return brut;
            }
        }

        /// <summary>Texte d'une partie : le jeu de caractères annoncé, sinon UTF-8 s'il est valide, sinon Latin-1</summary>
        private static string Texte(byte[] octets, string charset)
        {
            if (!string.IsNullOrWhiteSpace(charset))
                return Jeu(charset).GetString(octets);
            try
            {
                // Strict UTF-8 throws on invalid bytes, which sends the text to the Latin-1
                // reading below.
                return new UTF8Encoding(false, true).GetString(octets);
            }
            catch (DecoderFallbackException)
            {
                return brut.GetString(octets);
            }
        }

        /// <summary>
        /// En-tête lisible : octets 8 bits lus en UTF-8 s'ils en sont, puis mots encodés =?jeu?B|Q?texte?= décodés
        /// (les blancs entre deux mots encodés disparaissent)
        /// </summary>
        private static string DecoderMots(string valeur)
        {
            if (string.IsNullOrEmpty(valeur))
                return valeur ?? "";
            // The raw header characters are bytes. Reading them as UTF-8 when valid turns 8-bit
            // UTF-8 headers into text and leaves ASCII unchanged.
            valeur = Texte(brut.GetBytes(valeur), null);
            // Blanks between two encoded words are dropped: "=?utf-8?Q?a?= =?utf-8?Q?b?=" gives
            // "ab".
            valeur = Regex.Replace(valeur, @"(\?=)\s+(=\?)", "$1$2");
            return Regex.Replace(valeur, @"=\?([^?]+)\?([bBqQ])\?([^?]*)\?=", m =>
            {
                // Drops an RFC 2231 language suffix: "utf-8*fr" becomes "utf-8".
                string charset = m.Groups[1].Value.Split('*')[0];
                byte[] octets = m.Groups[2].Value.ToUpperInvariant() == "B"
                    ? Convert.FromBase64String(m.Groups[3].Value)
                    : DecoderQuotedPrintable(m.Groups[3].Value, true);
                return Jeu(charset).GetString(octets);
            });
        }

        private static void AjouteAdresses(MailAddressCollection adresses, Dictionary<string, string> entetes, string nom)
        {
            // The whole header value goes to the collection, which parses a comma-separated
            // address list.
            if (entetes.TryGetValue(nom, out string valeur) && !string.IsNullOrWhiteSpace(valeur))
                adresses.Add(valeur.Trim());
        }

        #endregion
    }
}
