using System.Collections.Generic;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Données de l'installation tenues sur l'espace client de l'éditeur (service à l'adresse ESPACE_CLIENT/URL).
    /// </summary>
    public class BRIDATOMetierEspaceClient
    {
        private readonly BRIDATOBddDiaClientCnx connexion;

        private BRIDATOBddDiaClientCnx cnx => connexion ?? throw new BRIDATOException("La connexion n'est pas ouverte");

        public BRIDATOMetierEspaceClient(BRIDATOBddDiaClientCnx cnx)
        {
            connexion = cnx;
        }

        /// <summary>
        /// Un client d'espace client pour cette base : hôte = variable MySQL hostname en minuscules, le serveur
        /// de connexion sinon ; numéros INSTALL/NUMERO_CLIENT et INSTALL/NUMERO_CONTRAT.
        /// </summary>
        public BRIDATOInformationClient NouveauClient()
        {
            string hostname = ((BRIDATOBddCnx)cnx).getVariable("hostname");
            hostname = string.IsNullOrEmpty(hostname) ? cnx.Serveur : hostname.ToLower();
            return new BRIDATOInformationClient(((BRIDATOBddCnx)cnx).IdentifiantBase, cnx.Base, hostname,
                cnx.parametres.getParam("INSTALL", "NUMERO_CLIENT", false), cnx.parametres.getParam("INSTALL", "NUMERO_CONTRAT", false),
                false, cnx.parametres.getParam("ESPACE_CLIENT", "URL", false));
        }

        /// <summary>
        /// Pousse les données de l'installation : jours d'évaluation restants, nombre de connexions de la licence,
        /// certificat et compteurs Abbyy s'ils existent. Exception si le service ne les reçoit pas.
        /// </summary>
        public void MettreAJourInstallation()
        {
            BRIDATOInformationClient client = NouveauClient();
            foreach (KeyValuePair<string, string> r in DonneesInstallation())
                client.ajouteRubriqueValeur(r.Key, r.Value);
            client.applique();
        }

        private IEnumerable<KeyValuePair<string, string>> DonneesInstallation()
        {
            BRIDATOLicenceDia licence = cnx.Licence;
            if (licence != null)
            {
                yield return new KeyValuePair<string, string>("LICENCE_NB_CONNEXIONS", licence.getNbConnection().ToString());
            }
            foreach (string cle in new[] { "CERTIFICAT", "DATE_INIT", "COMPTEUR", "COMPTEUR_TOTAL" })
            {
                string valeur = cnx.parametres.getParam(BRIDATOMetierAbbyy.Section, cle, true);
                if (!string.IsNullOrEmpty(valeur))
                    yield return new KeyValuePair<string, string>("ABBYY_" + cle, valeur);
            }
        }
    }
}
