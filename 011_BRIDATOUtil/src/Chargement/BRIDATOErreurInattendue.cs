using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace BRIDATO.Util.Chargement
{
    /// <summary>
    /// Envoi des rapports d'erreur inattendue au service d'erreurs, en POST JSON (fichiers joints en base64)
    /// </summary>
    public class BRIDATOErreurInattendue
    {
        /// <summary>
        /// Adresse du service d'erreurs quand l'appelant n'en donne pas : le serveur de TelreRa sur ce poste
        /// </summary>
        public const string UrlServeurParDefaut = "http://127.0.0.1:8095/";

        private readonly string _urlServeur;

        /// <summary>
        /// urlServeur vide : UrlServeurParDefaut
        /// </summary>
        public BRIDATOErreurInattendue(string urlServeur)
        {
            _urlServeur = string.IsNullOrWhiteSpace(urlServeur) ? UrlServeurParDefaut : urlServeur;
        }

        /// <summary>
        /// Fichier joint de nom donné dont le contenu est le texte erreur ; refuse un type hors de TypesFichiers
        /// </summary>
        public BRIDATOModelFichier CreerFichierErreur(BRIDATOModelFichier.TypesFichiers type, string nom, string erreur)
        {
            if (!Enum.IsDefined(typeof(BRIDATOModelFichier.TypesFichiers), type))
                throw new BRIDATOException("Type de fichier joint inconnu : " + (int)type);
            return new BRIDATOModelFichier
            {
                Type = type,
                Nom = nom,
                Contenu = Convert.ToBase64String(Encoding.UTF8.GetBytes(erreur ?? ""))
            };
        }

        /// <summary>
        /// Envoie le rapport ; lève une exception si le service est injoignable ou répond en erreur
        /// </summary>
        public void EnvoyerErreurInattendue(BRIDATOModelErreurInattendue erreur)
        {
            if (erreur == null)
                throw new BRIDATOException("Aucune erreur inattendue à envoyer.");
            string json = JsonConvert.SerializeObject(erreur);
            Task.Run(() => Envoyer(new Uri(_urlServeur), json)).GetAwaiter().GetResult();
        }

        private static async Task Envoyer(Uri adresse, string json)
        {
            // Un service qui ne répond pas ne retient pas l'appelant plus de 30 secondes
            using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) })
            using (StringContent contenu = new StringContent(json, Encoding.UTF8, "application/json"))
            using (HttpResponseMessage reponse = await client.PostAsync(adresse, contenu).ConfigureAwait(false))
            {
                if (!reponse.IsSuccessStatusCode)
                    throw new BRIDATOException("Erreur HTTP " + (int)reponse.StatusCode + " " + reponse.ReasonPhrase + " à l'envoi vers " + adresse);
            }
        }
    }
}
