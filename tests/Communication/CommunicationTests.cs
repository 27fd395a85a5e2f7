/*
 * Runs ProxyMail, ProxyWebhook, ProxyPlanning and ProxyHttp end to end, each test on its own fresh
 * database, with a local SMTP sink or HTTP listener. PuitsSmtp accepts connections on a free
 * loopback port and answers enough SMTP for a client to send. It stores each message as a numbered
 * file together with its RCPT TO list, and tests read messages back through BRIDATOLectureEml.
 * Connecter builds a base with a folder, two collaborators and a web user. ParametrerSmtp points
 * the connection's web parameters at the sink. EnvoyerLot starts a batch send and blocks on its
 * status events until a final code arrives.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Metier;
using ProxyWdl;
using Xunit;

namespace BRIDATO.Tests.Communication
{
    /// <summary>
    /// Serveur SMTP local des tests (127.0.0.1, port libre) : accepte tout, range chaque message reçu en .eml dans un
    /// dossier, avec ses destinataires (RCPT TO)
    /// </summary>
    internal sealed class PuitsSmtp : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port; Port reads it back from the bound endpoint.
        /// </summary>
        private readonly TcpListener ecoute = new TcpListener(IPAddress.Loopback, 0);
        /// <summary>
        /// A unique directory per instance keeps parallel sinks from overwriting each other's
        /// files.
        /// </summary>
        public readonly string Dossier = Path.Combine(Path.GetTempPath(), "puits_smtp_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Written by connection threads under lock(Recus); the position in the list matches the
        /// file number minus one.
        /// </summary>
        public readonly List<(string[] destinataires, string fichier)> Recus = new List<(string[], string)>();
        public int Port => ((IPEndPoint)ecoute.LocalEndpoint).Port;

        public PuitsSmtp()
        {
            Directory.CreateDirectory(Dossier);
            ecoute.Start();
            // Accept loop on a background thread; Stop in Dispose makes AcceptTcpClient throw,
            // which ends the loop.
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try { client = ecoute.AcceptTcpClient(); } catch { return; }
                    // Each connection gets its own background thread, so a client that stays open
                    // does not block other senders.
                    new Thread(() => Servir(client)) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        private void Servir(TcpClient client)
        {
            // One encoding serves the reader, the writer and the saved file bytes.
            Encoding brut = Encoding.GetEncoding(28591);
            using (client)
            using (NetworkStream flux = client.GetStream())
            using (StreamReader lecteur = new StreamReader(flux, brut))
            using (StreamWriter ecrivain = new StreamWriter(flux, brut) { NewLine = "\r\n", AutoFlush = true })
            {
                // Recipients accumulate per transaction and are cleared after DATA, so several
                // messages on one connection keep separate lists.
                List<string> destinataires = new List<string>();
                ecrivain.WriteLine("220 puits ESMTP");
                string ligne;
                while ((ligne = lecteur.ReadLine()) != null)
                {
                    // The verb is the first four characters in upper case; shorter lines are
                    // compared whole and fall through to the default 250 reply.
                    string commande = ligne.Length >= 4 ? ligne.Substring(0, 4).ToUpperInvariant() : ligne.ToUpperInvariant();
                    // Multiline EHLO reply: continuation lines use 250-, and the last line uses
                    // 250 followed by a space.
                    if (commande == "EHLO") { ecrivain.WriteLine("250-puits"); ecrivain.WriteLine("250 8BITMIME"); }
                    else if (commande == "RCPT") { destinataires.Add(ligne.Substring(ligne.IndexOf(':') + 1).Trim().Trim('<', '>')); ecrivain.WriteLine("250 OK"); }
                    else if (commande == "DATA")
                    {
                        // Body lines are read until a line holding a single dot. A leading doubled
                        // dot is unstuffed, so a received "..x" is stored as ".x".
                        ecrivain.WriteLine("354 fin par <CRLF>.<CRLF>");
                        StringBuilder message = new StringBuilder();
                        while ((ligne = lecteur.ReadLine()) != null && ligne != ".")
                            message.Append(ligne.StartsWith("..") ? ligne.Substring(1) : ligne).Append("\r\n");
                        lock (Recus)
                        {
                            // Names 001.eml, 002.eml and so on follow arrival order. They are
                            // computed under the lock so concurrent connections never reuse a
                            // number.
                            string fichier = Path.Combine(Dossier, (Recus.Count + 1).ToString("000") + ".eml");
                            File.WriteAllBytes(fichier, brut.GetBytes(message.ToString()));
                            Recus.Add((destinataires.ToArray(), fichier));
                        }
                        destinataires.Clear();
                        ecrivain.WriteLine("250 OK");
                    }
                    else if (commande == "QUIT") { ecrivain.WriteLine("221 au revoir"); return; }
                    else ecrivain.WriteLine("250 OK");
                }
            }
        }

        /// <summary>Le message reçu n (à partir de 0), lu comme le lit l'envoi en lot</summary>
        public MailMessage Message(int n)
        {
            // Reads under the same lock that guards additions from connection threads.
            lock (Recus)
                return BRIDATOLectureEml.Lire(Recus[n].fichier, out _);
        }

        public void Dispose()
        {
            // Stopping the listener ends the accept loop; connection threads are background
            // threads and do not keep the process alive.
            ecoute.Stop();
        }
    }

    /// <summary>
    /// Each test passes its own database name to Connecter, so tests share no data.
    /// </summary>
    public class CommunicationTests
    {
        /// <summary>Base neuve avec un dossier (7), les collaborateurs ADMIN et MARTIN de la société CAB, un utilisateur web, ouverte par un ProxyCnx</summary>
        private static ProxyCnx Connecter(string nom)
        {
            Serveur.NouvelleBaseClient(nom);
            Serveur.Executer(nom,
                "INSERT INTO ADRESSE (ADR_ID, ADR_CODE, ADR_NOM, ADR_PRENOM, ADR_EMAIL) VALUES (7, 'DUPONT', 'Dupont', 'Jean', 'jean.dupont@exemple.fr')",
                "INSERT INTO SOCIETE (SOC_CODE, SOC_NOM) VALUES ('CAB', 'Cabinet')",
                "INSERT INTO COLLAB (COL_CODE, COL_NOM, COL_PRENOM, COL_EMAIL, SOC_CODE) VALUES ('ADMIN', 'Admin', 'Alice', 'alice@cabinet.fr', 'CAB')",
                "INSERT INTO COLLAB (COL_CODE, COL_NOM, COL_PRENOM, COL_EMAIL, SOC_CODE) VALUES ('MARTIN', 'Martin', 'Paul', 'paul.martin@cabinet.fr', 'CAB')",
                "INSERT INTO WEBUSER_ISUITE (ADR_ID, WUSER_EMAIL, WUSER_NOM, WUSER_PRENOM) VALUES (7, 'client@exemple.fr', 'Durand', 'Lea')");
            ProxyCnx p = new ProxyCnx();
            Assert.True(p.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, nom), p.errDernierMessageErreur);
            return p;
        }

        private static void ParametrerSmtp(ProxyCnx p, int port)
        {
            // SMTP settings live in the connection's web parameters, where ProxyMail reads them
            // when sending; no user and no SSL are needed for the sink.
            p.Cnx.parametresWeb.setParam("SMTP", "SERVEUR", "127.0.0.1");
            p.Cnx.parametresWeb.setParam("SMTP", "PORT", port.ToString());
            p.Cnx.parametresWeb.setParamBool("SMTP", "SSL", false);
            p.Cnx.parametresWeb.setParam("SMTP", "UTILISATEUR", "");
            p.Cnx.parametresWeb.setParam("SMTP", "EXPEDITEUR", "cabinet@cabinet.fr");
        }

        #region Mail

        [Fact]
        public void M1_modeles_email_sauvegarde_defaut_et_reinitialisation()
        {
            ProxyCnx p = Connecter("bridato_test_mail_modeles");
            ProxyMail mail = new ProxyMail(p);

            // Returns one template per web type; a type never saved comes with idId 0 and its
            // default content.
            BRIDATOModeleEmailModele[] modeles = mail.recupereModelesEmailWeb();
            Assert.NotNull(modeles);
            // les envois DiaClient ne sont pas des modèles web ; chaque type web a son modèle par défaut
            Assert.DoesNotContain(modeles, m => m.iType == (int)BRIDATOEnumModeleEmail._SEND_MAIL_DOSSIER);
            BRIDATOModeleEmailModele compte = modeles.Single(m => m.iType == (int)BRIDATOEnumModeleEmail._USER_NEW_ACCOUNT);
            Assert.Equal(0, compte.idId);
            string objetDefaut = compte.sObjet;

            compte.sObjet = "Bienvenue [%NOMPRENOM%]";
            Assert.True(mail.sauvegardeModeleEmail(compte), mail.errmsgComplet);
            compte = mail.recupereModelesEmailWeb().Single(m => m.iType == (int)BRIDATOEnumModeleEmail._USER_NEW_ACCOUNT);
            // After the first save the template has a row id.
            Assert.True(compte.idId > 0);
            Assert.Equal("Bienvenue [%NOMPRENOM%]", compte.sObjet);
            // une seconde sauvegarde du type met à jour la même ligne
            compte.sDescription = "Compte créé";
            Assert.True(mail.sauvegardeModeleEmail(compte));
            // After two saves of the same type, the template table still holds a single row.
            Assert.Single(new BRIDATOTableModele_email_mem(p.Cnx).SelectEnregistrements());

            // recupereModeleEmailDefaut ignores the saved change and returns the built-in subject.
            Assert.Equal(objetDefaut, mail.recupereModeleEmailDefaut(compte).sObjet);
            // reinitialiseModeleEmail writes the default back into the same row, keeping its id.
            BRIDATOModeleEmailModele remis = mail.reinitialiseModeleEmail(compte);
            Assert.Equal(compte.idId, remis.idId);
            Assert.Equal(objetDefaut, remis.sObjet);
            Assert.Equal(objetDefaut, mail.recupereModelesEmailWeb().Single(m => m.idId == compte.idId).sObjet);

            // A null template is refused with a short message in errmsg.
            Assert.False(mail.sauvegardeModeleEmail(null));
            Assert.Equal("Enregistrement du modele impossible", mail.errmsg);
            // An unknown type yields null, and the detailed message contains the type number.
            Assert.Null(mail.recupereModeleEmailDefaut(new BRIDATOModeleEmailModele { iType = 9999 }));
            Assert.Contains("9999", mail.errmsgComplet);
            p.Quit();
        }

        [Fact]
        public void M2_envoi_d_un_email_fusionne_au_dossier_a_un_utilisateur_web_et_a_un_collaborateur()
        {
            using (PuitsSmtp puits = new PuitsSmtp())
            {
                ProxyCnx p = Connecter("bridato_test_mail_envoi");
                ProxyMail mail = new ProxyMail(p);
                ParametrerSmtp(p, puits.Port);

                // sans dossier en cours, rien ne part
                Assert.False(mail.EnvoieMailADossier((int)BRIDATOEnumModeleEmail._SEND_MAIL_DOSSIER));
                Assert.Equal("Aucune adresse en cours", mail.errmsg);

                // Selects folder 7, whose code, name and email feed the merge fields.
                p.SetAdrId(7);
                BRIDATOModeleEmailModele modele = mail.recupereModeleEmailDefaut(new BRIDATOModeleEmailModele { iType = (int)BRIDATOEnumModeleEmail._SEND_MAIL_DOSSIER });
                // [%DOSSIER_CODE%] becomes ADR_CODE (DUPONT) and [%NOMPRENOM%] the first name then
                // last name, giving the subject checked below.
                modele.sObjet = "Dossier [%DOSSIER_CODE%] pour [%NOMPRENOM%]";
                Assert.True(mail.sauvegardeModeleEmail(modele));

                // Three recipients: the folder's email address, a web user looked up by email, and
                // a collaborator looked up by code.
                Assert.True(mail.EnvoieMailADossier((int)BRIDATOEnumModeleEmail._SEND_MAIL_DOSSIER), mail.errmsgComplet);
                Assert.True(mail.EnvoieMailAWebUser((int)BRIDATOEnumModeleEmail._USER_NEW_ADR, "client@exemple.fr"), mail.errmsgComplet);
                Assert.True(mail.EnvoieMailACollab((int)BRIDATOEnumModeleEmail._COLLAB_RESET_MDP, "MARTIN"), mail.errmsgComplet);

                // The sink recorded the three messages in send order.
                Assert.Equal(3, puits.Recus.Count);
                Assert.Equal(new[] { "jean.dupont@exemple.fr" }, puits.Recus[0].destinataires);
                MailMessage dossier = puits.Message(0);
                // The sender comes from the EXPEDITEUR parameter.
                Assert.Equal("cabinet@cabinet.fr", dossier.From.Address);
                Assert.Equal("Dossier DUPONT pour Jean Dupont", dossier.Subject);
                Assert.Contains("votre dossier Dupont", dossier.Body);

                Assert.Equal(new[] { "client@exemple.fr" }, puits.Recus[1].destinataires);
                Assert.Contains("Bonjour Lea Durand", puits.Message(1).Body);
                Assert.Equal(new[] { "paul.martin@cabinet.fr" }, puits.Recus[2].destinataires);
                Assert.Contains("Bonjour Paul Martin", puits.Message(2).Body);

                // destinataires inconnus, puis serveur absent
                Assert.False(mail.EnvoieMailAWebUser((int)BRIDATOEnumModeleEmail._USER_NEW_ADR, "inconnu@exemple.fr"));
                Assert.Contains("\"inconnu@exemple.fr\" n'existe pas", mail.errmsg);
                Assert.False(mail.EnvoieMailACollab((int)BRIDATOEnumModeleEmail._COLLAB_RESET_MDP, "PERSONNE"));
                Assert.Contains("\"PERSONNE\" n'existe pas", mail.errmsg);
                // A blank server name makes sending fail, the detailed message names the SERVEUR
                // parameter, and the sink count stays at 3.
                p.Cnx.parametresWeb.setParam("SMTP", "SERVEUR", "");
                Assert.False(mail.EnvoieMailADossier((int)BRIDATOEnumModeleEmail._SEND_MAIL_DOSSIER));
                Assert.Equal("Erreur lors de l'envoi de mail", mail.errmsg);
                Assert.Contains("SERVEUR", mail.errmsgComplet);
                Assert.Equal(3, puits.Recus.Count);
                p.Quit();
            }
        }

        /// <summary>
        /// Writes a minimal message file; a null recipient leaves out the To header, which the
        /// batch send reports as an error.
        /// </summary>
        private static void EcrireEml(string dossier, string nom, string pour, string objet)
        {
            File.WriteAllText(Path.Combine(dossier, nom),
                "From: cabinet@cabinet.fr\r\n" + (pour == null ? "" : "To: " + pour + "\r\n") + "Subject: " + objet + "\r\n"
                + "Content-Type: text/plain; charset=utf-8\r\n\r\nVeuillez trouver votre facture.\r\n");
        }

        /// <summary>Démarre l'envoi en lot et attend son dernier statut (FIN ou ARRETE) ; rend les statuts reçus</summary>
        private static List<(int code, string message, long factId, long corId)> EnvoyerLot(ProxyMail mail, string dossier, int parEnvoi, Action<ProxyMail, int> surStatut = null)
        {
            // The handler runs on the batch thread, so additions to the list are locked.
            List<(int, string, long, long)> statuts = new List<(int, string, long, long)>();
            ManualResetEvent fini = new ManualResetEvent(false);
            ProxyMail.EnvoiEnLotHandler abonne = (code, message, factId, corId) =>
            {
                lock (statuts) statuts.Add((code, message, factId, corId));
                // The extra callback runs inside the status event, which lets a test stop the
                // batch in the middle.
                surStatut?.Invoke(mail, code);
                if (code == (int)BRIDATOEnvoiEmailEnLot.CodeStatut.FIN || code == (int)BRIDATOEnvoiEmailEnLot.CodeStatut.ARRETE)
                    fini.Set();
            };
            mail.OnEnvoiEnLot += abonne;
            // Only starts the batch; results arrive through OnEnvoiEnLot.
            Assert.True(mail.DemarrerEnvoiEnLot(dossier, parEnvoi), mail.errDernierMessageErreur);
            // A 30-second timeout fails the test rather than letting it hang when no final status
            // arrives.
            Assert.True(fini.WaitOne(30000));
            // Unsubscribing keeps a later batch on the same proxy from adding to this list.
            mail.OnEnvoiEnLot -= abonne;
            return statuts;
        }

        [Fact]
        public void M3_envoi_en_lot_des_eml_avec_progression_et_erreurs()
        {
            using (PuitsSmtp puits = new PuitsSmtp())
            {
                string dossier = Path.Combine(puits.Dossier, "lot");
                Directory.CreateDirectory(dossier);
                EcrireEml(dossier, "FACT_125_36.eml", "a@client.fr", "Facture 125");
                EcrireEml(dossier, "FACT_126_37.eml", null, "Facture sans destinataire");
                EcrireEml(dossier, "FACT_127_38.eml", "b@client.fr", "Facture 127");
                // A proxy built from explicit SMTP settings, with no database.
                ProxyMail mail = new ProxyMail("", "", "127.0.0.1", puits.Port, false);

                var statuts = EnvoyerLot(mail, dossier, 2);
                // Sequence: opening status, one status per file (sent, error, sent), then the
                // final status.
                Assert.Equal(new[] { 0, 1, 2, 1, 3 }, statuts.Select(s => s.code));
                // The two numbers in FACT_125_36.eml become factId 125 and corId 36.
                Assert.Equal((125L, 36L), (statuts[1].factId, statuts[1].corId));
                Assert.Equal((126L, 37L), (statuts[2].factId, statuts[2].corId));
                Assert.Equal((127L, 38L), (statuts[3].factId, statuts[3].corId));
                // The final message counts sent and failed emails.
                Assert.Contains("2 email(s) envoyé(s), 1 en erreur", statuts[4].message);
                Assert.Equal(new[] { "a@client.fr" }, puits.Recus[0].destinataires);
                Assert.Equal("Facture 127", puits.Message(1).Subject);
                Assert.Equal(2, puits.Recus.Count);
                // The error list names the failing file and the reason.
                string erreurs = mail.RecupererListeErreurs();
                Assert.Contains("FACT_126_37.eml", erreurs);
                Assert.Contains("pas de destinataire", erreurs);

                // un dossier absent, ou un proxy sans serveur SMTP, ne démarre rien
                Assert.False(mail.DemarrerEnvoiEnLot(Path.Combine(dossier, "absent"), 2));
                Assert.Contains("n'existe pas", mail.errDernierMessageErreur);
                ProxyMail sansSmtp = new ProxyMail(Connecter("bridato_test_mail_lot"));
                Assert.False(sansSmtp.DemarrerEnvoiEnLot(dossier, 2));
                Assert.NotEmpty(sansSmtp.errDernierMessageErreur);
                // No batch is running, so stopping it returns false.
                Assert.False(mail.ArreterEnvoiEnLot());
            }
        }

        [Fact]
        public void M3_envoi_en_lot_arrete_a_mi_chemin_puis_repris()
        {
            using (PuitsSmtp puits = new PuitsSmtp())
            {
                string dossier = Path.Combine(puits.Dossier, "lot");
                Directory.CreateDirectory(dossier);
                for (int i = 1; i <= 4; i++)
                    EcrireEml(dossier, "FACT_" + i + "_" + (10 * i) + ".eml", "client" + i + "@client.fr", "Facture " + i);
                ProxyMail mail = new ProxyMail("", "", "127.0.0.1", puits.Port, false);

                // l'hôte arrête l'envoi dès le deuxième email parti
                int envoyes = 0;
                var statuts = EnvoyerLot(mail, dossier, 0, (m, code) =>
                {
                    // The stop is requested inside the second sent status. The run therefore ends
                    // with the stopped code after two sends and reports two files left untreated.
                    if (code == (int)BRIDATOEnvoiEmailEnLot.CodeStatut.ENVOYE && ++envoyes == 2)
                        Assert.True(m.ArreterEnvoiEnLot());
                });
                Assert.Equal(new[] { 0, 1, 1, 4 }, statuts.Select(s => s.code));
                Assert.Contains("2 non traité(s)", statuts.Last().message);
                Assert.Equal(2, puits.Recus.Count);

                // la reprise n'envoie que les emails restants
                statuts = EnvoyerLot(mail, dossier, 0);
                Assert.Equal(new[] { 0, 1, 1, 3 }, statuts.Select(s => s.code));
                Assert.Equal((3L, 30L), (statuts[1].factId, statuts[1].corId));
                // Across both runs each of the four recipients received exactly one message, in
                // file order.
                Assert.Equal(new[] { "client1@client.fr", "client2@client.fr", "client3@client.fr", "client4@client.fr" },
                    puits.Recus.SelectMany(r => r.destinataires));
            }
        }

        #endregion

        #region Webhooks

        private static BRIDATOEnrWebhook_config Config(string nom, BRIDATOEnumWebhookEvenement entite, BRIDATOEnumWebhookAction action, string url)
        {
            // Secret and payload template are identical for every configuration, so only name,
            // entity, action and URL vary between tests.
            return new BRIDATOEnrWebhook_config { sNom = nom, iEntity = (int)entite, iAction = (int)action, sUrl = url, sSecret = "secret", sMessage = "{\"id\":\"[%ID%]\"}" };
        }

        [Fact]
        public void W1_configurations_ajout_unicite_activation_et_suppression()
        {
            ProxyCnx p = Connecter("bridato_test_webhook_config");
            ProxyWebhook webhook = new ProxyWebhook(p);

            // A new configuration gets a row id and starts in the Active state.
            BRIDATOEnrWebhook_config ged = webhook.AjouterConfiguration(Config("Documents", BRIDATOEnumWebhookEvenement.DocumentGED, BRIDATOEnumWebhookAction.Inserer, "https://recepteur.exemple/ged"));
            Assert.NotNull(ged);
            Assert.True(ged.idId > 0, webhook.errmsg);
            Assert.Equal((int)BRIDATOEnumWebhookEtat.Active, ged.iEtat);
            Assert.NotNull(webhook.AjouterConfiguration(Config("Adresses", BRIDATOEnumWebhookEvenement.Adresse, BRIDATOEnumWebhookAction.Modifier, "https://recepteur.exemple/ged")));
            // The listing is ordered by name.
            Assert.Equal(new[] { "Adresses", "Documents" }, webhook.RecupererConfigurations().Select(c => c.sNom));

            // même nom, ou même URL pour la même entité et la même action : refusé
            Assert.Null(webhook.AjouterConfiguration(Config("Documents", BRIDATOEnumWebhookEvenement.Adresse, BRIDATOEnumWebhookAction.Supprimer, "https://autre.exemple")));
            Assert.Contains("existe déjà", webhook.errmsg);
            // Same entity, action and URL as an existing configuration: refused, and the message
            // names that configuration.
            Assert.Null(webhook.AjouterConfiguration(Config("Copie", BRIDATOEnumWebhookEvenement.DocumentGED, BRIDATOEnumWebhookAction.Inserer, "https://recepteur.exemple/ged")));
            Assert.Contains("\"Documents\"", webhook.errmsg);
            // A URL without a scheme is refused.
            Assert.Null(webhook.AjouterConfiguration(Config("Sans URL", BRIDATOEnumWebhookEvenement.DocumentGED, BRIDATOEnumWebhookAction.Supprimer, "recepteur")));
            Assert.Contains("URL", webhook.errmsg);
            Assert.Equal(2, webhook.RecupererConfigurations().Length);

            // une configuration relue se modifie sans se heurter à elle-même
            BRIDATOEnrWebhook_config relue = webhook.RecupererConfiguration(ged.idId);
            relue.sDescription = "Dépôts GED";
            Assert.NotNull(webhook.AjouterConfiguration(relue));
            Assert.Equal("Dépôts GED", webhook.RecupererConfiguration(ged.idId).sDescription);

            Assert.True(webhook.ActiverConfiguration(ged.idId, false));
            Assert.Equal((int)BRIDATOEnumWebhookEtat.NonActive, webhook.RecupererConfiguration(ged.idId).iEtat);
            Assert.True(webhook.ActiverConfiguration(ged.idId, true));
            Assert.Equal((int)BRIDATOEnumWebhookEtat.Active, webhook.RecupererConfiguration(ged.idId).iEtat);
            // An unknown id returns false.
            Assert.False(webhook.ActiverConfiguration(999, true));

            Assert.True(webhook.SupprimerConfiguration(ged.idId));
            Assert.Null(webhook.RecupererConfiguration(ged.idId));
            // A second delete of the same id returns false.
            Assert.False(webhook.SupprimerConfiguration(ged.idId));
            p.Quit();
        }

        [Fact]
        public void W2_image_de_configuration_limitee_a_30_Ko()
        {
            ProxyCnx p = Connecter("bridato_test_webhook_image");
            ProxyWebhook webhook = new ProxyWebhook(p);
            long id = webhook.AjouterConfiguration(Config("Logo", BRIDATOEnumWebhookEvenement.Adresse, BRIDATOEnumWebhookAction.Inserer, "https://recepteur.exemple/a")).idId;
            // Before any image is added, the result is an empty string.
            Assert.Equal("", webhook.RecupererImageConfiguration(id));

            string dossier = Path.Combine(Path.GetTempPath(), "webhook_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dossier);
            // Exactly 30 * 1024 bytes, the accepted maximum; gros.png below is one byte over.
            byte[] png = new byte[30 * 1024];
            new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }.CopyTo(png, 0);
            for (int i = 8; i < png.Length; i++) png[i] = (byte)(i * 7);
            File.WriteAllBytes(Path.Combine(dossier, "logo.png"), png);
            File.WriteAllBytes(Path.Combine(dossier, "gros.png"), new byte[30 * 1024 + 1]);

            // Accepted at the limit. RecupererImageConfiguration returns the path of a .png file
            // with the same bytes.
            Assert.True(webhook.AjouterImageConfiguration(id, Path.Combine(dossier, "logo.png")), webhook.errmsg);
            string image = webhook.RecupererImageConfiguration(id);
            Assert.EndsWith(".png", image);
            Assert.Equal(png, File.ReadAllBytes(image));

            // plus de 30 Ko, ou un fichier absent : refusé, l'image enregistrée reste
            Assert.False(webhook.AjouterImageConfiguration(id, Path.Combine(dossier, "gros.png")));
            Assert.Equal("Le fichier est d'une taille supérieure à 30Ko", webhook.errmsg);
            Assert.False(webhook.AjouterImageConfiguration(id, Path.Combine(dossier, "absent.png")));
            Assert.Equal("Le fichier image n'existe pas", webhook.errmsg);
            Assert.Equal(png, File.ReadAllBytes(webhook.RecupererImageConfiguration(id)));
            // An unknown configuration id is refused.
            Assert.False(webhook.AjouterImageConfiguration(999, Path.Combine(dossier, "logo.png")));

            Assert.True(webhook.SupprimerImageConfiguration(id));
            // After deletion, the empty string comes back as before.
            Assert.Equal("", webhook.RecupererImageConfiguration(id));
            p.Quit();
        }

        [Fact]
        public void W3_triggers_remplissent_la_file_des_configurations_actives()
        {
            string nom = "bridato_test_webhook_file";
            ProxyCnx p = Connecter(nom);
            ProxyWebhook webhook = new ProxyWebhook(p);
            long creation = webhook.AjouterConfiguration(Config("Création", BRIDATOEnumWebhookEvenement.Adresse, BRIDATOEnumWebhookAction.Inserer, "https://r.exemple/1")).idId;
            long modification = webhook.AjouterConfiguration(Config("Modification", BRIDATOEnumWebhookEvenement.Adresse, BRIDATOEnumWebhookAction.Modifier, "https://r.exemple/2")).idId;
            long suppression = webhook.AjouterConfiguration(Config("Suppression", BRIDATOEnumWebhookEvenement.Correspondant, BRIDATOEnumWebhookAction.Supprimer, "https://r.exemple/3")).idId;
            // The modification configuration is made inactive before any data changes.
            Assert.True(webhook.ActiverConfiguration(modification, false));

            // Creating the triggers twice succeeds both times.
            Assert.True(webhook.CreerTriggers(), webhook.errmsg);
            Assert.True(webhook.CreerTriggers(), webhook.errmsg);
            // Each statement fires a trigger: insert and update on ADRESSE, insert and delete on
            // CORRESP.
            Serveur.Executer(nom,
                "INSERT INTO ADRESSE (ADR_ID, ADR_CODE, ADR_NOM) VALUES (8, 'MARTIN', 'Martin SA')",
                "UPDATE ADRESSE SET ADR_NOM = 'Martin SAS' WHERE ADR_ID = 8",
                "INSERT INTO CORRESP (COR_ID, COR_NOM) VALUES (40, 'Durand')",
                "DELETE FROM CORRESP WHERE COR_ID = 40");

            // The insert and the delete are queued once each; the update is not queued because its
            // configuration was inactive.
            Assert.Equal(1, webhook.NombreWebhookAttente(creation));
            Assert.Equal(0, webhook.NombreWebhookAttente(modification));
            Assert.Equal(1, webhook.NombreWebhookAttente(suppression));
            // Each queued row carries the id of the changed row: 8 for the address, 40 for the
            // contact.
            Assert.Equal(new[] { 8L }, new BRIDATOTableWebhook_attente(p.Cnx).RecupererParConfigId(creation).Select(a => a.idTableId));
            Assert.Equal(new[] { 40L }, new BRIDATOTableWebhook_attente(p.Cnx).RecupererParConfigId(suppression).Select(a => a.idTableId));

            // une configuration réactivée est suivie sans recréer les triggers
            Assert.True(webhook.ActiverConfiguration(modification, true));
            // Updating addresses 7 and 8 queues two rows for the reactivated configuration.
            Serveur.Executer(nom, "UPDATE ADRESSE SET ADR_NOM = 'Martin' WHERE ADR_ID IN (7, 8)");
            Assert.Equal(2, webhook.NombreWebhookAttente(modification));

            // Clears only the creation queue; the modification queue keeps its two rows.
            Assert.True(webhook.SupprimerWebhookAttente(creation));
            Assert.Equal(0, webhook.NombreWebhookAttente(creation));
            Assert.Equal(2, webhook.NombreWebhookAttente(modification));
            // la suppression d'une configuration vide sa file
            Assert.True(webhook.SupprimerConfiguration(modification));
            Assert.Equal(0, webhook.NombreWebhookAttente(modification));
            p.Quit();
            // Once the connection is closed, the count returns -1.
            Assert.Equal(-1, webhook.NombreWebhookAttente(creation));
        }

        #endregion

        #region Planning

        [Fact]
        public void L1_export_iCalendar_d_un_rendez_vous()
        {
            string nom = "bridato_test_planning_ical";
            ProxyCnx p = Connecter(nom);
            // Meeting 5 is confirmed, created by ADMIN for folder 7, with MARTIN not yet
            // confirmed; its 150-character memo forces line folding. Meeting 6 is private and
            // created by MARTIN.
            Serveur.Executer(nom,
                "INSERT INTO PLANNING (PLA_ID, PLA_DATE_DEB, PLA_HEURE_DEB, PLA_DATE_FIN, PLA_HEURE_FIN, PLA_OBJET, PLA_LIEU, PLA_MEMO, COL_CODE_CREATEUR, ADR_ID, PLA_B_CONFIRME) "
                    + "VALUES (5, '20250310', '1430', '20250310', '1600', 'Bilan, TVA; clôture', 'Cabinet', 'Points : bilan; TVA\\n" + new string('x', 150) + "', 'ADMIN', 7, 1)",
                "INSERT INTO PLANNING_COLLAB (PLA_ID, COL_CODE, PLACOL_B_CONFIRME) VALUES (5, 'ADMIN', 1), (5, 'MARTIN', 0)",
                "INSERT INTO PLANNING (PLA_ID, PLA_DATE_DEB, PLA_HEURE_DEB, PLA_DATE_FIN, PLA_HEURE_FIN, PLA_OBJET, COL_CODE_CREATEUR, PLA_B_PRIVE) "
                    + "VALUES (6, '20250311', '0900', '20250311', '1000', 'Privé', 'MARTIN', 1)",
                "INSERT INTO PLANNING_COLLAB (PLA_ID, COL_CODE) VALUES (6, 'MARTIN')");
            ProxyPlanning planning = new ProxyPlanning(p);

            string ics = planning.getICSFromPLAID(5);
            Assert.StartsWith("BEGIN:VCALENDAR\r\nVERSION:2.0\r\n", ics);
            Assert.EndsWith("END:VEVENT\r\nEND:VCALENDAR\r\n", ics);
            // lignes pliées à 75 octets ; dépliées, les valeurs TEXT sont échappées
            Assert.All(ics.Split(new[] { "\r\n" }, StringSplitOptions.None), l => Assert.True(Encoding.UTF8.GetByteCount(l) <= 75, l));
            string[] lignes = ics.Replace("\r\n ", "").Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            // The day and time are stored as local time and exported as UTC, so the expected
            // values are converted the same way and the test holds in any time zone.
            string utc(int h, int m) => new DateTime(2025, 3, 10, h, m, 0, DateTimeKind.Local).ToUniversalTime().ToString("yyyyMMdd'T'HHmmss'Z'");
            Assert.Contains("DTSTART:" + utc(14, 30), lignes);
            Assert.Contains("DTEND:" + utc(16, 0), lignes);
            // Comma and semicolon are backslash-escaped in TEXT values.
            Assert.Contains("SUMMARY:Bilan\\, TVA\\; clôture", lignes);
            Assert.Contains("LOCATION:Cabinet", lignes);
            Assert.Contains("DESCRIPTION:Points : bilan\\; TVA\\n" + new string('x', 150), lignes);
            Assert.Contains("STATUS:CONFIRMED", lignes);
            // The organizer is the creating collaborator, with display name and email.
            Assert.Contains("ORGANIZER;CN=\"Alice Admin\":mailto:alice@cabinet.fr", lignes);
            // MARTIN has not confirmed, so PARTSTAT is NEEDS-ACTION.
            Assert.Contains("ATTENDEE;CN=\"Paul Martin\";ROLE=REQ-PARTICIPANT;PARTSTAT=NEEDS-ACTION:mailto:paul.martin@cabinet.fr", lignes);
            // The UID starts with PLA- followed by the meeting id.
            Assert.Single(lignes, l => l.StartsWith("UID:PLA-5@"));
            Assert.Single(lignes, l => l == "BEGIN:VEVENT");

            // An unknown id returns an empty string.
            Assert.Equal("", planning.getICSFromPLAID(999));
            // le rendez-vous privé d'un autre collaborateur n'est pas lisible
            Assert.Contains("événements privés", Assert.ThrowsAny<Exception>(() => planning.getICSFromPLAID(6)).Message);
            p.Quit();
        }

        #endregion

        #region HTTP

        [Fact]
        public void H1_H2_ProxyHttp_telechargement_404_et_formulaire()
        {
            // Port picked between 21000 and 22999 for the local listener.
            int port = 21000 + new Random().Next(2000);
            string adresse = "http://127.0.0.1:" + port + "/";
            StringBuilder recus = new StringBuilder();
            using (HttpListener ecoute = new HttpListener())
            {
                ecoute.Prefixes.Add(adresse);
                ecoute.Start();
                // Server thread: POST bodies are appended to recus. /fichier sends 50000 bytes,
                // /fichier and /depot answer 200, and any other path answers 404.
                new Thread(() =>
                {
                    while (ecoute.IsListening)
                    {
                        HttpListenerContext ctx;
                        try { ctx = ecoute.GetContext(); } catch { return; }
                        string chemin = ctx.Request.Url.AbsolutePath;
                        if (ctx.Request.HttpMethod == "POST")
                            lock (recus) recus.Append(new StreamReader(ctx.Request.InputStream).ReadToEnd());
                        // The byte cast wraps, so the bytes run 0 to 255 and then start again from
                        // 0.
                        byte[] corps = chemin == "/fichier" ? Enumerable.Range(0, 50000).Select(i => (byte)i).ToArray() : new byte[0];
                        ctx.Response.StatusCode = chemin == "/fichier" || chemin == "/depot" ? 200 : 404;
                        ctx.Response.ContentLength64 = corps.Length;
                        ctx.Response.OutputStream.Write(corps, 0, corps.Length);
                        ctx.Response.Close();
                    }
                }) { IsBackground = true }.Start();

                ProxyHttp http = new ProxyHttp();
                long recu = 0;
                bool succes = false; string message = null;
                // AutoResetEvent rearms after each wait, so it serves both downloads one after the
                // other.
                AutoResetEvent fini = new AutoResetEvent(false);
                // Keeps the latest byte count reported by the progress event.
                http.EventProgressionChange += (total, enCours) => recu = enCours;
                http.EventFinTransfert += (ok, m) => { succes = ok; message = m; fini.Set(); };
                string destination = Path.Combine(Path.GetTempPath(), "proxyhttp_" + Guid.NewGuid().ToString("N"));

                // TelechargerFichier returns true once the transfer has started; success and the
                // message arrive later through EventFinTransfert.
                Assert.True(http.TelechargerFichier(adresse + "fichier", destination), http.errmsg);
                Assert.True(fini.WaitOne(10000));
                Assert.True(succes, message);
                Assert.Equal(50000, recu);
                Assert.Equal(Enumerable.Range(0, 50000).Select(i => (byte)i), File.ReadAllBytes(destination));

                // A 404 still starts, then ends with a failure whose message contains 404, and no
                // file is left behind.
                Assert.True(http.TelechargerFichier(adresse + "absent", destination + ".2"));
                Assert.True(fini.WaitOne(10000));
                Assert.False(succes);
                Assert.Contains("404", message);
                Assert.False(File.Exists(destination + ".2"));

                // Posting with no values is refused.
                Assert.False(http.EnvoyerFormData(adresse + "depot"));
                Assert.Equal("Aucune donnée à envoyer.", http.errmsg);
                File.WriteAllText(destination, "contenu joint");
                // The flag selects a plain value (false) or a file path whose content is sent
                // (true).
                http.AjouterValeurFormData("dossier", "DUPONT", false);
                http.AjouterValeurFormData("piece", destination, true);
                Assert.True(http.EnvoyerFormData(adresse + "depot"), http.errmsg);
                Assert.Contains("DUPONT", recus.ToString());
                Assert.Contains("contenu joint", recus.ToString());
                Assert.False(http.EnvoyerFormData(adresse + "absent"));
                Assert.Contains("404", http.errmsg);
                // ViderFormData drops the values, so the next post no longer carries DUPONT.
                http.ViderFormData();
                recus.Clear();
                Assert.True(http.EnvoyerFormData(adresse + "depot"), http.errmsg);
                Assert.DoesNotContain("DUPONT", recus.ToString());
            }
        }

        #endregion
    }
}
