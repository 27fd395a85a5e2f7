using BRIDATO.Log;
using System;
using System.Windows.Forms;

namespace ProxyWdl
{
    /// <summary>
    /// Classe de base d'utiliation des dll ProxyWdl - Host WebDev ou Surcouche .net de Windev
    /// </summary>
    public class ProxyBase : IDisposable
    {
        internal BRIDATO.DiaClient.Metier.BRIDATOBddDiaClientCnx cnx;

        /// <summary>
        /// Evenement de TRACE
        /// </summary>
        public event eveTrace evetrace;

        public string errDernierMessageErreur { get; protected set; } //Dernière erreur constatée à la connexion (info pour le développeur)

        /// <summary>
        /// Constructor de la classe, abonnement au log des DLL BRIDATO
        /// </summary>
        public ProxyBase()
        {
            // The log callback is a single static slot, so the most recently constructed instance
            // receives all library log messages; earlier instances stop getting them.
            BRIDATOLog.callbackLog = new BRIDATOLog.ecritLog(logErreur);
        }

        protected bool ConnectSystem(string psUser, string psPass, string psServeur, string psBase, bool vueSecurite = false)
        {
            bool bdiaretour = true;
            // Cleared on each attempt so a stale message from an earlier failure is not read after
            // a success.
            errDernierMessageErreur = "";
            // Unlike Connect, the credentials go to the constructor here and ConnectSystem takes
            // no arguments.
            cnx = new BRIDATO.DiaClient.Metier.BRIDATOBddDiaClientCnx(psServeur, psBase, psUser, psPass);
            // Reconnection handling is turned on and maintenance handling turned off for every
            // connection opened here.
            cnx.bgereReconnection = true;
            cnx.GestionModeMaintenance = false;
            // Security views are only created when the caller asks for them; the default is false.
            if (!vueSecurite)
                cnx.desactiveCreationVueSecurité();

            try
            {
                cnx.ConnectSystem();
            }
            catch (Exception e)
            {
                // Failures are reported through the return value and errDernierMessageErreur; no
                // exception reaches the caller.
                this.errDernierMessageErreur = e.Message;
                bdiaretour = false;
            }
            return bdiaretour;
        }

        protected bool Connect(string psUser, string psPass, string psServeur, string psBase, bool vueSecurite = false)
        {
            this.errDernierMessageErreur = "";
            cnx = new BRIDATO.DiaClient.Metier.BRIDATOBddDiaClientCnx();
            cnx.bgereReconnection = true;
            cnx.GestionModeMaintenance = false;
            if (!vueSecurite)
                cnx.desactiveCreationVueSecurité();

            try
            {
                // The result of Connect is returned as is, so false can come with an empty
                // errDernierMessageErreur.
                return cnx.Connect(psUser, psPass, psServeur, psBase, true);
            }
            catch (Exception e)
            {
                this.errDernierMessageErreur = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Changer de base
        /// </summary>
        /// <param name="adrid">identifiant du client</param>
        public void SetAdrId(long adrid)
        {
            // Does nothing before a connection is opened or after Quit.
            if (cnx != null)
            {
                cnx.changeDossierCourant(adrid);
            }
        }

        /// <summary>
        /// Gestion l'évènement log des DLLs BRIDATO
        /// </summary>
        /// <param name="metier"></param>
        /// <param name="classe"></param>
        /// <param name="message"></param>
        private void logErreur(BRIDATOEnumLogMetier metier, BRIDATOEnumLogClasse classe, string message)
        {
            // Messages from the METIER_API category are dropped and never reach the trace event.
            if ((evetrace != null) && metier != BRIDATOEnumLogMetier.METIER_API)
            {
                string mess = string.Format("ProxyWDL - Metier : {0} - Classe : {1} - Message : {2}", metier, classe, message);
                evetrace(mess);
            }
        }

        /// <summary>
        /// Trace en évènement 
        /// </summary>
        /// <param name="message"></param>
        internal void Trace(string message)
        {
            if (evetrace != null)
                evetrace("ProxyWDL - " + message);
        }


        /// <summary>
        /// Log les requêtes SQL en envoyant directement via l'évènement Trace
        /// </summary>
        /// <param name="blog"></param>
        public void Log(bool blog)
        {
            if (cnx != null)
                cnx.evenementsSQL.bLogRequetes = blog;
        }

        /// <summary>
        /// Indique si la connexion à la base est valide
        /// </summary>
        /// <returns></returns>
        public bool isConnecte()
        {
            if (cnx == null)
                return false;
            else
                return cnx.isConnecte();
        }

        /// <summary>
        /// Ferme la connexion à la base
        /// </summary>
        public virtual void Quit()
        {
            if (cnx != null)
            {
                cnx.Deconnect();
                // Set to null so a second Quit or Dispose does not disconnect twice and isConnecte
                // returns false.
                cnx = null;
            }
        }

        /// <summary>
        /// Destructeur, ferme la connexion à la base
        /// </summary>
        public virtual void Dispose()
        {
            // Closing the connection is all the cleanup done; the static log callback stays set.
            this.Quit();
        }

        /// <summary>
        /// Delégué de l'évènement trace
        /// </summary>
        /// <param name="trace">évenement déclenché avec le message</param>
        public delegate void eveTrace(string trace);
    }
}
