using System;
using System.Linq;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Metier;
using BRIDATO.SQL;
using BRIDATO.Util;
using Newtonsoft.Json;

namespace ProxyWdl
{
    /// <summary>
    /// Proxy class used WDevelop in order to emit and send emails
    /// </summary>
    public class ProxyMail : ProxyMetier
    {
        #region Members

        /// <summary>
        /// Mail sending lot object
        /// </summary>
        private readonly BRIDATOEnvoiEmailEnLot _bridatoEnvoiEmailEnLot;

        /// <summary>
        /// Reference to Dia client email business logic class
        /// </summary>
        private BRIDATOMetierEmail _metierEmail;

        #endregion

        #region Constructors

        /// <summary>
        /// Proxy mail
        /// </summary>
        /// <param name="proxyCnx">Connection proxy, existing</param>
        public ProxyMail(ProxyCnx proxyCnx)
            : base(proxyCnx)
        {
            // The connection is taken as already open, so the email business object is built
            // straight away on its cnx.
            InitProxy();
        }

        /// <summary>
        /// Proxy mail
        /// </summary>
        /// <param name="psUser">user name</param>
        /// <param name="psPass">password</param>
        /// <param name="psServeur">server name</param>
        /// <param name="psBase">database name</param>
        public ProxyMail(string psUser, string psPass, string psServeur, string psBase)
        {
            // When Connect fails, _metierEmail stays null, and every later template or send call
            // throws inside its try block and fails through the catch.
            if (!Connect(psUser, psPass, psServeur, psBase))
            {
                return;
            }

            InitProxy();
        }

        /// <summary>
        /// Common proxy mail initialisation
        /// </summary>
        private void InitProxy()
        {
            // The email business object is bound to the connection of this proxy. Every template
            // and send method goes through it.
            _metierEmail = new BRIDATOMetierEmail(cnx);
        }

        /// <summary>
        /// Proxy mail offline emailing
        /// </summary>
        public ProxyMail(string utilisateur, string motDePasse, string serveur, int port, bool sslTls)
        {
            // This constructor opens no database connection and never calls InitProxy. On an
            // instance built this way only the batch methods can work, and the template and send
            // methods fail through their catch.
            _bridatoEnvoiEmailEnLot = new BRIDATOEnvoiEmailEnLot(serveur, port, sslTls, utilisateur, motDePasse);
            // Status events from the batch sender are passed on to the public OnEnvoiEnLot event,
            // with the status code turned into an int for the caller.
            _bridatoEnvoiEmailEnLot.OnEnvoiEnLot += OnProxyMailEnvoiEnLot;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Get the list of web emails templates
        /// </summary>
        /// <returns>emails templates web array</returns>
        public BRIDATOModeleEmailModele[] recupereModelesEmailWeb()
        {
            try
            {
                // The result is turned into an array for the calling client. Null means failure,
                // and the reason is in errmsg.
                return _metierEmail.RecupererModelesEmailsWeb().ToArray();
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de la récuperation des modèles de mail iSuite";
                errmsgComplet = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Save the email template given in parameter
        /// </summary>
        /// <param name="modele">email template to save</param>
        /// <returns>true if the email template has been saved succcessfully</returns>
        public bool sauvegardeModeleEmail(BRIDATOModeleEmailModele modele)
        {
            try
            {
                var sauvegardeResult = _metierEmail.SauvegarderModeleEmail(modele);

                // A null result means nothing was written, so a plain message is set and there is
                // no exception text.
                if (sauvegardeResult == null)
                {
                    errmsg = "Enregistrement du modele impossible";
                    return false;
                }

                // Success is taken from the returned template getting a positive idId. A result
                // with an id of zero or less returns false and leaves errmsg unchanged.
                if (sauvegardeResult.idId > 0)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de l'enregistrement du modèle de mail";
                errmsgComplet = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Get the default email template based on the type of the template given in parameter
        /// </summary>
        /// <param name="modele">email template</param>
        /// <returns>the default email template matching the type of the template give in parameter</returns>
        public BRIDATOModeleEmailModele recupereModeleEmailDefaut(BRIDATOModeleEmailModele modele)
        {
            try
            {
                // Only iType of the given template is read, cast to the template enum. A null
                // template throws and ends in the catch.
                return _metierEmail.RecupererModeleEmailDefaut((BRIDATOEnumModeleEmail)modele.iType);
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de l'enregistrement du modèle de mail";
                errmsgComplet = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Reset the email template to it's default value
        /// </summary>
        /// <param name="modele">email template</param>
        /// <returns>the reset version of the email template given in parameter</returns>
        public BRIDATOModeleEmailModele reinitialiseModeleEmail(BRIDATOModeleEmailModele modele)
        {
            try
            {
                // As with the default lookup, only iType of the given template is used. The
                // returned object is the reset template, not the one passed in.
                return _metierEmail.ReinitialiserModeleEmail((BRIDATOEnumModeleEmail)modele.iType);
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de l'enregistrement du modèle de mail";
                errmsgComplet = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Send a mail to the current office currently processed
        /// </summary>
        /// <param name="typeModele">type of the email template to merge and send</param>
        /// <returns>true if the mail has been sent successfully</returns>
        public bool EnvoieMailADossier(int typeModele)
        {
            return EnvoieMail(typeModele, BRIDATOEnumMailTypeDestinataire._ADRESSE);
        }

        /// <summary>
        /// Send a mail to the webuser defined by it's code
        /// </summary>
        /// <param name="typeModele">type of the email template to merge and send</param>
        /// <param name="webusercode">webuser unique identifier</param>
        /// <returns>true if the mail has been sent successfully</returns>
        public bool EnvoieMailAWebUser(int typeModele, string webusercode)
        {
            return EnvoieMail(typeModele, BRIDATOEnumMailTypeDestinataire._WEBUSER, webusercode);
        }

        /// <summary>
        /// Send a mail to the collaborator given in parameter
        /// </summary>
        /// <param name="typeModele">type of the email template to merge and send</param>
        /// <param name="colcode">The collaborator code</param>
        /// <returns>true if the email template has been sent</returns>
        public bool EnvoieMailACollab(int typeModele, string colcode)
        {
            return EnvoieMail(typeModele, BRIDATOEnumMailTypeDestinataire._COLLAB, colcode);
        }

        /// <summary>
        /// Main method used to send a mail
        /// </summary>
        /// <param name="typeModele">type of the email template to merge and send</param>
        /// <param name="typeDestinataire">type of the email receptor</param>
        /// <param name="userCode">code of the user which is going to receive the email</param>
        /// <returns>true if the mail has been sent successfully</returns>
        private bool EnvoieMail(int typeModele, BRIDATOEnumMailTypeDestinataire typeDestinataire, string userCode = null)
        {
            try
            {
                // Every recipient type needs a current address, including web users and
                // collaborators. A missing address fails before the template is loaded.
                if (cnx.adresseEnCours == null)
                {
                    errmsg = "Aucune adresse en cours";
                    return false;
                }

                // The result of this lookup is never used later. Merging and sending act on the
                // state held by _metierEmail.
                var modele = _metierEmail.RecupererModeleEmail((BRIDATOEnumModeleEmail)typeModele, null);

                switch (typeDestinataire)
                {
                    case BRIDATOEnumMailTypeDestinataire._WEBUSER:
                        var metierUtilisateur = new BRIDATOMetierIAdmin(cnx);
                        var utilisateur = metierUtilisateur.RecupererUtilisateur(userCode);
                        // A null lookup gives a readable error that names the code, instead of a
                        // null reference during the merge.
                        if (utilisateur == null)
                        {
                            errmsg = "L'utilisateur web \"" + userCode + "\" n'existe pas, il n'est pas possible de lui envoyer un email.";
                            return false;
                        }

                        // Merge always comes before send. The merge fills the message that
                        // PreparerEtEnvoyerEmail then sends to the single address.
                        _metierEmail.FusionnerEmail(utilisateur, null, null, null, null);
                        _metierEmail.PreparerEtEnvoyerEmail(new[] { utilisateur.sEmail });
                        break;

                    case BRIDATOEnumMailTypeDestinataire._ADRESSE:
                        // préparation et envoi de l'email
                        _metierEmail.FusionnerEmail(cnx.adresseEnCours, null, null, null, null);
                        _metierEmail.PreparerEtEnvoyerEmail(new[] { cnx.adresseEnCours.sEmail });
                        break;

                    case BRIDATOEnumMailTypeDestinataire._COLLAB:
                        var metierCollab = new BRIDATOMetierCollab(cnx);
                        var collab = metierCollab.RecupererCollaborateur(userCode, true);
                        if (collab == null)
                        {
                            errmsg = "Le collaborateur \"" + userCode + "\" n'existe pas, il n'est pas possible de lui envoyer un email.";
                            return false;
                        }

                        _metierEmail.FusionnerEmail(collab, null, null, null, null);
                        _metierEmail.PreparerEtEnvoyerEmail(new[] { collab.sEmail });
                        break;

                    default:
                        errmsg = "Le type de destinataire est inconnu.";
                        return false;
                }

                // True means the send call returned without throwing. No result from the email
                // layer is checked.
                return true;
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de l'envoi de mail";
                errmsgComplet = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Démarre l'envoi en lot des emails
        /// </summary>
        /// <param name="cheminDossierEml">dossier des emails</param>
        /// <param name="nombreMailsParEnvoi">nombre d'emails par envoi</param>
        public bool DemarrerEnvoiEnLot(string cheminDossierEml, int nombreMailsParEnvoi)
        {
            try
            {
                // Only works on an instance built with the SMTP constructor. Any other instance
                // throws here, and the error goes to errDernierMessageErreur, not errmsg.
                return _bridatoEnvoiEmailEnLot.DemarrerEnvoiEnLot(cheminDossierEml, nombreMailsParEnvoi);
            }
            catch (Exception ex)
            {
                errDernierMessageErreur = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Arrête l'envoi des emails
        /// </summary>
        public bool ArreterEnvoiEnLot()
        {
            try
            {
                return _bridatoEnvoiEmailEnLot.ArreterEnvoiEnLot();
            }
            catch (Exception ex)
            {
                errDernierMessageErreur = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Récupérer json des erreurs
        /// </summary>
        public string RecupererListeErreurs()
        {
            try
            {
                // The batch error list is serialized to JSON so the client gets a plain string. On
                // failure the result is an empty string, not null.
                return JsonConvert.SerializeObject(_bridatoEnvoiEmailEnLot.RecupererListeErreurs());
            }
            catch (Exception ex)
            {
                errDernierMessageErreur = ex.Message;
                return string.Empty;
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Méthode appelée quand un email est envoyé ou erreur
        /// </summary>
        /// <param name="codeStatut">code de statut d'envoi</param>
        /// <param name="message">message explicite</param>
        /// <param name="factId">id du facturé concerné</param>
        /// <param name="corId">id du correspondant concerné</param>
        private void OnProxyMailEnvoiEnLot(BRIDATOEnvoiEmailEnLot.CodeStatut codeStatut, string message, long factId, long corId)
        {
            // The null-conditional call means nothing happens while no handler is subscribed. The
            // status enum is passed on as an int.
            OnEnvoiEnLot?.Invoke((int)codeStatut, message, factId, corId);
        }

        /// <summary>
        /// Delegate used by WD so receive the event OnEnvoiEnLot
        /// </summary>
        public delegate void EnvoiEnLotHandler(int codeStatut, string message, long factId, long corId);

        /// <summary>
        /// Event triggered when an email has been sent
        /// </summary>
        public event EnvoiEnLotHandler OnEnvoiEnLot;

        #endregion

        #region Enum

        /// <summary>
        /// Classification of email receivers
        /// </summary>
        private enum BRIDATOEnumMailTypeDestinataire
        {
            /// <summary>
            /// user type : email adress is the one found in the current office dossier
            /// </summary>
            _ADRESSE,

            /// <summary>
            /// user type : web user
            /// </summary>
            _WEBUSER,

            /// <summary>
            /// user type : collaborator
            /// </summary>
            _COLLAB
        }

        #endregion

        #region Fields

        /// <summary>
        /// error message
        /// </summary>
        public string errmsg = "";

        /// <summary>
        /// Full error message
        /// </summary>
        public string errmsgComplet = "";

        #endregion
    }
}
