/*
 * Drives electronic signing and sealing of PDFs through the JSE REST service for the current
 * collaborator, and keeps OAuth tokens per office as encrypted JSON in LIAISON_EXTERNE. AuthApiJse
 * stores a random value under ETAT and returns the authorization address. IsAuthApi,
 * GetListeCabinet, Envoyer and MiseAJourTransactionAttente each first call RecupererAutorisation,
 * which exchanges that pending value for tokens once JSE accepts it. Envoyer picks the office
 * whose tokens were written last and posts every document in one transaction. It then either
 * fetches the results at once or records pending GED documents in DAA_SIGNATURE, which
 * MiseAJourTransactionAttente polls later. Office calls go through Requete, which renews tokens
 * within 30 s of expiry and retries once after a 401.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Gestion.DaaSignature.Enum;
using BRIDATO.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Signature électronique et scellement chez JSE (service REST, OAuth par cabinet/office).
    /// Réglages (PARAMETRE) : JSE/URL (adresse du service), JSE/CLIENT_ID et JSE/CLIENT_SECRET (l'application
    /// DiaClient enregistrée chez JSE). Jetons d'un collaborateur pour un office : LIAISON_EXTERNE (table COLLAB,
    /// type JSE, valeur = COL_CODE, rubrique OFFICE:&lt;id&gt;, JSON chiffré). Demande d'autorisation en cours : rubrique
    /// ETAT (le "state" OAuth, échangé contre les jetons quand l'utilisateur a consenti dans son navigateur).
    /// Transactions de signature en attente : DAA_SIGNATURE (fournisseur Jse, id = office/transaction).
    /// L'office d'un envoi est celui dont le collaborateur a obtenu ou renouvelé les jetons en dernier.
    /// </summary>
    public class BRIDATOMetierJSE
    {
        /// <summary>Taille maximale d'un document (10 Mo) et d'un lot (20 Mo), comme le service.</summary>
        public const long TailleMaxDocument = 10485760;
        /// <summary>
        /// 10485760 is 10 × 1024 × 1024 bytes and 20971520 is 20 × 1024 × 1024 bytes.
        /// </summary>
        public const long TailleMaxLot = 20971520;

        /// <summary>
        /// Rubric of the pending OAuth request; RecupererAutorisation reads only its first link,
        /// through FirstOrDefault.
        /// </summary>
        private const string RubriqueEtat = "ETAT";
        /// <summary>
        /// Token rubrics are this prefix plus the office id, so office 12 gives OFFICE:12;
        /// OfficeEnCours and GetListeCabinet strip the prefix off again with Substring.
        /// </summary>
        private const string PrefixeOffice = "OFFICE:";

        /// <summary>
        /// Serialized with Json.NET and then encrypted to form the value of an OFFICE: link;
        /// Expiration is UTC and is compared with UtcNow plus 30 s before each use.
        /// </summary>
        private class Jetons
        {
            public string Acces = "";
            public string Renouvellement = "";
            public DateTime Expiration;
        }

        private readonly BRIDATOBddDiaClientCnx connexion;
        /// <summary>
        /// Every member reaches the connection through this property, so a null passed to the
        /// constructor only fails at first use, with a BRIDATOException.
        /// </summary>
        private BRIDATOBddDiaClientCnx cnx => connexion ?? throw new BRIDATOException("La connexion n'est pas ouverte");

        public BRIDATOMetierJSE(BRIDATOBddDiaClientCnx cnx)
        {
            connexion = cnx;
        }

        // ---------- Documents ----------

        /// <summary>Lève une exception si le lot est vide ou dépasse la taille totale acceptée par JSE.</summary>
        public static void IsDocumentsTailleTotaleConformes(FileInfo[] fichiers)
        {
            // A null or empty array is rejected here rather than treated as a total of zero.
            if (fichiers == null || fichiers.Length == 0)
                throw new BRIDATOException("Aucun fichier.");
            long total = 0;
            foreach (FileInfo f in fichiers)
            {
                // Refresh reloads Exists and Length from disk, since a FileInfo caches them from
                // when it was first queried.
                f.Refresh();
                if (!f.Exists)
                    throw new BRIDATOException("Le fichier " + f.FullName + " n'existe pas");
                total += f.Length;
            }
            // Files of 12 MiB and 9 MiB total 22020096 bytes, which is over 20971520, so they
            // throw; exactly 20971520 passes because the test is strict.
            if (total > TailleMaxLot)
                throw new BRIDATOException("La taille totale des documents (" + total + " octets) dépasse " + TailleMaxLot + " octets");
        }

        /// <summary>
        /// Vérifie que le fichier est un PDF lisible et le réécrit (table des objets reconstruite) dans un fichier
        /// temporaire, qui est rendu. Lève une exception si le fichier n'est pas un PDF.
        /// </summary>
        public static FileInfo VerifieReparePDF(FileInfo fichier)
        {
            if (fichier == null || !File.Exists(fichier.FullName))
                throw new BRIDATOException("Le fichier n'existe pas");
            // A file shorter than 5 bytes leaves zero bytes in the buffer, so the header
            // comparison fails and the file is rejected as not PDF.
            byte[] entete = new byte[5];
            using (FileStream s = File.OpenRead(fichier.FullName))
                s.Read(entete, 0, 5);
            if (Encoding.ASCII.GetString(entete) != "%PDF-")
                throw new BRIDATOException("Le fichier n'est pas au format PDF");
            // The rewritten copy goes to a new temporary file; the input file is not modified, and
            // the caller gets the copy.
            FileInfo repare = BRIDATOFile.getFichierTemporaire(".pdf");
            try
            {
                // Opening in Modify mode and saving with PdfSharp writes the whole document anew,
                // and that rewrite is what rebuilds the object table.
                using (PdfSharp.Pdf.PdfDocument doc = PdfSharp.Pdf.IO.PdfReader.Open(fichier.FullName, PdfSharp.Pdf.IO.PdfDocumentOpenMode.Modify))
                {
                    if (doc.PageCount < 1)
                        throw new BRIDATOException("Le PDF ne contient aucune page");
                    doc.Save(repare.FullName);
                }
            }
            catch (BRIDATOException) { throw; }
            catch (Exception e)
            {
                // Any other exception from PdfSharp is wrapped together with its message; the
                // catch just above rethrows the no-page BRIDATOException unchanged.
                throw new BRIDATOException("Le PDF est illisible et n'a pas pu être réparé : " + e.Message);
            }
            // Refresh so that the returned FileInfo reports the saved file's Exists and Length.
            repare.Refresh();
            return repare;
        }

        // ---------- J1 : jetons ----------

        /// <summary>Adresse à ouvrir dans le navigateur pour autoriser DiaClient chez JSE (un office au choix).</summary>
        public Uri AuthApiJse()
        {
            BRIDATOEnrCollab collab = Collab();
            // Format "N" gives 32 hex digits without dashes, so the value can go into the query
            // string without escaping.
            string etat = Guid.NewGuid().ToString("N");
            // RecupererAutorisation later sends this stored value to oauth/token in the code
            // field, so it is written before the address is handed out.
            Ecrire(collab, RubriqueEtat, etat);
            string clientId = cnx.parametres.getParam("JSE", "CLIENT_ID", true);
            if (string.IsNullOrEmpty(clientId))
                throw new BRIDATOException("L'application JSE (paramètre JSE/CLIENT_ID) n'est pas renseignée");
            // UrlService always ends the base with a slash, so the relative path is appended: a
            // base path ending in /api resolves to /api/oauth/authorize. Without that slash, Uri
            // would replace the api segment.
            return new Uri(new Uri(UrlService()), "oauth/authorize?response_type=code&client_id=" + Uri.EscapeDataString(clientId) + "&state=" + etat);
        }

        /// <summary>
        /// Vrai si le collaborateur détient des jetons valides pour l'office (demande d'autorisation aboutie reprise,
        /// jeton expiré ou <paramref name="forcerRenouvellement"/> : renouvelé ; jeton refusé : supprimé).
        /// </summary>
        public bool IsAuthApi(string officeId, bool forcerRenouvellement)
        {
            if (string.IsNullOrEmpty(officeId))
                throw new BRIDATOException("Aucun office");
            BRIDATOEnrCollab collab = Collab();
            // Picks up a consent just given in the browser, so the tokens read next may have been
            // created by this call.
            RecupererAutorisation(collab);
            Jetons j = LireJetons(collab, officeId);
            if (j == null)
                return false;
            // With expires_in 3600, Expiration is one hour after the tokens were written, and
            // renewal starts 30 s before that, so the token does not lapse during the request.
            if (forcerRenouvellement || j.Expiration <= DateTime.UtcNow.AddSeconds(30))
            {
                // If the refresh token is refused, Renouveler deletes this office's tokens and
                // returns null.
                j = Renouveler(collab, officeId, j);
                if (j == null)
                    return false;
            }
            // The session endpoint serves as a live check of the access token; its relative path
            // resolves against the base address from UrlService.
            using (HttpClient http = Client())
            using (HttpRequestMessage req = new HttpRequestMessage(HttpMethod.Get, "session"))
            {
                req.Headers.Authorization = new AuthenticationHeaderValue("Bearer", j.Acces);
                using (HttpResponseMessage rep = http.SendAsync(req).GetAwaiter().GetResult())
                {
                    // A 401 means the access token is rejected even after any renewal above, so
                    // the stored tokens are deleted and a new authorization is needed.
                    if ((int)rep.StatusCode == 401)
                    {
                        Supprimer(collab, PrefixeOffice + officeId);
                        return false;
                    }
                    // Other non-success codes throw from Verifier instead of returning false.
                    string corps = Verifier(rep);
                    // True only if JSE reports the same office; a token that is valid for another
                    // office gives false and deletes nothing.
                    return (string)JObject.Parse(corps)["office_id"] == officeId;
                }
            }
        }

        /// <summary>Supprime (et révoque chez JSE) tous les jetons du collaborateur en cours et sa demande en attente.</summary>
        public void ReinitialiseTokens()
        {
            BRIDATOEnrCollab collab = Collab();
            // A null rubric is used here to list the collaborator's JSE links whatever their
            // rubric, the pending ETAT included; ToArray copies the list before the loop deletes
            // records.
            foreach (BRIDATOEnrLiaison_externe l in Liens(collab, null).ToArray())
            {
                // Only OFFICE: links hold tokens to revoke; any other link is only deleted.
                if (l.sRubriqueExt.StartsWith(PrefixeOffice))
                    Revoquer(LireJetons(l));
                new BRIDATOTableLiaison_externe(cnx).DeleteEnregistrement(l);
            }
        }

        /// <summary>Supprime (et révoque) les jetons de l'office ; faux s'il n'y en avait pas.</summary>
        public bool SupprimeTokens(string officeId)
        {
            BRIDATOEnrCollab collab = Collab();
            Jetons j = LireJetons(collab, officeId);
            // With no stored tokens, or an empty stored value, this returns false without
            // contacting JSE.
            if (j == null)
                return false;
            Revoquer(j);
            // Returns whether a link was deleted; the HTTP result of Revoquer has no effect on it.
            return Supprimer(collab, PrefixeOffice + officeId);
        }

        // ---------- J2 : offices ----------

        public BRIDATOCabinetJSE[] GetListeCabinet(BRIDATOEnrCollab collab)
        {
            // The collaborator is a parameter here rather than coming from Collab(), and the links
            // read below are those of this collaborator.
            if (collab == null || string.IsNullOrEmpty(collab.sCode))
                throw new BRIDATOException("Aucun collaborateur en cours");
            if (string.IsNullOrEmpty(collab.sEmail))
                throw new BRIDATOException("Le collaborateur " + collab.sCode + " n'a pas d'adresse email");
            string corps;
            // The office list uses the application's Basic credentials, so it works before the
            // collaborator holds any token.
            using (HttpClient http = ClientApplication())
            using (HttpResponseMessage rep = http.GetAsync("offices?email=" + Uri.EscapeDataString(collab.sEmail)).GetAwaiter().GetResult())
                corps = Verifier(rep);
            // Runs after the listing and before the links are read, so an office just consented to
            // is already marked as authenticated.
            RecupererAutorisation(collab);
            // Office ids come from the OFFICE: rubrics (OFFICE:12 gives 12) and are matched
            // against the ids that JSE returns.
            HashSet<string> authentifies = new HashSet<string>(Liens(collab, null).Where(l => l.sRubriqueExt.StartsWith(PrefixeOffice)).Select(l => l.sRubriqueExt.Substring(PrefixeOffice.Length)));
            return JArray.Parse(corps).Select(o => new BRIDATOCabinetJSE
            {
                id = (string)o["id"],
                nom = (string)o["nom"],
                bAuthentifie = authentifies.Contains((string)o["id"]),
            }).ToArray();
        }

        // ---------- J4 : envoi ----------

        public BRIDATORetourSignature[] SigneDocuments(BRIDATOFileJSE[] fichiers, ZalraLinataireJSE[] signataires, BRIDATOPositionTamponJSE position, bool brouillon, string reference)
        {
            // Sealing has no signers, so only signature requires at least one.
            if (signataires == null || signataires.Length == 0)
                throw new BRIDATOException("Aucun signataire n'est défini");
            return Envoyer("signature", BRIDATOEnumDaaSignatureTypeTransaction.Signature, fichiers, signataires, position, brouillon, reference);
        }

        public BRIDATORetourSignature[] ScelleDocuments(BRIDATOFileJSE[] fichiers, BRIDATOPositionTamponJSE position, bool brouillon, string reference)
        {
            // An empty signer array is passed, so the request still carries a signataires list,
            // with no entries.
            return Envoyer("scellement", BRIDATOEnumDaaSignatureTypeTransaction.Scellement, fichiers, new ZalraLinataireJSE[0], position, brouillon, reference);
        }

        private BRIDATORetourSignature[] Envoyer(string type, BRIDATOEnumDaaSignatureTypeTransaction typeTransaction, BRIDATOFileJSE[] fichiers, ZalraLinataireJSE[] signataires, BRIDATOPositionTamponJSE position, bool brouillon, string reference)
        {
            if (fichiers == null || fichiers.Length == 0)
                throw new BRIDATOException("Aucun document");
            // Checks the total size of the source files before any token work, so an oversized or
            // missing file fails without a network call.
            IsDocumentsTailleTotaleConformes(fichiers.Select(f => f.Fichier).ToArray());
            BRIDATOEnrCollab collab = Collab();
            // Needed before OfficeEnCours, so tokens from a just-accepted authorization can be the
            // ones chosen.
            RecupererAutorisation(collab);
            // The office is the one whose OFFICE: link was modified last, not a parameter of the
            // call.
            string officeId = OfficeEnCours(collab) ?? throw new BRIDATOException("Aucune authentification JSE : autoriser DiaClient pour un office");
            // The default stamp is on page -1, meaning the last page, at the bottom right.
            position = position ?? new BRIDATOPositionTamponJSE(-1, BRIDATOEnumPositionJSE.BAS_A_DROITE);
            // Every document is read whole and Base64-encoded into a single JSON body, about 4/3
            // of the file sizes: 20 MiB of PDFs gives about 28 million characters.
            JObject demande = new JObject
            {
                ["type"] = type,
                ["brouillon"] = brouillon,
                ["reference"] = reference ?? "",
                ["position"] = new JObject { ["page"] = position.page, ["position"] = position.position.ToString() },
                ["signataires"] = new JArray(signataires.Select(s => new JObject { ["prenom"] = s.prenom, ["nom"] = s.nom, ["email"] = s.email, ["mobile"] = s.mobile })),
                ["documents"] = new JArray(fichiers.Select(f => new JObject { ["nom"] = f.Nom ?? f.Fichier.Name, ["contenu"] = Convert.ToBase64String(File.ReadAllBytes(f.Fichier.FullName)) })),
            };
            // The call goes through Requete, so an expiring token is renewed and a 401 is retried
            // once; any failure here throws before any result is built.
            JObject transaction = JObject.Parse(Appel(collab, officeId, HttpMethod.Post, "transactions", demande.ToString(Formatting.None)));
            string tid = (string)transaction["id"], statut = (string)transaction["statut"];
            // Results are matched by position: the i-th entry of the response's documents array is
            // taken as fichiers[i].
            JArray docs = (JArray)transaction["documents"];
            List<BRIDATORetourSignature> retours = new List<BRIDATORetourSignature>();
            for (int i = 0; i < fichiers.Length; i++)
            {
                BRIDATOFileJSE f = fichiers[i];
                BRIDATORetourSignature r = new BRIDATORetourSignature
                {
                    daaId = f.DaaId, nom = f.Nom ?? "", officeId = officeId, transactionId = tid,
                    documentId = (string)docs[i]["id"], statut = statut, bSucces = true,
                };
                // Each document has its own try, so a failed download or save marks only that
                // result as failed and the loop continues.
                try
                {
                    // A transaction already finished is downloaded at once. Otherwise only GED
                    // documents are recorded for polling, and the result for a local file carries
                    // only the ids.
                    if (statut == "termine")
                        Deposer(collab, officeId, tid, r.documentId, f, r);
                    else if (f.DaaId > 0)
                        new BRIDATOTableDaa_signature(cnx).SauvegardeEnregistrement(new BRIDATOEnrDaa_signature
                        {
                            idDaa = f.DaaId, sCol = collab.sCode, iTypeFournisseur = (int)BRIDATOEnumDaaSignatureFournisseur.Jse,
                            iTypeTransaction = (int)typeTransaction, sTransactionId = officeId + "/" + tid, iOrdre = i,
                        });
                }
                catch (Exception e)
                {
                    // bSucces starts true and is cleared only here; the exception message is kept
                    // for the caller.
                    r.bSucces = false;
                    r.message = e.Message;
                }
                retours.Add(r);
            }
            return retours.ToArray();
        }

        /// <summary>Récupère le document traité : dans la GED (nouveau contenu du document) ou dans le fichier destination.</summary>
        private void Deposer(BRIDATOEnrCollab collab, string officeId, string tid, string documentId, BRIDATOFileJSE f, BRIDATORetourSignature r)
        {
            // Fetched as raw bytes, through the same renewal and retry logic as the JSON calls.
            byte[] contenu = AppelOctets(collab, officeId, "transactions/" + tid + "/documents/" + documentId);
            // A GED id takes precedence over Destination; when there is neither, the bytes are
            // fetched and nothing is written.
            if (f.DaaId > 0)
            {
                // The ?? turns a null lookup, for a GED document removed since sending, into this
                // error.
                BRIDATOEnrDoc_arbo_adr daa = new BRIDATOTableDoc_arbo_adr(cnx).recupDocument(f.DaaId, new BRIDATOGedFiltre()) ?? throw new BRIDATOException("Le document " + f.DaaId + " n'existe plus");
                // ModifierDocumentGed takes a file, so the bytes are first written to a temporary
                // .pdf.
                FileInfo tmp = BRIDATOFile.getFichierTemporaire(".pdf");
                File.WriteAllBytes(tmp.FullName, contenu);
                new BRIDATOTableDocblob(cnx).ModifierDocumentGed(daa, tmp);
            }
            else if (f.Destination != null)
            {
                // Creates the target folder if it is missing, since File.WriteAllBytes fails on a
                // missing directory.
                Directory.CreateDirectory(f.Destination.DirectoryName);
                File.WriteAllBytes(f.Destination.FullName, contenu);
                // Only the local-file case fills fichierResultat.
                r.fichierResultat = f.Destination.FullName;
            }
        }

        // ---------- J5 : transactions en attente ----------

        /// <summary>
        /// Interroge JSE pour les transactions en attente (toutes, ou celles du document daaId si daaId &gt; 0).
        /// Terminée : le document signé remplace le contenu du document de la GED ; terminée ou refusée : la
        /// transaction n'est plus en attente. Rend le nombre de documents mis à jour.
        /// </summary>
        public int MiseAJourTransactionAttente(long daaId)
        {
            BRIDATOEnrCollab collab = Collab();
            // Turns a pending authorization into tokens first, since the loop below only queries
            // offices that have tokens.
            RecupererAutorisation(collab);
            BRIDATOTableDaa_signature table = new BRIDATOTableDaa_signature(cnx);
            // A daaId above 0 limits the poll to that document; the provider filter is applied
            // again to both result sets.
            BRIDATOEnrDaa_signature[] attente = (daaId > 0 ? table.RecupererParDaaId(daaId) : table.RecupererParFournisseur(BRIDATOEnumDaaSignatureFournisseur.Jse))
                .Where(e => e.iTypeFournisseur == (int)BRIDATOEnumDaaSignatureFournisseur.Jse).ToArray();
            int misAJour = 0;
            // All documents of one transaction share the same sTransactionId, so each transaction
            // is queried once.
            foreach (var groupe in attente.GroupBy(e => e.sTransactionId))
            {
                // The key is written by Envoyer as office/transaction, so 12/abc gives office 12
                // and transaction abc; a key of any other shape is skipped and stays pending.
                string[] parts = groupe.Key.Split('/');
                if (parts.Length != 2 || LireJetons(collab, parts[0]) == null)
                    continue; // office dont le collaborateur n'a pas les jetons
                JObject t = JObject.Parse(Appel(collab, parts[0], HttpMethod.Get, "transactions/" + parts[1], null));
                string statut = (string)t["statut"];
                // Transactions that are still running, such as brouillon or en_cours, stay pending
                // until a later call.
                if (statut != "termine" && statut != "refuse" && statut != "annule")
                    continue;
                JArray docs = (JArray)t["documents"];
                foreach (BRIDATOEnrDaa_signature e in groupe)
                {
                    // iOrdre is the index saved at send time; a record whose index is beyond the
                    // returned documents gets no download, but it is still removed.
                    if (statut == "termine" && e.iOrdre < docs.Count)
                    {
                        // The result object passed here is not read afterwards; because DaaId is
                        // set, Deposer replaces the GED content.
                        Deposer(collab, parts[0], parts[1], (string)docs[e.iOrdre]["id"], new BRIDATOFileJSE(null, null, e.idDaa), new BRIDATORetourSignature());
                        misAJour++;
                    }
                    // Runs for finished, refused and cancelled transactions alike; an exception
                    // from Deposer stops the loop before this delete, so that record stays
                    // pending.
                    new BRIDATOTableDaa_signature(cnx).DeleteEnregistrement(e);
                }
            }
            // Counts only downloaded documents, not records removed after a refusal or
            // cancellation.
            return misAJour;
        }

        // ---------- Outils ----------

        private BRIDATOEnrCollab Collab()
        {
            // Used by every public method of this class except GetListeCabinet, which receives its
            // collaborator as a parameter, and the static document checks.
            BRIDATOEnrCollab c = cnx.collabEnCours;
            if (c == null || string.IsNullOrEmpty(c.sCode))
                throw new BRIDATOException("Aucun collaborateur en cours");
            return c;
        }

        private string UrlService()
        {
            string url = cnx.parametres.getParam("JSE", "URL", true);
            if (string.IsNullOrWhiteSpace(url))
                throw new BRIDATOException("L'adresse du service JSE (paramètre JSE/URL) n'est pas renseignée");
            // Trims any trailing slashes and adds exactly one back, so relative paths are appended
            // to the base path instead of replacing its last segment.
            return url.TrimEnd('/') + "/";
        }

        /// <summary>
        /// Builds a new client for each call, with a 120 s timeout and the service address as base.
        /// </summary>
        private HttpClient Client() => new HttpClient { BaseAddress = new Uri(UrlService()), Timeout = TimeSpan.FromSeconds(120) };

        /// <summary>Client authentifié en tant qu'application (HTTP Basic client_id:client_secret).</summary>
        private HttpClient ClientApplication()
        {
            HttpClient http = Client();
            // client_id and client_secret joined by a colon, UTF-8 encoded and then Base64, which
            // is the HTTP Basic format.
            http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(
                cnx.parametres.getParam("JSE", "CLIENT_ID", true) + ":" + cnx.parametres.getParam("JSE", "CLIENT_SECRET", true))));
            return http;
        }

        private static string Verifier(HttpResponseMessage rep)
        {
            // The body is read before the status is tested, so the error message can include JSE's
            // response text.
            string corps = rep.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            if (!rep.IsSuccessStatusCode)
                throw new BRIDATOException("JSE : " + (int)rep.StatusCode + " " + corps);
            return corps;
        }

        /// <summary>
        /// Unlike Verifier, a failure returns null instead of throwing; the status code is handed
        /// back through the out parameter.
        /// </summary>
        private JObject Jeton(Dictionary<string, string> formulaire, out int statut)
        {
            using (HttpClient http = ClientApplication())
            using (HttpResponseMessage rep = http.PostAsync("oauth/token", new FormUrlEncodedContent(formulaire)).GetAwaiter().GetResult())
            {
                statut = (int)rep.StatusCode;
                string corps = rep.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                return rep.IsSuccessStatusCode ? JObject.Parse(corps) : null;
            }
        }

        /// <summary>Échange la demande d'autorisation en attente, si l'utilisateur a consenti, contre les jetons de l'office choisi.</summary>
        private void RecupererAutorisation(BRIDATOEnrCollab collab)
        {
            // Only the first ETAT link is used; with none, there is nothing pending and nothing is
            // sent.
            BRIDATOEnrLiaison_externe etat = Liens(collab, RubriqueEtat).FirstOrDefault();
            if (etat == null)
                return;
            // The value stored by AuthApiJse is the one sent as the code.
            JObject rep = Jeton(new Dictionary<string, string> { ["grant_type"] = "authorization_code", ["code"] = etat.sValeurExt }, out int statut);
            // refus (400 authorization_pending) : l'utilisateur n'a pas encore consenti, la demande reste
            if (rep == null)
                return;
            // The office comes from the token response, not from the caller. Tokens are written
            // before the ETAT link is deleted, so a missing office_id, which throws in
            // EcrireJetons, leaves the request in place.
            EcrireJetons(collab, (string)rep["office_id"], rep);
            new BRIDATOTableLiaison_externe(cnx).DeleteEnregistrement(etat);
        }

        /// <summary>
        /// When the refresh is refused, the office's tokens are deleted and null is returned, which
        /// callers take to mean a new authorization is needed; on success the new tokens are
        /// written again under the same rubric.
        /// </summary>
        private Jetons Renouveler(BRIDATOEnrCollab collab, string officeId, Jetons j)
        {
            JObject rep = Jeton(new Dictionary<string, string> { ["grant_type"] = "refresh_token", ["refresh_token"] = j.Renouvellement }, out _);
            if (rep == null)
            {
                Supprimer(collab, PrefixeOffice + officeId);
                return null;
            }
            return EcrireJetons(collab, officeId, rep);
        }

        /// <summary>
        /// Only the refresh token is sent for revocation; the response is disposed without its
        /// status being read.
        /// </summary>
        private void Revoquer(Jetons j)
        {
            if (j == null)
                return;
            using (HttpClient http = ClientApplication())
                http.PostAsync("oauth/revoke", new FormUrlEncodedContent(new Dictionary<string, string> { ["token"] = j.Renouvellement })).GetAwaiter().GetResult().Dispose();
        }

        private Jetons EcrireJetons(BRIDATOEnrCollab collab, string officeId, JObject rep)
        {
            // Throws rather than storing tokens under a bare OFFICE: rubric.
            if (string.IsNullOrEmpty(officeId))
                throw new BRIDATOException("JSE n'a pas indiqué l'office des jetons");
            // A missing expires_in counts as 0, so the tokens are expired at once and their next
            // use renews them.
            Jetons j = new Jetons
            {
                Acces = (string)rep["access_token"],
                Renouvellement = (string)rep["refresh_token"],
                Expiration = DateTime.UtcNow.AddSeconds((int?)rep["expires_in"] ?? 0),
            };
            // Serialized and then encrypted with BRIDATOCrypte; LireJetons undoes both steps in
            // the reverse order.
            Ecrire(collab, PrefixeOffice + officeId, BRIDATOCryptographie.BRIDATOCrypte(JsonConvert.SerializeObject(j)));
            return j;
        }

        private Jetons LireJetons(BRIDATOEnrCollab collab, string officeId)
        {
            // An empty office id reads as no tokens rather than looking up the bare prefix.
            if (string.IsNullOrEmpty(officeId))
                return null;
            return LireJetons(Liens(collab, PrefixeOffice + officeId).FirstOrDefault());
        }

        private static Jetons LireJetons(BRIDATOEnrLiaison_externe l)
        {
            if (l == null || string.IsNullOrEmpty(l.sValeurExt))
                return null;
            return JsonConvert.DeserializeObject<Jetons>(BRIDATOCryptographie.BRIDATODecrypte(l.sValeurExt));
        }

        /// <summary>L'office des jetons obtenus ou renouvelés en dernier.</summary>
        private string OfficeEnCours(BRIDATOEnrCollab collab)
        {
            // The latest timestpModif wins, and ties go to the higher idId; returns null when the
            // collaborator has no OFFICE: link.
            return Liens(collab, null).Where(l => l.sRubriqueExt.StartsWith(PrefixeOffice))
                .OrderByDescending(l => l.timestpModif).ThenByDescending(l => l.idId)
                .Select(l => l.sRubriqueExt.Substring(PrefixeOffice.Length)).FirstOrDefault();
        }

        private string Appel(BRIDATOEnrCollab collab, string officeId, HttpMethod methode, string chemin, string json)
        {
            // Decodes the response bytes as UTF-8 for JSON parsing.
            return Encoding.UTF8.GetString(Requete(collab, officeId, methode, chemin, json));
        }

        private byte[] AppelOctets(BRIDATOEnrCollab collab, string officeId, string chemin) => Requete(collab, officeId, HttpMethod.Get, chemin, null);

        /// <summary>Appel avec le jeton d'accès de l'office, renouvelé s'il a expiré ou s'il est refusé.</summary>
        private byte[] Requete(BRIDATOEnrCollab collab, string officeId, HttpMethod methode, string chemin, string json)
        {
            // With no stored tokens this throws at once; this path never starts an authorization.
            Jetons j = LireJetons(collab, officeId) ?? throw new BRIDATOException("Aucune authentification JSE pour l'office " + officeId);
            // The same 30 s margin as in IsAuthApi; a refused refresh becomes an exception here
            // instead of false.
            if (j.Expiration <= DateTime.UtcNow.AddSeconds(30))
                j = Renouveler(collab, officeId, j) ?? throw new BRIDATOException("Les jetons JSE de l'office " + officeId + " ont été refusés");
            // At most two passes: only the first pass (essai 0) may renew the tokens after a 401
            // and retry. A 401 on the retry falls through to the error below. For example: 401,
            // then renewal, then a retry with the new access token that returns 200 and its body.
            for (int essai = 0; ; essai++)
            {
                using (HttpClient http = Client())
                using (HttpRequestMessage req = new HttpRequestMessage(methode, chemin))
                {
                    req.Headers.Authorization = new AuthenticationHeaderValue("Bearer", j.Acces);
                    // GET calls pass null and send no body.
                    if (json != null)
                        req.Content = new StringContent(json, Encoding.UTF8, "application/json");
                    using (HttpResponseMessage rep = http.SendAsync(req).GetAwaiter().GetResult())
                    {
                        if ((int)rep.StatusCode == 401 && essai == 0)
                        {
                            j = Renouveler(collab, officeId, j) ?? throw new BRIDATOException("Les jetons JSE de l'office " + officeId + " ont été refusés");
                            continue;
                        }
                        // Read as bytes, so the same path serves both JSON answers and PDF
                        // downloads.
                        byte[] corps = rep.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                        if (!rep.IsSuccessStatusCode)
                            throw new BRIDATOException("JSE : " + (int)rep.StatusCode + " " + Encoding.UTF8.GetString(corps));
                        return corps;
                    }
                }
            }
        }

        private BRIDATOLiaisonExterneFiltre Filtre(BRIDATOEnrCollab collab, string rubrique)
        {
            // Every JSE link is keyed on table COLLAB and the collaborator's COL_CODE; a null
            // rubric is passed through unchanged.
            return new BRIDATOLiaisonExterneFiltre { typeTable = BRIDATOEnumLiaisonExtTable.COLLAB, typeLiaison = BRIDATOEnumLiaisonExtType.JSE, valeur = collab.sCode, rubriqueExterne = rubrique };
        }

        private BRIDATOEnrLiaison_externe[] Liens(BRIDATOEnrCollab collab, string rubrique)
        {
            // A null from recupLiaisons becomes an empty array, so callers can use FirstOrDefault,
            // Length and LINQ without a null test.
            return new BRIDATOTableLiaison_externe(cnx).recupLiaisons(Filtre(collab, rubrique)) ?? new BRIDATOEnrLiaison_externe[0];
        }

        private void Ecrire(BRIDATOEnrCollab collab, string rubrique, string valeur)
        {
            BRIDATOLiaisonExterneFiltre f = Filtre(collab, rubrique);
            f.valeurExterne = valeur;
            // ajouteLiaison returning false is turned into an exception that names the rubric.
            if (!new BRIDATOTableLiaison_externe(cnx).ajouteLiaison(f))
                throw new BRIDATOException("Impossible d'enregistrer la liaison JSE " + rubrique);
        }

        private bool Supprimer(BRIDATOEnrCollab collab, string rubrique)
        {
            // Deletes every match, so all duplicate links for a rubric go; the result is true when
            // at least one existed, whatever DeleteEnregistrement reported.
            BRIDATOEnrLiaison_externe[] l = Liens(collab, rubrique);
            foreach (BRIDATOEnrLiaison_externe e in l)
                new BRIDATOTableLiaison_externe(cnx).DeleteEnregistrement(e);
            return l.Length > 0;
        }
    }
}
