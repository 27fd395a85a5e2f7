/*
 * Downloads run on thread-pool tasks. TelechargerFichier registers a cancellation source in the
 * shared list, then Telecharger streams the response into the destination file, raising
 * ProgressionChange for each block. When it ends, it removes its source, deletes a partial file on
 * failure and raises FinTransfert. StopTransfert cancels every registered source under the same
 * lock. EnvoyerFormData builds a multipart body and blocks the caller until the POST completes.
 * One HttpClient serves all calls of an instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace BRIDATO.Util
{
    /// <summary>
    /// Téléchargement de fichiers en tâche de fond et envoi de formulaires multipart/form-data
    /// </summary>
    public class BRIDATOHttp
    {
        public delegate void ProgressionChangeHandler(long tailleTotale, long tailleEnCours);
        public delegate void FinTransfertHandler(bool success, string message);

        /// <summary>
        /// Levé à chaque bloc reçu ; tailleTotale vaut -1 si le serveur ne la donne pas
        /// </summary>
        public event ProgressionChangeHandler ProgressionChange;

        /// <summary>
        /// Levé une fois à la fin de chaque téléchargement, réussi ou non
        /// </summary>
        public event FinTransfertHandler FinTransfert;

        private readonly HttpClient _client = new HttpClient();
        /// <summary>
        /// Cancellation sources of the downloads in progress. The list is touched by the caller's
        /// thread and by the download tasks, so every access locks it.
        /// </summary>
        private readonly List<CancellationTokenSource> _transferts = new List<CancellationTokenSource>();

        /// <summary>
        /// Lance le téléchargement de url vers le fichier destination, sans attendre sa fin (voir FinTransfert)
        /// </summary>
        public void TelechargerFichier(string url, string destination)
        {
            // A null url makes the Uri constructor throw, as does a malformed one. Both happen on
            // the caller's thread, before any source is registered.
            if (string.IsNullOrEmpty(destination))
                throw new ArgumentException("Destination du téléchargement non renseignée.", nameof(destination));
            Uri adresse = new Uri(url);
            CancellationTokenSource annulation = new CancellationTokenSource();
            // The source is registered before the task starts, so a StopTransfert made right after
            // also reaches this download.
            lock (_transferts)
                _transferts.Add(annulation);
            // The task is not awaited; its outcome arrives only through FinTransfert.
            Task.Run(() => Telecharger(adresse, destination, annulation));
        }

        /// <summary>
        /// Arrête les téléchargements en cours ; chacun finit par FinTransfert(false, ...)
        /// </summary>
        public void StopTransfert()
        {
            lock (_transferts)
            {
                // Removal in Telecharger takes the same lock, so the list cannot change during
                // this loop.
                foreach (CancellationTokenSource annulation in _transferts)
                    annulation.Cancel();
            }
        }

        private async Task Telecharger(Uri adresse, string destination, CancellationTokenSource annulation)
        {
            bool succes = false;
            bool fichierCree = false;
            string message = "";
            try
            {
                // ResponseHeadersRead streams the body instead of buffering it. The token also
                // cancels the wait for the headers.
                using (HttpResponseMessage reponse = await _client.GetAsync(adresse, HttpCompletionOption.ResponseHeadersRead, annulation.Token).ConfigureAwait(false))
                {
                    if (!reponse.IsSuccessStatusCode)
                    {
                        message = "Erreur HTTP " + (int)reponse.StatusCode + " " + reponse.ReasonPhrase;
                    }
                    else
                    {
                        // -1 when the response has no Content-Length, for example with chunked
                        // transfer.
                        long tailleTotale = reponse.Content.Headers.ContentLength ?? -1;
                        long tailleEnCours = 0;
                        byte[] tampon = new byte[81920];
                        using (Stream flux = await reponse.Content.ReadAsStreamAsync().ConfigureAwait(false))
                        using (FileStream fichier = new FileStream(destination, FileMode.Create, FileAccess.Write))
                        {
                            // FileMode.Create truncates an existing file. From here on, a failure
                            // leaves a partial file, which is deleted below.
                            fichierCree = true;
                            int lus;
                            while ((lus = await flux.ReadAsync(tampon, 0, tampon.Length, annulation.Token).ConfigureAwait(false)) > 0)
                            {
                                // A read can complete after cancellation was requested; this stops
                                // before that block is written.
                                annulation.Token.ThrowIfCancellationRequested();
                                fichier.Write(tampon, 0, lus);
                                tailleEnCours += lus;
                                ProgressionChange?.Invoke(tailleTotale, tailleEnCours);
                            }
                        }
                        // Set only after both streams are disposed, so the file is fully written
                        // when success is reported.
                        succes = true;
                    }
                }
            }
            catch (Exception) when (annulation.IsCancellationRequested)
            {
                // Once cancellation is requested, any exception, whatever its cause, is reported
                // as a stop.
                message = "Téléchargement arrêté.";
            }
            catch (Exception e)
            {
                // The inner message is appended only if the outer one does not already contain it.
                message = e.InnerException != null && !e.Message.Contains(e.InnerException.Message) ? e.Message + " " + e.InnerException.Message : e.Message;
            }
            finally
            {
                lock (_transferts)
                    _transferts.Remove(annulation);
                // The source is removed under the lock before it is disposed, so StopTransfert
                // never cancels a disposed source.
                annulation.Dispose();
            }

            // If opening the file failed, fichierCree is false and any existing file is left as it
            // was.
            if (!succes && fichierCree)
            {
                // Pas de fichier partiel laissé à destination
                try
                {
                    if (File.Exists(destination))
                        File.Delete(destination);
                }
                catch (Exception)
                {
                }
            }
            // Raised on the background task, not on the caller's thread; handlers must marshal to
            // a UI thread themselves.
            FinTransfert?.Invoke(succes, message);
        }

        /// <summary>
        /// Envoie les champs en POST multipart/form-data ; lève une exception si le serveur répond en erreur
        /// </summary>
        public void EnvoyerFormData(string url, BRIDATOHttpFormData[] donnees)
        {
            // GetResult rethrows the original exception rather than an AggregateException. A null
            // array sends an empty form.
            Task.Run(() => Envoyer(new Uri(url), donnees ?? new BRIDATOHttpFormData[0])).GetAwaiter().GetResult();
        }

        private async Task Envoyer(Uri adresse, BRIDATOHttpFormData[] donnees)
        {
            // Les fichiers ouverts sont fermés avec le contenu
            using (MultipartFormDataContent contenu = new MultipartFormDataContent())
            {
                foreach (BRIDATOHttpFormData donnee in donnees)
                {
                    if (donnee.EstFichier)
                    {
                        // A missing file throws here. The opened stream belongs to the content and
                        // is closed when the content is disposed.
                        StreamContent partie = new StreamContent(File.OpenRead(donnee.valeur));
                        partie.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
                        contenu.Add(partie, donnee.nom, Path.GetFileName(donnee.valeur));
                    }
                    else
                    {
                        // A null text value is sent as an empty field.
                        contenu.Add(new StringContent(donnee.valeur ?? ""), donnee.nom);
                    }
                }
                using (HttpResponseMessage reponse = await _client.PostAsync(adresse, contenu).ConfigureAwait(false))
                {
                    if (!reponse.IsSuccessStatusCode)
                        throw new BRIDATOException("Erreur HTTP " + (int)reponse.StatusCode + " " + reponse.ReasonPhrase + " à l'envoi vers " + adresse);
                }
            }
        }
    }
}
