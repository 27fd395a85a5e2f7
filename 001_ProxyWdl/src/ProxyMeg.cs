using BRIDATO.DiaClient.Metier;
using System;
using System.Linq;

namespace ProxyWdl
{
    /// <summary>
    /// Proxy for MEG
    /// </summary>
    public class ProxyMeg : ProxyMetier
    {
        /// <summary>
        /// Created lazily on first use by each public method, so the connection must be set up
        /// before any call.
        /// </summary>
        private BRIDATOMetierMeg metierMeg = null;

        /// <summary>
        /// Message d erreur meg
        /// </summary>
        public string errmsg = "";

        /// <summary>
        /// Proxy constructor
        /// </summary>
        /// <param name="proxyCnx">Proxy connection, existing</param>
        public ProxyMeg(ProxyCnx proxyCnx) : base(proxyCnx)
        {
        }

        /// <summary>
        /// Proxy constructor
        /// </summary>
        /// <param name="psUser">user name</param>
        /// <param name="psPass">user password</param>
        /// <param name="psServeur">server name</param>
        /// <param name="psBase">base name</param>
        public ProxyMeg(string psUser, string psPass, string psServeur, string psBase) : base()
        {
            // The result of Connect is ignored. After a failed connection, each method fails
            // through its own checks or its catch block.
            this.Connect(psUser, psPass, psServeur, psBase);
        }

        /// <summary>
        /// Verifie si l'enteprise en cours/adresseComptable est associée a MEG
        /// </summary>
        public bool isEntrepriseExiste()
        {
            errmsg = "";
            try
            {
                // The error text doubles as the failure flag: the next line returns as soon as
                // errmsg is not empty.
                if (this.cnx.adresseEnCours == null) errmsg = "aucune adresse en cours";
                if (!string.IsNullOrEmpty(errmsg)) return false;

                if (metierMeg == null) metierMeg = new BRIDATOMetierMeg(this.cnx);
                if (metierMeg == null) return false;

                return metierMeg.isEntrepriseExiste();
            }
            catch (Exception ex)
            {
                // Exception text comes first, followed by any message set earlier in the same
                // call.
                errmsg = ex.Message + errmsg;
                return false;
            }
        }

        /// <summary>
        /// Verifie que le WS est accessible via url et token
        /// </summary>
        public bool isWebServiceMegAccessible()
        {
            errmsg = "";
            try
            {
                // Checked before any authentication attempt, so a missing configuration gives an
                // explained error instead of a web service failure.
                if (!BRIDATOMetierMeg.isMegConfigure(this.cnx))
                {
                    errmsg = "Les webservice de meg ne sont pas accessible avec cette configuration. Verifier les valeurs meg du cabinet d'appartenance du collaborateur connecté.";
                    return false;
                }

                if (metierMeg == null) metierMeg = new BRIDATOMetierMeg(this.cnx);
                if (metierMeg == null) return false;

                // The false argument is passed through unchanged. A true result means the web
                // service accepted the configured credentials.
                return metierMeg.authentificationApi(false);
            }
            catch (Exception ex)
            {
                errmsg = ex.Message + errmsg;
                return false;
            }
        }

        /// <summary>
        /// recupere url sso
        /// </summary>
        public string getUrlSso(string email)
        {
            errmsg = "";
            try
            {
                // This checks the email of the logged-in collaborator, but the address actually
                // sent on is the email parameter. A null collabEnCours throws and ends in the
                // catch.
                if (string.IsNullOrEmpty(this.cnx.collabEnCours.sEmail)) errmsg = "l'adresse mail du collaborateur " + this.cnx.collabEnCours.sEmail + " est obligatoire.";
                if (!string.IsNullOrEmpty(errmsg)) return "";

                if (metierMeg == null) metierMeg = new BRIDATOMetierMeg(this.cnx);
                if (metierMeg == null) return "";

                return metierMeg.getUrlSso(email);
            }
            catch (Exception ex)
            {
                errmsg = ex.Message;
                return "";
            }
        }

        /// <summary>
        /// Créer une entreprise MEG ou la recupere si elle a deja l'id
        /// ou met a jour l'entreprise si elle est déja associée a MEG
        /// </summary>
        public bool creeModifEntreprise()
        {
            errmsg = "";
            try
            {
                if (this.cnx.adresseEnCours == null) errmsg = "aucune adresse en cours";
                if (!string.IsNullOrEmpty(errmsg)) return false;

                if (metierMeg == null) metierMeg = new BRIDATOMetierMeg(this.cnx);
                if (metierMeg == null) return false;

                // The call is treated as a success only when it returns a positive value.
                return (metierMeg.creeModifEntreprise(true) > 0);
            }
            catch (Exception ex)
            {
                errmsg = ex.Message + "\r\n" + errmsg;
                return false;
            }
        }

        /// <summary>
        /// Supprime le Lien entre l'id_id de la business unit de meg et id_externalid
        /// </summary>
        public bool supprimeLienMeg()
        {
            errmsg = "";
            try
            {
                if (this.cnx.adresseEnCours == null) errmsg = "aucune adresse en cours";
                if (!string.IsNullOrEmpty(errmsg)) return false;

                if (metierMeg == null) metierMeg = new BRIDATOMetierMeg(this.cnx);
                if (metierMeg == null) return false;

                // The link is removed for the idId of the current address, which is why a current
                // address is required first.
                return metierMeg.supprimeLienMeg(this.cnx.adresseEnCours.idId);
            }
            catch (Exception ex)
            {
                errmsg = ex.Message + "\r\n" + errmsg;
                return false;
            }
        }

        /// <summary>
        /// Retourne la liste des sites (business unit) de l'entreprise
        /// </summary>
        public InfoSites[] recupereSites()
        {
            errmsg = "";
            try
            {
                if (this.cnx.adresseEnCours == null) errmsg = "aucune adresse en cours";
                if (!string.IsNullOrEmpty(errmsg)) return null;

                if (metierMeg == null) metierMeg = new BRIDATOMetierMeg(this.cnx);
                if (metierMeg == null) return null;

                // Each site is copied into InfoSites, so the caller gets only id, name and siret.
                // Errors go to errDernierMessageErreur and leave errmsg empty.
                return metierMeg.getSites().Select((T) => new InfoSites(T)).ToArray();
            }
            catch (Exception ex)
            {
                this.errDernierMessageErreur = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Description d'un site meg
        /// </summary>
        public class InfoSites
        {
            /// <summary>
            /// id du site
            /// </summary>
            public int id {get; private set;}

            /// <summary>
            /// nom du site
            /// </summary>
            public string nom {get; private set;}

            /// <summary>
            /// siret du site
            /// </summary>
            public string siret {get; private set;}

            /// <summary>
            /// Constructeur de InfoSites
            /// </summary>
            public InfoSites(BRIDATOMetierMeg.WSSite oSource)
            {
                    // A null source leaves id at 0 and name and siret null. A non-null source
                    // never gives null strings.
                    if (oSource != null)
                    {
                        this.id = oSource.id;
                        this.nom = oSource.nom ?? "";
                    this.siret = oSource.siret ?? "";
                    }
            }
        }
    }
}
