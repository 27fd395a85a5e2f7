/*
 * Collects name/value pairs and sends them in one batch to the customer space through
 * BRIDATOInformationClient. The client is built from the current connection's base identity and
 * host name, plus the customer number, contract number and URL read from the INSTALL and
 * ESPACE_CLIENT parameters. Values accumulate through AjouterDonnee until EnvoyerDonnees sends
 * them and empties the batch.
 */
using BRIDATO.SQL;
using BRIDATO.Util;
using System;
using System.Collections.Generic;

namespace ProxyWdl
{
    public class ProxyEspaceClient : ProxyMetier
    {
        private Dictionary<string, string> donnees;
        public string errmsg = "";

        public ProxyEspaceClient(ProxyCnx proxyCnx) : base(proxyCnx)
        { }

        public ProxyEspaceClient(string psUser, string psPass, string psServeur, string psBase)
        {
            Connect(psUser, psPass, psServeur, psBase);
        }

        public void miseaJourEspaceClient()
        {
            cnx.majInfoDiaEspaceClient();
        }

        public void AjouterDonnee(string nom, string valeur)
        {
            if(this.donnees == null)
            {
                this.donnees = new Dictionary<string, string>();
            }
            // Dictionary.Add throws ArgumentException when the same name is added twice before
            // sending.
            this.donnees.Add(nom, valeur);
        }

        public void EnvoyerDonnees()
        {
            // Nothing has been collected, so no client is built and no request is made.
            if(this.donnees == null || this.donnees.Count< 1)
            {
                return;
            }

            try
            {
                string hostname = ((BRIDATOBddCnx)this.cnx).getVariable("hostname");
                // Falls back to the connection's server name when the variable is empty; a found
                // host name is lower-cased.
                hostname = string.IsNullOrEmpty(hostname) ? this.cnx.Serveur : hostname.ToLower();
                BRIDATOInformationClient client = new BRIDATOInformationClient(((BRIDATOBddCnx)this.cnx).IdentifiantBase, this.cnx.Base, hostname, this.cnx.parametres.getParam("INSTALL", "NUMERO_CLIENT", false), this.cnx.parametres.getParam("INSTALL", "NUMERO_CONTRAT", false), false, this.cnx.parametres.getParam("ESPACE_CLIENT", "URL", false));
                foreach (KeyValuePair<string, string> element in this.donnees)
                {
                    client.ajouteRubriqueValeur(element.Key, element.Value);
                }
                client.applique();
            }
            catch
            {

            }

            // The batch is cleared whether sending completed or threw, so a later call never
            // resends these values.
            this.donnees.Clear();
        }
    }
}
