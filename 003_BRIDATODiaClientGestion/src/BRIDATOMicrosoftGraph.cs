/*
 * Gets an app-only access token from Microsoft identity through MSAL client credentials and wraps
 * it in a Graph SDK client for subclasses to use. The three-argument constructor checks the client
 * ID, secret and tenant ID, then keeps the token it is given or gets one through RecupererToken.
 * On first read, GraphClient builds a GraphServiceClient from that stored token through
 * RecupererClient. Token requests and Graph calls each read an optional web parameter on the
 * connection (OAUTH/MICROSOFT_LOGIN_URL, OAUTH/MICROSOFT_GRAPH_URL) that sends their traffic to
 * another host. MSAL failures become BRIDATOException messages, and RecupererCodesErreurGraph
 * pulls the OData error codes out of a failed Graph call.
 */
using Microsoft.Graph;
using Microsoft.Identity.Client;
using Microsoft.Kiota.Abstractions.Authentication;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BRIDATO.DiaClient.Gestion.OAuth.Modeles;
using BRIDATO.Log;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOMicrosoftGraph
    {
        /// <summary>
        /// Cached Graph client, null until GraphClient is first read and then reused for the
        /// object's lifetime; it is always built from _accessToken, never from a token passed to
        /// RecupererClient.
        /// </summary>
        private GraphServiceClient graphClient;

        protected GraphServiceClient GraphClient
        {
            get
            {
                if (graphClient is null)
                {
                    graphClient = RecupererClient();
                }

                return graphClient;
            }
        }

        /// <summary>
        /// Bearer token for Graph, assigned only by the three-argument constructor; with the other
        /// constructors it stays null, and RecupererClient called without an argument then hands
        /// null to TokenProvider.
        /// </summary>
        protected readonly string _accessToken;

        /// <summary>
        /// Source of the optional OAUTH web parameters; it may be null, and the ?. reads below then
        /// fall back to the default endpoints.
        /// </summary>
        protected readonly IACDConnexionDia cnxDia;

        protected BRIDATOMicrosoftGraph()
        {
            // Sets TLS 1.2 for the whole process, replacing any protocols set earlier, then ORs in
            // the value 12288 only when this runtime's SecurityProtocolType enum defines it, so no
            // undefined flag is set on older frameworks.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            if (Enum.IsDefined(typeof(SecurityProtocolType), 12288))
            {
                ServicePointManager.SecurityProtocol |= (SecurityProtocolType)12288;
            }
        }

        /// <summary>
        /// Chains to the parameterless constructor for the protocol setup; no token is requested,
        /// so _accessToken stays null.
        /// </summary>
        protected BRIDATOMicrosoftGraph(IACDConnexionDia cnx) : this()
        {
            cnxDia = cnx;
        }

        /// <summary>Envoie les requêtes de MSAL au service nommé par OAUTH/MICROSOFT_LOGIN_URL</summary>
        private sealed class FabriqueHttpConnexion : DelegatingHandler, IMsalHttpClientFactory
        {
            private readonly Uri service;

            public FabriqueHttpConnexion(string url) : base(new HttpClientHandler())
            {
                // Trailing slashes are trimmed and exactly one is put back so the base acts as a
                // folder: a base ending in "/x//" becomes "/x/", and a relative "a/b" then
                // resolves to "/x/a/b" instead of replacing "x".
                service = new Uri(url.TrimEnd('/') + "/");
            }

            /// <summary>
            /// MSAL gets a new HttpClient over this same handler each time; disposeHandler false
            /// keeps the shared handler alive when MSAL disposes that client.
            /// </summary>
            public HttpClient GetHttpClient() => new HttpClient(this, false);

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                // Keeps only the path and query of MSAL's target and places them under the
                // configured service; the leading slash is trimmed so Uri(base, relative) adds to
                // the base path instead of going back to the host root. The original scheme, host
                // and port are dropped.
                request.RequestUri = new Uri(service, request.RequestUri.PathAndQuery.TrimStart('/'));
                return base.SendAsync(request, cancellationToken);
            }
        }

        /// <summary>
        /// Checks all three credentials first, even when accessToken is supplied, so a given token
        /// still needs complete identifiants. It does not chain to this(), so the protocol setup is
        /// done again here.
        /// </summary>
        protected BRIDATOMicrosoftGraph(IACDConnexionDia cnx, BRIDATOIdentifiantsMicrosoft identifiants, string accessToken = null)
        {
            // Vérification de la configuration
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

            if (Enum.IsDefined(typeof(SecurityProtocolType), 12288))
            {
                ServicePointManager.SecurityProtocol |= (SecurityProtocolType)12288;
            }

            if (string.IsNullOrEmpty(identifiants.IdentifiantClient))
            {
                throw new BRIDATOException("Problème de configuration Ged Participative, veuillez vérifier le Client ID.");
            }

            if (string.IsNullOrEmpty(identifiants.SecretClient))
            {
                throw new BRIDATOException("Problème de configuration Ged Participative, veuillez vérifier le Client secret.");
            }

            if (string.IsNullOrEmpty(identifiants.IdentifiantLocataire))
            {
                throw new BRIDATOException("Problème de configuration Ged Participative, veuillez vérifier le Tenant ID.");
            }

            cnxDia = cnx;
            // A supplied token skips MSAL; otherwise one is fetched synchronously here, so
            // construction waits on the network and can throw the BRIDATOException raised by
            // RecupererToken.
            _accessToken = accessToken ?? RecupererToken(identifiants.IdentifiantClient, identifiants.SecretClient, identifiants.IdentifiantLocataire);

            // Rejects both an empty caller-supplied token and an empty result from MSAL.
            if (string.IsNullOrEmpty(_accessToken))
            {
                throw new BRIDATOException("Token non reçu");
            }
        }

        /// <summary>
        /// Obtient le token d'authentification
        /// </summary>
        /// <param name="idClient"></param>
        /// <param name="cleSecrete"></param>
        /// <param name="idLocataire"></param>
        /// <returns></returns>
        protected string RecupererToken(string idClient, string cleSecrete, string idLocataire)
        {
            try
            {
                // A confidential client with a secret and a fixed tenant, so the
                // client-credentials flow returns an application token, not a user token.
                ConfidentialClientApplicationBuilder constructeur = ConfidentialClientApplicationBuilder
                    .Create(idClient)
                    .WithTenantId(idLocataire)
                    .WithClientSecret(cleSecrete);
                // OAUTH/MICROSOFT_LOGIN_URL : service de connexion (Entra ID) joint à la place du réel
                string urlConnexion = cnxDia?.parametresWeb?.getParam("OAUTH", "MICROSOFT_LOGIN_URL");
                // Only a non-blank parameter routes MSAL through FabriqueHttpConnexion; otherwise
                // MSAL keeps its default HTTP client.
                if (!string.IsNullOrWhiteSpace(urlConnexion))
                    constructeur = constructeur.WithHttpClientFactory(new FabriqueHttpConnexion(urlConnexion));
                IConfidentialClientApplication clientApp = constructeur.Build();

                // The .default scope asks for the application permissions already granted to the
                // app on Graph, the form the client-credentials flow expects.
                string[] scopes = new string[] { "https://graph.microsoft.com/.default" };

                // .Result blocks the calling thread until MSAL finishes, and failures then arrive
                // wrapped in an AggregateException, which is why the last catch looks at
                // InnerException.
                AuthenticationResult authResult = clientApp
                    .AcquireTokenForClient(scopes)
                    .ExecuteAsync()
                    .Result;

                return authResult.AccessToken;
            }
            catch (MsalException msalex)
            {
                // MSAL errors thrown directly get a message built from their ErrorCode by
                // GenererMessageErreurMsal.
                throw new BRIDATOException(GenererMessageErreurMsal(msalex));
            }
            catch (ArgumentNullException argnex)
            {
                throw new BRIDATOException(string.Format("La génération du token a échoué. Vérifiez le paramètre Client Secret.", argnex.ParamName));
            }
            catch (Exception ex)
            {
                // Unwraps the exception from .Result: an inner MsalException gets the same
                // detailed message as a direct one, and anything else becomes a generic failure
                // message without the original details.
                if (ex.InnerException != null && ex.InnerException is MsalException innerEx)
                {
                    throw new BRIDATOException(GenererMessageErreurMsal(innerEx));
                }

                throw new BRIDATOException(string.Format("La génération du token a échoué."));
            }
        }

        /// <summary>
        /// Points the four MSAL codes handled below at the setting to check; every branch ends the
        /// message with the raw ErrorCode in parentheses.
        /// </summary>
        private string GenererMessageErreurMsal(MsalException exception)
        {
            StringBuilder message = new StringBuilder("La génération du token a échoué. ");

            switch (exception.ErrorCode)
            {
                case MsalError.NoClientId:
                    message.AppendFormat("Vérifiez le paramètre ID client Microsoft ({0}).", exception.ErrorCode);
                    break;

                case MsalError.InvalidClient:
                    message.AppendFormat("Vérifiez le paramètre clé secrète client ({0}).", exception.ErrorCode);
                    break;

                case MsalError.InvalidRequest:
                    message.AppendFormat("Vérifiez le paramètre ID de locataire ({0}).", exception.ErrorCode);
                    break;

                case MsalError.UnauthorizedClient:
                    message.AppendFormat("Vérifiez les paramètres ID client Microsoft et ID de locataire ({0}).", exception.ErrorCode);
                    break;
                default:
                    string messageDetails = string.Empty;
                    if (!string.IsNullOrEmpty(exception.Message))
                    {
                        // For other codes, takes the first AADSTS identifier in the message up to
                        // the next colon: "AADSTS123: bad secret" gives "AADSTS123" and the suffix
                        // "(code - AADSTS123)"; with no colon after it there is no match.
                        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("AADSTS.*?(?=:)");
                        System.Text.RegularExpressions.Match match = regex.Match(exception.Message);
                        if (match.Success)
                        {
                            messageDetails = match.Value;
                        }
                    }

                    // Without a match the suffix is only the error code, for example
                    // "(some_code)".
                    if (!string.IsNullOrEmpty(messageDetails))
                    {
                        message.AppendFormat("({0} - {1})", exception.ErrorCode, messageDetails);
                    }
                    else
                    {
                        message.AppendFormat("({0})", exception.ErrorCode);
                    }
                    break;
            }

            return message.ToString();
        }

        /// <summary>
        /// Obtient le client Graph pour l'utilisateur
        /// </summary>
        /// <param name="accessToken">Token à utiliser : sinon celui du compte de connexion</param>
        /// <returns></returns>
        protected GraphServiceClient RecupererClient(string accessToken = "")
        {
            // A null or empty argument falls back to this object's token; a non-empty one builds a
            // separate client for that token and leaves the cached GraphClient untouched.
            if (string.IsNullOrEmpty(accessToken))
            {
                accessToken = _accessToken;
            }

            // The bearer provider asks TokenProvider for the token on each request and puts it in
            // the Authorization header; the same string comes back every time and is never
            // refreshed here.
            TokenProvider tokenProvider = new TokenProvider(accessToken);
            BaseBearerTokenAuthenticationProvider authenticationProvider = new BaseBearerTokenAuthenticationProvider(tokenProvider);

            IList<DelegatingHandler> handlers = GraphClientFactory.CreateDefaultHandlers();
            // LoggingHandler is added after the SDK's default middleware list.
            handlers.Add(new LoggingHandler());

            // OAUTH/MICROSOFT_GRAPH_URL : adresse de Microsoft Graph, par défaut le service réel
            string urlGraph = cnxDia?.parametresWeb?.getParam("OAUTH", "MICROSOFT_GRAPH_URL");
            // A blank parameter falls back to the public v1.0 endpoint; trailing slashes are
            // trimmed before the URL becomes the client's base address.
            if (string.IsNullOrWhiteSpace(urlGraph))
                urlGraph = "https://graph.microsoft.com/v1.0";
            // The final handler is a plain HttpClientHandler, so Graph requests do not pass
            // through the MSAL rerouting done by FabriqueHttpConnexion.
            return new GraphServiceClient(GraphClientFactory.Create(handlers, finalHandler: new HttpClientHandler()), authenticationProvider, urlGraph.TrimEnd('/'));
        }

        #region TokenProvider

        /// <summary>
        /// Gives Kiota a fixed token; the uri and context arguments are ignored, so the same token
        /// goes to any host the request targets.
        /// </summary>
        public class TokenProvider : IAccessTokenProvider
        {
            private readonly string _token;

            public TokenProvider(string token)
            {
                _token = token;
            }

            public Task<string> GetAuthorizationTokenAsync(Uri uri, Dictionary<string, object> additionalAuthenticationContext = null, CancellationToken cancellationToken = default)
            {
                return Task.FromResult(_token);
            }

            public AllowedHostsValidator AllowedHostsValidator { get; }
        }

        #endregion TokenProvider

        #region LoggingHandler

        /// <summary>
        /// Logs the method and full URI of each request under GED_PARTICIPATIVE_API, then passes it
        /// to the next handler and returns its response unchanged.
        /// </summary>
        public class LoggingHandler : DelegatingHandler
        {
            public LoggingHandler() : base()
            {
            }

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage httpRequest, CancellationToken cancellationToken)
            {
                HttpResponseMessage response = null;
                try
                {
                    BRIDATOLog.Log(BRIDATOEnumLogMetier.GED_PARTICIPATIVE_API, string.Format("{0} {1}", httpRequest.Method, httpRequest.RequestUri));

                    // Call the inner handler.
                    response = await base.SendAsync(httpRequest, cancellationToken);
                }
                catch
                {
                    if (response?.Content != null)
                    {
                        // Read the response to make sure we catch any possible exceptions before the API caller.
                        await response.Content.ReadAsByteArrayAsync();
                    }

                    // The bare throw rethrows the original exception with its stack trace, so the
                    // Graph caller sees the real failure.
                    throw;
                }
                return response;
            }
        }

        #endregion LoggingHandler

        /// <summary>
        /// Permet de récupérer les codes d'erreur issus du graph d'une exception.
        /// </summary>
        /// <param name="ex">Exception à analyser</param>
        /// <returns></returns>
        public string[] RecupererCodesErreurGraph(Exception ex)
        {
            List<string> detailsErreur = new List<string>();
            // Only ex.InnerException is checked, not ex itself; a non-OData cause gives an empty
            // array. Otherwise the top-level Graph code comes first, then the inner error's "code"
            // entry from AdditionalData when present, for example ["accessDenied", "x"].
            if (ex.InnerException != null && ex.InnerException is Microsoft.Graph.Models.ODataErrors.ODataError odataError)
            {
                detailsErreur.Add(odataError.Error.Code);

                Microsoft.Graph.Models.ODataErrors.InnerError innerError = odataError.Error.InnerError;
                if (innerError != null)
                {
                    if (innerError.AdditionalData.ContainsKey("code"))
                    {
                        detailsErreur.Add(innerError.AdditionalData["code"].ToString());
                    }
                }
            }
            return detailsErreur.ToArray();
        }
    }
}
