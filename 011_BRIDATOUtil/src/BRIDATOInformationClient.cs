using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace BRIDATO.Util
{
    /// <summary>
    /// Informations d'une installation envoyées à l'espace client de l'éditeur : rubriques clé/valeur,
    /// envoyées par applique() en POST JSON sur &lt;url&gt;/installations/&lt;identifiant de la base&gt;
    /// (le service fusionne les rubriques avec celles déjà reçues). L'URL est le paramètre ESPACE_CLIENT/URL.
    /// </summary>
    public class BRIDATOInformationClient
    {
        private readonly string identifiantBase;
        private readonly string nomBase;
        private readonly string hote;
        private readonly string numeroClient;
        private readonly string numeroContrat;
        private readonly bool asynchrone;
        private readonly string url;
        private readonly Dictionary<string, string> rubriques = new Dictionary<string, string>();

        public BRIDATOInformationClient(string identifiantBase, string nomBase, string hote, string numeroClient, string numeroContrat, bool asynchrone, string url)
        {
            this.identifiantBase = identifiantBase ?? "";
            this.nomBase = nomBase ?? "";
            this.hote = hote ?? "";
            this.numeroClient = numeroClient ?? "";
            this.numeroContrat = numeroContrat ?? "";
            this.asynchrone = asynchrone;
            this.url = url ?? "";
        }

        /// <summary>Ajoute ou remplace une rubrique ; exception pour un nom vide.</summary>
        public void ajouteRubriqueValeur(string rubrique, string valeur)
        {
            if (string.IsNullOrEmpty(rubrique))
                throw new BRIDATOException("Une rubrique de l'espace client doit avoir un nom");
            rubriques[rubrique] = valeur ?? "";
        }

        /// <summary>
        /// Envoie les rubriques ; exception si l'URL ou l'identifiant manque ou si le service refuse (en mode
        /// synchrone).
        /// </summary>
        public void applique()
        {
            if (string.IsNullOrWhiteSpace(url))
                throw new BRIDATOException("L'adresse de l'espace client (paramètre ESPACE_CLIENT/URL) n'est pas renseignée");
            if (string.IsNullOrWhiteSpace(identifiantBase))
                throw new BRIDATOException("L'identifiant de la base est inconnu");
            string corps = JsonConvert.SerializeObject(new
            {
                baseDonnees = nomBase,
                hote,
                numeroClient,
                numeroContrat,
                rubriques
            });
            string adresse = url.TrimEnd('/') + "/installations/" + Uri.EscapeDataString(identifiantBase);
            Task envoi = Task.Run(() => Envoyer(adresse, corps));
            if (!asynchrone)
            {
                try { envoi.GetAwaiter().GetResult(); }
                catch (HttpRequestException e) { throw new BRIDATOException("Espace client injoignable : " + e.Message); }
            }
        }

        private static async Task Envoyer(string adresse, string corps)
        {
            using (HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) })
            using (HttpResponseMessage reponse = await http.PostAsync(adresse, new StringContent(corps, Encoding.UTF8, "application/json")).ConfigureAwait(false))
            {
                if (!reponse.IsSuccessStatusCode)
                    throw new BRIDATOException("L'espace client a refusé les données : " + (int)reponse.StatusCode + " " + await reponse.Content.ReadAsStringAsync().ConfigureAwait(false));
            }
        }
    }
}
