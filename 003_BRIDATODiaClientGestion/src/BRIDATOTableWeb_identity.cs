/*
 * Manages identification tokens stored in web_identity, each with name/value variables kept in
 * web_identity_vars through a lazily created companion table. GenererJetonIdentification saves a
 * new token with a random 30-character uuid, the connection's IP and the creation date and time,
 * then fills its variables by mode and adds a SESSION_TIMEOUT in minutes whenever the caller gave
 * none. The Valider methods load a token by uuid through RecupererJeton, check its mode and its
 * age against a timeout, and identification tokens also get an IP check and a refreshed date.
 * SupprimerJetons and EpurerJetonsIdentification delete tokens together with their variables, log
 * rows and temporary web directories.
 */
using BRIDATO.DiaClient.Gestion.Connexion.Enum;
using BRIDATO.DiaClient.Gestion.iSuite.Enum;
using BRIDATO.Log;
using BRIDATO.SQL;
using BRIDATO.Util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableWeb_identity : BRIDATOTable<BRIDATOEnrWeb_identity>
    {
        /// <summary>
        /// Used both as the default lifetime in minutes and as the minutes-to-seconds factor in
        /// VerifierJetonExpiration, so a 60-minute lifetime becomes 60 * 60 = 3600 seconds.
        /// </summary>
        const int DureeExpirationSession = 60;

        /// <summary>
        /// Public entry point that always opens the live table, never the archive.
        /// </summary>
        public BRIDATOTableWeb_identity(BRIDATOBddCnx bddcnx)
            : base(bddcnx, false)
        {
        }

        internal BRIDATOTableWeb_identity(BRIDATOBddCnx bddcnx, bool barchive = false)
            : base(bddcnx, barchive)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrWeb_identity);
        }

        #region Table des variables
        /// <summary>
        /// Shared by every method of this table; its enregistrements list is overwritten by each
        /// select run through it, so callers read it right after their own select.
        /// </summary>
        private BRIDATOTableWeb_identity_vars tableWebIdentityVar;
        private BRIDATOTableWeb_identity_vars TableWebIdentityVar
        {
            get
            {
                if (tableWebIdentityVar == null)
                {
                    tableWebIdentityVar = new BRIDATOTableWeb_identity_vars(cnx);
                }
                return tableWebIdentityVar;
            }
        }
        #endregion

        #region Récupérer
        /// <summary>
        /// Looks a token up by its uuid, the value handed back to clients, and returns null when
        /// none matches; only a found token gets its Variables dictionary loaded by its idId.
        /// </summary>
        public BRIDATOEnrWeb_identity RecupererJeton(string jeton)
        {
            if (string.IsNullOrEmpty(jeton))
                throw new BRIDATOException("Jeton non reçu");

            SQLSelectEnregistrements(
                "WID_UUID=" + outilSQL.Quote(jeton),
                "",
                ""
            );

            // Only the first matching row is used; the uuid is expected to identify one token.
            BRIDATOEnrWeb_identity identite = enregistrements.FirstOrDefault();
            if (identite != null)
                identite.Variables = TableWebIdentityVar.RecupererVariables(identite.idId);
            
            return identite;
        }

        /// <summary>
        /// Finds the social-link token of a user, address or collaborator by its EMAIL variable.
        /// For any other object email stays null and that null is used as the searched value.
        /// </summary>
        public BRIDATOEnrWeb_identity RecupererJetonLiaison(object identite)
        {
            string email = null;

            if (identite is BRIDATOEnrWebuser_isuite)
                email = ((BRIDATOEnrWebuser_isuite)identite).sEmail;

            else if (identite is BRIDATOEnrAdresse)
                email = ((BRIDATOEnrAdresse)identite).sEmail;

            else if (identite is BRIDATOEnrCollab)
                email = ((BRIDATOEnrCollab)identite).sEmail;

            BRIDATOEnrWeb_identity_vars variable = new BRIDATOEnrWeb_identity_vars()
            {
                sNom = "EMAIL",
                sValeur = email
            };

            // The sample record carries the name and value to match; the matching variable rows
            // give back their owning token ids in idW.
            TableWebIdentityVar.SQLSelectEnregistrements(new BRIDATOEnrWeb_identity_vars[] { variable }, "", "");

            long[] ids = TableWebIdentityVar.enregistrements.Select(e => e.idW).ToArray();

            // Loads every token owning such a variable, whatever its mode, then keeps the first
            // one in LiaisonSociale mode.
            SQLSelectEnregistrements(
                outilSQL.construitConditionIn(ids, "WID_ID"),
                "",
                ""
            );

            return enregistrements.Where(e => e.iMode == (int)BRIDATOEnumModeJeton.LiaisonSociale).FirstOrDefault();
        }
        #endregion

        #region Réinitialisation de mot de passe
        /// <summary>
        /// Creates and saves a token for the given identity, then stores its variables;
        /// caller-supplied variables take precedence, since every later add checks the key first.
        /// The default mode is Web.
        /// </summary>
        public BRIDATOEnrWeb_identity GenererJetonIdentification(
            object identite, 
            BRIDATOEnumModeJeton mode = BRIDATOEnumModeJeton.Web,
            Dictionary<string, string> variables = null
        ) {
            if (variables == null)
                variables = new Dictionary<string, string>();

            // On désactive les logs des requètes en bdd -Il y en a trop car chaque getParam requête en bdd
            desactiveLogRequete();

            // Date and time are stored as separate strings and later joined by
            // VerifierJetonExpiration to compute the token's age.
            BRIDATOEnrWeb_identity jeton = new BRIDATOEnrWeb_identity()
            {
                sIp = ((IACDConnexionDia)cnx).IP,
                iMode = (int)mode,
                sUuid = BRIDATOChaine.genereChaineAlleatoire(30),
                dDate = BRIDATODate.DateTimeVersDateChaine(DateTime.Now),
                hHeure = BRIDATODate.DateTimeVersDateChaine(DateTime.Now, BRIDATODate.Format.HHMMSS)
            };

            // The token is saved before its variables so that the record returned by the save is
            // the one AjouterVariables attaches them to.
            jeton = SauvegardeEnregistrement(jeton);

            // Récupère le temps de validité du jeton / Par défaut on prend le temps de validité des jetons de connexion
            int dureeExpiration = RecupererDureeAvantExpiration();

            switch (mode)
            {
                // S'accompagnent d'une session donc on peut récupérer le cabinet à se connecter via la session
                case BRIDATOEnumModeJeton.Web:
                    // Epuration des jetons expirés
                    EpurerJetonsIdentification();
                    // Web token creation is also where expired tokens get purged, after the new
                    // token has been saved.
                    RemplirVariablesJeton(identite, variables);
                    break;
                case BRIDATOEnumModeJeton.Mobile:
                case BRIDATOEnumModeJeton.Waibi:
                case BRIDATOEnumModeJeton.Comptabilite:
                case BRIDATOEnumModeJeton.ConnexionRCA:
                case BRIDATOEnumModeJeton.API:
                case BRIDATOEnumModeJeton.Manerty:
                case BRIDATOEnumModeJeton.TSFacture:
                case BRIDATOEnumModeJeton.Chift:
                    RemplirVariablesJeton(identite, variables);
                    break;
                // N'accompagnent pas forcément un jeton de session 
                // Il faut cependant récupérer l'identifiant de l'utilisateur ou du collaborateur concerné
                // Il faut également récupérer le cabinet auquel l'utilisateur ou le collaborateur doit être connecté si un jeton de connexion a déjà été généré
                case BRIDATOEnumModeJeton.SecondFacteur:
                case BRIDATOEnumModeJeton.ChangementMotDePasse:
                case BRIDATOEnumModeJeton.ConnexionSociale:
                    // These short-lived requests get a fixed 60 minutes instead of the configured
                    // session timeout.
                    dureeExpiration = DureeExpirationSession;
                    RemplirVariablesJeton(identite, variables);
                    break;
                // Link tokens skip RemplirVariablesJeton, so besides SESSION_TIMEOUT they store
                // only the identity's email, which RecupererJetonLiaison later searches on.
                case BRIDATOEnumModeJeton.LiaisonSociale:
                    dureeExpiration = DureeExpirationSession;
                    if (identite is BRIDATOEnrWebuser_isuite)
                        variables.Add("EMAIL", ((BRIDATOEnrWebuser_isuite)identite).sEmail);
                    
                    else if (identite is BRIDATOEnrAdresse)
                        variables.Add("EMAIL", ((BRIDATOEnrAdresse)identite).sEmail);

                    else if (identite is BRIDATOEnrCollab)
                        variables.Add("EMAIL", ((BRIDATOEnrCollab)identite).sEmail);

                    break;
                // Le contexte de création de jeton est différent, on coupe avec le système d'identification
                case BRIDATOEnumModeJeton.CreationMotDePasse:
                case BRIDATOEnumModeJeton.AddInOutlook:
                    // 43200 minutes, i.e. 43200 * 60 = 2,592,000 seconds once converted, or 30
                    // days.
                    dureeExpiration = 43200;
                    RemplirVariablesJeton(identite, variables);
                    break;
            }

            // A SESSION_TIMEOUT already supplied by the caller wins over the mode-based duration
            // computed above.
            if (!variables.ContainsKey("SESSION_TIMEOUT"))
                variables.Add("SESSION_TIMEOUT", dureeExpiration.ToString());

            TableWebIdentityVar.AjouterVariables(variables, jeton);

            activeLogRequete();

            return jeton;
        }

        /// <summary>
        /// Validates a token for an incoming request and returns it through identite; each failed
        /// check throws a BRIDATOException with a user-facing message. Checks run in order:
        /// existence, Manerty application restriction, expiry, IP, then the stored date is
        /// refreshed.
        /// </summary>
        public void ValiderJetonIdentification(string jeton, string ip, out BRIDATOEnrWeb_identity identite)
        {
            IACDConnexionDia cnxCorrigee = (IACDConnexionDia)cnx;

            identite = RecupererJeton(jeton);
            if (identite == null)
                throw new BRIDATOException("Session invalide, veuillez-vous reconnecter.");

            // On vérifie les API
            List<BRIDATOEnumApplicationIIS> LesAPI = new List<BRIDATOEnumApplicationIIS>() {
                BRIDATOEnumApplicationIIS.API,
                BRIDATOEnumApplicationIIS.COMPTABILITE,
                BRIDATOEnumApplicationIIS.AUCUNE
            };
            // Manerty tokens are accepted only when the current connection's web application is
            // API, COMPTABILITE or AUCUNE.
            if (identite.iMode == (int)BRIDATOEnumModeJeton.Manerty 
                && !LesAPI.Contains(cnxCorrigee.ApplicationWeb))
                throw new BRIDATOException("Vous n'êtes pas autorisé à accéder au portail web.");

            // Contrôle de validité temporelle
            int dureeExpiration = RecupererDureeAvantExpiration(identite.Variables);
            // Expiry uses the token's own SESSION_TIMEOUT variable, falling back to the configured
            // value, then to 60 minutes.
            if (!VerifierJetonExpiration(identite, dureeExpiration))
                throw new BRIDATOException("Session expirée, veuillez-vous reconnecter.");

            // Vérification IP
            bool bIpDifferente = identite.sIp != ip;
            // Tokens in these modes are exempt from the IP comparison below.
            bool controlModeSession = new BRIDATOEnumModeJeton[] {
                BRIDATOEnumModeJeton.Mobile,
                BRIDATOEnumModeJeton.ConnexionRCA,
                BRIDATOEnumModeJeton.Waibi,
                BRIDATOEnumModeJeton.TSFacture,
                BRIDATOEnumModeJeton.Chift
            }.Contains((BRIDATOEnumModeJeton)identite.iMode);

            if (bIpDifferente && !controlModeSession)
            {
                // The raw value distinguishes an unset parameter (empty) from an explicit setting;
                // the boolean read gives that setting.
                var controlSecuriteIP = cnxCorrigee.parametresWeb.getParam("SECURITE", "CONTROLIP", false);
                var controlSecuriteIPValeur = cnxCorrigee.parametresWeb.getParamBool("SECURITE", "CONTROLIP", false);

                // Si le controle pas de controle après le premier login
                // Ou controle activé
                if (string.IsNullOrEmpty(controlSecuriteIP) || controlSecuriteIPValeur)
                {
                    // A token created with the placeholder address "BRIDATO" takes the first
                    // caller's IP; it is persisted only if the date update below saves the record.
                    if (string.Equals(identite.sIp, "BRIDATO"))
                    {
                        identite.sIp = ip;
                    }
                    else if (!VerifierJetonIpBlanche(ip) && !ip.IsLocalIpAddress())
                    {
                        BRIDATOLog.Log("Problème de contrôle des IP / IP base : " + identite.sIp + " / IP appelante : " + ip);
                        throw new BRIDATOException("Violation des sécurités liées à l'adresse IP de cette session.");
                    }
                }
            }

            // On met à jour la date de connexion
            switch ((BRIDATOEnumModeJeton)identite.iMode)
            {
                // For these modes the stored date becomes now, so expiry counts from the last
                // successful validation rather than from creation; modes not listed keep their
                // creation time.
                case BRIDATOEnumModeJeton.Web:
                case BRIDATOEnumModeJeton.Mobile:
                case BRIDATOEnumModeJeton.Waibi:
                case BRIDATOEnumModeJeton.Comptabilite:
                case BRIDATOEnumModeJeton.ConnexionSociale:
                case BRIDATOEnumModeJeton.ConnexionRCA:
                case BRIDATOEnumModeJeton.API:
                case BRIDATOEnumModeJeton.Manerty:
                    identite.dDate = BRIDATODate.DateTimeVersDateChaine(DateTime.Now);
                    identite.hHeure = BRIDATODate.DateTimeVersDateChaine(DateTime.Now, BRIDATODate.Format.HHMMSS);
                    // This save also persists an IP adopted from the placeholder above.
                    SauvegardeEnregistrement(identite);
                    break;
            }
        }

        /// <summary>
        /// Accepts only password-change or password-creation tokens within their stored
        /// SESSION_TIMEOUT; the token is left in place after success.
        /// </summary>
        public void ValiderJetonMotDePasse(string jeton, out BRIDATOEnrWeb_identity identite)
        {
            identite = RecupererJeton(jeton);
            if (identite == null)
                throw new BRIDATOException("L'identifiant de cette demande est invalide.");

            if (identite.iMode != (int)BRIDATOEnumModeJeton.ChangementMotDePasse
                && identite.iMode != (int)BRIDATOEnumModeJeton.CreationMotDePasse)
                throw new BRIDATOException("Une erreur s'est produite lors de l'autorisation de changement de mot de passe.");

            // Validation temporelle
            if (!VerifierJetonExpiration(identite, Convert.ToInt32(identite.Variables["SESSION_TIMEOUT"])))
                throw new BRIDATOException("Le délai de validité de cette demande a expiré. Veuillez renouveler votre demande.");
        }

        /// <summary>
        /// Same checks as ValiderJetonMotDePasse, but only for second-factor tokens.
        /// </summary>
        public void ValiderJetonSecondFacteur(string jeton, out BRIDATOEnrWeb_identity identite)
        {
            identite = RecupererJeton(jeton);
            if (identite == null)
                throw new BRIDATOException("L'identifiant de cette demande est invalide.");

            if (identite.iMode != (int)BRIDATOEnumModeJeton.SecondFacteur)
                throw new BRIDATOException("Une erreur s'est produite lors de la double authentification.");

            // Validation temporelle
            if (!VerifierJetonExpiration(identite, Convert.ToInt32(identite.Variables["SESSION_TIMEOUT"])))
                throw new BRIDATOException("Le délai de validité de cette demande a expiré. Veuillez renouveler votre demande.");
        }

        /// <summary>
        /// Validates a social-link token against the fixed 60-minute lifetime, ignoring its stored
        /// timeout, and deletes it on success so it can be used once.
        /// </summary>
        public void ValiderJetonLiaisonSociale(string jeton, out BRIDATOEnrWeb_identity identite)
        {
            identite = RecupererJeton(jeton);
            if (identite == null)
                throw new BRIDATOException("L'identifiant de cette demande est invalide.");

            if (identite.iMode != (int)BRIDATOEnumModeJeton.LiaisonSociale)
                throw new BRIDATOException("Cette demande n'est pas conforme, une erreur s'est produite lors de la confirmation de liaison des comptes.");

            // Validation temporelle
            if (!VerifierJetonExpiration(identite, DureeExpirationSession))
                throw new BRIDATOException("Le délai de validité de cette demande a expiré. Veuillez renouveler votre demande.");

            // Reached only after all checks pass; a rejected or expired token is not deleted here.
            SupprimerJetons(new string[] { jeton });
        }

        /// <summary>
        /// Returns true when the IP is listed in SECURITE/IP_AUTORISE, a ';'-separated list in
        /// which empty entries are dropped and each entry is an exact IP or a last-block range such
        /// as 192.168.1.[10-20].
        /// </summary>
        public bool VerifierJetonIpBlanche(string ip)
        {
            string[] ips = ((IACDConnexionDia)cnx).parametresWeb.getParam("SECURITE", "IP_AUTORISE", false).Split(
                new char[] { ';' }, 
                StringSplitOptions.RemoveEmptyEntries
            );

            // L'IP figure telle quelle dans la liste des IP autorisées
            if (ips.Contains(ip))
                return true;

            // Regex permettant de récupérer les 3 premiers éléments de l'IP & la 4ème tranche
            Regex regexTranche = new Regex(@"(\d{1,3}\.\d{1,3}\.\d{1,3}\.)\[(\d{1,3})-(\d{1,3})\]");

            // Regex permettant de récupérer le nombre du dernier bloc de l'IP
            Regex regexIP = new Regex(@"\.(\d{1,3})$");

            // On boucle sur chaque ip listée en IP autorisée
            foreach (string ipWeb in ips)
            {
                // On récupère les blocs
                Match match = regexTranche.Match(ipWeb);
                if (match.Success)
                {
                    GroupCollection groups = match.Groups;

                    if (ip.StartsWith(groups[1].Value))
                    {
                        // On récupère le dernier bloc de l'ip
                        Match matchIP = regexIP.Match(ip);

                        // On parse en int pour pouvoir faire la comparaison
                        int min = int.Parse(groups[2].Value);
                        int max = int.Parse(groups[3].Value);

                        if (matchIP.Success)
                        {
                            int ipNumber = int.Parse(matchIP.Groups[1].Value);
                            // Both bounds are inclusive.
                            if (ipNumber >= min && ipNumber <= max)
                                return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Deletes the given tokens by uuid, with their variables and their weblog rows, in one
        /// statement.
        /// </summary>
        public void SupprimerJetons(string[] jetons)
        {
            // The LEFT JOINs let a token be deleted even when it has no variables or no log rows.
            string query = "" +
            "\r\n" +
            "                DELETE A, B, C\r\n" +
            "                FROM web_identity AS A\r\n" +
            "                LEFT JOIN web_identity_vars AS B ON A.wid_id = B.wid_id \r\n" +
            "                LEFT JOIN weblog AS C ON A.wid_uuid = C.wlog_uuid\r\n" +
            "                WHERE " + 
            outilSQL.construitConditionIn(jetons, "A.wid_uuid");

            ExecuteCommandSQL(query);

            // Temporary directories exist per base identifier and uuid only in a web context.
            if (BRIDATOFile.EstContexteWeb)
            {
                foreach (string s in jetons)
                {
                    DirectoryInfo repToken = BRIDATOFile.RecupererRepertoireTemporaire(cnx.GenererIdentifiantBase(), s, false);

                    try
                    {
                        // Deletes recursively; any failure, such as a missing directory, is
                        // ignored and the loop moves on to the next token.
                        repToken.Delete(true);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Deletes every token older than its own timeout, across the whole table, only when
        /// running in a web context.
        /// </summary>
        public void EpurerJetonsIdentification()
        {
            BRIDATOLog.Log("JETON : Epuration des jetons expirés");

            // Pas d'épuration se base sur l'utilisation politique du répertoire web_ dans temp selon le bdd / uuid
            if (!BRIDATOFile.EstContexteWeb)
                return;

            // Loads all tokens with no filter, then their variables, so each token's expiry can
            // use its own SESSION_TIMEOUT.
            SQLSelectEnregistrements("", "", "");

            // Récupère les variables afin de pouvoir comaparer les durées
            TableWebIdentityVar.RecupererVariables(enregistrements);

            BRIDATOEnrWeb_identity[] jetonsExpires = enregistrements
                .Where(T => !VerifierJetonExpiration(T, RecupererDureeAvantExpiration(T.Variables)))
                .ToArray();

            // Nothing expired: no delete statement is run.
            if (jetonsExpires == null || jetonsExpires.Length == 0)
                return;

            // Same joined delete as SupprimerJetons, but keyed by token id instead of uuid.
            string query = "" +
            "\r\n" +
            "                DELETE A, B, C\r\n" +
            "                FROM web_identity AS A\r\n" +
            "                LEFT JOIN web_identity_vars AS B ON A.wid_id = B.wid_id \r\n" +
            "                LEFT JOIN weblog AS C ON A.wid_uuid = C.wlog_uuid\r\n" +
            "                WHERE " + 
            outilSQL.construitConditionIn(jetonsExpires.Select(e => e.idId), "A.wid_id");

            ExecuteCommandSQL(query);

            // Directories are named by uuid, so the uuids of the expired tokens drive the cleanup.
            foreach (string s in jetonsExpires.Select(T => T.sUuid))
            {
                DirectoryInfo repToken = BRIDATOFile.RecupererRepertoireTemporaire(cnx.GenererIdentifiantBase(), s, false);

                try
                {
                    repToken.Delete(true);
                }
                catch { }
            }
        }
        #endregion

        #region Fonctions annexes
        /// <summary>
        /// Returns true while the token is still valid: its age in seconds, measured from dDate
        /// plus hHeure, must stay below the duration in minutes times 60. Example: 30 minutes gives
        /// 1800 seconds, so a token 1799 seconds old passes and one 1800 seconds old fails.
        /// </summary>
        private bool VerifierJetonExpiration(BRIDATOEnrWeb_identity identite, int dureeExpiration)
        {
            DateTime date = BRIDATODate.DateChaineVersDateTime(identite.dDate + identite.hHeure, BRIDATODate.Format.SQL_DATEHHMMSS);

            // Différence en seconde entre l'heure actuelle et l'heure d'expiration
            // L'expiration ne doit pas dépasser le nombre de minutes de validité
            return (DateTime.Now - date).TotalSeconds < (dureeExpiration * DureeExpirationSession);
        }

        /// <summary>
        /// Adds context variables without overwriting any key already present. An address identity
        /// supplies its own fields; any other identity uses the connection's current address, then
        /// collaborators and web users add their own keys; cabinet URL, name and identifier are
        /// added last.
        /// </summary>
        private void RemplirVariablesJeton(object identite, Dictionary<string, string> variables)
        {
            IACDConnexionDia cnxCorrigee = (IACDConnexionDia)cnx;

            if (identite is BRIDATOEnrAdresse)
            {
                if (!variables.ContainsKey("ADR_ID"))
                    variables.Add("ADR_ID", ((BRIDATOEnrAdresse)identite).idId.ToString());

                if (!variables.ContainsKey("ADR_CODE"))
                    variables.Add("ADR_CODE", ((BRIDATOEnrAdresse)identite).sCode.ToString());

                // Accounting folder and cabinet prefix are stored only when non-empty.
                if (!variables.ContainsKey("DOSSCOMPTA") && !string.IsNullOrEmpty(((BRIDATOEnrAdresse)identite).sDosscpta))
                    variables.Add("DOSSCOMPTA", ((BRIDATOEnrAdresse)identite).sDosscpta);

                if (!variables.ContainsKey("CABCOMPTA"))
                {
                    if (!string.IsNullOrEmpty(((BRIDATOEnrAdresse)identite).oSociete?.sPrefixeCpta))
                        variables.Add("CABCOMPTA", ((BRIDATOEnrAdresse)identite).oSociete.sPrefixeCpta);
                }
            }
            else
            {
                if (!variables.ContainsKey("ADR_ID") && cnxCorrigee.adresseEnCours != null)
                    variables.Add("ADR_ID", cnxCorrigee.adresseEnCours.idId.ToString());

                if (!variables.ContainsKey("ADR_CODE") && cnxCorrigee.adresseEnCours != null)
                    variables.Add("ADR_CODE", cnxCorrigee.adresseEnCours.sCode);

                if (!variables.ContainsKey("DOSSCOMPTA"))
                {
                    if (!string.IsNullOrEmpty(cnxCorrigee.adresseEnCours?.sDosscpta))
                        variables.Add("DOSSCOMPTA", cnxCorrigee.adresseEnCours.sDosscpta);
                }

                if (!variables.ContainsKey("CABCOMPTA"))
                {
                    if (!string.IsNullOrEmpty(cnxCorrigee.adresseEnCours?.oSociete?.sPrefixeCpta))
                        variables.Add("CABCOMPTA", cnxCorrigee.adresseEnCours.oSociete.sPrefixeCpta);
                }

                if (identite is BRIDATOEnrCollab)
                {
                    if (!variables.ContainsKey("COL_CODE"))
                        variables.Add("COL_CODE", ((BRIDATOEnrCollab)identite).sCode);

                    // Reached only when the connection had no current address: the collaborator's
                    // last address is used, or the first dossier when that lookup returns null.
                    if (!variables.ContainsKey("ADR_ID"))
                    {
                        var tableAdresse = new BRIDATOTableAdresse(cnx);
                        var dossier = tableAdresse.getDossier(((BRIDATOEnrCollab)identite).idAdrDernier, true) ?? tableAdresse.getPremierDossier();
                        variables.Add("ADR_ID", dossier.idId.ToString());
                    }
                }
                else if (identite is BRIDATOEnrWebuser_isuite)
                {
                    if (!variables.ContainsKey("USER_ID"))
                        variables.Add("USER_ID", ((BRIDATOEnrWebuser_isuite)identite).idId.ToString());

                    // Likewise only when no current address set ADR_ID earlier.
                    if (!variables.ContainsKey("ADR_ID"))
                        variables.Add("ADR_ID", ((BRIDATOEnrWebuser_isuite)identite).idAdr.ToString());
                }
            }

            if (!variables.ContainsKey("UrlCabinet"))
                variables.Add("UrlCabinet", cnxCorrigee.Url);

            if (!variables.ContainsKey("LibelleCabinet"))
                variables.Add("LibelleCabinet", cnxCorrigee.parametres.getParam("LICENCE", "NOM_LICENCE", false));

            if (!variables.ContainsKey("IdentifiantCabinet"))
                variables.Add("IdentifiantCabinet", cnxCorrigee.parametres.getParam("INSTALL", "ADR_ID_ESPACECLIENT", false));
        }

        /// <summary>
        /// Returns the lifetime in minutes: the SESSION_TIMEOUT variable when present, otherwise
        /// the GENERAL/SESSION_TIMEOUT web parameter. A value of zero or less, or one that fails
        /// conversion, gives 60 minutes.
        /// </summary>
        public int RecupererDureeAvantExpiration(Dictionary<string, string> variables = null)
        {
            try
            {
                // A null parameter string converts to 0 and so also ends up as 60 minutes.
                int dureeExpiration = Convert.ToInt32(variables != null && variables.ContainsKey("SESSION_TIMEOUT")
                    ? variables["SESSION_TIMEOUT"]
                    : ((IACDConnexionDia)cnx).parametresWeb.getParam("GENERAL", "SESSION_TIMEOUT", false));

                if (dureeExpiration <= 0)
                    return DureeExpirationSession;

                return dureeExpiration;
            }
            catch
            {
                return DureeExpirationSession;
            }
        }
        #endregion
    }
}
