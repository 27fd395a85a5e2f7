/*
 * Runs a database update from an INI file and an SQL file through a wrapped
 * BRIDATODescriptionModele, turning its exceptions into a boolean result plus two error strings.
 * The constructor creates the wrapped object and relays its two progress events to this class's
 * own events. A caller therefore subscribes to progressionInitialisationEvent and
 * progressionIncrementerEvent before calling mettreAJourBDD, then reads RecupererCompterenduMajBDD
 * for the report. Quit and Dispose only drop the reference to the wrapped object.
 */
using System;
using System.Collections.Generic;

using BRIDATO.Util;
using BRIDATO.SQL;

namespace ProxyWdl
{
    public class ProxyDescriptionModele : ProxyBRIDATOLog, IDisposable
    {
        
        /// <summary>
        /// Only the failure paths write this short message, and mettreAJourBDD does not clear it,
        /// so read it only after a false return.
        /// </summary>
        internal string _errmsg;
        internal string _errmsgcomplet;
        BRIDATODescriptionModele oDescripModele;
        List<string> _logMiseAJourCible;
        List<string> _logMiseAJourRealise;

        public delegate void IncrementerProgressionHandler(int valeurAIncrementer, string libelle);
        public delegate void InitialisationProgressionHandler(int nombreElements);
        public event IncrementerProgressionHandler progressionIncrementerEvent;
        public event InitialisationProgressionHandler progressionInitialisationEvent;

        public string errmsg
        {
            get
            {
                return _errmsg;
            }
        }

        public string Errmsgcomplet
        {
            get { return _errmsgcomplet; }
        }

        public string RecupererCompterenduMajBDD()
        {
            // Reads from the wrapped object, so call it before Quit or Dispose, which set that
            // reference to null.
            return oDescripModele.RetournerCompterenduMajBdd() ;
        }

        private void InitProgression(int nombreElements)
        {
            // The null check lets progress be reported when no caller has subscribed, which would
            // otherwise throw NullReferenceException.
            if(progressionInitialisationEvent != null)
            {
                progressionInitialisationEvent(nombreElements);
            }
        }

        private void IncrementerProgression(int valeurAIncrementer, string libelle)
        {
            if(progressionIncrementerEvent != null)
            {
                progressionIncrementerEvent(valeurAIncrementer, libelle);
            }
        }

        public ProxyDescriptionModele(string psUser, string psPass, string psServeur, string psBase)
        {
            try
            {
                _errmsgcomplet = "";
                oDescripModele = new BRIDATODescriptionModele(psUser, psPass, psServeur, psBase);
                // These handlers are attached once here, so every later MiseAJourBDD call reports
                // progress through this proxy's events.
                oDescripModele.progressionInitialisation += InitProgression;
                oDescripModele.progressionIncrementer += IncrementerProgression;
            }
            catch (Exception e)
            {
                _errmsgcomplet = e.ToString();
                _errmsg = "Erreur au constructeur : ProxyDescriptionModele";
                // A constructor has no return value to signal failure, so both messages are packed
                // into a new exception.
                throw new Exception(_errmsg + "\n" + _errmsgcomplet);
            }
        }

        public bool mettreAJourBDD(string fichierIni, string fichierSQL)
        {
            _errmsgcomplet = "";
            try
            {
                oDescripModele.MiseAJourBDD(fichierIni, fichierSQL);
            }
            catch (Exception e)
            {
                _errmsgcomplet = e.ToString();
                _errmsg = "Erreur à la mise à jour de la base de données : ProxyDescriptionModele";
                // The full exception text stays in Errmsgcomplet for the caller to show or log.
                return false;                
            }
            return true;
        }

        public void Quit()
        {
            // This only releases the reference; the wrapped object is neither disposed nor
            // unsubscribed here.
            if (oDescripModele != null)
                oDescripModele = null;
        }

        public void Dispose()
        {
            Quit();
        }
    }
}
