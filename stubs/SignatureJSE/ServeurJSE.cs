// Stand-in for the JSE e-signature service's REST API that BRIDATO.DiaClient.Metier.BRIDATOMetierJSE calls
// (base URL in PARAMETRE JSE/URL). 127.0.0.1 only. Everything is kept in memory.
// Set-up done outside DiaClient (the firm's subscription):
//   POST /clients  {client_id, client_secret}                 registers an application
//   POST /offices  (Basic client) {nom, membres:[emails]}     creates an office, returns {id}
// Application calls (HTTP Basic client_id:client_secret):
//   GET  /offices?email=<e>                                   offices where <e> is a member [{id, nom}]
//   GET  /oauth/authorize?client_id&state[&email&office_id]   the user's consent page; with email and office_id
//                                                             (the user's login and choice) the grant is recorded
//   POST /oauth/token  grant_type=authorization_code&code=<state> | grant_type=refresh_token&refresh_token=<r>
//                      -> {access_token, refresh_token, expires_in, office_id}; 400 authorization_pending
//   POST /oauth/revoke token=<refresh token>                  drops the token pair
// Office calls (Bearer access token, scoped to one office):
//   GET  /session                                             {office_id, email}
//   POST /transactions {type: signature|scellement, brouillon, reference, position, signataires, documents:[{nom, contenu}]}
//        -> {id, statut, documents:[{id, nom}]}; sealing is done at once (statut termine), signature waits
//        for every signer (en_cours), a draft stays brouillon. Batch over 20 MB: 413.
//   GET  /transactions/<id>                                   {id, type, statut, reference, signataires, documents}
//   GET  /transactions/<id>/documents/<did>                   the document's current content
// Signer's act (done by the signer at the service, not by DiaClient):
//   POST /transactions/<id>/signataires/<email>/signature     body = the signed PDF (becomes the documents' content
//                                                             when not empty); the last signer ends the transaction
//   POST /transactions/<id>/signataires/<email>/refus         the transaction is refused
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRIDATO.Stubs.SignatureJSE
{
    public sealed class ServeurJSE : IDisposable
    {
        public const long TailleMaxLot = 20971520;

        private class Office { public string Id, Nom, Client; public HashSet<string> Membres; }
        private class Paire { public string Acces, Renouvellement, Office, Email, Client; public DateTime Expiration; }
        private class Document { public string Id, Nom; public byte[] Contenu; }
        private class Transaction
        {
            public string Id, Office, Type, Statut, Reference;
            public JToken Position;
            public JArray Signataires;
            public HashSet<string> Signes = new HashSet<string>();
            public List<Document> Documents = new List<Document>();
        }

        private readonly HttpListener ecoute = new HttpListener();
        private readonly Dictionary<string, string> clients = new Dictionary<string, string>();
        private readonly Dictionary<string, Office> offices = new Dictionary<string, Office>();
        private readonly Dictionary<string, string> demandes = new Dictionary<string, string>(); // state -> client
        private readonly Dictionary<string, Paire> accords = new Dictionary<string, Paire>(); // state -> consent
        private readonly List<Paire> paires = new List<Paire>();
        private readonly Dictionary<string, Transaction> transactions = new Dictionary<string, Transaction>();
        private readonly object verrou = new object();

        /// <summary>Durée de vie d'un jeton d'accès</summary>
        public TimeSpan DureeJeton { get; set; } = TimeSpan.FromHours(1);
        public string Url { get; }

        public ServeurJSE(int port)
        {
            Url = "http://127.0.0.1:" + port + "/";
            ecoute.Prefixes.Add(Url);
            ecoute.Start();
            new Thread(Boucle) { IsBackground = true }.Start();
        }

        private void Boucle()
        {
            while (ecoute.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = ecoute.GetContext(); }
                catch { return; }
                try { lock (verrou) Traiter(ctx); }
                catch (Exception e) { try { Texte(ctx, 500, e.Message); } catch { } }
            }
        }

        private static byte[] Corps(HttpListenerContext ctx)
        {
            using (MemoryStream m = new MemoryStream()) { ctx.Request.InputStream.CopyTo(m); return m.ToArray(); }
        }

        private string Client(HttpListenerContext ctx)
        {
            string entete = ctx.Request.Headers["Authorization"] ?? "";
            if (!entete.StartsWith("Basic ")) return null;
            string[] cs = Encoding.UTF8.GetString(Convert.FromBase64String(entete.Substring(6))).Split(new[] { ':' }, 2);
            return cs.Length == 2 && clients.TryGetValue(cs[0], out string secret) && secret == cs[1] ? cs[0] : null;
        }

        private Paire Porteur(HttpListenerContext ctx)
        {
            string entete = ctx.Request.Headers["Authorization"] ?? "";
            if (!entete.StartsWith("Bearer ")) return null;
            string jeton = entete.Substring(7);
            return paires.FirstOrDefault(p => p.Acces == jeton && p.Expiration > DateTime.UtcNow);
        }

        private JObject Emettre(string office, string email, string client)
        {
            Paire p = new Paire { Acces = Guid.NewGuid().ToString("N"), Renouvellement = Guid.NewGuid().ToString("N"), Office = office, Email = email, Client = client, Expiration = DateTime.UtcNow + DureeJeton };
            paires.Add(p);
            return new JObject { ["access_token"] = p.Acces, ["refresh_token"] = p.Renouvellement, ["expires_in"] = (int)DureeJeton.TotalSeconds, ["token_type"] = "Bearer", ["office_id"] = office };
        }

        private void Traiter(HttpListenerContext ctx)
        {
            string[] p = ctx.Request.Url.AbsolutePath.Trim('/').Split('/');
            string m = ctx.Request.HttpMethod;
            var q = ctx.Request.QueryString;
            if (p[0] == "clients" && m == "POST")
            {
                JObject o = JObject.Parse(Encoding.UTF8.GetString(Corps(ctx)));
                string id = (string)o["client_id"], secret = (string)o["client_secret"];
                if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(secret)) { Texte(ctx, 400, "client_id et client_secret requis"); return; }
                if (clients.ContainsKey(id)) { Texte(ctx, 409, "client existant"); return; }
                clients[id] = secret;
                Json(ctx, 201, new JObject());
                return;
            }
            if (p[0] == "oauth" && p.Length == 2 && p[1] == "authorize" && m == "GET")
            {
                string client = q["client_id"], etat = q["state"];
                if (client == null || !clients.ContainsKey(client) || string.IsNullOrEmpty(etat)) { Texte(ctx, 400, "client_id ou state invalide"); return; }
                demandes[etat] = client;
                string email = q["email"], office = q["office_id"];
                if (string.IsNullOrEmpty(email) || string.IsNullOrEmpty(office))
                {
                    Repondre(ctx, 200, Encoding.UTF8.GetBytes("<html><body><form method='get'><input type='hidden' name='client_id' value='" + HttpUtility.HtmlAttributeEncode(client) +
                        "'/><input type='hidden' name='state' value='" + HttpUtility.HtmlAttributeEncode(etat) + "'/>Email <input name='email'/> Office <input name='office_id'/><button>Autoriser</button></form></body></html>"), "text/html; charset=utf-8");
                    return;
                }
                if (!offices.TryGetValue(office, out Office o) || o.Client != client || !o.Membres.Contains(email.ToLowerInvariant())) { Texte(ctx, 403, "office inconnu ou utilisateur non membre"); return; }
                // Consent is stored under the state, and the token call later takes that state as
                // its code. An OAuth 2.0 server instead issues a separate single-use code and
                // sends it to the client's redirect_uri, a step this stub leaves out.
                accords[etat] = new Paire { Office = office, Email = email.ToLowerInvariant(), Client = client };
                Repondre(ctx, 200, Encoding.UTF8.GetBytes("<html><body>Autorisation accordée pour " + HttpUtility.HtmlEncode(o.Nom) + "</body></html>"), "text/html; charset=utf-8");
                return;
            }
            string appli = Client(ctx);
            if (p[0] == "oauth" && p.Length == 2 && m == "POST")
            {
                if (appli == null) { Json(ctx, 401, new JObject { ["error"] = "invalid_client" }); return; }
                var f = HttpUtility.ParseQueryString(Encoding.UTF8.GetString(Corps(ctx)));
                if (p[1] == "token" && f["grant_type"] == "authorization_code")
                {
                    string code = f["code"] ?? "";
                    if (!demandes.TryGetValue(code, out string c) || c != appli) { Json(ctx, 400, new JObject { ["error"] = "invalid_grant" }); return; }
                    if (!accords.TryGetValue(code, out Paire a)) { Json(ctx, 400, new JObject { ["error"] = "authorization_pending" }); return; }
                    accords.Remove(code); demandes.Remove(code);
                    Json(ctx, 200, Emettre(a.Office, a.Email, appli));
                    return;
                }
                if (p[1] == "token" && f["grant_type"] == "refresh_token")
                {
                    Paire a = paires.FirstOrDefault(x => x.Renouvellement == f["refresh_token"] && x.Client == appli);
                    if (a == null) { Json(ctx, 400, new JObject { ["error"] = "invalid_grant" }); return; }
                    paires.Remove(a);
                    Json(ctx, 200, Emettre(a.Office, a.Email, appli));
                    return;
                }
                if (p[1] == "revoke")
                {
                    paires.RemoveAll(x => x.Renouvellement == f["token"] && x.Client == appli);
                    Json(ctx, 200, new JObject());
                    return;
                }
                Json(ctx, 400, new JObject { ["error"] = "unsupported_grant_type" });
                return;
            }
            if (p[0] == "offices" && p.Length == 1 && appli != null)
            {
                if (m == "POST")
                {
                    JObject o = JObject.Parse(Encoding.UTF8.GetString(Corps(ctx)));
                    Office of = new Office { Id = Guid.NewGuid().ToString("N").Substring(0, 12), Nom = (string)o["nom"] ?? "", Client = appli, Membres = new HashSet<string>((o["membres"] ?? new JArray()).Select(x => ((string)x).ToLowerInvariant())) };
                    offices[of.Id] = of;
                    Json(ctx, 201, new JObject { ["id"] = of.Id });
                    return;
                }
                string email = (q["email"] ?? "").ToLowerInvariant();
                Json(ctx, 200, new JArray(offices.Values.Where(o => o.Client == appli && o.Membres.Contains(email)).Select(o => new JObject { ["id"] = o.Id, ["nom"] = o.Nom })));
                return;
            }
            if (p[0] == "transactions" && p.Length == 5 && p[2] == "signataires" && m == "POST")
            {
                // the signer's act, at the service
                if (!transactions.TryGetValue(p[1], out Transaction t) || t.Statut != "en_cours") { Texte(ctx, 404, "transaction inconnue ou close"); return; }
                string email = Uri.UnescapeDataString(p[3]).ToLowerInvariant();
                if (!t.Signataires.Any(s => ((string)s["email"]).ToLowerInvariant() == email)) { Texte(ctx, 403, "signataire inconnu"); return; }
                if (p[4] == "refus") t.Statut = "refuse";
                else if (p[4] == "signature")
                {
                    byte[] signe = Corps(ctx);
                    if (signe.Length > 0) foreach (Document d in t.Documents) d.Contenu = signe;
                    t.Signes.Add(email);
                    if (t.Signes.Count == t.Signataires.Count) t.Statut = "termine";
                }
                Json(ctx, 200, Etat(t));
                return;
            }
            Paire porteur = Porteur(ctx);
            if (porteur == null) { Json(ctx, 401, new JObject { ["error"] = "invalid_token" }); return; }
            if (p[0] == "session" && m == "GET") { Json(ctx, 200, new JObject { ["office_id"] = porteur.Office, ["email"] = porteur.Email }); return; }
            if (p[0] == "transactions" && p.Length == 1 && m == "POST")
            {
                JObject o = JObject.Parse(Encoding.UTF8.GetString(Corps(ctx)));
                string type = (string)o["type"];
                JArray docs = (JArray)o["documents"] ?? new JArray(), sig = (JArray)o["signataires"] ?? new JArray();
                if (type != "signature" && type != "scellement") { Texte(ctx, 400, "type inconnu"); return; }
                if (docs.Count == 0) { Texte(ctx, 400, "aucun document"); return; }
                if (type == "signature" && sig.Count == 0) { Texte(ctx, 400, "aucun signataire"); return; }
                Transaction t = new Transaction { Id = Guid.NewGuid().ToString("N"), Office = porteur.Office, Type = type, Reference = (string)o["reference"] ?? "", Position = o["position"], Signataires = sig };
                foreach (JToken d in docs)
                    t.Documents.Add(new Document { Id = Guid.NewGuid().ToString("N").Substring(0, 16), Nom = (string)d["nom"], Contenu = Convert.FromBase64String((string)d["contenu"]) });
                if (t.Documents.Sum(d => (long)d.Contenu.Length) > TailleMaxLot) { Texte(ctx, 413, "lot trop volumineux"); return; }
                t.Statut = (bool?)o["brouillon"] == true ? "brouillon" : type == "scellement" ? "termine" : "en_cours";
                transactions[t.Id] = t;
                Json(ctx, 201, Etat(t));
                return;
            }
            if (p[0] == "transactions" && p.Length >= 2 && m == "GET")
            {
                if (!transactions.TryGetValue(p[1], out Transaction t) || t.Office != porteur.Office) { Texte(ctx, 404, "transaction inconnue"); return; }
                if (p.Length == 2) { Json(ctx, 200, Etat(t)); return; }
                Document d = p.Length == 4 && p[2] == "documents" ? t.Documents.FirstOrDefault(x => x.Id == p[3]) : null;
                if (d == null) { Texte(ctx, 404, "document inconnu"); return; }
                Repondre(ctx, 200, d.Contenu, "application/pdf");
                return;
            }
            Texte(ctx, 404, "inconnu");
        }

        private static JObject Etat(Transaction t) => new JObject
        {
            ["id"] = t.Id, ["type"] = t.Type, ["statut"] = t.Statut, ["reference"] = t.Reference, ["position"] = t.Position,
            ["signataires"] = t.Signataires, ["signes"] = new JArray(t.Signes),
            ["documents"] = new JArray(t.Documents.Select(d => new JObject { ["id"] = d.Id, ["nom"] = d.Nom, ["taille"] = d.Contenu.Length })),
        };

        private static void Json(HttpListenerContext ctx, int statut, JToken o) => Repondre(ctx, statut, Encoding.UTF8.GetBytes(o.ToString(Formatting.None)), "application/json; charset=utf-8");
        private static void Texte(HttpListenerContext ctx, int statut, string texte) => Repondre(ctx, statut, Encoding.UTF8.GetBytes(texte), "text/plain; charset=utf-8");

        private static void Repondre(HttpListenerContext ctx, int statut, byte[] octets, string type)
        {
            ctx.Response.StatusCode = statut;
            ctx.Response.ContentType = type;
            ctx.Response.OutputStream.Write(octets, 0, octets.Length);
            ctx.Response.Close();
        }

        public void Dispose()
        {
            try { ecoute.Stop(); ecoute.Close(); } catch { }
        }

        /// <summary>SignatureJSE.exe [port] : sert jusqu'à Entrée (port 8093 par défaut).</summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8093;
            using (ServeurJSE s = new ServeurJSE(port))
            {
                Console.WriteLine("JSE (stand-in) sur " + s.Url + " ; Entrée pour arrêter");
                Console.ReadLine();
            }
        }
    }
}
