/*
 * Loads a time record by id through BRIDATOMetierTemps, over either a shared connection or one
 * opened from credentials. If the connection fails, the business object is never created, so
 * Valoriser then fails and returns null.
 */
using System;

using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Metier;
using BRIDATO.SQL;
using BRIDATO.Util;
using BRIDATO.Log;

namespace ProxyWdl
{
	public class ProxyTemps : ProxyWdl.ProxyMetier
	{
        private BRIDATOMetierTemps _metierTemps = null;

        public String errmsg = "";

		public ProxyTemps(ProxyCnx proxyCnx) : base(proxyCnx)
        {
			InitProxy();
		}

		public ProxyTemps(string psUser, string psPass, string psServeur, string psBase) : base()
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
            this._metierTemps = new BRIDATOMetierTemps(this.cnx);
		}

        public BRIDATOEnrTemps Valoriser(long tempsId)
        {

            try
            {
                return this._metierTemps.Valoriser(tempsId);
            }
            catch (Exception ex)
            {
                // errmsg is never cleared here, so each new message goes in front of older ones.
                // For example, after a failed connection it reads the exception text, then CRLF,
                // then "Connexion impossible".
                this.errmsg = ex.Message + "\r\n" + errmsg;
                return null;
            }
        }
    }
}
