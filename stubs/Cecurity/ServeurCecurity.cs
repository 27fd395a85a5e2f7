// Stand-in for the Cecurity electronic-archiving ("coffre-fort") web service that
// BRIDATO.DiaClient.Metier.BRIDATOMetierCecurity calls (base URL in PARAMETRE CECURITY/URL). 127.0.0.1 only.
// Accounts use HTTP Basic authentication.
//   POST /comptes                {compte, motDePasse}   opens an account (the subscription, done outside DiaClient)
//   GET  /session                (auth)                 200 if the credentials are valid, 401 otherwise
//   POST /archives?nom=<nom>     (auth, body = file)    archives the file, returns {id, empreinte (SHA-256), date}
//   GET  /archives/<id>/document (auth)                 the archived file as deposited
//   GET  /archives/<id>/attestation (auth)             deposit certificate: JSON {id, nom, empreinte, date, compte}
// An archive is only visible to the account that deposited it. Kept in memory; nothing is ever deleted.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRIDATO.Stubs.Cecurity
{
    public sealed class ServeurCecurity : IDisposable
    {
        private class Archive
        {
            public string Id, Nom, Empreinte, Date, Compte;
            public byte[] Contenu;
        }

        private readonly HttpListener ecoute = new HttpListener();
        private readonly Dictionary<string, string> comptes = new Dictionary<string, string>();
        private readonly Dictionary<string, Archive> archives = new Dictionary<string, Archive>();
        private readonly object verrou = new object();

        public string Url { get; }

        public ServeurCecurity(int port)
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
                try { Traiter(ctx); }
                catch (Exception e) { Repondre(ctx, 500, Encoding.UTF8.GetBytes(e.Message), "text/plain"); }
            }
        }

        private static byte[] Corps(HttpListenerContext ctx)
        {
            using (MemoryStream m = new MemoryStream()) { ctx.Request.InputStream.CopyTo(m); return m.ToArray(); }
        }

        private string Authentifier(HttpListenerContext ctx)
        {
            string entete = ctx.Request.Headers["Authorization"] ?? "";
            if (!entete.StartsWith("Basic ")) return null;
            string[] cm = Encoding.UTF8.GetString(Convert.FromBase64String(entete.Substring(6))).Split(new[] { ':' }, 2);
            lock (verrou)
                return cm.Length == 2 && comptes.TryGetValue(cm[0], out string mdp) && mdp == cm[1] ? cm[0] : null;
        }

        private void Traiter(HttpListenerContext ctx)
        {
            string[] p = ctx.Request.Url.AbsolutePath.Trim('/').Split('/');
            string methode = ctx.Request.HttpMethod;
            if (p[0] == "comptes" && p.Length == 1 && methode == "POST")
            {
                JObject o = JObject.Parse(Encoding.UTF8.GetString(Corps(ctx)));
                string compte = (string)o["compte"], mdp = (string)o["motDePasse"];
                if (string.IsNullOrEmpty(compte) || string.IsNullOrEmpty(mdp)) { Texte(ctx, 400, "compte et motDePasse requis"); return; }
                lock (verrou)
                {
                    if (comptes.ContainsKey(compte)) { Texte(ctx, 409, "compte existant"); return; }
                    comptes[compte] = mdp;
                }
                Texte(ctx, 201, "{}");
                return;
            }
            string titulaire = Authentifier(ctx);
            if (titulaire == null) { Texte(ctx, 401, "identifiants refusés"); return; }
            if (p[0] == "session" && p.Length == 1 && methode == "GET") { Texte(ctx, 200, "{\"compte\":" + JsonConvert.ToString(titulaire) + "}"); return; }
            if (p[0] == "archives" && p.Length == 1 && methode == "POST")
            {
                byte[] contenu = Corps(ctx);
                string nom = ctx.Request.QueryString["nom"];
                if (string.IsNullOrEmpty(nom) || contenu.Length == 0) { Texte(ctx, 400, "nom et contenu requis"); return; }
                Archive a = new Archive
                {
                    Id = Guid.NewGuid().ToString("N"),
                    Nom = nom,
                    Contenu = contenu,
                    Compte = titulaire,
                    Date = DateTime.UtcNow.ToString("o"),
                };
                using (SHA256 sha = SHA256.Create()) a.Empreinte = BitConverter.ToString(sha.ComputeHash(contenu)).Replace("-", "");
                lock (verrou) archives[a.Id] = a;
                Texte(ctx, 201, JsonConvert.SerializeObject(new { id = a.Id, empreinte = a.Empreinte, date = a.Date }));
                return;
            }
            if (p[0] == "archives" && p.Length == 3 && methode == "GET")
            {
                Archive a;
                lock (verrou) archives.TryGetValue(p[1], out a);
                if (a == null || a.Compte != titulaire) { Texte(ctx, 404, "archive inconnue"); return; }
                if (p[2] == "document") { Repondre(ctx, 200, a.Contenu, "application/octet-stream"); return; }
                if (p[2] == "attestation")
                {
                    Texte(ctx, 200, JsonConvert.SerializeObject(new { id = a.Id, nom = a.Nom, empreinte = a.Empreinte, date = a.Date, compte = a.Compte }));
                    return;
                }
            }
            Texte(ctx, 404, "inconnu");
        }

        private static void Texte(HttpListenerContext ctx, int statut, string texte) => Repondre(ctx, statut, Encoding.UTF8.GetBytes(texte), "application/json; charset=utf-8");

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

        /// <summary>Cecurity.exe [port] : sert jusqu'à Entrée (port 8092 par défaut).</summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8092;
            using (ServeurCecurity s = new ServeurCecurity(port))
            {
                Console.WriteLine("Cecurity (stand-in) sur " + s.Url + " ; Entrée pour arrêter");
                Console.ReadLine();
            }
        }
    }
}
