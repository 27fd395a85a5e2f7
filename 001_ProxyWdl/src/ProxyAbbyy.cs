/*
 * Gives callers certificate and counter operations backed by a BRIDATOMetierAbbyy object. That
 * object is built on a connection that is either shared from a ProxyCnx or opened here with
 * credentials, as a normal or a system connection. Every public operation clears errmsg, forwards
 * the call to the metier object and turns any exception into errmsg text plus a failure value. The
 * failure value is false for initialisation, -1 for counter reads and increments, and 0 for
 * limits. If connecting fails, the metier object is never built, so later calls end in their catch
 * block and report that exception's message.
 */
using System;
using BRIDATO.DiaClient.Metier;
using BRIDATO.DiaClient.Metier.Entite;

namespace ProxyWdl
{
    public class ProxyAbbyy : ProxyMetier
    {
        /// <summary>
        /// Reset to empty at the start of each operation; holds "Connexion impossible" after a
        /// failed connection, or the message of the last caught exception.
        /// </summary>
        public string errmsg = "";

        private BRIDATOMetierAbbyy _metierAbbyy;

        public ProxyAbbyy(ProxyCnx proxyCnx)
            : base(proxyCnx)
        {
            InitProxy();
        }

        public ProxyAbbyy(string psUser, string psPass, string psServeur, string psBase)
        {
            InitProxy(psUser, psPass, psServeur, psBase);
        }

        public ProxyAbbyy(string psUser, string psPass, string psServeur, string psBase, bool pbSystem)
        {
            InitProxy(psUser, psPass, psServeur, psBase, pbSystem);
        }

        private void InitProxy()
        {
            _metierAbbyy = new BRIDATOMetierAbbyy(cnx);
        }

        /// <summary>
        /// pbSystem chooses ConnectSystem over Connect; on failure it sets errmsg and returns
        /// before InitProxy(), leaving _metierAbbyy null.
        /// </summary>
        private void InitProxy(string psUser, string psPass, string psServeur, string psBase, bool pbSystem = false)
        {
			if (pbSystem)
            {
				if (!ConnectSystem(psUser, psPass, psServeur, psBase))
				{
					errmsg = "Connexion impossible";
					return;
				}
			}
            else if (!Connect(psUser, psPass, psServeur, psBase))
            {
                errmsg = "Connexion impossible";
                return;
            }
            InitProxy();
        }

        /// <summary>
        /// Initialisation des certificats Abbyy : doit être exécuté une seule fois par dossier
        /// </summary>
        public bool InitialisationCertificatsAvecMajEspaceClient()
        {
            return InitialisationCertificats(true);
        }

        /// <summary>
        /// Initialisation des certificats Abbyy : doit être exécuté une seule fois par dossier
        /// </summary>
        public bool InitialisationCertificats()
        {
            return InitialisationCertificats(false);
        }

        /// <summary>
        /// Shared by both public initialisation methods, which differ only in the flag passed;
        /// returns true only when the metier call throws nothing.
        /// </summary>
        private bool InitialisationCertificats(bool avecMajEspaceClient)
        {
            errmsg = "";
            try
            {
                _metierAbbyy.InitialisationCertificats(avecMajEspaceClient);
            }
            catch (Exception ex)
            {
                errmsg = ex.Message;
                return false;
            }
            return true;
        }

        public long LectureCompteur()
        {
            errmsg = "";
            try
            {
                return _metierAbbyy.LireCertificatCompteur().Compteur;
            }
            catch (Exception ex)
            {
                errmsg = ex.Message;
                // -1 marks failure; check errmsg to tell it apart from a counter value.
                return -1;
            }
        }

        /// <summary>
        /// Incrémente le compteur
        /// </summary>
        /// <param name="valeur">Le compteur s'incrémente de cette valeur</param>
        /// <returns>Nouvelle valeur du compteur, -1 en cas d'erreur</returns>
        public long IncrementerCompteur(long valeur)
        {
            errmsg = "";
            try
            {
                return _metierAbbyy.IncrementerCertificatCompteur(valeur).Compteur;
            }
            catch (Exception ex)
            {
                errmsg = ex.Message;
                return -1;
            }
        }

        public long RecupererCompteurTotal()
        {
            errmsg = "";
            try
            {
                return _metierAbbyy.RecupererCompteurTotal();
            }
            catch (Exception ex)
            {
                errmsg = ex.Message;
                return -1;
            }
        }

        /// <summary>
        /// The three limit methods differ only in the integer passed (11, 12 or 0) and return 0 on
        /// error, so a limit of 0 means failure only when errmsg is set.
        /// </summary>
        public long RecupererLimiteCompteurAbbyy11()
        {
            errmsg = "";
            try
            {
                return _metierAbbyy.RecupererLimiteCompteur(11);
            }
            catch (Exception ex)
            {
                errmsg = ex.Message;
                return 0;
            }
        }

        public long RecupererLimiteCompteurAbbyy12()
        {
            errmsg = "";
            try
            {
                return _metierAbbyy.RecupererLimiteCompteur(12);
            }
            catch (Exception ex)
            {
                errmsg = ex.Message;
                return 0;
            }
        }

        public long RecupererLimiteCompteur()
        {
            errmsg = "";
            try
            {
                return _metierAbbyy.RecupererLimiteCompteur(0);
            }
            catch (Exception ex)
            {
                errmsg = ex.Message;
                return 0;
            }
        }

    }
}
