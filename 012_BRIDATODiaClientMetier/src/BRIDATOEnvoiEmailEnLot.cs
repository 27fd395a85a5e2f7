using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Text.RegularExpressions;
using System.Threading;
using BRIDATO.Log;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Envoi en lot des emails préparés (fichiers .eml d'un dossier) par un serveur SMTP, sans base de données.
    /// L'envoi tourne en arrière-plan : les fichiers sont pris par ordre de nom, par paquets de nombreMailsParEnvoi
    /// (un client SMTP par paquet). Chaque étape lève OnEnvoiEnLot avec le facturé (FACT_ID) et le correspondant
    /// (COR_ID) de l'email : en-têtes X-BRIDATO-FACT-ID et X-BRIDATO-COR-ID du fichier, sinon les deux premiers
    /// nombres de son nom (ex. FACT_125_36.eml : facturé 125, correspondant 36).
    /// </summary>
    public class BRIDATOEnvoiEmailEnLot
    {
        /// <summary>
        /// Statut transmis par OnEnvoiEnLot
        /// </summary>
        public enum CodeStatut
        {
            /// <summary>Envoi démarré (message : nombre d'emails à envoyer)</summary>
            DEBUT = 0,
            /// <summary>Un email envoyé</summary>
            ENVOYE = 1,
            /// <summary>Un email en erreur (ajouté à la liste des erreurs)</summary>
            ERREUR = 2,
            /// <summary>Tous les emails ont été traités</summary>
            FIN = 3,
            /// <summary>Envoi arrêté à la demande avant la fin</summary>
            ARRETE = 4
        }

        /// <summary>
        /// Email non envoyé
        /// </summary>
        public class BRIDATOErreurEnvoiEmail
        {
            public string Fichier { get; set; }
            public string Message { get; set; }
            public long FactId { get; set; }
            public long CorId { get; set; }
            public DateTime Date { get; set; }
        }

        public delegate void EnvoiEnLotHandler(CodeStatut codeStatut, string message, long factId, long corId);

        /// <summary>
        /// Levé depuis le fil d'envoi à chaque étape (début, email envoyé ou en erreur, fin ou arrêt)
        /// </summary>
        public event EnvoiEnLotHandler OnEnvoiEnLot;

        private readonly string serveur;
        private readonly int port;
        private readonly bool sslTls;
        private readonly string utilisateur;
        private readonly string motDePasse;
        private readonly object verrou = new object();
        private readonly List<BRIDATOErreurEnvoiEmail> erreurs = new List<BRIDATOErreurEnvoiEmail>();
        /// <summary>Fichiers déjà envoyés par cette instance : un nouveau démarrage sur le dossier ne les renvoie pas</summary>
        private readonly HashSet<string> fichiersEnvoyes = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private Thread filEnvoi;
        private volatile bool arretDemande;

        /// <param name="serveur">serveur SMTP</param>
        /// <param name="port">port SMTP</param>
        /// <param name="sslTls">connexion chiffrée (STARTTLS)</param>
        /// <param name="utilisateur">compte SMTP, vide pour un envoi sans authentification</param>
        /// <param name="motDePasse">mot de passe du compte</param>
        public BRIDATOEnvoiEmailEnLot(string serveur, int port, bool sslTls, string utilisateur, string motDePasse)
        {
            if (string.IsNullOrWhiteSpace(serveur))
                throw new BRIDATOException("Le serveur SMTP n'est pas renseigné");
            this.serveur = serveur.Trim();
            this.port = port > 0 ? port : 25;
            this.sslTls = sslTls;
            this.utilisateur = utilisateur;
            this.motDePasse = motDePasse;
        }

        /// <summary>
        /// Démarre l'envoi des fichiers .eml du dossier ; vrai si l'envoi a démarré (le résultat arrive par
        /// OnEnvoiEnLot). nombreMailsParEnvoi : emails par connexion SMTP (0 ou moins : tous sur une connexion).
        /// </summary>
        public bool DemarrerEnvoiEnLot(string cheminDossierEml, int nombreMailsParEnvoi)
        {
            if (string.IsNullOrWhiteSpace(cheminDossierEml) || !Directory.Exists(cheminDossierEml))
                throw new BRIDATOException("Le dossier des emails \"" + cheminDossierEml + "\" n'existe pas");
            lock (verrou)
            {
                if (filEnvoi != null && filEnvoi.IsAlive)
                    throw new BRIDATOException("Un envoi en lot est déjà en cours");
                string[] fichiers = Directory.GetFiles(cheminDossierEml, "*.eml")
                    .Where(f => !fichiersEnvoyes.Contains(Path.GetFullPath(f)))
                    .OrderBy(f => Path.GetFileName(f), StringComparer.OrdinalIgnoreCase)
                    .ToArray();
                erreurs.Clear();
                arretDemande = false;
                filEnvoi = new Thread(() => Envoyer(fichiers, nombreMailsParEnvoi > 0 ? nombreMailsParEnvoi : Math.Max(fichiers.Length, 1)))
                {
                    IsBackground = true,
                    Name = "BRIDATOEnvoiEmailEnLot"
                };
                filEnvoi.Start();
            }
            return true;
        }

        /// <summary>
        /// Demande l'arrêt de l'envoi en cours après l'email en train de partir ; faux si aucun envoi n'est en cours
        /// </summary>
        public bool ArreterEnvoiEnLot()
        {
            lock (verrou)
            {
                if (filEnvoi == null || !filEnvoi.IsAlive)
                    return false;
                arretDemande = true;
                return true;
            }
        }

        /// <summary>
        /// Emails en erreur du dernier envoi
        /// </summary>
        public List<BRIDATOErreurEnvoiEmail> RecupererListeErreurs()
        {
            lock (verrou)
            {
                return erreurs.ToList();
            }
        }

        private void Envoyer(string[] fichiers, int parEnvoi)
        {
            int envoyes = 0;
            Signaler(CodeStatut.DEBUT, fichiers.Length + " email(s) à envoyer", 0, 0);
            for (int debut = 0; debut < fichiers.Length && !arretDemande; debut += parEnvoi)
            {
                // Un paquet par client SMTP : sa connexion est gardée pour le paquet puis fermée par Dispose (QUIT)
                using (SmtpClient smtp = CreerClientSmtp())
                {
                    foreach (string fichier in fichiers.Skip(debut).Take(parEnvoi))
                    {
                        if (arretDemande)
                            break;
                        if (EnvoyerFichier(smtp, fichier))
                            envoyes++;
                    }
                }
            }
            int nbErreurs = RecupererListeErreurs().Count;
            // l'envoi est fini avant le dernier statut : l'hôte peut relancer dès qu'il le reçoit
            lock (verrou) filEnvoi = null;
            if (arretDemande && envoyes + nbErreurs < fichiers.Length)
                Signaler(CodeStatut.ARRETE, "Envoi arrêté : " + envoyes + " email(s) envoyé(s), " + nbErreurs + " en erreur, "
                    + (fichiers.Length - envoyes - nbErreurs) + " non traité(s)", 0, 0);
            else
                Signaler(CodeStatut.FIN, "Envoi terminé : " + envoyes + " email(s) envoyé(s), " + nbErreurs + " en erreur", 0, 0);
        }

        private SmtpClient CreerClientSmtp()
        {
            SmtpClient smtp = new SmtpClient(serveur, port)
            {
                DeliveryMethod = SmtpDeliveryMethod.Network,
                EnableSsl = sslTls
            };
            if (!string.IsNullOrEmpty(utilisateur))
                smtp.Credentials = new NetworkCredential(utilisateur, motDePasse);
            return smtp;
        }

        /// <summary>Envoie un fichier ; une erreur est ajoutée à la liste et signalée, sans arrêter le lot</summary>
        private bool EnvoyerFichier(SmtpClient smtp, string fichier)
        {
            string nom = Path.GetFileName(fichier);
            long factId = 0, corId = 0;
            IdentifiantsDuNom(nom, ref factId, ref corId);
            try
            {
                using (MailMessage message = BRIDATOLectureEml.Lire(fichier, out Dictionary<string, string> entetes))
                {
                    if (entetes.TryGetValue("X-BRIDATO-FACT-ID", out string fact) && long.TryParse(fact.Trim(), out long f))
                        factId = f;
                    if (entetes.TryGetValue("X-BRIDATO-COR-ID", out string cor) && long.TryParse(cor.Trim(), out long c))
                        corId = c;
                    if (message.From == null)
                    {
                        if (string.IsNullOrEmpty(utilisateur) || !utilisateur.Contains("@"))
                            throw new BRIDATOException("L'email n'a pas d'expéditeur (From)");
                        message.From = new MailAddress(utilisateur);
                    }
                    if (message.To.Count + message.CC.Count + message.Bcc.Count == 0)
                        throw new BRIDATOException("L'email n'a pas de destinataire");
                    smtp.Send(message);
                    lock (verrou)
                    {
                        fichiersEnvoyes.Add(Path.GetFullPath(fichier));
                    }
                    Signaler(CodeStatut.ENVOYE, "Email " + nom + " envoyé à " + string.Join(", ", message.To.Concat(message.CC).Concat(message.Bcc).Select(a => a.Address)), factId, corId);
                    return true;
                }
            }
            catch (Exception ex)
            {
                string message = ex.InnerException != null ? ex.Message + " (" + ex.InnerException.Message + ")" : ex.Message;
                lock (verrou)
                {
                    erreurs.Add(new BRIDATOErreurEnvoiEmail { Fichier = nom, Message = message, FactId = factId, CorId = corId, Date = DateTime.Now });
                }
                BRIDATOLog.Log(BRIDATOEnumLogMetier.Information, BRIDATOEnumLogClasse.FONCTIONNEL, "Envoi en lot : " + nom + " : " + message);
                Signaler(CodeStatut.ERREUR, "Email " + nom + " non envoyé : " + message, factId, corId);
                return false;
            }
        }

        /// <summary>Les deux premiers nombres du nom du fichier : facturé puis correspondant</summary>
        private static void IdentifiantsDuNom(string nom, ref long factId, ref long corId)
        {
            MatchCollection nombres = Regex.Matches(Path.GetFileNameWithoutExtension(nom), @"\d+");
            if (nombres.Count > 0)
                long.TryParse(nombres[0].Value, out factId);
            if (nombres.Count > 1)
                long.TryParse(nombres[1].Value, out corId);
        }

        /// <summary>Une erreur dans un abonné n'arrête pas l'envoi</summary>
        private void Signaler(CodeStatut code, string message, long factId, long corId)
        {
            try
            {
                OnEnvoiEnLot?.Invoke(code, message, factId, corId);
            }
            catch (Exception ex)
            {
                BRIDATOLog.Log("Envoi en lot : erreur de l'abonné à OnEnvoiEnLot : " + ex.Message);
            }
        }
    }
}
