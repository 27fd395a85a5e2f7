using System.Collections.Concurrent;

using BRIDATO.SQL;
using BRIDATO.Util;

using BRIDATO.DiaClient.Gestion.Cache.Enum;
using BRIDATO.DiaClient.Gestion.Consommation;
using BRIDATO.DiaClient.Gestion.Tuiles;
using System.Net.Http.Json;
using System.Net.Http;
using System.Net.Security;
using System;
using BRIDATO.DiaClient.Gestion.iSuite.Enum;
using System.Text;
using BRIDATO.Secu;
using BRIDATO.Log;
using Newtonsoft.Json.Linq;


namespace BRIDATO.DiaClient.Gestion.Cache
{
    /// <summary>
    /// Cache de donné en mémoire.
    /// </summary>
    public abstract class BRIDATOCache
    {
        /// <summary>
        /// Cache static dont la clef est la combinaison entre le nom du serveur et la base.
        /// </summary>
        /// <remarks>
        /// Permet d'avoir un cache de donnée par base sur le serveur. Contient un dictionnaire de compartiment dont la clef est le nom de compartiment (<see cref="BRIDATOEnumCompartiment"/>).
        /// </remarks>
        private static readonly ConcurrentDictionary<(string NomServeur, string NomBase), ConcurrentDictionary<BRIDATOEnumCompartiment, IACDCacheCompartiment>> cache = new ConcurrentDictionary<(string NomServeur, string NomBase), ConcurrentDictionary<BRIDATOEnumCompartiment, IACDCacheCompartiment>>();

        /// <summary>
        /// Connexion Dia.
        /// </summary>
        /// <remarks>Elle sert à récupérer le nom du serveur et de la base.</remarks>
        internal readonly IACDConnexionDia cnxDia;

        /// <summary>
        /// Nom du compartiment dans le cache de donnée en mémoire.
        /// </summary>
        /// <remarks>Contient les données spécifique à un compartiment.</remarks>
        protected readonly BRIDATOEnumCompartiment nomCompartiment;

        /// <summary>
        /// Instancie et initialise un nouvelle instance de <see cref="BRIDATOCache"/>.
        /// </summary>
        /// <param name="cnx">Connexion à la base de données.</param>
        /// <param name="nomCompartiment">Nom du compartiment de donnée dans le dictionnaire.</param>
        protected BRIDATOCache(BRIDATOBddCnx cnx, BRIDATOEnumCompartiment nomCompartiment)
        {
            // The cast throws InvalidCastException if the connection does not implement
            // IACDConnexionDia; the server and base names come from it.
            cnxDia = (IACDConnexionDia)cnx;
            this.nomCompartiment = nomCompartiment;
        }

        /// <summary>
        /// Réinitialise les données d'un ou tous les compartiments.
        /// </summary>
        /// <param name="cnx">Connexion à la base de données.</param>
        /// <param name="nomCompartiment">Nom du compartiment dans le cache. Si <see langword="null"/>, réinitialise le cache de donnée en mémoire de tous les compartiments.</param>
        public static void ViderLeCacheLocal(BRIDATOBddCnx cnx, BRIDATOEnumCompartiment? nomCompartiment = null)
        {
            // With a name, only that compartment is dropped and is rebuilt on next access; without
            // one, every compartment of this server/base pair is dropped.
            if (nomCompartiment != null)
            {
                RecupererCompartimentsPourBdd((IACDConnexionDia)cnx).TryRemove(nomCompartiment.Value, out _);
            }
            else
            {
                RecupererCompartimentsPourBdd((IACDConnexionDia)cnx).Clear();
            }
        }

        /// <summary>
        /// Vide les caches de l'ensemble des serveurs de l'applications (Serveur iSuite et API Dia, y-compris la connexion actuelle).
        /// </summary>
        /// <param name="urlApi">Url de base de l'API Dia.</param>
        /// <param name="cleDeHachage">Clé secrète pour le HMAC.</param>
        /// <param name="nomCompartiment">Compartiment à réinitialiser. Vide tout les compartiments si <see langword="null"/>.</param>
        public static void ViderLesCachesDistants(string urlApi, string cleDeHachage, BRIDATOEnumCompartiment? nomCompartiment = null)
        {
            HttpClientHandler httpClientHander = new HttpClientHandler();
            // Accepts a certificate with errors only when the request goes to a loopback address;
            // any other certificate must validate cleanly.
            httpClientHander.ServerCertificateCustomValidationCallback = (req, cert, chain, errors) => errors == SslPolicyErrors.None || req.RequestUri.IsLoopback;
            using (HttpClientHandler handler = httpClientHander)
            using (var http = new HttpClient(handler))
            {
                string url = $"{urlApi}/Cache/ViderLesCaches";

                // The UTC date is both signed and sent in the body, so the receiver can rebuild
                // the HMAC input from the body; both sides must format the date the same way.
                string date = DateTime.Now.ToUniversalTime().ToString();
                // The HMAC input is "date_compartiment"; with a null compartment it becomes
                // "date_" because a null formats as an empty string.
                string hmac = BRIDATOCrypto.GetHMACSHA256(string.Format("{0}_{1}", date, nomCompartiment), cleDeHachage);

                http.DefaultRequestHeaders.Add("HMAC", hmac);

                // Blocks on .Result. The compartment is sent as its enum name, or null to clear
                // every compartment.
                HttpResponseMessage res = http.PostAsync(url, JsonContent.Create(new { NomCompartiment = nomCompartiment?.ToString(), Date = date })).Result;

                if (!res.IsSuccessStatusCode)
                {
                    // A JSON error body is read for its "Message" field and falls back to an empty
                    // message; any other error reports the URL and status code.
                    if (res.Content.Headers.ContentType?.MediaType == "application/json")
                    {
                        string message = JObject.Parse(res.Content.ReadAsStringAsync()?.Result)["Message"]?.Value<string>() ?? String.Empty;
                        throw new BRIDATOException($"Erreur lors du vidage du cache : {message}.");
                    }
                    else
                    {
                        throw new BRIDATOException($"Erreur lors du vidage du cache : \"{url}\" ({res.StatusCode}).");
                    }
                }

            }
        }

        /// <summary>
        /// Construit l'url de notifications de l'API Dia.
        /// </summary>
        /// <param name="cnx">Connexion avec laquelle l'url doit être construit.</param>
        /// <returns>L'url de notifications, ou <see langword="null"/> si l'url de la connexion est vide ou invalide.</returns>
        public static string ConstruireUrlNotificationAPI(BRIDATOBddCnx cnx)
        {
            // The as-cast gives null for a connection that does not implement IACDConnexionDia,
            // and the next line would then throw.
            IACDConnexionDia cnxDia = cnx as IACDConnexionDia;
            string urlBase = cnxDia.Url;
            if (String.IsNullOrEmpty(urlBase))
            {
                return null;
            }

            // Outside a web context on a Transitique connection, the API suffix is added straight
            // to the connection URL without rebuilding the host.
            if (!BRIDATOFile.EstContexteWeb && cnxDia.ApplicationWeb == BRIDATOEnumApplicationIIS.Transitique)
            {
                return urlBase + BRIDATOChaine.getEnumDescription(BRIDATOEnumApplicationIIS.API);
            }

            if (!Uri.TryCreate(urlBase, UriKind.Absolute, out var uri))
            {
                BRIDATOLog.Log($"[ConstruireUrlNotificationAPI()] Erreur lors de la création de l'URI ({urlBase})");
                return null;
            }

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0}{1}{2}", uri.Scheme, Uri.SchemeDelimiter, "localhost");

            if (!uri.IsDefaultPort)
            {
                sb.Append($":{uri.Port}");
            }
            
            sb.AppendFormat("/{0}", cnxDia.CNX);

            sb.AppendFormat(BRIDATOChaine.getEnumDescription(BRIDATOEnumApplicationIIS.API));

            return sb.ToString();
        }

        /// <summary>
        /// Récupère ou créer un dictionnaire de compartiment pour une base donnée.
        /// </summary>
        /// <param name="cnxDia">Connexion Dia dont le serveur et la base identifient le dictionnaire.</param>
        /// <returns>Le dictionnaire de compartiments de la base.</returns>
        private static ConcurrentDictionary<BRIDATOEnumCompartiment, IACDCacheCompartiment> RecupererCompartimentsPourBdd(IACDConnexionDia cnxDia)
        {
            // One compartment dictionary is kept per (server, base) pair and created on first
            // access; GetOrAdd keeps this thread-safe.
            return cache.GetOrAdd((cnxDia.Serveur, cnxDia.Base), _ => new ConcurrentDictionary<BRIDATOEnumCompartiment, IACDCacheCompartiment>() );
        }

        /// <summary>
        /// Méthode abstraite qui instancie un compartiment spécifique.
        /// </summary>
        protected abstract IACDCacheCompartiment InstancierCompartiment();

        /// <summary>
        /// Méthode qui initialise les donnée dans le compartiment.
        /// </summary>
        /// <returns>Le compartiment du cache, existant ou nouvellement créé.</returns> 
        protected T RecupererOuCreerCompartimentCache<T>() where T : IACDCacheCompartiment
        {
            ConcurrentDictionary<BRIDATOEnumCompartiment, IACDCacheCompartiment> cmpCache = RecupererCompartimentsPourBdd(cnxDia);
            // The factory may run more than once under contention, but only one instance is
            // stored. The cast throws if T does not match the type already stored under this name.
            return (T)cmpCache.GetOrAdd(nomCompartiment, _ => InstancierCompartiment());
        }
    }
}
