/*
 * Manages webhook configurations through BRIDATOMetierWebhook: listing, reading, adding, deleting
 * and enabling them, attaching an image, counting or clearing pending webhooks, and creating
 * triggers. Each operation clears errmsg, forwards to the business object and turns any exception
 * into errmsg plus a failure value: null for objects, false for bools, -1 for the count. If the
 * credential constructor cannot connect, the business object stays null and every operation fails
 * that way.
 */
using System;

using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Metier;
using BRIDATO.SQL;
using BRIDATO.Util;
using BRIDATO.Log;
using System.IO;

namespace ProxyWdl
{
	public class ProxyWebhook : ProxyWdl.ProxyMetier
	{
        private BRIDATOMetierWebhook _metierWebhook = null;

        public String errmsg = "";


		public ProxyWebhook(ProxyCnx proxyCnx) : base(proxyCnx)
        {
			InitProxy();
		}

		public ProxyWebhook(string psUser, string psPass, string psServeur, string psBase) : base()
        {
            if (Connect(psUser, psPass, psServeur, psBase) == false)
            {
                errmsg = "Connexion impossible";
                return;
            }
            InitProxy();
		}

		private void InitProxy()
        {
			this._metierWebhook = new BRIDATOMetierWebhook(this.cnx);
		}

        public BRIDATOEnrWebhook_config[] RecupererConfigurations()
        {
            errmsg = "";
            try
            {
                return this._metierWebhook.RecupererConfigurations();

            }
            catch (Exception ex)
            {
                // errmsg was just cleared, so the result is the exception message followed by a
                // trailing CRLF.
                this.errmsg = ex.Message + "\r\n" + errmsg;
                return null;
            }
        }

        public BRIDATOEnrWebhook_config RecupererConfiguration(long wconfigId)
        {
            errmsg = "";
            try
            {
                return this._metierWebhook.RecupererConfiguration(wconfigId);

            }
            catch (Exception ex)
            {
                this.errmsg = ex.Message + "\r\n" + errmsg;
                return null;
            }
        }

        /// <summary>
        /// An empty string means there is no image, while null means an error, so callers must test
        /// for both.
        /// </summary>
        public String RecupererImageConfiguration(long wconfigId)
        {
            errmsg = "";
            try
            {
                FileInfo file = this._metierWebhook.RecupererImageConfiguration(wconfigId);
                if(file == null)
                {
                    return "";
                }
                return file.FullName;
            }
            catch (Exception ex)
            {
                this.errmsg = ex.Message + "\r\n" + errmsg;
                return null;
            }
        }

        public BRIDATOEnrWebhook_config AjouterConfiguration(BRIDATOEnrWebhook_config wconfig)
        {
            errmsg = "";
            try
            {
                return this._metierWebhook.AjouterConfiguration(wconfig);
            }
            catch (Exception ex)
            {
                this.errmsg = ex.Message + "\r\n" + errmsg;
                return null;
            }
        }

        public bool AjouterImageConfiguration(long wconfigId, String cheminFichier)
        {
            errmsg = "";
            try
            {
                FileInfo file = new FileInfo(cheminFichier);
                if (!file.Exists)
                {
                    this.errmsg = "Le fichier image n'existe pas";
                    return false;
                }
                // The limit is 1024*30 = 30720 bytes: a 30720-byte image is accepted, and a
                // 30721-byte one is refused before it reaches the business object.
                if (file.Length > (1024*30))
                {
                    this.errmsg = "Le fichier est d'une taille supérieure à 30Ko";
                    return false;
                }
                return this._metierWebhook.AjouterImageConfiguration(wconfigId, file);
            }
            catch (Exception ex)
            {
                this.errmsg = ex.Message + "\r\n" + errmsg;
                return false;
            }
        }

        public bool SupprimerConfiguration(long wconfigId)
        {
            errmsg = "";
            try
            {
                return this._metierWebhook.SupprimerConfiguration(wconfigId);

            }
            catch (Exception ex)
            {
                this.errmsg = ex.Message + "\r\n" + errmsg;
                return false;
            }
        }

        public bool SupprimerImageConfiguration(long wconfigId)
        {
            errmsg = "";
            try
            {
                 // Success is taken as the absence of an exception, since this business call's
                 // return is not used.
                 this._metierWebhook.SupprimerImageConfiguration(wconfigId);
                 return true;
            }
            catch (Exception ex)
            {
                this.errmsg = ex.Message + "\r\n" + errmsg;
                return false;
            }
        }

        public bool ActiverConfiguration(long wconfigId, bool active)
        {
            errmsg = "";
            try
            {
                // Any non-null object returned counts as success.
                return this._metierWebhook.ActiverConfiguration(wconfigId, active) != null;

            }
            catch (Exception ex)
            {
                this.errmsg = ex.Message + "\r\n" + errmsg;
                return false;
            }
        }



        public bool SupprimerWebhookAttente(long wconfigId)
        {
            errmsg = "";
            try
            {
                return this._metierWebhook.SupprimerWebhookAttente(wconfigId);

            }
            catch (Exception ex)
            {
                this.errmsg = ex.Message + "\r\n" + errmsg;
                return false;
            }
        }

        public int NombreWebhookAttente(long wconfigId)
        {
            errmsg = "";
            try
            {
                return this._metierWebhook.NombreWebhookAttente(wconfigId);

            }
            catch (Exception ex)
            {
                this.errmsg = ex.Message + "\r\n" + errmsg;
                // -1 separates an error from a real count of 0.
                return -1;
            }
        }

        public bool CreerTriggers()
        {
            errmsg = "";
            try
            {
                // Returns true whenever trigger creation completes without throwing.
                this._metierWebhook.CreerTriggers();
                return true;
            }
            catch (Exception ex)
            {
                this.errmsg = ex.Message + "\r\n" + errmsg;
                return false;
            }
        }
    }
}
