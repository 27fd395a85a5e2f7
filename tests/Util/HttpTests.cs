/*
 * Tests an HTTP helper against a local HttpListener that answers on a background thread. The first
 * download fetches a 100,000-byte file with progress and completion events, and the second gets a
 * 404. A multipart post follows, and the server copies its body into a shared StringBuilder. One
 * AutoResetEvent, set by the completion handler, serves both downloads, since each successful wait
 * resets it.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using BRIDATO.Util;
using Xunit;

namespace BRIDATO.Tests.Util
{
    public class HttpTests
    {
        /// <summary>
        /// Serveur HTTP local : /fichier rend 100 000 octets, tout autre chemin 404 ; les POST sont gardés
        /// </summary>
        private static HttpListener Serveur(out string adresse, StringBuilder recus)
        {
            // The port is drawn from 18000 to 19999 and is not retried, so if it is already taken,
            // Start fails.
            int port = 18000 + new Random().Next(2000);
            // HttpListener prefixes must end with a slash, and this one matches every path under
            // the root.
            adresse = "http://127.0.0.1:" + port + "/";
            HttpListener ecoute = new HttpListener();
            ecoute.Prefixes.Add(adresse);
            ecoute.Start();
            // It is a background thread so that a thread still blocked in GetContext does not keep
            // the process alive.
            new Thread(() =>
            {
                while (ecoute.IsListening)
                {
                    HttpListenerContext ctx;
                    // GetContext throws once the listener is stopped or disposed at the end of the
                    // using block, and that ends the thread.
                    try { ctx = ecoute.GetContext(); } catch { return; }
                    if (ctx.Request.HttpMethod == "POST")
                        recus.Append(new StreamReader(ctx.Request.InputStream).ReadToEnd());
                    byte[] corps = ctx.Request.Url.AbsolutePath == "/fichier" ? new byte[100000] : new byte[0];
                    // A POST gets 200 on any path. A GET gets 200 only for /fichier, so /absent
                    // gets 404.
                    ctx.Response.StatusCode = ctx.Request.Url.AbsolutePath == "/fichier" || ctx.Request.HttpMethod == "POST" ? 200 : 404;
                    // Declares the body length, which is 100000 for /fichier and 0 otherwise, so
                    // the client knows the total size.
                    ctx.Response.ContentLength64 = corps.Length;
                    ctx.Response.OutputStream.Write(corps, 0, corps.Length);
                    ctx.Response.Close();
                }
            }) { IsBackground = true }.Start();
            return ecoute;
        }

        [Fact]
        public void Telechargement_avec_progression_puis_fin_et_erreur_404()
        {
            StringBuilder recus = new StringBuilder();
            using (HttpListener ecoute = Serveur(out string adresse, recus))
            {
                BRIDATOHttp http = new BRIDATOHttp();
                long recu = 0;
                AutoResetEvent fini = new AutoResetEvent(false);
                bool succes = false; string message = null;
                // Keeps only the latest byte count, so once the download ends it should equal the
                // file size.
                http.ProgressionChange += (total, enCours) => recu = enCours;
                http.FinTransfert += (ok, m) => { succes = ok; message = m; fini.Set(); };
                string destination = BRIDATOFile.getFichierTemporaire().FullName;

                http.TelechargerFichier(adresse + "fichier", destination);
                // Waits up to 10 seconds on the completion event instead of assuming the download
                // is done when the call returns.
                Assert.True(fini.WaitOne(10000));
                Assert.True(succes);
                Assert.Equal(100000, recu);
                Assert.Equal(100000, new FileInfo(destination).Length);

                // Reuses the same handlers, so succes and message are overwritten by the second
                // completion.
                http.TelechargerFichier(adresse + "absent", destination + ".2");
                Assert.True(fini.WaitOne(10000));
                Assert.False(succes);
                Assert.Contains("404", message);
                Assert.False(File.Exists(destination + ".2"));

                // formulaire multipart : un champ texte et un fichier
                File.WriteAllText(destination, "contenu du fichier");
                http.EnvoyerFormData(adresse + "depot", new[] { new BRIDATOHttpFormData("dossier", "DUPONT"), new BRIDATOHttpFormData("piece", destination) { EstFichier = true } });
                Assert.Contains("name=dossier", recus.ToString().Replace("\"", ""));
                Assert.Contains("contenu du fichier", recus.ToString());
            }
        }
    }
}
