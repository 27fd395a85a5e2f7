/*
 * Manages the system account (named ACDSYS in the error texts) through a BRIDATOMetierBaseSysteme
 * object built on a connection to the bridato_systeme database. The constructor opens a system
 * connection and then that database, while a BRIDATOOutilsMySql object built from the same
 * credentials is alive. Each method forwards to the metier object or the connection. On exception
 * it keeps the raw message in errmsgcomplet and a fixed summary in errmsg, and returns false, an
 * empty string or, for MettreAJourCompte, the joined error text. Only the constructor clears the
 * two messages, so they keep the last failure's text across later successful calls.
 */
using BRIDATO.BaseSysteme.Gestion.Log.Enum;
using BRIDATO.BaseSysteme.Gestion.Parametres.Enum;
using BRIDATO.DiaClient.Metier.BaseSysteme;
using BRIDATO.DiaClient.Metier.BaseSysteme.LogAdminMySQL;
using BRIDATO.DiaClient.Metier.BaseSysteme.LogSql;
using BRIDATO.SQL;
using System;

namespace ProxyWdl
{
    public class ProxyCompteSysteme : ProxyBRIDATOLog
    {
        
        internal string _errmsg;
        internal string _errmsgcomplet;
        /// <summary>
        /// Kept after construction because RecupererCompteSysteme reads from it directly rather
        /// than through the metier object.
        /// </summary>
        internal BRIDATOBaseSystemeCnx _cnxBridatoSysteme;

        private BRIDATOMetierBaseSysteme _metierBaseSysteme;

     

        public string errmsg
        {
            get { return _errmsg; }
        }
      
        public string errmsgcomplet
        {
            get { return _errmsgcomplet; }
        }


        public ProxyCompteSysteme(string user, string pass, string serveur)
        {
            try
            {
                _errmsgcomplet = "";
                _errmsg = "";

                // The BRIDATOOutilsMySql instance is disposed when the block ends, after the
                // connection and metier object are built; the connection object lives on in the
                // field.
                using (new BRIDATOOutilsMySql(user,pass,serveur))
                {
                    _cnxBridatoSysteme = new BRIDATOBaseSystemeCnx();
                    _cnxBridatoSysteme.ConnectSystem(user, pass, serveur);
                    // Opens the bridato_systeme database after the system connection, with the
                    // same credentials.
                    _cnxBridatoSysteme.Connect(user, pass, serveur, "bridato_systeme");
                    _metierBaseSysteme = new BRIDATOMetierBaseSysteme(_cnxBridatoSysteme);
                }
               
            }
            catch (Exception ex)
            {
                // If any step fails, _metierBaseSysteme may stay null, and each later call then
                // catches a NullReferenceException and reports its own summary instead.
                _errmsgcomplet = ex.Message;
                _errmsg = "Erreur au constructeur : ProxyCompteSysteme ";
            }
        }

        public  bool ExisteCompte()
        {
            try
            {
                // ExisteCompteSyseme is called as spelled; false is returned both when it answers
                // no and on exception.
                return _metierBaseSysteme.ExisteCompteSyseme();
            }
            catch(Exception ex)
            {
                _errmsgcomplet = ex.Message;
                _errmsg = "Erreur à la vérification de l'existance du compte ACDSYS ";
                return false;
            }
        }

        public bool EstCompteValide(string user, string pass, string serveur)
        {
            try
            {
                return _metierBaseSysteme.EstCompteValide(user, pass, serveur );
            }
            catch (Exception ex)
            {
                _errmsgcomplet = ex.Message;
                _errmsg = "Erreur à la vérification de la validité du compte ACDSYS ";
                return false;
            }
        }

        public string MettreAJourCompte(string userDia, string passDia, string serveurDia, string baseDia)
        {
            try
            {
                return _metierBaseSysteme.MettreAJourCompteSysteme(userDia, passDia, serveurDia, baseDia);
            }
            catch (Exception ex)
            {
                _errmsgcomplet = ex.Message;
                _errmsg = "Erreur impossible de mettre à jour le compte ACDSYS";
                // Success and failure both return a string, so callers can only tell them apart by
                // its content.
                return _errmsg + " : " + _errmsgcomplet;
            }
        }
    
        public bool CopierCompteAcdsysVersDia(string serveurDia, string userGrant, string passGrant, string baseDia)
        {
            try
            {
                return _metierBaseSysteme.CopierCompteAcdsysVersDia(serveurDia, userGrant, passGrant, baseDia);
            }
            catch (Exception ex)
            {
                _errmsgcomplet = ex.Message;
                _errmsg = "Erreur impossible de copier compte ACDSYS de la base système vers la base Gestion";
                return false;
            }
        }

        public bool CopierCompteAcdsysDeGestionVersBridato_systeme(string serveurDia, string userGrant, string passGrant, string baseDia)
        {
            try
            {
                return _metierBaseSysteme.CopierCompteAcdsysDeGestionVersBridato_systeme(serveurDia, userGrant, passGrant, baseDia);
            }
            catch (Exception ex)
            {
                _errmsgcomplet = ex.Message;
                _errmsg = "Erreur impossible de copier le compte de la la base Gestion vers base systeme ";
                return false;
            }
        }

        public bool CreerDeclareCompteAcdsys(string serveurDia, string userGrant, string passGrant, string baseDia)
        {
            try
            {
                return _metierBaseSysteme.CreerDeclareCompteAcdsys(serveurDia, userGrant, passGrant, baseDia);
            }
            catch (Exception ex)
            {
                _errmsgcomplet = ex.Message;
                _errmsg = "Erreur impossible de créer/déclarer un nouveau compte système";
                return false;
            }
        }

        public string RecupererCompteSysteme()
        {
            try
            {
                // The account is serialised with Outil.WindevJson.SerialiseJsonPourWindev; an
                // empty string means failure.
                return Outil.WindevJson.SerialiseJsonPourWindev(_cnxBridatoSysteme.RecupererCompteSysteme());
            }
            catch (Exception ex)
            {
                _errmsgcomplet = ex.Message;
                _errmsg = "Erreur impossible de récupérer le compte système";
                return "";
            }
        }
    }
}
