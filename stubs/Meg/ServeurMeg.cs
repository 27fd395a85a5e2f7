// Stand-in for the MEG ("Mon Expert en Gestion") REST web service used by BRIDATO.DiaClient.Metier.BRIDATOMetierMeg.
// Listens on 127.0.0.1 only and keeps everything in memory:
//   POST /api/auth {"token"}                      -> {"access_token"} when the token is one of the firm keys it was given
//   GET|POST /api/entreprises[?siren=]            -> list or create companies (every other call needs "Authorization: Bearer <access_token>")
//   GET|PUT /api/entreprises/{id}                 -> read or replace a company (404 if unknown)
//   GET|POST /api/entreprises/{id}/sites          -> list or add the sites (business units) of a company
//   POST /api/sso {"email"}                       -> {"url"} : a one-time sign-on address /sso/{ticket}
//   GET /sso/{ticket}                             -> {"email"} the ticket was issued for (then forgotten)
// Point the client at it with the PARAMETRE rows MEG/URL = http://127.0.0.1:<port> and MEG/TOKEN = one of the keys.
// Start: mono BRIDATO.Stub.Meg.exe [port] [key ...]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace BRIDATO.Stub.Meg
{
    public sealed class ServeurMeg : IDisposable
    {
        private readonly HttpListener ecoute = new HttpListener();
        private readonly Thread fil;
        private readonly object verrou = new object();
        private readonly HashSet<string> cles = new HashSet<string>();
        private readonly HashSet<string> sessions = new HashSet<string>();
        private readonly Dictionary<int, JObject> entreprises = new Dictionary<int, JObject>();
        private readonly Dictionary<int, List<JObject>> sites = new Dictionary<int, List<JObject>>();
        private readonly Dictionary<string, string> tickets = new Dictionary<string, string>();
        private int prochainId = 1, prochainSite = 1;

        public int Port { get; }
        public string Url => "http://127.0.0.1:" + Port;

        public ServeurMeg(int port = 0, params string[] clesCabinet)
        {
            foreach (string c in clesCabinet ?? new string[0]) cles.Add(c);
            Port = port == 0 ? PortLibre() : port;
            ecoute.Prefixes.Add(Url + "/");
            ecoute.Start();
            fil = new Thread(Boucle) { IsBackground = true };
            fil.Start();
        }

        /// <summary>A copy of the company stored under this id, as last sent (null if unknown).</summary>
        public JObject Entreprise(int id) { lock (verrou) return entreprises.TryGetValue(id, out JObject e) ? (JObject)e.DeepClone() : null; }

        /// <summary>Number of companies stored.</summary>
        public int NombreEntreprises { get { lock (verrou) return entreprises.Count; } }

        /// <summary>Accepts one more firm API key.</summary>
        public void AjouterCle(string cle) { lock (verrou) cles.Add(cle); }

        private static int PortLibre()
        {
            var l = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int p = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return p;
        }

        private void Boucle()
        {
            while (ecoute.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = ecoute.GetContext(); } catch { return; }
                try { lock (verrou) Traiter(ctx); }
                catch (Exception e) { Repondre(ctx, 400, new JObject { ["message"] = e.Message }); }
            }
        }

        private static JObject Corps(HttpListenerContext ctx)
        {
            using (var lecteur = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
            {
                string s = lecteur.ReadToEnd();
                return string.IsNullOrWhiteSpace(s) ? new JObject() : JObject.Parse(s);
            }
        }

        private void Traiter(HttpListenerContext ctx)
        {
            string methode = ctx.Request.HttpMethod;
            string[] p = ctx.Request.Url.AbsolutePath.Trim('/').Split('/');
            if (p.Length == 2 && p[0] == "sso" && methode == "GET")
            {
                if (!tickets.TryGetValue(p[1], out string email)) { Repondre(ctx, 404, new JObject { ["message"] = "ticket inconnu" }); return; }
                tickets.Remove(p[1]);
                Repondre(ctx, 200, new JObject { ["email"] = email });
                return;
            }
            if (p.Length == 2 && p[0] == "api" && p[1] == "auth" && methode == "POST")
            {
                string cle = (string)Corps(ctx)["token"] ?? "";
                if (!cles.Contains(cle)) { Repondre(ctx, 401, new JObject { ["message"] = "clé refusée" }); return; }
                string jeton = Guid.NewGuid().ToString("N");
                sessions.Add(jeton);
                Repondre(ctx, 200, new JObject { ["access_token"] = jeton });
                return;
            }
            string auth = ctx.Request.Headers["Authorization"] ?? "";
            if (!auth.StartsWith("Bearer ") || !sessions.Contains(auth.Substring(7))) { Repondre(ctx, 401, new JObject { ["message"] = "non authentifié" }); return; }
            if (p.Length < 2 || p[0] != "api") { Repondre(ctx, 404, new JObject { ["message"] = "inconnu" }); return; }
            if (p[1] == "sso" && p.Length == 2 && methode == "POST")
            {
                string email = (string)Corps(ctx)["email"];
                if (string.IsNullOrEmpty(email)) { Repondre(ctx, 400, new JObject { ["message"] = "email obligatoire" }); return; }
                string ticket = Guid.NewGuid().ToString("N");
                tickets[ticket] = email;
                Repondre(ctx, 200, new JObject { ["url"] = Url + "/sso/" + ticket });
                return;
            }
            if (p[1] != "entreprises") { Repondre(ctx, 404, new JObject { ["message"] = "inconnu" }); return; }
            if (p.Length == 2)
            {
                if (methode == "POST")
                {
                    JObject e = Corps(ctx);
                    e["id"] = prochainId++;
                    entreprises[(int)e["id"]] = e;
                    sites[(int)e["id"]] = new List<JObject>();
                    Repondre(ctx, 201, e);
                    return;
                }
                string siren = ctx.Request.QueryString["siren"];
                Repondre(ctx, 200, new JArray(entreprises.Values.Where(e => siren == null || (string)e["siren"] == siren)));
                return;
            }
            if (!int.TryParse(p[2], out int id) || !entreprises.ContainsKey(id)) { Repondre(ctx, 404, new JObject { ["message"] = "entreprise inconnue" }); return; }
            if (p.Length == 3)
            {
                if (methode == "PUT")
                {
                    JObject e = Corps(ctx);
                    e["id"] = id;
                    entreprises[id] = e;
                }
                Repondre(ctx, 200, entreprises[id]);
                return;
            }
            if (p.Length == 4 && p[3] == "sites")
            {
                if (methode == "POST")
                {
                    JObject s = Corps(ctx);
                    s["id"] = prochainSite++;
                    sites[id].Add(s);
                    Repondre(ctx, 201, s);
                    return;
                }
                Repondre(ctx, 200, new JArray(sites[id]));
                return;
            }
            Repondre(ctx, 404, new JObject { ["message"] = "inconnu" });
        }

        private static void Repondre(HttpListenerContext ctx, int code, JToken corps)
        {
            byte[] octets = Encoding.UTF8.GetBytes(corps.ToString());
            ctx.Response.StatusCode = code;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.ContentLength64 = octets.Length;
            ctx.Response.OutputStream.Write(octets, 0, octets.Length);
            ctx.Response.Close();
        }

        public void Dispose()
        {
            try { ecoute.Stop(); ecoute.Close(); } catch { }
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 0;
            using (ServeurMeg s = new ServeurMeg(port, args.Skip(1).ToArray()))
            {
                Console.WriteLine("MEG stand-in on " + s.Url);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
