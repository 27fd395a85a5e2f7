/*
 * Holds one database connection object and the operations on it: opening it as a system session or
 * a user session, switching the current folder, toggling SQL logging, and closing it. Both connect
 * methods clear errDernierMessageErreur and replace any earlier connection object. They report a
 * failure as false, with the message stored in that field. After Quit or Dispose the reference is
 * dropped and isConnecte reports false.
 */
using BRIDATO.DiaClient.Metier;
using BRIDATO.Log;
using BRIDATO.SQL;
using System;
using System.Windows.Forms;

namespace ProxyWdl
{
    #region Class ProxyCnx : Connection à la base de donnée et à diaclient
    public class ProxyCnx : ProxyBRIDATOLog, IDisposable
    {
        protected BRIDATOBddDiaClientCnx cnx;
        

        internal BRIDATOBddDiaClientCnx Cnx { get { return cnx; } }

        private bool _estSysteme;
        public bool EstSysteme { get { return _estSysteme; } }

        /// <summary>
        /// When true, Quit releases the reference without calling Deconnect, so the underlying
        /// connection is left open.
        /// </summary>
        protected bool nePasDeconnecter = false;

        #region Constructeur
        public ProxyCnx()
        {

        }
        internal ProxyCnx(BRIDATOBddDiaClientCnx cnxDia)
        {
            cnx = cnxDia;
        }
        #endregion

        #region fonction de connexion
        public bool ConnectSystem(string psUser, string psPass, string psServeur, string psBase)
        {
            errDernierMessageErreur = "";
            _estSysteme = true;

            // Here the credentials go to the constructor, while Connect passes them at connect
            // time. Both methods turn reconnection handling on and maintenance-mode handling off.
            cnx = new BRIDATOBddDiaClientCnx(psServeur, psBase, psUser, psPass) {bgereReconnection = true};
            cnx.GestionModeMaintenance = false;

            try
            {
                cnx.ConnectSystem();
                return true;
            }
            catch (BRIDATOBddMySQLCnx.BRIDATOMySQLException e)
            {
                // The SQL error code is appended in parentheses: a message M with code 42 is
                // stored as "M (42)".
                errDernierMessageErreur = string.Format("{0} ({1})", e.Message, e.CodeErreurSQL);
                return false;
            }
            catch (Exception e) {
                errDernierMessageErreur = e.Message;
                return false;
            }            
        }

        public bool Connect(string psUser, string psPass, string psServeur, string psBase)
        {
            errDernierMessageErreur = "";
            _estSysteme = false;
            cnx = new BRIDATOBddDiaClientCnx();

            cnx.bgereReconnection = true;
            cnx.GestionModeMaintenance = false;
            try
            {
                // A plain false from the connection object leaves errDernierMessageErreur empty.
                // Only thrown exceptions fill it.
                if (this.cnx.Connect(psUser, psPass, psServeur, psBase))
                    return true;
                else
                    return false;
            }
            catch (BRIDATOBddMySQLCnx.BRIDATOMySQLException e)
            {
                errDernierMessageErreur = string.Format("{0} ({1})", e.Message, e.CodeErreurSQL);
                return false;
            }
            catch (Exception e)
            {
                errDernierMessageErreur = e.Message; return false;
            }
        }

        /// <summary>
        /// Ignored when no connection object exists, that is before any connect call or after Quit.
        /// </summary>
        public void SetAdrId(long adrid)
        {
            if(cnx != null)
                cnx.changeDossierCourant(adrid);
        }

        
        #endregion

        #region fonctions de connexion et déconnexion 
        public void Log(bool blog)
        {
            if (cnx != null)
                cnx.evenementsSQL.bLogRequetes = blog;
        }

        public bool isConnecte()
        {
            return cnx != null && cnx.isConnecte();
        }

        public void Deconnect()
        {
            if (cnx != null)
                cnx.Deconnect();
        }

        public void SupprimerConnexionsEnAttente()
        {
            if (cnx != null)
                cnx.SupprimerConnexionEnAttente();
        }

        public virtual void Quit()
        {
            if(!nePasDeconnecter)
                Deconnect();
            // Dropping the reference makes isConnecte false and turns the other methods into
            // no-ops until a connect method runs again.
            cnx = null;
        }

        public virtual void Dispose()
        {
            Quit();
        }

        #endregion
    }

    #endregion
}
