using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.Util;
using Newtonsoft.Json.Linq;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Liaison d'un dossier client avec MEG (« Mon Expert en Gestion »). Le service est à l'adresse du paramètre
    /// MEG/URL et se connecte avec la clé MEG/TOKEN ; les deux se lisent au niveau du cabinet du collaborateur
    /// connecté (PARAMETRE.SOC_CODE), à défaut au niveau système. L'entreprise MEG d'un dossier est tenue dans
    /// LIAISON_EXTERNE (table ADRESSE, valeur = ADR_ID, type MEG, rubrique ENTREPRISE, valeur externe = id MEG) ;
    /// la dernière synchronisation dans ADRESSE.ADR_TIMESTP_MEG_SYNC.
    /// </summary>
    public class BRIDATOMetierMeg
    {
        /// <summary>Un site (business unit) d'une entreprise MEG.</summary>
        public class WSSite
        {
            public int id { get; set; }
            public string nom { get; set; } = "";
            public string siret { get; set; } = "";
        }

        private const string Section = "MEG";
        private const string RubriqueEntreprise = "ENTREPRISE";

        private readonly BRIDATOBddDiaClientCnx cnx;
        private string jetonSession;

        public BRIDATOMetierMeg(BRIDATOBddDiaClientCnx cnx)
        {
            this.cnx = cnx ?? throw new BRIDATOException("La connexion n'est pas ouverte");
        }

        private static string Url(BRIDATOBddDiaClientCnx cnx) => cnx.parametres.getParamSociete(Section, "URL", "", true);
        private static string Cle(BRIDATOBddDiaClientCnx cnx) => cnx.parametres.getParamSociete(Section, "TOKEN", "", true);

        /// <summary>Vrai si l'adresse et la clé du service sont renseignées pour le cabinet du collaborateur connecté.</summary>
        public static bool isMegConfigure(BRIDATOBddDiaClientCnx cnx)
        {
            if (cnx == null) return false;
            string url = Url(cnx);
            return !string.IsNullOrWhiteSpace(url) && Uri.TryCreate(url, UriKind.Absolute, out _) && !string.IsNullOrWhiteSpace(Cle(cnx));
        }

        /// <summary>
        /// Ouvre une session sur le service avec la clé du cabinet. Une session déjà ouverte est gardée, sauf si
        /// bForcer. Faux si le service refuse la clé ; exception s'il n'est pas configuré ou injoignable.
        /// </summary>
        public bool authentificationApi(bool bForcer)
        {
            if (!bForcer && jetonSession != null) return true;
            jetonSession = null;
            if (!isMegConfigure(cnx))
                throw new BRIDATOException("MEG n'est pas configuré (paramètres MEG/URL et MEG/TOKEN du cabinet)");
            using (HttpClient http = Client(false))
            {
                JToken r = Envoyer(http, HttpMethod.Post, "api/auth", new JObject { ["token"] = Cle(cnx) }, out int code);
                if (code == 401) return false;
                jetonSession = (string)r?["access_token"];
                return !string.IsNullOrEmpty(jetonSession);
            }
        }

        /// <summary>Vrai si le dossier en cours est lié à une entreprise que MEG connaît.</summary>
        public bool isEntrepriseExiste()
        {
            long idMeg = IdEntreprise(Dossier().idId);
            if (idMeg <= 0) return false;
            using (HttpClient http = Client(true))
            {
                Envoyer(http, HttpMethod.Get, "api/entreprises/" + idMeg, null, out int code);
                return code == 200;
            }
        }

        /// <summary>Adresse de connexion unique (SSO) à MEG pour l'adresse email donnée.</summary>
        public string getUrlSso(string email)
        {
            if (string.IsNullOrWhiteSpace(email))
                throw new BRIDATOException("L'adresse mail est obligatoire");
            using (HttpClient http = Client(true))
            {
                JToken r = Envoyer(http, HttpMethod.Post, "api/sso", new JObject { ["email"] = email.Trim() }, out int code);
                Verifier(code, r);
                return (string)r["url"] ?? "";
            }
        }

        /// <summary>
        /// Crée l'entreprise du dossier en cours dans MEG, ou reprend celle qui a déjà son SIREN, ou met à jour
        /// celle qui lui est déjà liée ; garde le lien et la date de synchronisation. Avec bAvecSite, le dossier est
        /// aussi déclaré comme site de l'entreprise s'il n'y en a aucun avec son SIRET. Retourne l'id MEG.
        /// </summary>
        public long creeModifEntreprise(bool bAvecSite)
        {
            BRIDATOEnrAdresse dossier = Dossier();
            if (string.IsNullOrWhiteSpace(dossier.sNom))
                throw new BRIDATOException("Le nom du dossier " + dossier.sCode + " est obligatoire");
            string siret = (dossier.sSiret ?? "").Replace(" ", "");
            string siren = siret.Length >= 9 ? siret.Substring(0, 9) : siret;
            JObject entreprise = new JObject
            {
                ["externalId"] = dossier.idId.ToString(), ["code"] = dossier.sCode, ["nom"] = dossier.sNom, ["siren"] = siren, ["siret"] = siret,
                ["adresse1"] = dossier.sAdr1, ["adresse2"] = dossier.sAdr2, ["codePostal"] = dossier.sPostalCode, ["ville"] = dossier.sVille, ["email"] = dossier.sEmail,
            };
            using (HttpClient http = Client(true))
            {
                long idMeg = IdEntreprise(dossier.idId);
                int code;
                JToken r;
                if (idMeg > 0)
                {
                    r = Envoyer(http, HttpMethod.Put, "api/entreprises/" + idMeg, entreprise, out code);
                    if (code == 404) idMeg = 0; // supprimée côté MEG : recréée
                    else Verifier(code, r);
                }
                if (idMeg <= 0 && siren.Length == 9)
                {
                    r = Envoyer(http, HttpMethod.Get, "api/entreprises?siren=" + Uri.EscapeDataString(siren), null, out code);
                    Verifier(code, r);
                    JToken existante = (r as JArray)?.FirstOrDefault();
                    if (existante != null)
                    {
                        idMeg = (long)existante["id"];
                        Verifier(code, r = Envoyer(http, HttpMethod.Put, "api/entreprises/" + idMeg, entreprise, out code));
                    }
                }
                if (idMeg <= 0)
                {
                    r = Envoyer(http, HttpMethod.Post, "api/entreprises", entreprise, out code);
                    Verifier(code, r);
                    idMeg = (long)r["id"];
                }
                if (bAvecSite && siret.Length > 0)
                {
                    r = Envoyer(http, HttpMethod.Get, "api/entreprises/" + idMeg + "/sites", null, out code);
                    Verifier(code, r);
                    if (!((r as JArray) ?? new JArray()).Any(s => (string)s["siret"] == siret))
                    {
                        r = Envoyer(http, HttpMethod.Post, "api/entreprises/" + idMeg + "/sites", new JObject { ["nom"] = dossier.sNom, ["siret"] = siret }, out code);
                        Verifier(code, r);
                    }
                }
                BRIDATOLiaisonExterneFiltre filtre = Filtre(dossier.idId);
                filtre.valeurExterne = idMeg.ToString();
                if (!new BRIDATOTableLiaison_externe(cnx).ajouteLiaison(filtre))
                    throw new BRIDATOException("Le lien MEG du dossier " + dossier.sCode + " n'a pas pu être enregistré");
                // seule la date de synchronisation est écrite (l'enregistrement entier serait revalidé)
                DateTime maintenant = DateTime.Now;
                cnx.execute("UPDATE ADRESSE SET ADR_TIMESTP_MEG_SYNC = @date WHERE ADR_ID = @id", new Dictionary<string, object> { ["@date"] = maintenant, ["@id"] = dossier.idId });
                dossier.timestpMegSync = maintenant;
                return idMeg;
            }
        }

        /// <summary>Supprime le lien entre le dossier et son entreprise MEG (l'entreprise reste chez MEG).</summary>
        public bool supprimeLienMeg(long adrId)
        {
            BRIDATOTableLiaison_externe table = new BRIDATOTableLiaison_externe(cnx);
            BRIDATOEnrLiaison_externe[] liens = table.recupLiaisons(Filtre(adrId)) ?? new BRIDATOEnrLiaison_externe[0];
            if (liens.Length == 0)
                throw new BRIDATOException("Le dossier n'est pas lié à MEG");
            return liens.All(l => table.DeleteEnregistrement(l));
        }

        /// <summary>Sites (business units) de l'entreprise MEG du dossier en cours.</summary>
        public IEnumerable<WSSite> getSites()
        {
            long idMeg = IdEntreprise(Dossier().idId);
            if (idMeg <= 0)
                throw new BRIDATOException("Le dossier n'est pas lié à MEG");
            using (HttpClient http = Client(true))
            {
                JToken r = Envoyer(http, HttpMethod.Get, "api/entreprises/" + idMeg + "/sites", null, out int code);
                Verifier(code, r);
                return ((r as JArray) ?? new JArray()).Select(s => new WSSite { id = (int)s["id"], nom = (string)s["nom"] ?? "", siret = (string)s["siret"] ?? "" }).ToList();
            }
        }

        private BRIDATOEnrAdresse Dossier() => cnx.adresseEnCours ?? throw new BRIDATOException("aucune adresse en cours");

        private static BRIDATOLiaisonExterneFiltre Filtre(long adrId)
        {
            return new BRIDATOLiaisonExterneFiltre { typeTable = BRIDATOEnumLiaisonExtTable.ADRESSE, typeLiaison = BRIDATOEnumLiaisonExtType.MEG, valeur = adrId.ToString(), rubriqueExterne = RubriqueEntreprise };
        }

        private long IdEntreprise(long adrId)
        {
            BRIDATOEnrLiaison_externe lien = new BRIDATOTableLiaison_externe(cnx).recupLiaisons(Filtre(adrId))?.FirstOrDefault();
            return lien != null && long.TryParse(lien.sValeurExt, out long id) ? id : 0;
        }

        /// <summary>Client HTTP vers le service ; avec bSession, une session est ouverte d'abord (exception si refusée).</summary>
        private HttpClient Client(bool bSession)
        {
            if (bSession && !authentificationApi(false))
                throw new BRIDATOException("MEG refuse la clé du cabinet");
            HttpClient http = new HttpClient { BaseAddress = new Uri(Url(cnx).TrimEnd('/') + "/"), Timeout = TimeSpan.FromSeconds(60) };
            if (bSession)
                http.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", jetonSession);
            return http;
        }

        private static JToken Envoyer(HttpClient http, HttpMethod methode, string chemin, JObject corps, out int code)
        {
            HttpRequestMessage requete = new HttpRequestMessage(methode, chemin);
            if (corps != null)
                requete.Content = new StringContent(corps.ToString(), Encoding.UTF8, "application/json");
            try
            {
                using (HttpResponseMessage reponse = http.SendAsync(requete).GetAwaiter().GetResult())
                {
                    code = (int)reponse.StatusCode;
                    string texte = reponse.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    try { return string.IsNullOrWhiteSpace(texte) ? null : JToken.Parse(texte); }
                    catch (Newtonsoft.Json.JsonException) { return new JObject { ["message"] = texte }; }
                }
            }
            catch (HttpRequestException e)
            {
                throw new BRIDATOException("Service MEG injoignable : " + (e.InnerException?.Message ?? e.Message));
            }
        }

        private void Verifier(int code, JToken r)
        {
            if (code == 401) jetonSession = null;
            if (code < 200 || code > 299)
                throw new BRIDATOException("MEG : " + code + " " + ((r as JObject)?["message"] ?? r));
        }
    }
}
