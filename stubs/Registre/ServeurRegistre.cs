// Stand-in for the OpenDataSoft SIRENE company register (public.opendatasoft.com, dataset
// economicref-france-sirene-v3, API Explore v2.1) used by BRIDATO.Util.BRIDATORecupInfoDossier.
// Listens on 127.0.0.1 only. It holds the establishments given to it (a JSON file at start-up and/or
// POST /records) and answers GET .../records?where=...&limit=... by searching them, with the subset of
// ODSQL the client sends: champ="v", champ in ("a","b"), search(champ,"texte"), joined by "and".
// Point the client at it with BRIDATO_URL_OPENDATASOFT=http://127.0.0.1:<port> (or BRIDATORecupInfoDossier.UrlApi).
// Start: mono BRIDATO.Stub.Registre.exe [port] [etablissements.json]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace BRIDATO.Stub.Registre
{
    public sealed class ServeurRegistre : IDisposable
    {
        private readonly HttpListener ecoute = new HttpListener();
        private readonly List<JObject> etablissements = new List<JObject>();
        private readonly Thread fil;
        public int Port { get; }
        public string Url => "http://127.0.0.1:" + Port;

        public ServeurRegistre(int port = 0)
        {
            Port = port == 0 ? PortLibre() : port;
            ecoute.Prefixes.Add(Url + "/");
            ecoute.Start();
            fil = new Thread(Boucle) { IsBackground = true };
            fil.Start();
        }

        private static int PortLibre()
        {
            var l = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int p = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return p;
        }

        public void Ajouter(JObject etablissement)
        {
            lock (etablissements) etablissements.Add(etablissement);
        }

        private void Boucle()
        {
            while (ecoute.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = ecoute.GetContext(); } catch { return; }
                try { Traiter(ctx); }
                catch (Exception e) { Repondre(ctx, 400, new JObject { ["error_code"] = "ODSQLError", ["message"] = e.Message }); }
            }
        }

        private void Traiter(HttpListenerContext ctx)
        {
            string chemin = ctx.Request.Url.AbsolutePath;
            // Any path ending in /records is served, whatever dataset it names, whereas the real
            // Explore API answers 404 for an unknown dataset.
            if (!chemin.EndsWith("/records"))
            {
                Repondre(ctx, 404, new JObject { ["message"] = "inconnu : " + chemin });
                return;
            }
            // Adding records by POST exists only in this stub; the real records endpoint is
            // read-only.
            if (ctx.Request.HttpMethod == "POST")
            {
                using (var lecteur = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
                {
                    JToken corps = JToken.Parse(lecteur.ReadToEnd());
                    foreach (JObject o in corps is JArray a ? a.OfType<JObject>() : new[] { (JObject)corps })
                        Ajouter(o);
                }
                Repondre(ctx, 200, new JObject { ["total_count"] = etablissements.Count });
                return;
            }
            string where = ctx.Request.QueryString["where"] ?? "";
            // Only where and limit are read here: offset, select and order_by are ignored, and
            // limit has no ceiling, while the real API rejects a limit above 100.
            int limite = int.TryParse(ctx.Request.QueryString["limit"], out int l) ? l : 10;
            List<Func<JObject, bool>> conditions = Regex.Split(where, @"\s+and\s+(?=(?:[^""]*""[^""]*"")*[^""]*$)", RegexOptions.IgnoreCase)
                .Where(c => c.Trim().Length > 0).Select(Condition).ToList();
            List<JObject> trouves;
            lock (etablissements) trouves = etablissements.Where(e => conditions.All(c => c(e))).ToList();
            Repondre(ctx, 200, new JObject { ["total_count"] = trouves.Count, ["results"] = new JArray(trouves.Take(limite)) });
        }

        private static string Texte(string litteral) => litteral.Trim().Trim('"').Replace("\\\"", "\"").Replace("\\\\", "\\");
        private static string Valeur(JObject e, string champ) => e[champ]?.ToString() ?? "";

        private static Func<JObject, bool> Condition(string c)
        {
            c = c.Trim();
            Match m;
            if ((m = Regex.Match(c, @"^(\w+)\s*=\s*("".*"")$")).Success)
            {
                string champ = m.Groups[1].Value, v = Texte(m.Groups[2].Value);
                return e => string.Equals(Valeur(e, champ), v, StringComparison.OrdinalIgnoreCase);
            }
            if ((m = Regex.Match(c, @"^(\w+)\s+in\s*\((.*)\)$", RegexOptions.IgnoreCase)).Success)
            {
                string champ = m.Groups[1].Value;
                HashSet<string> vs = new HashSet<string>(Regex.Matches(m.Groups[2].Value, @"""(?:[^""\\]|\\.)*""").Cast<Match>().Select(x => Texte(x.Value)));
                return e => vs.Contains(Valeur(e, champ));
            }
            if ((m = Regex.Match(c, @"^search\((\w+)\s*,\s*("".*"")\)$", RegexOptions.IgnoreCase)).Success)
            {
                string champ = m.Groups[1].Value, v = Texte(m.Groups[2].Value);
                return e => Valeur(e, champ).IndexOf(v, StringComparison.OrdinalIgnoreCase) >= 0;
            }
            throw new ArgumentException("Condition non reconnue : " + c);
        }

        private static void Repondre(HttpListenerContext ctx, int code, JObject corps)
        {
            byte[] octets = Encoding.UTF8.GetBytes(corps.ToString());
            ctx.Response.StatusCode = code;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.OutputStream.Write(octets, 0, octets.Length);
            ctx.Response.Close();
        }

        public void Dispose()
        {
            try { ecoute.Stop(); ecoute.Close(); } catch { }
        }

        public static void Main(string[] args)
        {
            using (var s = new ServeurRegistre(args.Length > 0 ? int.Parse(args[0]) : 8790))
            {
                if (args.Length > 1)
                {
                    JToken t = JToken.Parse(File.ReadAllText(args[1]));
                    foreach (JObject o in t is JArray a ? a.OfType<JObject>() : new[] { (JObject)t }) s.Ajouter(o);
                }
                Console.WriteLine("Registre des entreprises (stand-in) sur " + s.Url);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
