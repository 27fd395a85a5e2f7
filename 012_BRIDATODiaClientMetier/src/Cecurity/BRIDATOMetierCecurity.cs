/*
 * Each public operation runs inside Executer, which clears derniereErreur, records any failure and
 * rethrows. A cabinet's account must be stored through EnregistreLienCecurity before Client can
 * build an authenticated HttpClient. Client serves VerifieCompte, ArchiveDocuments and every
 * download, and all requests pass through Envoyer. ArchiveDocuments writes one link from DAA_ID to
 * the Cecurity identifier, and the document overload of RecupereUneArchive reads that link back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.Util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Archivage électronique des documents de la GED chez Cecurity. Le compte d'accès d'un cabinet est tenu dans
    /// LIAISON_EXTERNE (table SOCIETE, valeur = SOC_CODE, type CECURITY, rubrique COMPTE, JSON avec le mot de passe
    /// chiffré) ; l'identifiant Cecurity d'un document archivé aussi (table DOC_ARBO_ADR, valeur = DAA_ID, rubrique
    /// ARCHIVE). Le service est à l'adresse du paramètre CECURITY/URL (authentification HTTP Basic du compte du
    /// cabinet). Le cabinet d'un archivage est celui du dossier en cours. Chaque échec est gardé pour
    /// GetDerniereErreur ; un succès l'efface.
    /// </summary>
    public class BRIDATOMetierCecurity
    {
        /// <summary>
        /// Telecharger maps each value to the last URL segment ("document" or "attestation") and
        /// refuses any other value.
        /// </summary>
        public enum TypeTelechargeDocument
        {
            /// <summary>Le document tel qu'il a été déposé</summary>
            Document = 0,
            /// <summary>L'attestation de dépôt (identifiant, empreinte SHA-256, date)</summary>
            Attestation = 1
        }

        /// <summary>Un document de la GED à archiver.</summary>
        public class BRIDATODocCecurity
        {
            /// <summary>
            /// Nom is sent in the query string and returned in the result. Fichier is read whole.
            /// DaaId keys the archive link.
            /// </summary>
            public BRIDATODocCecurity(string nom, FileInfo fichier, long daaId, long arbogedId)
            {
                Nom = nom;
                Fichier = fichier;
                DaaId = daaId;
                ArbogedId = arbogedId;
            }

            public string Nom { get; }
            public FileInfo Fichier { get; }
            public long DaaId { get; }
            public long ArbogedId { get; }
        }

        /// <summary>Résultat de l'archivage d'un document.</summary>
        public class BRIDATORetourArchiveDoc
        {
            public long daaId { get; set; }
            public string nom { get; set; } = "";
            /// <summary>
            /// Set only after the Cecurity identifier has been received and the link written.
            /// Otherwise message holds the reason.
            /// </summary>
            public bool bArchive { get; set; }
            public string idCecurity { get; set; } = "";
            public string empreinte { get; set; } = "";
            public string message { get; set; } = "";
        }

        /// <summary>
        /// Serialized as JSON into LIAISON_EXTERNE. MotDePasse holds the encrypted form, which is
        /// decrypted only when Client builds the Basic header.
        /// </summary>
        private class Compte
        {
            public string Login { get; set; } = "";
            public string MotDePasse { get; set; } = "";
        }

        private const string RubriqueCompte = "COMPTE";
        private const string RubriqueArchive = "ARCHIVE";

        private readonly BRIDATOBddDiaClientCnx connexion;
        private string derniereErreur = "";

        /// <summary>
        /// A null connection does not fail in the constructor. It fails at first use inside
        /// Executer, which records the message.
        /// </summary>
        private BRIDATOBddDiaClientCnx cnx => connexion ?? throw new BRIDATOException("La connexion n'est pas ouverte");

        public BRIDATOMetierCecurity(BRIDATOBddDiaClientCnx cnx)
        {
            connexion = cnx;
        }

        public string GetDerniereErreur() => derniereErreur;

        public void EnregistreLienCecurity(string compte, string motDePasse, BRIDATOEnrSociete cabinet)
        {
            Executer(() =>
            {
                if (string.IsNullOrEmpty(compte) || string.IsNullOrEmpty(motDePasse))
                    throw new BRIDATOException("Le compte et le mot de passe Cecurity sont obligatoires");
                BRIDATOLiaisonExterneFiltre filtre = FiltreCompte(cabinet);
                // The password is encrypted before serialization, so the stored JSON never holds
                // it in clear.
                filtre.valeurExterne = JsonConvert.SerializeObject(new Compte { Login = compte, MotDePasse = BRIDATOCryptographie.BRIDATOCrypte(motDePasse) });
                if (!new BRIDATOTableLiaison_externe(cnx).ajouteLiaison(filtre))
                    throw new BRIDATOException("Le compte Cecurity du cabinet " + cabinet.sCode + " n'a pas pu être enregistré");
                // The value is ignored; it only gives Executer a result type.
                return 0;
            });
        }

        /// <summary>Exception si le cabinet n'a pas de compte.</summary>
        public void SupprimeLienCecurity(BRIDATOEnrSociete cabinet)
        {
            Executer(() =>
            {
                BRIDATOTableLiaison_externe table = new BRIDATOTableLiaison_externe(cnx);
                // Every matching link is deleted, not only the first.
                BRIDATOEnrLiaison_externe[] liens = (table.recupLiaisons(FiltreCompte(cabinet)) ?? new BRIDATOEnrLiaison_externe[0]).ToArray();
                if (liens.Length == 0)
                    throw new BRIDATOException("Le cabinet " + cabinet.sCode + " n'a pas de compte Cecurity");
                foreach (BRIDATOEnrLiaison_externe l in liens)
                    table.DeleteEnregistrement(l);
                return 0;
            });
        }

        /// <summary>Exception si le cabinet n'a pas de compte ou si le service le refuse.</summary>
        public void VerifieCompte(BRIDATOEnrSociete cabinet)
        {
            Executer(() =>
            {
                // GET "session" against the base address. Only the status matters here: 401 or any
                // other failure throws, and the body is dropped.
                using (HttpClient http = Client(cabinet))
                    Envoyer(http, new HttpRequestMessage(HttpMethod.Get, "session"));
                return 0;
            });
        }

        /// <summary>
        /// Archive les documents avec le compte du cabinet du dossier en cours ; un document qui échoue est signalé
        /// dans son résultat et n'arrête pas les autres. Exception si rien n'est à archiver ou sans compte.
        /// </summary>
        public BRIDATORetourArchiveDoc[] ArchiveDocuments(List<BRIDATODocCecurity> documents)
        {
            return Executer(() =>
            {
                if (documents == null || documents.Count == 0)
                    throw new BRIDATOException("Aucun document à archiver");
                // The cabinet is resolved once, before the loop. A folder without a cabinet or
                // account ends the whole call before any document is sent.
                BRIDATOEnrSociete cabinet = CabinetEnCours();
                List<BRIDATORetourArchiveDoc> retours = new List<BRIDATORetourArchiveDoc>();
                // One client, and so one set of credentials, serves every document of the batch.
                using (HttpClient http = Client(cabinet))
                {
                    foreach (BRIDATODocCecurity doc in documents)
                    {
                        BRIDATORetourArchiveDoc r = new BRIDATORetourArchiveDoc { daaId = doc.DaaId, nom = doc.Nom };
                        try
                        {
                            if (doc.Fichier == null || !File.Exists(doc.Fichier.FullName))
                                throw new BRIDATOException("Le fichier du document " + doc.Nom + " est introuvable");
                            // The name is escaped into the query string. The body is the raw file
                            // bytes, all loaded into memory.
                            HttpRequestMessage req = new HttpRequestMessage(HttpMethod.Post, "archives?nom=" + Uri.EscapeDataString(doc.Nom ?? ""))
                            {
                                Content = new ByteArrayContent(File.ReadAllBytes(doc.Fichier.FullName))
                            };
                            // The response is read as UTF-8 JSON with "id" and "empreinte" fields.
                            // A parse error is not among the filtered exceptions below, so it ends
                            // the whole call.
                            JObject o = JObject.Parse(Encoding.UTF8.GetString(Envoyer(http, req)));
                            r.idCecurity = (string)o["id"];
                            r.empreinte = (string)o["empreinte"];
                            BRIDATOLiaisonExterneFiltre lien = FiltreArchive(doc.DaaId);
                            lien.valeurExterne = r.idCecurity;
                            // Written only after a successful upload. RecupereUneArchive later
                            // finds this document by DAA_ID through this link.
                            new BRIDATOTableLiaison_externe(cnx).ajouteLiaison(lien);
                            r.bArchive = true;
                        }
                        catch (Exception e) when (e is BRIDATOException || e is HttpRequestException || e is IOException)
                        {
                            // Only BRIDATOException, HttpRequestException and IOException become a
                            // per-document failure. An unreachable service therefore shows here
                            // with its raw message, not the "injoignable" text of Executer.
                            r.message = e.Message;
                        }
                        retours.Add(r);
                    }
                }
                // Two failures give "a.pdf : reason" and "b.pdf : reason" joined by CRLF. An empty
                // string means every document was archived.
                string echecs = string.Join("\r\n", retours.Where(r => !r.bArchive).Select(r => r.nom + " : " + r.message));
                BRIDATORetourArchiveDoc[] tableau = retours.ToArray();
                // Set after Executer's reset, so the batch failures stay readable after the call
                // returns normally.
                if (echecs.Length > 0)
                    derniereErreur = echecs;
                return tableau;
            }, garderErreur: true);
        }

        /// <summary>Télécharge l'archive d'un document de la GED ; exception s'il n'a pas été archivé.</summary>
        public FileInfo RecupereUneArchive(BRIDATOEnrDoc_arbo_adr document, TypeTelechargeDocument type)
        {
            return Executer(() =>
            {
                if (document == null)
                    throw new BRIDATOException("Aucun document");
                // Only the first link is used if several exist for the document.
                BRIDATOEnrLiaison_externe lien = new BRIDATOTableLiaison_externe(cnx).recupLiaisons(FiltreArchive(document.idId))?.FirstOrDefault();
                if (lien == null || string.IsNullOrEmpty(lien.sValeurExt))
                    throw new BRIDATOException("Le document " + document.idId + " n'a pas été archivé chez Cecurity");
                return Telecharger(lien.sValeurExt, type);
            });
        }

        /// <summary>Télécharge une archive par son identifiant Cecurity, avec le compte du cabinet du dossier en cours.</summary>
        public FileInfo RecupereUneArchive(string idCecurity, TypeTelechargeDocument type)
        {
            // The identifier is checked in Telecharger. The account is that of the current
            // folder's cabinet, whoever archived the document.
            return Executer(() => Telecharger(idCecurity, type));
        }

        private FileInfo Telecharger(string idCecurity, TypeTelechargeDocument type)
        {
            // These characters would change the path or add a query or fragment, so they are
            // refused before escaping.
            if (string.IsNullOrEmpty(idCecurity) || idCecurity.IndexOfAny(new[] { '/', '\\', '?', '#' }) >= 0)
                throw new BRIDATOException("Identifiant Cecurity invalide");
            string chemin;
            switch (type)
            {
                case TypeTelechargeDocument.Document: chemin = "document"; break;
                case TypeTelechargeDocument.Attestation: chemin = "attestation"; break;
                default: throw new BRIDATOException("Type de téléchargement inconnu : " + (int)type);
            }
            byte[] contenu;
            // A new client per download, with the current folder's cabinet account.
            using (HttpClient http = Client(CabinetEnCours()))
                contenu = Envoyer(http, new HttpRequestMessage(HttpMethod.Get, "archives/" + Uri.EscapeDataString(idCecurity) + "/" + chemin));
            // The attestation is saved as .json, the document under a generic .archive extension.
            FileInfo fichier = BRIDATOFile.getFichierTemporaire(type == TypeTelechargeDocument.Attestation ? ".json" : ".archive");
            File.WriteAllBytes(fichier.FullName, contenu);
            // Refresh updates the cached Exists and Length of the FileInfo after the write.
            fichier.Refresh();
            return fichier;
        }

        private BRIDATOEnrSociete CabinetEnCours()
        {
            BRIDATOEnrAdresse dossier = cnx.adresseEnCours ?? throw new BRIDATOException("Aucune adresse en cours");
            string code = dossier.oSociete?.sCode;
            // When the loaded folder has no cabinet object, the folder is read again from the
            // table to find its cabinet code.
            if (string.IsNullOrEmpty(code))
                code = new BRIDATOTableAdresse(cnx).getDossier(dossier.idId, false)?.oSociete?.sCode;
            if (string.IsNullOrEmpty(code))
                throw new BRIDATOException("Le dossier en cours n'est rattaché à aucun cabinet");
            // A code with no matching cabinet is an error, not a null result.
            return new BRIDATOMetierCabinet(cnx).RecupererCabinet(code) ?? throw new BRIDATOException("Le cabinet " + code + " n'existe pas");
        }

        private BRIDATOLiaisonExterneFiltre FiltreCompte(BRIDATOEnrSociete cabinet)
        {
            if (cabinet == null || string.IsNullOrEmpty(cabinet.sCode))
                throw new BRIDATOException("Un cabinet est obligatoire");
            // The account key is SOCIETE, CECURITY, the cabinet code and the COMPTE rubric. Writes
            // and reads must use the same filter.
            return new BRIDATOLiaisonExterneFiltre { typeTable = BRIDATOEnumLiaisonExtTable.SOCIETE, typeLiaison = BRIDATOEnumLiaisonExtType.CECURITY, valeur = cabinet.sCode, rubriqueExterne = RubriqueCompte };
        }

        private static BRIDATOLiaisonExterneFiltre FiltreArchive(long daaId)
        {
            return new BRIDATOLiaisonExterneFiltre { typeTable = BRIDATOEnumLiaisonExtTable.DOC_ARBO_ADR, typeLiaison = BRIDATOEnumLiaisonExtType.CECURITY, valeur = daaId.ToString(), rubriqueExterne = RubriqueArchive };
        }

        private HttpClient Client(BRIDATOEnrSociete cabinet)
        {
            BRIDATOEnrLiaison_externe lien = new BRIDATOTableLiaison_externe(cnx).recupLiaisons(FiltreCompte(cabinet))?.FirstOrDefault();
            if (lien == null || string.IsNullOrEmpty(lien.sValeurExt))
                throw new BRIDATOException("Le cabinet " + cabinet.sCode + " n'a pas de compte Cecurity");
            // The JSON is expected in the shape written by EnregistreLienCecurity (Login,
            // encrypted MotDePasse).
            Compte compte = JsonConvert.DeserializeObject<Compte>(lien.sValeurExt);
            string url = cnx.parametres.getParam("CECURITY", "URL", true);
            if (string.IsNullOrWhiteSpace(url))
                throw new BRIDATOException("L'adresse du service Cecurity (paramètre CECURITY/URL) n'est pas renseignée");
            // The trailing slash is forced so relative paths such as "session" are appended to the
            // base. Without it, the last segment of the base would be replaced. Requests time out
            // after 60 seconds.
            HttpClient http = new HttpClient { BaseAddress = new Uri(url.TrimEnd('/') + "/"), Timeout = TimeSpan.FromSeconds(60) };
            // Basic authentication: base64 of "login:password" in UTF-8, with the password
            // decrypted here.
            string jeton = Convert.ToBase64String(Encoding.UTF8.GetBytes(compte.Login + ":" + BRIDATOCryptographie.BRIDATODecrypte(compte.MotDePasse)));
            http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", jeton);
            return http;
        }

        private static byte[] Envoyer(HttpClient http, HttpRequestMessage requete)
        {
            // The async call is waited on synchronously, so each request blocks the caller.
            using (HttpResponseMessage reponse = http.SendAsync(requete).GetAwaiter().GetResult())
            {
                // The body is read before the status check so that an error message can quote it.
                byte[] corps = reponse.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                // 401 gets its own message because it means the cabinet's credentials were
                // rejected.
                if ((int)reponse.StatusCode == 401)
                    throw new BRIDATOException("Cecurity refuse le compte du cabinet");
                if (!reponse.IsSuccessStatusCode)
                    throw new BRIDATOException("Cecurity : " + (int)reponse.StatusCode + " " + Encoding.UTF8.GetString(corps));
                return corps;
            }
        }

        /// <summary>
        /// HttpRequestException is turned into a BRIDATOException with an "injoignable" message.
        /// Any other exception is recorded and rethrown unchanged.
        /// </summary>
        private T Executer<T>(Func<T> action, bool garderErreur = false)
        {
            try
            {
                // The reset comes first, so a call that succeeds leaves no earlier error behind.
                derniereErreur = "";
                return action();
            }
            catch (HttpRequestException e)
            {
                derniereErreur = "Service Cecurity injoignable : " + e.Message;
                throw new BRIDATOException(derniereErreur);
            }
            catch (Exception e)
            {
                derniereErreur = e.Message;
                throw;
            }
        }
    }
}
