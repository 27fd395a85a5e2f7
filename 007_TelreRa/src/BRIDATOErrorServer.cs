using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using BRIDATO.Util.Chargement;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TelreRa
{
    /// <summary>
    /// Service d'erreurs : reçoit en POST sur 127.0.0.1 les rapports de BRIDATOErreurInattendue
    /// et lève NouveauMessageDispo une fois par rapport
    /// </summary>
    public class BRIDATOErrorServer
    {
        public delegate void NouveauMessageDispoHandler(string message);

        /// <summary>
        /// Levé pour chaque rapport reçu, avec son texte lisible ; dans le contexte du thread qui a appelé Start s'il en a un (la fenêtre)
        /// </summary>
        public event NouveauMessageDispoHandler NouveauMessageDispo;

        public static BRIDATOErrorServer service { get; } = new BRIDATOErrorServer();

        /// <summary>
        /// Port d'écoute, lu par App dans App.config (PortServeurErreurs) ; par défaut celui de BRIDATOErreurInattendue.UrlServeurParDefaut
        /// </summary>
        public static int Port { get; set; } = new Uri(BRIDATOErreurInattendue.UrlServeurParDefaut).Port;

        private static HttpListener _ecoute;
        private static SynchronizationContext _contexte;

        private BRIDATOErrorServer()
        {
        }

        /// <summary>
        /// Démarre l'écoute sur http://127.0.0.1:Port/ (sans effet si déjà démarrée)
        /// </summary>
        public static void Start()
        {
            if (_ecoute != null)
                return;
            _contexte = SynchronizationContext.Current;
            HttpListener ecoute = new HttpListener();
            ecoute.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            ecoute.Start();
            _ecoute = ecoute;
            new Thread(() => Ecouter(ecoute)) { IsBackground = true, Name = "BRIDATOErrorServer" }.Start();
        }

        /// <summary>
        /// Arrête l'écoute
        /// </summary>
        public static void Stop()
        {
            HttpListener ecoute = _ecoute;
            _ecoute = null;
            if (ecoute != null)
                ecoute.Close();
        }

        private static void Ecouter(HttpListener ecoute)
        {
            while (ecoute.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = ecoute.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    ctx.Response.StatusCode = Recevoir(ctx.Request);
                }
                catch (Exception)
                {
                    ctx.Response.StatusCode = 500;
                }
                ctx.Response.Close();
            }
        }

        /// <summary>
        /// Code HTTP de la réponse : 200 et un message levé pour un rapport, 405 hors POST, 400 pour un corps qui n'est pas un rapport
        /// </summary>
        private static int Recevoir(HttpListenerRequest requete)
        {
            if (requete.HttpMethod != "POST")
                return 405;
            string message;
            try
            {
                string json;
                using (StreamReader lecteur = new StreamReader(requete.InputStream, Encoding.UTF8))
                    json = lecteur.ReadToEnd();
                BRIDATOModelErreurInattendue erreur = JsonConvert.DeserializeObject<BRIDATOModelErreurInattendue>(json);
                if (erreur == null)
                    return 400;
                message = TexteMessage(erreur);
            }
            catch (Exception)
            {
                return 400;
            }

            NouveauMessageDispoHandler abonnes = service.NouveauMessageDispo;
            if (abonnes != null)
            {
                // La réponse part une fois le message pris par les abonnés (Stop n'attend pas ce thread)
                if (_contexte != null)
                    _contexte.Send(_ => abonnes(message), null);
                else
                    abonnes(message);
            }
            return 200;
        }

        /// <summary>
        /// Date de réception, champs du rapport (nom : valeur), puis chaque fichier joint avec son texte
        /// </summary>
        private static string TexteMessage(BRIDATOModelErreurInattendue erreur)
        {
            StringBuilder texte = new StringBuilder("Reçu le " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss"));
            if (erreur.Champs != null)
            {
                foreach (var champ in erreur.Champs)
                    texte.Append("\n" + champ.Key + " : " + (champ.Value.Type == JTokenType.String ? (string)champ.Value : champ.Value.ToString(Formatting.None)));
            }
            if (erreur.ListeFichiers != null)
            {
                foreach (BRIDATOModelFichier fichier in erreur.ListeFichiers)
                {
                    texte.Append("\n--- " + fichier.Nom + " (" + fichier.Type + ")\n");
                    texte.Append(Encoding.UTF8.GetString(Convert.FromBase64String(fichier.Contenu ?? "")));
                }
            }
            return texte.ToString();
        }
    }
}
