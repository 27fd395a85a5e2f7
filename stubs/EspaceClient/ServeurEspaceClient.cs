// Stand-in for the vendor's customer-space web service ("espace client") that DiaClient installations push
// their data to (BRIDATO.Util.BRIDATOInformationClient, URL in PARAMETRE ESPACE_CLIENT/URL). Listens on
// 127.0.0.1 only. POST /installations/<id> with {baseDonnees, hote, numeroClient, numeroContrat, rubriques{}}
// stores the installation and merges its rubriques with those already received; GET /installations/<id>
// returns what is stored (404 if nothing); GET /installations lists the ids. Kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRIDATO.Stubs.EspaceClient
{
    public sealed class ServeurEspaceClient : IDisposable
    {
        private readonly HttpListener ecoute = new HttpListener();
        private readonly Dictionary<string, JObject> installations = new Dictionary<string, JObject>();
        private readonly Thread fil;

        /// <summary>Adresse de base, à mettre dans ESPACE_CLIENT/URL.</summary>
        public string Url { get; }

        public ServeurEspaceClient(int port)
        {
            Url = "http://127.0.0.1:" + port + "/";
            ecoute.Prefixes.Add(Url);
            ecoute.Start();
            fil = new Thread(Boucle) { IsBackground = true };
            fil.Start();
        }

        private void Boucle()
        {
            while (ecoute.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = ecoute.GetContext(); }
                catch { return; }
                try { Traiter(ctx); }
                catch (Exception e) { Repondre(ctx, 500, e.Message); }
            }
        }

        private void Traiter(HttpListenerContext ctx)
        {
            string[] parties = ctx.Request.Url.AbsolutePath.Trim('/').Split('/');
            if (parties[0] != "installations" || parties.Length > 2) { Repondre(ctx, 404, "inconnu"); return; }
            if (parties.Length == 1)
            {
                lock (installations) Repondre(ctx, 200, JsonConvert.SerializeObject(installations.Keys.ToArray()));
                return;
            }
            string id = Uri.UnescapeDataString(parties[1]);
            if (ctx.Request.HttpMethod == "GET")
            {
                lock (installations)
                {
                    if (installations.TryGetValue(id, out JObject inst)) Repondre(ctx, 200, inst.ToString(Formatting.None));
                    else Repondre(ctx, 404, "installation inconnue");
                }
                return;
            }
            if (ctx.Request.HttpMethod != "POST") { Repondre(ctx, 405, "méthode refusée"); return; }
            string corps;
            using (StreamReader r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8)) corps = r.ReadToEnd();
            JObject recu;
            try { recu = JObject.Parse(corps); }
            catch (JsonException) { Repondre(ctx, 400, "JSON invalide"); return; }
            lock (installations)
            {
                if (!installations.TryGetValue(id, out JObject inst))
                    installations[id] = inst = new JObject { ["rubriques"] = new JObject() };
                foreach (string champ in new[] { "baseDonnees", "hote", "numeroClient", "numeroContrat" })
                    if (recu[champ] != null) inst[champ] = recu[champ];
                if (recu["rubriques"] is JObject rub)
                    foreach (JProperty p in rub.Properties()) ((JObject)inst["rubriques"])[p.Name] = p.Value;
                inst["derniereMiseAJour"] = DateTime.UtcNow.ToString("o");
            }
            Repondre(ctx, 200, "{}");
        }

        private static void Repondre(HttpListenerContext ctx, int statut, string texte)
        {
            byte[] octets = Encoding.UTF8.GetBytes(texte);
            ctx.Response.StatusCode = statut;
            ctx.Response.ContentType = "application/json; charset=utf-8";
            ctx.Response.OutputStream.Write(octets, 0, octets.Length);
            ctx.Response.Close();
        }

        public void Dispose()
        {
            try { ecoute.Stop(); ecoute.Close(); } catch { }
        }

        /// <summary>EspaceClient.exe [port] : sert jusqu'à Entrée (port 8091 par défaut).</summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8091;
            using (ServeurEspaceClient s = new ServeurEspaceClient(port))
            {
                Console.WriteLine("Espace client (stand-in) sur " + s.Url + " ; Entrée pour arrêter");
                Console.ReadLine();
            }
        }
    }
}
