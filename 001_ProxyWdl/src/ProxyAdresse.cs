/*
 * Reads the list of legal forms through a BRIDATOMetierDossier object, built on a shared ProxyCnx
 * connection or on one opened with credentials. If that connection fails, errmsg reads "Connexion
 * impossible" and the metier object is left null.
 */
using System;
using BRIDATO.DiaClient.Metier;
using BRIDATO.DiaClient.Gestion;

namespace ProxyWdl
{
    public class ProxyAdresse : ProxyMetier
    {
        public string errmsg = "";

        private BRIDATOMetierDossier _metierDossier;

        public ProxyAdresse(ProxyCnx proxyCnx)
            : base(proxyCnx)
        {
            InitProxy();
        }


        public ProxyAdresse(string psUser, string psPass, string psServeur, string psBase)
        {
            if (!Connect(psUser, psPass, psServeur, psBase))
            {
                errmsg = "Connexion impossible";
                return;
            }
            InitProxy();
        }

        private void InitProxy()
        {
            _metierDossier = new BRIDATOMetierDossier(cnx);
        }

        /// <summary>
        /// Returns null on any exception, with the message in errmsg.
        /// </summary>
        public BRIDATOEnrForme_juridique[] RecupererFormesJuridiques()
        {
            errmsg = "";
            try
            {
                return _metierDossier.RecupererFormesJuridiques();
            }
            catch (Exception ex)
            {
                errmsg = ex.Message;
                return null;
            }
        }
    }
}
