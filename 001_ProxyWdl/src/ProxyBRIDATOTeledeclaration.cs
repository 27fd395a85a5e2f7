using System;
using BRIDATO.DiaClient.Metier;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Metier.Entite;

namespace ProxyWdl
{
    /// <summary>
    /// Manages e-filing accounts for client files (dossiers) and firms (cabinets). Unlike the other
    /// proxies, these methods do not catch exceptions, so errors from the business layer reach the
    /// caller.
    /// </summary>
    public class ProxyBRIDATOTeledeclaration : ProxyMetier
    {
        public string errmsg = "";

        private BRIDATOMetierTeledeclaration _metierTeledeclaration;
        /// <summary>
        /// Built on first use when no constructor built it, on the connection opened since then.
        /// </summary>
        private BRIDATOMetierTeledeclaration metierTeledeclaration { get => _metierTeledeclaration ??= new BRIDATOMetierTeledeclaration(cnx); set => _metierTeledeclaration = value; }
        private BRIDATOMetierDossier metierDossier;
        private BRIDATOMetierCabinet metierCabinet;

        /// <summary>
        /// This constructor has no connection yet: metierTeledeclaration is built on first use,
        /// on the connection that Connect opens.
        /// </summary>
        public ProxyBRIDATOTeledeclaration() : base()
        {}

        public ProxyBRIDATOTeledeclaration(ProxyCnx proxyCnx)
            : base(proxyCnx)
        {
            InitProxy();
        }

        public ProxyBRIDATOTeledeclaration(string psUser, string psPass, string psServeur, string psBase)
        {
            // If connecting fails, only errmsg is set and metierTeledeclaration is not built here.
            if (!Connect(psUser, psPass, psServeur, psBase))
            {
                errmsg = "Connexion impossible";
                return;
            }
            InitProxy();
        }

        /// <summary>
        /// The dossier and cabinet business objects are not created here. Each method builds its
        /// own on the current connection.
        /// </summary>
        private void InitProxy()
        {
            metierTeledeclaration = new BRIDATOMetierTeledeclaration(cnx);
        }

        /// <summary>
        /// Récupérer un compte déclarant de télétransmission pour le cabinet.<para></para>
        /// </summary>
        /// <param name="codeCabinet">Le code du cabinet.</param>
        public BRIDATOEntiteCompteTeledeclaration RecupererCompteCabinet(string codeCabinet)
        {
            // Returns null with a message for a null or empty code. errmsg is not cleared
            // beforehand, so a successful call may leave an older message in place.
            if (string.IsNullOrEmpty(codeCabinet))
            {
                errmsg = "Un code cabinet est obligatoire.";
                return null;
            }

            metierCabinet = new BRIDATOMetierCabinet(cnx);
            // A code that matches no firm gives null and a message, never an exception from this
            // method.
            var cabinet = metierCabinet.RecupererCabinet(codeCabinet);
            if (cabinet == null)
            {
                errmsg = "Aucun cabinet ne correspond au code \"" + codeCabinet + "\".";
                return null;
            }

            return metierTeledeclaration.RecupererCompte(cabinet);
        }

        /// <summary>
        /// Récupérer un compte déclarant de télétransmission pour le dossier.<para></para>
        /// </summary>
        /// <param name="adrid">L'adrid du dossier.</param>
        public BRIDATOEntiteCompteTeledeclaration RecupererCompteDossier(long adrid)
        {
            // The false argument is passed as is on every dossier lookup in this class. An unknown
            // adrid gives null with a message.
            metierDossier = new BRIDATOMetierDossier(cnx);
            BRIDATOEnrAdresse dossier = metierDossier.getDossier(adrid, false);
            if (dossier == null)
            {
                errmsg = $"Aucun dossier ne correspond à l'identifiant \"{adrid}\".";
                return null;
            }

            return metierTeledeclaration.RecupererCompte(dossier);
        }

        /// <summary>
        /// Ajoute un compte je déclare sur un dossier, en cas d'erreur la fonction retourne false, le message d'erreur sera dans errmsg.<para></para>
        /// Si l'ajout se passe bien, errmsg est vide.
        /// </summary>
        /// <param name="adrid">L'identifiant du dossier</param>
        /// <param name="login">Le login du compte je déclare</param>
        /// <param name="motDePass">Le mot de passe du compte je déclare</param>
        /// <returns>Vrai si ok, sinon faux et errmsg sera rempli.</returns>
        public bool AjouterCompteJeDeclareDossier(long adrid, string login, string motDePass)
        {
            // Validation messages accumulate so that every missing field is reported at once.
            // Example: with an empty login and password, errmsg holds two lines.
            errmsg = string.Empty;

            if (string.IsNullOrEmpty(login))
            {
                errmsg += "Le compte utilisateur doit être renseigné." + Environment.NewLine;
            }

            if (string.IsNullOrEmpty(motDePass))
            {
                errmsg += "Le mot de passe doit être renseigné.";
            }

            if (!string.IsNullOrEmpty(errmsg))
            {
                // Trim removes the trailing newline left by the last message appended.
                errmsg = errmsg.Trim();
                return false;
            }

            // The dossier is looked up only after the inputs are valid, so invalid input never
            // touches the database.
            metierDossier = new BRIDATOMetierDossier(cnx);
            var dossier = metierDossier.getDossier(adrid, false);
            if (dossier == null)
            {
                errmsg = $"Aucun dossier ne correspond à l'identifiant \"{adrid}\"";
                return false;
            }

            var compte = new BRIDATOEntiteCompteJeDeclare
            {
                Login = login,
                MotDePasse = motDePass
            };
            // The returned bool comes from the business layer. On a false result from there,
            // errmsg stays empty.
            return metierTeledeclaration.AjouterCompteJeDeclare(dossier, compte);
        }

        /// <summary>
        /// Ajoute un compte je déclare sur le cabinet, en cas d'erreur la fonction retourne false, le message d'erreur sera dans errmsg.<para></para>
        /// Si l'ajout se passe bien, errmsg est vide.
        /// </summary>
        /// <param name="codeCabinet">Le code du cabinet</param>
        /// <param name="login">Le login du compte je déclare</param>
        /// <param name="motDePass">Le mot de passe du compte je déclare</param>
        /// <returns>Vrai si ok, sinon faux et errmsg sera rempli.</returns>
        public bool AjouterCompteJeDeclareCabinet(string codeCabinet, string login, string motDePass)
        {
            // Same validation as for a dossier. codeCabinet itself is not checked for emptiness;
            // an empty code is caught only when the lookup returns null.
            errmsg = string.Empty;

            if (string.IsNullOrEmpty(login))
            {
                errmsg += "Le compte utilisateur doit être renseigné." + Environment.NewLine;
            }

            if (string.IsNullOrEmpty(motDePass))
            {
                errmsg += "Le mot de passe doit être renseigné.";
            }

            if (!string.IsNullOrEmpty(errmsg))
            {
                errmsg = errmsg.Trim();
                return false;
            }

            metierCabinet = new BRIDATOMetierCabinet(cnx);
            var cabinet = metierCabinet.RecupererCabinet(codeCabinet);
            if (cabinet == null)
            {
                errmsg = "Aucun cabinet de correspond au code \"" + codeCabinet + "\".";
                return false;
            }

            var compte = new BRIDATOEntiteCompteJeDeclare
            {
                Login = login,
                MotDePasse = motDePass
            };
            // An empty errmsg with a false result means the business layer refused without giving
            // a reason.
            return metierTeledeclaration.AjouterCompteJeDeclare(cabinet, compte);
        }

        /// <summary>
        /// Ajoute un compte net entreprise sur un dossier, en cas d'erreur la fonction retourne false, le message d'erreur sera dans errmsg.<para></para>
        /// Si l'ajout se passe bien, errmsg est vide.
        /// </summary>
        /// <param name="adrid">L'identifiant du dossier</param>
        /// <param name="nom">Le nom du compte net entreprise</param>
        /// <param name="prenom">Le prénom du compte net entreprise</param>
        /// <param name="motDePasse">Le mot de passe du compte net entreprise, il doit obligatoirement comporter une Majuscule, une minuscule, un chiffre et minimum 8 caractère.<para></para>
        /// Exemple : XXxxxxxx8.</param>
        /// <param name="regime">Le régime (BRIDATOEnumRegimeNetEntreprise)</param>
        /// <param name="serveurDeTest">Si à vrai c'est le serveur de test, sinon c'est le serveur réel</param>
        /// <returns>Vrai si ok, sinon faux et errmsg sera rempli.</returns>
        public bool AjouterCompteNetEntrepriseDossier(long adrid, string nom, string prenom, string motDePasse, int regime, bool serveurDeTest = false)
        {
            // The password rule in the summary is not checked here; only emptiness is.
            errmsg = string.Empty;

            if (string.IsNullOrEmpty(nom))
            {
                errmsg += "Le nom doit être renseigné." + Environment.NewLine;
            }

            if (string.IsNullOrEmpty(prenom))
            {
                errmsg += "Le prénom doit être renseigné." + Environment.NewLine;
            }

            if (string.IsNullOrEmpty(motDePasse))
            {
                errmsg += "Le mot de passe doit être renseigné." + Environment.NewLine;
            }

            // Enum.IsDefined accepts only a value declared in the enum. Example: with members 1
            // and 2, passing 3 is rejected, and so is any combination of flags.
            if (!Enum.IsDefined(typeof(BRIDATOEnumRegimeNetEntreprise), regime))
            {
                errmsg += $"Le regime défini \"{regime}\" n'est pas autorisé.";
            }

            // All four checks run before returning, so errmsg can hold up to four lines.
            if (!string.IsNullOrEmpty(errmsg))
            {
                errmsg = errmsg.Trim();
                return false;
            }

            metierDossier = new BRIDATOMetierDossier(cnx);
            BRIDATOEnrAdresse dossier = metierDossier.getDossier(adrid, false);
            if (dossier == null)
            {
                errmsg = $"Aucun dossier ne correspond à l'identifiant \"{adrid}\".";
                return false;
            }

            // The dossier is given both to the entity constructor and to the add call.
            var compte = new BRIDATOEntiteCompteNetEntreprise(dossier)
            {
                Nom = nom,
                Prenom = prenom,
                MotDePasse = motDePasse,
                Regime = (BRIDATOEnumRegimeNetEntreprise)regime,
                ServeurDeTest = serveurDeTest
            };
            // ServeurDeTest defaults to false, so callers target the real server unless they ask
            // otherwise.
            return metierTeledeclaration.AjouterCompteNetEntreprise(dossier, compte);
        }

        /// <summary>
        /// Ajoute un compte net entreprise sur le cabinet, en cas d'erreur la fonction retourne false, le message d'erreur sera dans errmsg.<para></para>
        /// Si l'ajout se passe bien, errmsg est vide.
        /// </summary>
        /// <param name="codeCabinet">Le code du cabinet</param>
        /// <param name="nom">Le nom du compte net entreprise</param>
        /// <param name="prenom">Le prénom du compte net entreprise</param>
        /// <param name="motDePasse">Le mot de passe du compte net entreprise, il doit obligatoirement comporter une Majuscule, une minuscule, un chiffre et minimum 8 caractère.<para></para>
        /// Exemple : XXxxxxxx8.</param>
        /// <param name="regime">Le régime (BRIDATOEnumRegimeNetEntreprise)</param>
        /// <param name="serveurDeTest">Si à vrai c'est le serveur de test, sinon c'est le serveur réel</param>
        /// <returns>Vrai si ok, sinon faux et errmsg sera rempli.</returns>
        public bool AjouterCompteNetEntrepriseCabinet(string codeCabinet, string nom, string prenom, string motDePasse, int regime, bool serveurDeTest = false)
        {
            // Same rules as AjouterCompteNetEntrepriseDossier, applied to a firm.
            errmsg = string.Empty;

            if (string.IsNullOrEmpty(nom))
            {
                errmsg += "Le nom doit être renseigné." + Environment.NewLine;
            }

            if (string.IsNullOrEmpty(prenom))
            {
                errmsg += "Le prénom doit être renseigné." + Environment.NewLine;
            }

            if (string.IsNullOrEmpty(motDePasse))
            {
                errmsg += "Le mot de passe doit être renseigné." + Environment.NewLine;
            }

            if (!Enum.IsDefined(typeof(BRIDATOEnumRegimeNetEntreprise), regime))
            {
                errmsg += $"Le regime défini \"{regime}\" n'est pas autorisé.";
            }

            if (!string.IsNullOrEmpty(errmsg))
            {
                errmsg = errmsg.Trim();
                return false;
            }

            // The firm lookup happens only after validation succeeds.
            metierCabinet = new BRIDATOMetierCabinet(cnx);
            var cabinet = metierCabinet.RecupererCabinet(codeCabinet);
            if (cabinet == null)
            {
                errmsg = "Aucun cabinet de correspond au code \"" + codeCabinet + "\".";
                return false;
            }

            var compte = new BRIDATOEntiteCompteNetEntreprise(cabinet)
            {
                Nom = nom,
                Prenom = prenom,
                MotDePasse = motDePasse,
                Regime = (BRIDATOEnumRegimeNetEntreprise)regime,
                ServeurDeTest = serveurDeTest
            };
            return metierTeledeclaration.AjouterCompteNetEntreprise(cabinet, compte);
        }

        /// <summary>
        /// Suppression du compte je dclare du dossier.<para></para>
        /// </summary>
        /// <param name="adrid">L'identifiant du dossier</param>
        /// <returns>vrai si supprimé, sinon faux et errmsg reclam.</returns>
        public bool SupprimerCompteJeDeclareDossier(long adrid)
        {
            // errmsg is not cleared first. Read it only when the result is false and a message was
            // set by this call.
            metierDossier = new BRIDATOMetierDossier(cnx);
            var dossier = metierDossier.getDossier(adrid, false);
            if (dossier == null)
            {
                errmsg = $"Aucun dossier ne correspond à l'identifiant \"{adrid}\".";
                return false;
            }

            return metierTeledeclaration.SupprimerCompteJeDeclare(dossier);
        }

        /// <summary>
        /// Suppression du compte je dclare du cabinet.<para></para>
        /// </summary>
        /// <param name="codeCabinet">Le code du cabinet</param>
        /// <returns>vrai si supprimé, sinon faux et errmsg reclam.</returns>
        public bool SupprimerCompteJeDeclareCabinet(string codeCabinet)
        {
            // A null code is not pre-checked here; it goes straight to the lookup.
            metierCabinet = new BRIDATOMetierCabinet(cnx);
            var cabinet = metierCabinet.RecupererCabinet(codeCabinet);
            if (cabinet == null)
            {
                errmsg = "Aucun cabinet de correspond au code \"" + codeCabinet + "\".";
                return false;
            }
            return metierTeledeclaration.SupprimerCompteJeDeclare(cabinet);
        }

        /// <summary>
        /// Suppression du compte net entreprise détenu sur le dossier.<para></para>
        /// </summary>
        /// <param name="adrid">L'identifiant du dossier</param>
        /// <returns>Vrai si supprimé, sinon faux et errmsg remplie.</returns>
        public bool SupprimerCompteNetEntrepriseDossier(long adrid)
        {
            // The lookup must succeed before deletion. An unknown adrid returns false without
            // contacting the e-filing layer.
            metierDossier = new BRIDATOMetierDossier(cnx);
            var dossier = metierDossier.getDossier(adrid, false);
            if (dossier == null)
            {
                errmsg = $"Aucun dossier ne correspond à l'identifiant \"{adrid}\".";
                return false;
            }

            return metierTeledeclaration.SupprimerCompteNetEntreprise(dossier);
        }

        /// <summary>
        /// Suppression du compte net entreprise détenu sur le cabinet.<para></para>
        /// </summary>
        /// <param name="codeCabinet">Le code du cabinet</param>
        /// <returns>Vrai si supprimé, sinon faux et errmsg remplie.</returns>
        public bool SupprimerCompteNetEntrepriseCabinet(string codeCabinet)
        {
            // An unknown code returns false with a message. Otherwise the business result is
            // returned as is.
            metierCabinet = new BRIDATOMetierCabinet(cnx);
            var cabinet = metierCabinet.RecupererCabinet(codeCabinet);
            if (cabinet == null)
            {
                errmsg = "Aucun cabinet ne correspond au code \"" + codeCabinet + "\".";
                return false;
            }

            return metierTeledeclaration.SupprimerCompteNetEntreprise(cabinet);
        }
    }
}
