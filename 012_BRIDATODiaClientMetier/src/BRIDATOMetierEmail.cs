/*
 * Manages email templates and sends one merged email at a time. A fixed catalogue built once per
 * process supplies a default template for each type, and a row of MODELE_EMAIL_MEM for that type
 * takes its place when one is found. Sending depends on call order. RecupererModeleEmail sets the
 * current template and clears any previous merge; FusionnerEmail fills the merged subject and body
 * from a case-insensitive field dictionary; PreparerEtEnvoyerEmail refuses to run until a merge
 * exists. Those three instance fields are the only state shared between the calls, so each
 * instance handles one email flow at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text;
using System.Text.RegularExpressions;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.Log;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Modèles d'email (table MODELE_EMAIL_MEM) et envoi d'un email fusionné. Chaque type de modèle a un modèle
    /// par défaut ; un modèle enregistré en base le remplace. L'envoi suit l'ordre RecupererModeleEmail (modèle en
    /// cours), FusionnerEmail (objet et corps fusionnés), PreparerEtEnvoyerEmail (SMTP des paramètres web, section
    /// SMTP). Les champs de fusion s'écrivent [%NOM%] dans l'objet et le corps.
    /// </summary>
    public class BRIDATOMetierEmail
    {
        /// <summary>Section des paramètres web qui porte le serveur d'envoi</summary>
        public const string SECTION_SMTP = "SMTP";

        /// <summary>
        /// Set once by the constructor and used by every database and SMTP settings lookup in the
        /// class.
        /// </summary>
        private readonly BRIDATOBddDiaClientCnx cnx;
        /// <summary>
        /// The template chosen by RecupererModeleEmail. FusionnerEmail refuses to run while it is
        /// null.
        /// </summary>
        private BRIDATOModeleEmailModele modeleEnCours;
        /// <summary>
        /// Merged subject and body. Both are null until FusionnerEmail runs and go back to null
        /// whenever a new template is loaded, so an older merge can never be sent with a different
        /// template.
        /// </summary>
        private string objetFusionne;
        private string corpsFusionne;

        /// <summary>
        /// Fails at construction rather than at first use, so every other method can rely on cnx
        /// being non-null.
        /// </summary>
        public BRIDATOMetierEmail(BRIDATOBddDiaClientCnx cnx)
        {
            this.cnx = cnx ?? throw new BRIDATOException("La connexion n'est pas ouverte");
        }

        #region Modèles

        /// <summary>
        /// Modèles des envois web (toutes les familles sauf DiaClient), un par type, classés par famille puis ordre :
        /// le modèle enregistré du type, sinon son modèle par défaut
        /// </summary>
        public List<BRIDATOModeleEmailModele> RecupererModelesEmailsWeb()
        {
            // Only non-DiaClient catalogue entries are listed, and their types form the filter for
            // the single database query below.
            BRIDATOModeleEmailDefaut[] defauts = modelesDefaut.Where(d => d.Famille != BRIDATOEnumModeleEmailFamille._DIACLIENT).ToArray();
            // One query fetches the saved rows for all the web types, instead of one query per
            // type inside the loop.
            BRIDATOEnrModele_email_mem[] enregistres = new BRIDATOTableModele_email_mem(cnx).RecupererModelesEmails(defauts.Select(d => d.Type).ToArray());
            List<BRIDATOModeleEmailModele> modeles = new List<BRIDATOModeleEmailModele>();
            foreach (BRIDATOModeleEmailDefaut defaut in defauts)
            {
                // Plusieurs lignes du même type : la première lue est retenue, comme RecupererModeleEmail
                BRIDATOEnrModele_email_mem enr = enregistres.FirstOrDefault(e => e.iType == (int)defaut.Type);
                // A type with no saved row still appears, built from the catalogue with idId 0.
                // The result therefore always has exactly one entry per web default type.
                modeles.Add(enr != null ? VersModele(enr) : VersModele(defaut));
            }
            // Family and order come from the catalogue in both branches. Saved rows and defaults
            // therefore interleave in catalogue order, not in database order.
            return modeles.OrderBy(m => m.famille).ThenBy(m => m.ordre).ToList();
        }

        /// <summary>
        /// Enregistre le modèle : met à jour la ligne de même identifiant, sinon celle de même type (et même code
        /// si le modèle en a un), sinon en crée une. Renvoie le modèle enregistré (idId renseigné), null sans modèle.
        /// </summary>
        public BRIDATOModeleEmailModele SauvegarderModeleEmail(BRIDATOModeleEmailModele modele)
        {
            // Null input returns null before any database access or type check.
            if (modele == null)
                return null;
            // Checks the type against the catalogue first, so an unknown iType throws before
            // anything is read or written.
            BRIDATOModeleEmailDefaut defaut = RecupererDefaut((BRIDATOEnumModeleEmail)modele.iType);
            BRIDATOTableModele_email_mem table = new BRIDATOTableModele_email_mem(cnx);
            BRIDATOEnrModele_email_mem enr = null;
            // An id of 0 or less means a template that was never saved, such as one from
            // RecupererModeleEmailDefaut, so the id lookup is skipped.
            if (modele.idId > 0)
                enr = table.SelectUnEnregistrement(modele.idId);
            if (enr == null)
                enr = table.RecupererModeleEmail(defaut.Type, modele.sCode);
            if (enr == null)
                enr = new BRIDATOEnrModele_email_mem();
            // Only these five fields are copied. idId is never taken from the input, so a reused
            // row keeps its own id and a new row gets one when it is saved.
            enr.sCode = modele.sCode;
            enr.iType = modele.iType;
            enr.sDescription = modele.sDescription;
            enr.sObjet = modele.sObjet;
            enr.sCorps = modele.sCorps;
            // The template is rebuilt from the saved record, so the caller gets the id assigned at
            // insert and the catalogue family and order.
            return VersModele(table.SauvegardeEnregistrement(enr));
        }

        /// <summary>
        /// Modèle par défaut du type (non enregistré : idId à 0)
        /// </summary>
        public BRIDATOModeleEmailModele RecupererModeleEmailDefaut(BRIDATOEnumModeleEmail type)
        {
            return VersModele(RecupererDefaut(type));
        }

        /// <summary>
        /// Remet le modèle enregistré du type à son texte par défaut (description, objet, corps) et le renvoie ;
        /// sans modèle enregistré, renvoie le modèle par défaut
        /// </summary>
        public BRIDATOModeleEmailModele ReinitialiserModeleEmail(BRIDATOEnumModeleEmail type)
        {
            // Fetched first so that an unknown type throws even when no row exists.
            BRIDATOModeleEmailDefaut defaut = RecupererDefaut(type);
            BRIDATOTableModele_email_mem table = new BRIDATOTableModele_email_mem(cnx);
            // The lookup uses the type alone, without a code, and resets whichever row that lookup
            // returns.
            BRIDATOEnrModele_email_mem enr = table.RecupererModeleEmail(type);
            if (enr == null)
                return VersModele(defaut);
            // Type, code and id stay as they are; only the three text fields go back to the
            // catalogue values.
            enr.sDescription = defaut.Description;
            enr.sObjet = defaut.Objet;
            enr.sCorps = defaut.Corps;
            return VersModele(table.SauvegardeEnregistrement(enr));
        }

        /// <summary>
        /// Modèle du type (et du code s'il est donné) enregistré en base, sinon le modèle par défaut du type ;
        /// il devient le modèle en cours de la fusion
        /// </summary>
        public BRIDATOModeleEmailModele RecupererModeleEmail(BRIDATOEnumModeleEmail type, string code)
        {
            // A missing code is passed through as given. Falling back to the default means a
            // template is always returned for a known type, and an unknown type throws from
            // RecupererDefaut.
            BRIDATOEnrModele_email_mem enr = new BRIDATOTableModele_email_mem(cnx).RecupererModeleEmail(type, code);
            modeleEnCours = enr != null ? VersModele(enr) : RecupererModeleEmailDefaut(type);
            // Clearing both merged strings forces a new FusionnerEmail before
            // PreparerEtEnvoyerEmail will send with this template.
            objetFusionne = null;
            corpsFusionne = null;
            return modeleEnCours;
        }

        #endregion

        #region Fusion et envoi

        /// <summary>
        /// Fusionne le modèle en cours avec le destinataire (BRIDATOEnrAdresse, BRIDATOEnrCollab ou
        /// BRIDATOEnrWebuser_isuite), le dossier (par défaut le dossier du destinataire, sinon le dossier en cours),
        /// le collaborateur signataire (par défaut le collaborateur connecté), un lien et des champs en plus.
        /// Champs : EMAIL, NOM, PRENOM, NOMPRENOM, CODE, DOSSIER_CODE, DOSSIER_NOM, COLLAB_CODE, COLLAB_NOM,
        /// COLLAB_PRENOM, COLLAB_NOMPRENOM, COLLAB_EMAIL, LIEN, DATE, puis les clés de champs ; un champ inconnu reste tel quel.
        /// </summary>
        public void FusionnerEmail(object destinataire, BRIDATOEnrAdresse dossier, BRIDATOEnrCollab collaborateur, string lien, IDictionary<string, string> champs)
        {
            // Requires RecupererModeleEmail to have run on this instance.
            if (modeleEnCours == null)
                throw new BRIDATOException("Aucun modèle d'email n'est chargé pour la fusion");

            // Case-insensitive keys, so [%nom%] and [%NOM%] resolve to the same value, and a
            // caller key "lien" replaces LIEN.
            Dictionary<string, string> valeurs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            switch (destinataire)
            {
                // Only an address recipient doubles as the dossier; an explicit dossier argument
                // still takes precedence.
                case BRIDATOEnrAdresse adresse:
                    AjouteDestinataire(valeurs, adresse.sEmail, adresse.sNom, adresse.sPrenom, adresse.sCode);
                    dossier = dossier ?? adresse;
                    break;
                case BRIDATOEnrCollab collab:
                    AjouteDestinataire(valeurs, collab.sEmail, collab.sNom, collab.sPrenom, collab.sCode);
                    break;
                case BRIDATOEnrWebuser_isuite utilisateur:
                    // A web user has no separate code here, so CODE receives the user's email.
                    AjouteDestinataire(valeurs, utilisateur.sEmail, utilisateur.sNom, utilisateur.sPrenom, utilisateur.sEmail);
                    // When first and last name are both blank, the stored combined name is used
                    // instead of an empty string.
                    if (string.IsNullOrWhiteSpace(valeurs["NOMPRENOM"]))
                        valeurs["NOMPRENOM"] = utilisateur.sNomprenom;
                    break;
                // A null recipient still defines the five recipient fields as empty, so their
                // placeholders are erased instead of left in the text.
                case null:
                    AjouteDestinataire(valeurs, "", "", "", "");
                    break;
                // Any other object type is refused, before anything is merged.
                default:
                    throw new BRIDATOException("Destinataire d'email non géré : " + destinataire.GetType().Name);
            }

            // Fallback order for the dossier: explicit argument, then the recipient when it is an
            // address, then the connection's current address. If all are null, the dossier fields
            // are empty.
            dossier = dossier ?? cnx.adresseEnCours;
            valeurs["DOSSIER_CODE"] = dossier?.sCode ?? "";
            valeurs["DOSSIER_NOM"] = dossier?.sNom ?? "";
            // The signer defaults to the connected collaborator. A null signer gives empty
            // collaborator fields, and SIGNATURE then ends with an empty name line.
            collaborateur = collaborateur ?? cnx.collabEnCours;
            valeurs["COLLAB_CODE"] = collaborateur?.sCode ?? "";
            valeurs["COLLAB_NOM"] = collaborateur?.sNom ?? "";
            valeurs["COLLAB_PRENOM"] = collaborateur?.sPrenom ?? "";
            valeurs["COLLAB_NOMPRENOM"] = NomPrenom(collaborateur?.sPrenom, collaborateur?.sNom);
            valeurs["COLLAB_EMAIL"] = collaborateur?.sEmail ?? "";
            valeurs["LIEN"] = lien ?? "";
            // Today's date in day/month/year form, without a time part.
            valeurs["DATE"] = DateTime.Today.ToString("dd/MM/yyyy");
            // Caller fields are applied last and override any built-in field of the same name,
            // ignoring case. This is also the only source for placeholders such as
            // CODE_VERIFICATION, EMAIL_DEPOT or ERREUR used by the catalogue; without them those
            // markers stay in the text.
            if (champs != null)
                foreach (KeyValuePair<string, string> champ in champs)
                    valeurs[champ.Key] = champ.Value ?? "";

            // The subject is never HTML-encoded. The body is encoded only when it contains HTML
            // tags, so a plain-text body keeps characters such as & unchanged.
            objetFusionne = Fusionner(modeleEnCours.sObjet, valeurs, false);
            corpsFusionne = Fusionner(modeleEnCours.sCorps, valeurs, EstHtml(modeleEnCours.sCorps));
        }

        /// <summary>
        /// Envoie l'email fusionné aux adresses données par le serveur SMTP des paramètres web (section SMTP :
        /// SERVEUR, PORT, SSL, UTILISATEUR, MOT_DE_PASSE, EXPEDITEUR). Une erreur d'envoi lève une exception.
        /// </summary>
        public void PreparerEtEnvoyerEmail(string[] destinataires)
        {
            // Checks the body only. FusionnerEmail always sets subject and body together, so a
            // non-null body implies a merged subject.
            if (corpsFusionne == null)
                throw new BRIDATOException("L'email n'a pas été fusionné avant l'envoi");
            // A null array counts as empty; blank entries are dropped and the rest trimmed. For
            // example, three entries of which one is whitespace give two trimmed addresses, and
            // all-blank input throws below.
            string[] adresses = (destinataires ?? new string[0]).Where(d => !string.IsNullOrWhiteSpace(d)).Select(d => d.Trim()).ToArray();
            if (adresses.Length == 0)
                throw new BRIDATOException("Aucune adresse email de destinataire");

            string serveur = cnx.parametresWeb.getParam(SECTION_SMTP, "SERVEUR");
            if (string.IsNullOrWhiteSpace(serveur))
                throw new BRIDATOException("Le serveur SMTP n'est pas paramétré (paramètres web, section SMTP, entrée SERVEUR)");
            // A missing, non-numeric, zero or negative PORT falls back to 25.
            if (!int.TryParse(cnx.parametresWeb.getParam(SECTION_SMTP, "PORT"), out int port) || port <= 0)
                port = 25;
            string utilisateur = cnx.parametresWeb.getParam(SECTION_SMTP, "UTILISATEUR");
            string expediteur = cnx.parametresWeb.getParam(SECTION_SMTP, "EXPEDITEUR");
            // Sender fallback order: EXPEDITEUR, then UTILISATEUR when it contains an @, then the
            // connected collaborator's email. If all are blank, the send is refused.
            if (string.IsNullOrWhiteSpace(expediteur))
                expediteur = utilisateur.Contains("@") ? utilisateur : cnx.collabEnCours?.sEmail;
            if (string.IsNullOrWhiteSpace(expediteur))
                throw new BRIDATOException("L'adresse d'expéditeur n'est pas paramétrée (paramètres web, section SMTP, entrée EXPEDITEUR)");

            // Both objects are disposed when the block ends, including when Send throws.
            using (MailMessage message = new MailMessage())
            using (SmtpClient smtp = new SmtpClient(serveur, port))
            {
                // MailAddress throws FormatException for a malformed sender, before anything is
                // sent.
                message.From = new MailAddress(expediteur);
                foreach (string adresse in adresses)
                    message.To.Add(adresse);
                // Line breaks from merged values are replaced with spaces so the subject stays on
                // one header line.
                message.Subject = objetFusionne.Replace("\r", " ").Replace("\n", " ");
                message.SubjectEncoding = Encoding.UTF8;
                message.Body = corpsFusionne;
                message.BodyEncoding = Encoding.UTF8;
                // Decided from the merged body, the same test that chose HTML encoding during the
                // merge.
                message.IsBodyHtml = EstHtml(corpsFusionne);

                smtp.EnableSsl = cnx.parametresWeb.getParamBool(SECTION_SMTP, "SSL");
                // Credentials are set only when a user name is configured; otherwise the client
                // connects without authentication. The password is read only in that case.
                if (!string.IsNullOrEmpty(utilisateur))
                    smtp.Credentials = new NetworkCredential(utilisateur, cnx.parametresWeb.getParam(SECTION_SMTP, "MOT_DE_PASSE"));
                // Send throws on failure, so the log line below is written only after a successful
                // send.
                smtp.Send(message);
            }
            BRIDATOLog.Log(BRIDATOEnumLogMetier.Information, BRIDATOEnumLogClasse.FONCTIONNEL,
                "Email \"" + modeleEnCours?.sDescription + "\" envoyé à " + string.Join(", ", adresses));
        }

        /// <summary>
        /// Each null becomes an empty string, so the five recipient keys always exist and the
        /// NOMPRENOM check in FusionnerEmail can index the dictionary without a lookup failure.
        /// </summary>
        private static void AjouteDestinataire(Dictionary<string, string> valeurs, string email, string nom, string prenom, string code)
        {
            valeurs["EMAIL"] = email ?? "";
            valeurs["NOM"] = nom ?? "";
            valeurs["PRENOM"] = prenom ?? "";
            valeurs["NOMPRENOM"] = NomPrenom(prenom, nom);
            valeurs["CODE"] = code ?? "";
        }

        private static string NomPrenom(string prenom, string nom)
        {
            // Both parts are trimmed, then the result is trimmed again so a missing part leaves no
            // stray space. Prenom " A " with nom null gives "A"; both null give "".
            return ((prenom ?? "").Trim() + " " + (nom ?? "").Trim()).Trim();
        }

        /// <summary>
        /// Remplace chaque [%CHAMP%] connu par sa valeur (encodée HTML dans un corps HTML)
        /// </summary>
        private static string Fusionner(string texte, Dictionary<string, string> valeurs, bool html)
        {
            // Names are limited to letters, digits and underscore, so [%A-B%] is never treated as
            // a field. Each match is replaced only when its name is in the dictionary: [%LIEN%]
            // becomes the link, while an unknown [%X%] stays unchanged. Null text merges to an
            // empty string.
            return Regex.Replace(texte ?? "", @"\[%([A-Za-z0-9_]+)%\]", m =>
                valeurs.TryGetValue(m.Groups[1].Value, out string valeur) ? (html ? WebUtility.HtmlEncode(valeur) : valeur) : m.Value);
        }

        /// <summary>Un corps qui contient des balises HTML est envoyé en HTML</summary>
        private static bool EstHtml(string texte)
        {
            // \b requires the tag name to end there: "<br/>" and "<p>" match, but "<button" does
            // not match "b". Every catalogue body starts with BONJOUR's "<p>", so the defaults are
            // always sent as HTML.
            return !string.IsNullOrEmpty(texte) && Regex.IsMatch(texte, @"<(html|body|p|br|div|table|span|a|b|strong)\b", RegexOptions.IgnoreCase);
        }

        #endregion

        #region Modèles par défaut

        /// <summary>
        /// Throws for a type missing from the catalogue, showing its numeric value. Callers
        /// therefore never receive a null default.
        /// </summary>
        private static BRIDATOModeleEmailDefaut RecupererDefaut(BRIDATOEnumModeleEmail type)
        {
            return modelesDefaut.FirstOrDefault(d => d.Type == type)
                ?? throw new BRIDATOException("Type de modèle d'email inconnu : " + (int)type);
        }

        /// <summary>
        /// Family and order come from the catalogue entry for the row's type. A row whose type is
        /// not in the catalogue gets 0 for both and sorts first in RecupererModelesEmailsWeb.
        /// </summary>
        private static BRIDATOModeleEmailModele VersModele(BRIDATOEnrModele_email_mem enr)
        {
            BRIDATOModeleEmailDefaut defaut = modelesDefaut.FirstOrDefault(d => (int)d.Type == enr.iType);
            return new BRIDATOModeleEmailModele
            {
                idId = enr.idId,
                sCode = enr.sCode,
                iType = enr.iType,
                sDescription = enr.sDescription,
                sObjet = enr.sObjet,
                sCorps = enr.sCorps,
                famille = defaut?.Famille ?? 0,
                ordre = defaut?.Ordre ?? 0
            };
        }

        /// <summary>
        /// idId stays 0 and sCode stays unset, which is how a default can be told apart from a
        /// saved template.
        /// </summary>
        private static BRIDATOModeleEmailModele VersModele(BRIDATOModeleEmailDefaut defaut)
        {
            return new BRIDATOModeleEmailModele
            {
                iType = (int)defaut.Type,
                sDescription = defaut.Description,
                sObjet = defaut.Objet,
                sCorps = defaut.Corps,
                famille = defaut.Famille,
                ordre = defaut.Ordre
            };
        }

        /// <summary>
        /// Modèle par défaut d'un type ; l'ordre est le rang du type dans sa famille
        /// </summary>
        private sealed class BRIDATOModeleEmailDefaut
        {
            public BRIDATOEnumModeleEmail Type;
            public BRIDATOEnumModeleEmailFamille Famille;
            /// <summary>
            /// Starts at 1 for the first entry of each family and counts up through the catalogue
            /// list; Catalogue assigns it.
            /// </summary>
            public int Ordre;
            public string Description;
            public string Objet;
            public string Corps;
        }

        /// <summary>
        /// Appended to every default body by Catalogue. It relies on COLLAB_NOMPRENOM being set
        /// during the merge.
        /// </summary>
        private const string SIGNATURE = "<p>Cordialement,<br/>[%COLLAB_NOMPRENOM%]</p>";
        /// <summary>
        /// Prepended to every default body, which is also why every default body is detected as
        /// HTML.
        /// </summary>
        private const string BONJOUR = "<p>Bonjour [%NOMPRENOM%],</p>";

        /// <summary>
        /// List order sets the order inside each family. The DiaClient entries are left out of
        /// RecupererModelesEmailsWeb but remain available through the other lookups.
        /// </summary>
        private static readonly BRIDATOModeleEmailDefaut[] modelesDefaut = Catalogue(
            // Envois depuis DiaClient
            (BRIDATOEnumModeleEmail._SEND_MAIL_EVENEMENT, BRIDATOEnumModeleEmailFamille._DIACLIENT, "Envoi depuis un événement",
                "Dossier [%DOSSIER_NOM%] : événement", "<p>Nous revenons vers vous au sujet d'un événement de votre dossier [%DOSSIER_NOM%].</p>"),
            (BRIDATOEnumModeleEmail._SEND_MAIL_DOCUMENT, BRIDATOEnumModeleEmailFamille._DIACLIENT, "Envoi d'un document de la GED",
                "Dossier [%DOSSIER_NOM%] : document", "<p>Veuillez trouver ci-joint un document de votre dossier [%DOSSIER_NOM%].</p>"),
            (BRIDATOEnumModeleEmail._SEND_MAIL_FACTURE, BRIDATOEnumModeleEmailFamille._DIACLIENT, "Envoi d'une facture",
                "Votre facture", "<p>Veuillez trouver ci-joint votre facture.</p>"),
            (BRIDATOEnumModeleEmail._SEND_MAIL_DOSSIER, BRIDATOEnumModeleEmailFamille._DIACLIENT, "Envoi depuis un dossier",
                "Votre dossier [%DOSSIER_NOM%]", "<p>Nous revenons vers vous au sujet de votre dossier [%DOSSIER_NOM%].</p>"),
            // Collaborateurs
            (BRIDATOEnumModeleEmail._COLLAB_RESET_MDP, BRIDATOEnumModeleEmailFamille._COLLABORATEUR, "Collaborateur : réinitialisation du mot de passe",
                "Réinitialisation de votre mot de passe", "<p>Pour choisir un nouveau mot de passe, suivez ce lien : <a href=\"[%LIEN%]\">[%LIEN%]</a></p>"),
            (BRIDATOEnumModeleEmail._COLLAB_LINK_SOCIAL, BRIDATOEnumModeleEmailFamille._COLLABORATEUR, "Collaborateur : liaison d'un compte externe",
                "Liaison de votre compte", "<p>Votre compte vient d'être lié à un compte externe. Si vous n'êtes pas à l'origine de cette demande, prévenez votre administrateur.</p>"),
            (BRIDATOEnumModeleEmail._COLLAB_SECOND_FACTOR, BRIDATOEnumModeleEmailFamille._COLLABORATEUR, "Collaborateur : code de vérification",
                "Votre code de vérification", "<p>Votre code de vérification : <b>[%CODE_VERIFICATION%]</b></p>"),
            (BRIDATOEnumModeleEmail._ALERTE_IA_80, BRIDATOEnumModeleEmailFamille._COLLABORATEUR, "Alerte IA : 80 % du forfait",
                "Consommation IA : 80 % du forfait atteints", "<p>80 % du forfait IA du cabinet sont consommés.</p>"),
            (BRIDATOEnumModeleEmail._ALERTE_IA_100, BRIDATOEnumModeleEmailFamille._COLLABORATEUR, "Alerte IA : forfait épuisé",
                "Consommation IA : forfait épuisé", "<p>Le forfait IA du cabinet est entièrement consommé.</p>"),
            (BRIDATOEnumModeleEmail._ALERTE_IA_80_GRATUIT, BRIDATOEnumModeleEmailFamille._COLLABORATEUR, "Alerte IA : 80 % de l'offre gratuite",
                "Consommation IA : 80 % de l'offre gratuite atteints", "<p>80 % de l'offre IA gratuite du cabinet sont consommés.</p>"),
            (BRIDATOEnumModeleEmail._ALERTE_IA_100_GRATUIT, BRIDATOEnumModeleEmailFamille._COLLABORATEUR, "Alerte IA : offre gratuite épuisée",
                "Consommation IA : offre gratuite épuisée", "<p>L'offre IA gratuite du cabinet est entièrement consommée.</p>"),
            (BRIDATOEnumModeleEmail._ALERTE_IA_80_GRATUIT_FORFAIT_DEFAUT, BRIDATOEnumModeleEmailFamille._COLLABORATEUR, "Alerte IA : 80 % du forfait gratuit par défaut",
                "Consommation IA : 80 % du forfait gratuit atteints", "<p>80 % du forfait IA gratuit attribué par défaut sont consommés.</p>"),
            (BRIDATOEnumModeleEmail._ALERTE_IA_100_GRATUIT_FORFAIT_DEFAUT, BRIDATOEnumModeleEmailFamille._COLLABORATEUR, "Alerte IA : forfait gratuit par défaut épuisé",
                "Consommation IA : forfait gratuit épuisé", "<p>Le forfait IA gratuit attribué par défaut est entièrement consommé.</p>"),
            // Dossiers
            (BRIDATOEnumModeleEmail._DOSSIER_NEW_ACCOUNT, BRIDATOEnumModeleEmailFamille._DOSSIER, "Dossier : nouveau compte",
                "Votre espace en ligne", "<p>Votre espace en ligne est ouvert. Identifiant : [%EMAIL%]</p><p>Pour définir votre mot de passe, suivez ce lien : <a href=\"[%LIEN%]\">[%LIEN%]</a></p>"),
            (BRIDATOEnumModeleEmail._DOSSIER_RESET_MDP, BRIDATOEnumModeleEmailFamille._DOSSIER, "Dossier : réinitialisation du mot de passe",
                "Réinitialisation de votre mot de passe", "<p>Pour choisir un nouveau mot de passe, suivez ce lien : <a href=\"[%LIEN%]\">[%LIEN%]</a></p>"),
            (BRIDATOEnumModeleEmail._DOSSIER_LINK_SOCIAL, BRIDATOEnumModeleEmailFamille._DOSSIER, "Dossier : liaison d'un compte externe",
                "Liaison de votre compte", "<p>Votre compte vient d'être lié à un compte externe. Si vous n'êtes pas à l'origine de cette demande, prévenez votre cabinet.</p>"),
            (BRIDATOEnumModeleEmail._DOSSIER_SECOND_FACTOR, BRIDATOEnumModeleEmailFamille._DOSSIER, "Dossier : code de vérification",
                "Votre code de vérification", "<p>Votre code de vérification : <b>[%CODE_VERIFICATION%]</b></p>"),
            // Utilisateurs web
            (BRIDATOEnumModeleEmail._USER_NEW_ACCOUNT, BRIDATOEnumModeleEmailFamille._UTILISATEUR, "Utilisateur : nouveau compte",
                "Votre compte utilisateur", "<p>Votre compte utilisateur est créé. Identifiant : [%EMAIL%]</p><p>Pour définir votre mot de passe, suivez ce lien : <a href=\"[%LIEN%]\">[%LIEN%]</a></p>"),
            (BRIDATOEnumModeleEmail._USER_NEW_ADR, BRIDATOEnumModeleEmailFamille._UTILISATEUR, "Utilisateur : accès à un nouveau dossier",
                "Accès au dossier [%DOSSIER_NOM%]", "<p>Vous avez désormais accès au dossier [%DOSSIER_NOM%].</p>"),
            (BRIDATOEnumModeleEmail._USER_RESET_MDP, BRIDATOEnumModeleEmailFamille._UTILISATEUR, "Utilisateur : réinitialisation du mot de passe",
                "Réinitialisation de votre mot de passe", "<p>Pour choisir un nouveau mot de passe, suivez ce lien : <a href=\"[%LIEN%]\">[%LIEN%]</a></p>"),
            (BRIDATOEnumModeleEmail._USER_LINK_SOCIAL, BRIDATOEnumModeleEmailFamille._UTILISATEUR, "Utilisateur : liaison d'un compte externe",
                "Liaison de votre compte", "<p>Votre compte vient d'être lié à un compte externe. Si vous n'êtes pas à l'origine de cette demande, prévenez votre cabinet.</p>"),
            (BRIDATOEnumModeleEmail._USER_SECOND_FACTOR, BRIDATOEnumModeleEmailFamille._UTILISATEUR, "Utilisateur : code de vérification",
                "Votre code de vérification", "<p>Votre code de vérification : <b>[%CODE_VERIFICATION%]</b></p>"),
            // iPaie
            (BRIDATOEnumModeleEmail._IPAIE_ACCEPT_EVENEMENT_BALERT, BRIDATOEnumModeleEmailFamille._IPAIE, "iPaie : événement accepté",
                "Dossier [%DOSSIER_NOM%] : événement de paie accepté", "<p>Un événement de paie du dossier [%DOSSIER_NOM%] a été accepté.</p>"),
            (BRIDATOEnumModeleEmail._IPAIE_VALIDATION_PERIODE_ALERT, BRIDATOEnumModeleEmailFamille._IPAIE, "iPaie : période validée",
                "Dossier [%DOSSIER_NOM%] : période de paie validée", "<p>La période de paie du dossier [%DOSSIER_NOM%] a été validée.</p>"),
            (BRIDATOEnumModeleEmail._IPAIE_NEW_EMPLOYEE_ALERT, BRIDATOEnumModeleEmailFamille._IPAIE, "iPaie : nouveau salarié",
                "Dossier [%DOSSIER_NOM%] : nouveau salarié", "<p>Un nouveau salarié a été déclaré dans le dossier [%DOSSIER_NOM%].</p>"),
            (BRIDATOEnumModeleEmail._IPAIE_NEW_EMPLOYEE_SORTIE_ALERT, BRIDATOEnumModeleEmailFamille._IPAIE, "iPaie : sortie d'un salarié",
                "Dossier [%DOSSIER_NOM%] : sortie d'un salarié", "<p>La sortie d'un salarié a été déclarée dans le dossier [%DOSSIER_NOM%].</p>"),
            // iSalarié
            (BRIDATOEnumModeleEmail._SALARIE_NEW_ACCOUNT, BRIDATOEnumModeleEmailFamille._ISALARIE, "Salarié : nouveau compte",
                "Votre espace salarié", "<p>Votre espace salarié est ouvert. Identifiant : [%EMAIL%]</p><p>Pour définir votre mot de passe, suivez ce lien : <a href=\"[%LIEN%]\">[%LIEN%]</a></p>"),
            (BRIDATOEnumModeleEmail._SALARIE_NEW_ADR, BRIDATOEnumModeleEmailFamille._ISALARIE, "Salarié : accès à un nouvel employeur",
                "Accès à l'employeur [%DOSSIER_NOM%]", "<p>Votre espace salarié donne désormais accès à l'employeur [%DOSSIER_NOM%].</p>"),
            (BRIDATOEnumModeleEmail._SALARIE_NEW_DOC_DIFFUSE, BRIDATOEnumModeleEmailFamille._ISALARIE, "Salarié : nouveau document",
                "Un nouveau document est disponible", "<p>Un nouveau document est disponible dans votre espace salarié.</p>"),
            (BRIDATOEnumModeleEmail._SALARIE_NEW_EVENEMENT, BRIDATOEnumModeleEmailFamille._ISALARIE, "Salarié : nouvel événement",
                "Nouvel événement", "<p>Un nouvel événement a été saisi dans votre espace salarié.</p>"),
            (BRIDATOEnumModeleEmail._SALARIE_ACCEPT_EVENEMENT, BRIDATOEnumModeleEmailFamille._ISALARIE, "Salarié : événement accepté",
                "Votre demande a été acceptée", "<p>Votre demande a été acceptée.</p>"),
            (BRIDATOEnumModeleEmail._SALARIE_REJECT_EVENEMENT, BRIDATOEnumModeleEmailFamille._ISALARIE, "Salarié : événement refusé",
                "Votre demande a été refusée", "<p>Votre demande a été refusée.</p>"),
            (BRIDATOEnumModeleEmail._SALARIE_MODIFY_EVENEMENT, BRIDATOEnumModeleEmailFamille._ISALARIE, "Salarié : événement modifié",
                "Votre demande a été modifiée", "<p>Votre demande a été modifiée.</p>"),
            // iDépôt (réception des emails)
            (BRIDATOEnumModeleEmail._IMAP_USE_SERVICE, BRIDATOEnumModeleEmailFamille._IDEPOT, "iDépôt : dépôt par email",
                "Déposez vos documents par email", "<p>Vous pouvez déposer vos documents en les envoyant en pièce jointe à l'adresse [%EMAIL_DEPOT%].</p>"),
            (BRIDATOEnumModeleEmail._IMAP_RECEIVED_MAIL_DOCUMENT, BRIDATOEnumModeleEmailFamille._IDEPOT, "iDépôt : documents reçus",
                "Vos documents ont été reçus", "<p>Les documents de votre email ont été déposés dans votre dossier [%DOSSIER_NOM%].</p>"),
            (BRIDATOEnumModeleEmail._IMAP_MAIL_RETURN_ERROR, BRIDATOEnumModeleEmailFamille._IDEPOT, "iDépôt : email refusé",
                "Votre email n'a pas pu être traité", "<p>Votre email n'a pas pu être déposé : [%ERREUR%]</p>"),
            // Plateforme agréée
            (BRIDATOEnumModeleEmail.PA_MANDAT_DELEGATION, BRIDATOEnumModeleEmailFamille._PA, "PA : mandat de délégation",
                "Mandat de délégation", "<p>Pour signer le mandat de délégation de votre dossier [%DOSSIER_NOM%], suivez ce lien : <a href=\"[%LIEN%]\">[%LIEN%]</a></p>"),
            (BRIDATOEnumModeleEmail.PA_ADHESION_CONFIRMATION, BRIDATOEnumModeleEmailFamille._PA, "PA : confirmation d'adhésion",
                "Confirmation de votre adhésion", "<p>L'adhésion de votre dossier [%DOSSIER_NOM%] à la plateforme est confirmée.</p>"),
            (BRIDATOEnumModeleEmail.PA_ADHESION_CLOTURATION, BRIDATOEnumModeleEmailFamille._PA, "PA : clôture d'adhésion",
                "Clôture de votre adhésion", "<p>L'adhésion de votre dossier [%DOSSIER_NOM%] à la plateforme est close.</p>"));

        /// <summary>
        /// Modèles par défaut : le corps est entouré du bonjour et de la signature, l'ordre suit la liste dans la famille
        /// </summary>
        private static BRIDATOModeleEmailDefaut[] Catalogue(params (BRIDATOEnumModeleEmail type, BRIDATOEnumModeleEmailFamille famille, string description, string objet, string corps)[] lignes)
        {
            // One counter per family, local to this call, so each family's order starts at 1
            // regardless of the entries listed before it.
            Dictionary<BRIDATOEnumModeleEmailFamille, int> ordres = new Dictionary<BRIDATOEnumModeleEmailFamille, int>();
            return lignes.Select(l =>
            {
                // ToArray runs the lambda once per row, in list order, so the counters follow the
                // list. For example, the first collaborator entry gets 1 and the ninth gets 9,
                // while the first dossier entry starts again at 1.
                ordres[l.famille] = ordres.TryGetValue(l.famille, out int ordre) ? ordre + 1 : 1;
                return new BRIDATOModeleEmailDefaut
                {
                    Type = l.type,
                    Famille = l.famille,
                    Ordre = ordres[l.famille],
                    Description = l.description,
                    Objet = l.objet,
                    Corps = BONJOUR + l.corps + SIGNATURE
                };
            }).ToArray();
        }

        #endregion
    }
}
