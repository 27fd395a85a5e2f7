// Stand-in for Microsoft Graph v1.0 as used by BRIDATO.DiaClient.Gestion.BRIDATOMicrosoftGraph /
// BRIDATOMoteurStockageSharepoint (SharePoint document library) and BRIDATOMetierPlanning (Teams meeting).
// Listens on 127.0.0.1 only, keeps everything in memory. Base URL to give the client: <Url>/v1.0
// (PARAMETRE row OAUTH/MICROSOFT_GRAPH_URL). Every call needs "Authorization: Bearer <token>" with one of the
// tokens it was given (401 InvalidAuthenticationToken otherwise). Errors are Graph OData errors {"error":{code,message}}.
//   GET  /sites/{domain}.sharepoint.com:/sites/{name}          site added by AjouterSite or site:{domain}/{name} (404 itemNotFound otherwise)
//   GET  /sites/{siteId}/drive                                 its document library
//   GET|DELETE /drives/{d}/items/{id|root}                     item (parentReference.path "/drive/root:/a/b"), delete recursively
//   GET|POST /drives/{d}/items/{id}/children                   list, create a folder (conflictBehavior replace)
//   GET  /drives/{d}/root:/{path}:/children                    list by path
//   PUT  /drives/{d}/root:/{path}:/content, GET /drives/{d}/items/{id}/content   store (folders made on the way) / read bytes
//   POST /drives/{d}/root:/{path}:/createUploadSession ; PUT /upload/{session} (Content-Range) slices, last one stores the file
//   POST /drives/{d}/items/{id}/createLink|invite|preview ; GET /drives/{d}/items/{id}/permissions ; DELETE .../permissions/{p}
//   GET  /liens/{permission} and /apercu/{item}                serve the shared file's bytes (the link opens the document)
//   POST /$batch                                               runs each step here, answers their statuses
//   POST /users/{user}/onlineMeetings                          stores the meeting, answers joinWebUrl = <Url>/reunions/{id}
//   GET  /common/discovery/instance, POST /{tenant}/oauth2/v2.0/token   sign-in stand-in (OAUTH/MICROSOFT_LOGIN_URL = <Url>):
//        client credentials of an application added by AjouterApplication give a new accepted token (401 invalid_client otherwise)
// Start: mono BRIDATO.Stub.Graph.exe [port] [token | client:secret | site:domain/name ...]   (in tests: new ServeurGraph(0, "jeton"))
//        site:{domain}/{name} is the site of OAUTH/MICROSOFT_TENANT_NAME / MICROSOFT_TENANT_SITE, e.g. site:cabinet/ged
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace BRIDATO.Stub.Graph
{
    public sealed class ServeurGraph : IDisposable
    {
        private sealed class Element
        {
            public string Id, Nom, Parent, Drive;
            public bool Dossier;
            public byte[] Contenu = new byte[0];
            public readonly List<JObject> Permissions = new List<JObject>();
        }

        private sealed class ErreurGraph : Exception
        {
            public readonly int Statut; public readonly string Code;
            public ErreurGraph(int statut, string code, string message) : base(message) { Statut = statut; Code = code; }
        }

        private readonly HttpListener ecoute = new HttpListener();
        private readonly Thread fil;
        private readonly object verrou = new object();
        private readonly HashSet<string> jetons = new HashSet<string>();
        private readonly Dictionary<string, string> applications = new Dictionary<string, string>();
        private readonly Dictionary<string, JObject> sites = new Dictionary<string, JObject>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, string> racines = new Dictionary<string, string>();   // drive -> root item id
        private readonly Dictionary<string, Element> elements = new Dictionary<string, Element>();
        private readonly Dictionary<string, Tuple<string, string, MemoryStream>> sessions = new Dictionary<string, Tuple<string, string, MemoryStream>>();
        private readonly List<JObject> reunions = new List<JObject>();
        private int compteur;

        public int Port { get; }
        public string Url => "http://127.0.0.1:" + Port;
        /// <summary>Base URL of the Graph client (OAUTH/MICROSOFT_GRAPH_URL)</summary>
        public string UrlGraph => Url + "/v1.0";

        public ServeurGraph(int port = 0, params string[] jetonsAcceptes)
        {
            foreach (string j in jetonsAcceptes ?? new string[0]) jetons.Add(j);
            Port = port == 0 ? PortLibre() : port;
            ecoute.Prefixes.Add(Url + "/");
            ecoute.Start();
            fil = new Thread(Boucle) { IsBackground = true };
            fil.Start();
        }

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
            using (var s = new ServeurGraph(port, args.Skip(1).Where(a => !a.Contains(':')).ToArray()))
            {
                foreach (string a in args.Skip(1).Where(a => a.Contains(':')))
                    if (a.StartsWith("site:")) s.AjouterSite(a.Substring(5, a.IndexOf('/') - 5), a.Substring(a.IndexOf('/') + 1));
                    else s.AjouterApplication(a.Substring(0, a.IndexOf(':')), a.Substring(a.IndexOf(':') + 1));
                Console.WriteLine("Microsoft Graph stand-in on " + s.UrlGraph);
                Thread.Sleep(Timeout.Infinite);
            }
        }

        /// <summary>Declares an application (client credentials) of the sign-in stand-in</summary>
        public void AjouterApplication(string idClient, string secret)
        {
            lock (verrou) applications[idClient] = secret;
        }

        /// <summary>Sign-in stand-in: instance discovery, and a token for a declared application (client credentials)</summary>
        private Reponse Connexion(string chemin, byte[] corps)
        {
            if (chemin.EndsWith("/discovery/instance"))
                return new Reponse { Json = new JObject { ["tenant_discovery_endpoint"] = Url + "/common/v2.0/.well-known/openid-configuration", ["api-version"] = "1.1",
                    ["metadata"] = new JArray(new JObject { ["preferred_network"] = "login.microsoftonline.com", ["preferred_cache"] = "login.windows.net", ["aliases"] = new JArray("login.microsoftonline.com", "login.windows.net") }) } };
            var form = Encoding.UTF8.GetString(corps).Split('&').Select(c => c.Split(new[] { '=' }, 2))
                .ToDictionary(c => Uri.UnescapeDataString(c[0]), c => c.Length > 1 ? Uri.UnescapeDataString(c[1].Replace('+', ' ')) : "");
            form.TryGetValue("client_id", out string client);
            form.TryGetValue("client_secret", out string donne);
            // Graph's sign-in differs here in two ways. The tenant segment of the path and the
            // scope field are never read, whereas the v2.0 token endpoint requires a scope for the
            // client credentials grant and rejects unknown tenants.
            if (!form.TryGetValue("grant_type", out string type) || type != "client_credentials" || !applications.TryGetValue(client ?? "", out string secret) || secret != donne)
                return new Reponse { Statut = 401, Json = new JObject { ["error"] = "invalid_client", ["error_description"] = "AADSTS7000215: Invalid client secret provided." } };
            string jeton = Guid.NewGuid().ToString("N");
            // A token issued here stays accepted until the server stops. The expires_in value is
            // only reported, whereas Graph stops accepting an access token once it has expired.
            jetons.Add(jeton);
            return new Reponse { Json = new JObject { ["token_type"] = "Bearer", ["expires_in"] = 3599, ["access_token"] = jeton } };
        }

        /// <summary>Declares a SharePoint team site {domain}.sharepoint.com/sites/{name} with an empty library</summary>
        public void AjouterSite(string domaine, string nom)
        {
            lock (verrou)
            {
                string id = "site-" + (++compteur), drive = "drive-" + compteur, racine = "racine-" + compteur;
                sites[domaine + ".sharepoint.com:/sites/" + nom] = new JObject { ["id"] = id, ["name"] = nom, ["webUrl"] = "https://" + domaine + ".sharepoint.com/sites/" + nom };
                sites[id] = sites[domaine + ".sharepoint.com:/sites/" + nom];
                sites[id]["drive"] = drive;
                racines[drive] = racine;
                elements[racine] = new Element { Id = racine, Nom = "root", Dossier = true, Drive = drive };
            }
        }

        /// <summary>Bytes of the file at this path of any library ("GED/ABC/12/doc.txt"), null if absent</summary>
        public byte[] Fichier(string chemin)
        {
            lock (verrou)
            {
                foreach (string racine in racines.Values)
                {
                    Element e = ParChemin(racine, chemin, false);
                    if (e != null && !e.Dossier) return e.Contenu.ToArray();
                }
                return null;
            }
        }

        /// <summary>Paths of every stored item</summary>
        public string[] Chemins { get { lock (verrou) return elements.Values.Where(e => e.Parent != null).Select(Chemin).OrderBy(c => c).ToArray(); } }

        /// <summary>Online meetings created, as sent (plus id and joinWebUrl)</summary>
        public JObject[] Reunions { get { lock (verrou) return reunions.Select(r => (JObject)r.DeepClone()).ToArray(); } }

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
                ThreadPool.QueueUserWorkItem(_ => Servir(ctx));
            }
        }

        private void Servir(HttpListenerContext ctx)
        {
            try
            {
                byte[] corps;
                using (var ms = new MemoryStream()) { ctx.Request.InputStream.CopyTo(ms); corps = ms.ToArray(); }
                string brut = ctx.Request.Url.AbsolutePath;
                Reponse r;
                lock (verrou)
                {
                    if (brut.EndsWith("/oauth2/v2.0/token") || brut.EndsWith("/discovery/instance"))
                        r = Connexion(brut, corps);
                    else
                    {
                        if (!brut.StartsWith("/upload/") && !brut.StartsWith("/liens/") && !brut.StartsWith("/apercu/"))
                        {
                            string auth = ctx.Request.Headers["Authorization"] ?? "";
                            // Graph validates a signed JWT access token. This stub only looks the
                            // bearer string up in its set, so any string passed to the constructor
                            // or issued by Connexion is accepted.
                            if (!auth.StartsWith("Bearer ") || !jetons.Contains(auth.Substring(7)))
                                throw new ErreurGraph(401, "InvalidAuthenticationToken", "Access token is empty or invalid.");
                        }
                        r = Traiter(ctx.Request.HttpMethod, brut, corps, ctx.Request.Headers["Content-Range"]);
                    }
                }
                Ecrire(ctx, r);
            }
            catch (ErreurGraph e) { Ecrire(ctx, Erreur(e)); }
            catch (Exception e) { Ecrire(ctx, Erreur(new ErreurGraph(400, "invalidRequest", e.Message))); }
        }

        private sealed class Reponse
        {
            public int Statut = 200; public JToken Json; public byte[] Octets;
        }

        private static Reponse Erreur(ErreurGraph e) => new Reponse { Statut = e.Statut, Json = new JObject { ["error"] = new JObject { ["code"] = e.Code, ["message"] = e.Message } } };

        private static void Ecrire(HttpListenerContext ctx, Reponse r)
        {
            try
            {
                ctx.Response.StatusCode = r.Statut;
                byte[] b = r.Octets;
                if (b != null) ctx.Response.ContentType = "application/octet-stream";
                else if (r.Json != null) { ctx.Response.ContentType = "application/json"; b = Encoding.UTF8.GetBytes(r.Json.ToString()); }
                if (b != null) { ctx.Response.ContentLength64 = b.Length; ctx.Response.OutputStream.Write(b, 0, b.Length); }
                ctx.Response.Close();
            }
            catch { }
        }

        private static JObject Objet(byte[] corps) => corps.Length == 0 ? new JObject() : JObject.Parse(Encoding.UTF8.GetString(corps));

        private Reponse Traiter(string methode, string chemin, byte[] corps, string plage)
        {
            string[] s = chemin.Trim('/').Split('/').Select(Uri.UnescapeDataString).ToArray();
            if (s.Length > 0 && s[0] == "v1.0") s = s.Skip(1).ToArray();
            if (s.Length == 0) throw new ErreurGraph(400, "invalidRequest", "Empty path");
            switch (s[0])
            {
                case "upload": return Tranche(s[1], corps, plage);
                case "liens":
                    foreach (Element e in elements.Values)
                        if (e.Permissions.Any(p => (string)p["id"] == s[1])) return new Reponse { Octets = e.Contenu };
                    throw new ErreurGraph(404, "itemNotFound", "Link not found");
                // The preview getUrl here serves the file's bytes with no token. Graph's preview
                // returns a URL to an embeddable viewer page.
                case "apercu": return new Reponse { Octets = Item(s[1]).Contenu };
                case "$batch": return Lot(Objet(corps));
                case "sites": return Site(methode, s);
                case "drives": return Drive(methode, s, corps);
                case "users":
                case "me":
                    if (methode == "POST" && s.Last() == "onlineMeetings") return Reunion(s[0] == "me" ? "me" : s[1], Objet(corps));
                    break;
            }
            throw new ErreurGraph(400, "invalidRequest", "Unsupported: " + methode + " " + chemin);
        }

        private Reponse Site(string methode, string[] s)
        {
            // sites/{domaine.sharepoint.com:/sites/nom} (encoded or not) or sites/{id}[/drive]
            List<string> reste = s.Skip(1).ToList();
            string cle = reste[0];
            if (cle.EndsWith(":") && reste.Count >= 3) { cle = cle + "/" + reste[1] + "/" + reste[2]; reste.RemoveRange(0, 3); }
            else reste.RemoveAt(0);
            if (!sites.TryGetValue(cle, out JObject site)) throw new ErreurGraph(404, "itemNotFound", "Requested site could not be found");
            if (reste.Count == 0) return new Reponse { Json = new JObject { ["id"] = site["id"], ["name"] = site["name"], ["webUrl"] = site["webUrl"] } };
            if (reste[0] == "drive") return new Reponse { Json = new JObject { ["id"] = site["drive"], ["name"] = "Documents", ["driveType"] = "documentLibrary" } };
            throw new ErreurGraph(400, "invalidRequest", "Unsupported site call");
        }

        private Reponse Drive(string methode, string[] s, byte[] corps)
        {
            string drive = s[1];
            if (!racines.TryGetValue(drive, out string racine)) throw new ErreurGraph(404, "itemNotFound", "Drive not found");
            Element e; int i;
            if (s[2].StartsWith("root:"))
            {
                // root:/{path}: — the path may come as one encoded segment or as several
                List<string> parties = new List<string>();
                string premier = s[2].Substring(5).TrimStart('/');
                i = 3;
                string courant = premier.Length > 0 ? premier : s[i++];
                while (true)
                {
                    if (courant.EndsWith(":")) { parties.Add(courant.TrimEnd(':')); break; }
                    parties.Add(courant);
                    courant = s[i++];
                }
                string chemin = string.Join("/", parties);
                string action = i < s.Length ? s[i] : "";
                if (action == "content" && methode == "PUT") return new Reponse { Statut = 201, Json = Json(Stocker(racine, drive, chemin, corps)) };
                if (action == "createUploadSession" && methode == "POST")
                {
                    string id = "session-" + (++compteur);
                    sessions[id] = Tuple.Create(racine, chemin, new MemoryStream());
                    return new Reponse { Json = new JObject { ["uploadUrl"] = Url + "/upload/" + id, ["expirationDateTime"] = DateTime.UtcNow.AddHours(1).ToString("o"), ["nextExpectedRanges"] = new JArray("0-") } };
                }
                e = ParChemin(racine, chemin, false) ?? throw new ErreurGraph(404, "itemNotFound", "The resource could not be found.");
                s = new[] { "drives", drive, "items", e.Id }.Concat(s.Skip(i)).ToArray();
            }
            if (s[2] != "items") throw new ErreurGraph(400, "invalidRequest", "Unsupported drive call");
            e = s[3] == "root" ? elements[racine] : Item(s[3]);
            string op = s.Length > 4 ? s[4] : "";
            JObject b;
            switch (op)
            {
                case "":
                    // The item and everything under it are removed at once. SharePoint instead
                    // moves deleted items to its recycle bin, where they can be restored.
                    if (methode == "DELETE") { Supprimer(e); return new Reponse { Statut = 204 }; }
                    return new Reponse { Json = Json(e) };
                case "children":
                    if (methode == "POST")
                    {
                        b = Objet(corps);
                        // Any @microsoft.graph.conflictBehavior in the body is ignored, and an
                        // existing child with the same name is always deleted first. Graph applies
                        // the behavior the request asks for.
                        Element existant = Enfants(e.Id).FirstOrDefault(x => x.Nom == (string)b["name"]);
                        if (existant != null) Supprimer(existant);
                        Element d = new Element { Id = "item-" + (++compteur), Nom = (string)b["name"], Parent = e.Id, Drive = drive, Dossier = b["folder"] != null };
                        elements[d.Id] = d;
                        return new Reponse { Statut = 201, Json = Json(d) };
                    }
                    return new Reponse { Json = new JObject { ["value"] = new JArray(Enfants(e.Id).Select(x => (JToken)Json(x))) } };
                case "content":
                    return new Reponse { Octets = e.Contenu };
                case "createLink":
                    {
                        b = Objet(corps);
                        string type = (string)b["type"] ?? "view";
                        var p = new JObject
                        {
                            ["id"] = "perm-" + (++compteur),
                            ["roles"] = new JArray(type == "edit" ? "write" : "read"),
                            ["link"] = new JObject { ["type"] = type, ["scope"] = (string)b["scope"] ?? "organization", ["webUrl"] = Url + "/liens/perm-" + compteur }
                        };
                        if (b["expirationDateTime"] != null) p["expirationDateTime"] = b["expirationDateTime"];
                        e.Permissions.Add(p);
                        return new Reponse { Statut = 201, Json = p };
                    }
                case "invite":
                    {
                        b = Objet(corps);
                        JArray roles = (JArray)b["roles"] ?? new JArray("read");
                        var ajoutees = new JArray();
                        foreach (JToken dest in (JArray)b["recipients"] ?? new JArray())
                        {
                            string mail = (string)dest["email"];
                            var p = new JObject
                            {
                                ["id"] = "perm-" + (++compteur),
                                ["roles"] = roles.DeepClone(),
                                ["grantedToV2"] = new JObject
                                {
                                    ["user"] = new JObject { ["displayName"] = mail, ["email"] = mail },
                                    ["siteUser"] = new JObject { ["displayName"] = mail, ["email"] = mail, ["loginName"] = "i:0#.f|membership|" + mail }
                                },
                                ["invitation"] = new JObject { ["email"] = mail, ["signInRequired"] = b["requireSignIn"], ["message"] = b["message"], ["sent"] = b["sendInvitation"] }
                            };
                            e.Permissions.Add(p);
                            ajoutees.Add(p);
                        }
                        return new Reponse { Json = new JObject { ["value"] = ajoutees } };
                    }
                case "permissions":
                    if (s.Length > 5)
                    {
                        JObject p = e.Permissions.FirstOrDefault(x => (string)x["id"] == s[5]) ?? throw new ErreurGraph(404, "itemNotFound", "Permission not found");
                        if (methode == "DELETE") { e.Permissions.Remove(p); return new Reponse { Statut = 204 }; }
                        return new Reponse { Json = p };
                    }
                    return new Reponse { Json = new JObject { ["value"] = new JArray(e.Permissions.Select(x => x.DeepClone())) } };
                case "preview":
                    return new Reponse { Json = new JObject { ["getUrl"] = Url + "/apercu/" + e.Id } };
            }
            throw new ErreurGraph(400, "invalidRequest", "Unsupported item call " + op);
        }

        private Reponse Tranche(string id, byte[] corps, string plage)
        {
            if (!sessions.TryGetValue(id, out var session)) throw new ErreurGraph(404, "itemNotFound", "Upload session not found");
            // Content-Range: bytes a-b/total
            string[] p = (plage ?? "").Replace("bytes ", "").Split('-', '/');
            // Only the start and the total of Content-Range are used. The end of the range is
            // never compared with the slice length, and slices of any size are accepted, whereas
            // Graph requires slices in multiples of 320 KiB.
            long debut = long.Parse(p[0]), total = long.Parse(p[2]);
            if (debut != session.Item3.Length) throw new ErreurGraph(416, "invalidRange", "Unexpected range");
            session.Item3.Write(corps, 0, corps.Length);
            if (session.Item3.Length < total)
                return new Reponse { Statut = 202, Json = new JObject { ["expirationDateTime"] = DateTime.UtcNow.AddHours(1).ToString("o"), ["nextExpectedRanges"] = new JArray(session.Item3.Length + "-") } };
            sessions.Remove(id);
            Element e = Stocker(session.Item1, elements[session.Item1].Drive, session.Item2, session.Item3.ToArray());
            return new Reponse { Statut = 201, Json = Json(e) };
        }

        private Reponse Lot(JObject lot)
        {
            var reponses = new JArray();
            // Steps run one by one in array order. There is no limit on their number and dependsOn
            // is ignored, unlike Graph, which allows at most 20 requests per batch.
            foreach (JToken requete in (JArray)lot["requests"] ?? new JArray())
            {
                Reponse r;
                try
                {
                    string url = (string)requete["url"];
                    byte[] corps = requete["body"] != null ? Encoding.UTF8.GetBytes(requete["body"].ToString()) : new byte[0];
                    r = Traiter((string)requete["method"], new Uri("http://x" + (url.StartsWith("/") ? url : "/" + url)).AbsolutePath, corps, null);
                }
                catch (ErreurGraph e) { r = Erreur(e); }
                var rep = new JObject { ["id"] = requete["id"], ["status"] = r.Statut };
                if (r.Json != null) rep["body"] = r.Json;
                reponses.Add(rep);
            }
            return new Reponse { Json = new JObject { ["responses"] = reponses } };
        }

        private Reponse Reunion(string utilisateur, JObject demande)
        {
            if (demande["startDateTime"] == null || demande["endDateTime"] == null)
                throw new ErreurGraph(400, "BadRequest", "startDateTime and endDateTime are required");
            string id = "reunion-" + (++compteur);
            demande["id"] = id;
            demande["organizer"] = utilisateur;
            demande["joinWebUrl"] = Url + "/reunions/" + id;
            reunions.Add(demande);
            return new Reponse { Statut = 201, Json = demande.DeepClone() };
        }

        private Element Item(string id)
        {
            if (!elements.TryGetValue(id, out Element e)) throw new ErreurGraph(404, "itemNotFound", "The resource could not be found.");
            return e;
        }

        private IEnumerable<Element> Enfants(string id) => elements.Values.Where(x => x.Parent == id).OrderBy(x => x.Nom).ToList();

        private Element ParChemin(string racine, string chemin, bool creer)
        {
            Element e = elements[racine];
            foreach (string nom in chemin.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Names are compared case-sensitively here, so "Doc" and "doc" are different
                // items. SharePoint library names are case-insensitive.
                Element f = Enfants(e.Id).FirstOrDefault(x => x.Nom == nom);
                if (f == null)
                {
                    if (!creer) return null;
                    f = new Element { Id = "item-" + (++compteur), Nom = nom, Parent = e.Id, Drive = e.Drive, Dossier = true };
                    elements[f.Id] = f;
                }
                e = f;
            }
            return e;
        }

        private Element Stocker(string racine, string drive, string chemin, byte[] contenu)
        {
            int k = chemin.LastIndexOf('/');
            Element dossier = ParChemin(racine, k < 0 ? "" : chemin.Substring(0, k), true);
            string nom = chemin.Substring(k + 1);
            Element e = Enfants(dossier.Id).FirstOrDefault(x => x.Nom == nom);
            if (e == null) { e = new Element { Id = "item-" + (++compteur), Nom = nom, Parent = dossier.Id, Drive = drive }; elements[e.Id] = e; }
            e.Contenu = contenu;
            return e;
        }

        private void Supprimer(Element e)
        {
            foreach (Element f in Enfants(e.Id)) Supprimer(f);
            if (e.Parent != null) elements.Remove(e.Id);
        }

        private string Chemin(Element e)
        {
            var noms = new List<string>();
            for (Element x = e; x.Parent != null; x = elements[x.Parent]) noms.Insert(0, x.Nom);
            return string.Join("/", noms);
        }

        private JObject Json(Element e)
        {
            var j = new JObject { ["id"] = e.Id, ["name"] = e.Nom, ["size"] = e.Contenu.Length };
            if (e.Dossier) j["folder"] = new JObject { ["childCount"] = Enfants(e.Id).Count() };
            else j["file"] = new JObject { ["mimeType"] = "application/octet-stream" };
            if (e.Parent != null)
            {
                Element p = elements[e.Parent];
                string cp = Chemin(p);
                j["parentReference"] = new JObject { ["driveId"] = e.Drive, ["id"] = p.Id, ["path"] = "/drive/root:" + (cp.Length > 0 ? "/" + cp : "") };
            }
            j["webUrl"] = Url + "/apercu/" + e.Id;
            return j;
        }

        public void Dispose()
        {
            try { ecoute.Stop(); ecoute.Close(); } catch { }
        }
    }
}
