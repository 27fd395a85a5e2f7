/*
 * Looks up SIRENE establishments over the OpenDataSoft Explore records endpoint. ConstruireWhere
 * turns a Filtre into a where clause, Interroger sends it as a GET request and parses the JSON
 * reply, and Lire maps each record to an InfoDossier. RecupInfoFromTVA first checks the VAT key
 * with SirenDepuisTva and CleTva, then searches by SIREN. The count query asks for zero records
 * and reads only total_count.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace BRIDATO.Util
{
    /// <summary>
    /// Recherche d'établissements dans le répertoire SIRENE publié par OpenDataSoft (API Explore v2.1,
    /// jeu economicref-france-sirene-v3). L'adresse du service se règle par UrlApi (variable
    /// d'environnement BRIDATO_URL_OPENDATASOFT), par défaut le service public.
    /// </summary>
    public static class BRIDATORecupInfoDossier
    {
        public const string UrlParDefaut = "https://public.opendatasoft.com";
        public const string JeuDeDonnees = "economicref-france-sirene-v3";
        /// <summary>Nombre maximal d'établissements rendus par une recherche</summary>
        public const int NombreMaxResultats = 100;

        private static string urlApi;
        /// <summary>
        /// Resolution order: a value set here, then the environment variable, then UrlParDefaut.
        /// Setting null falls back again, and the variable is reread on every access.
        /// </summary>
        public static string UrlApi
        {
            get { return urlApi ?? Environment.GetEnvironmentVariable("BRIDATO_URL_OPENDATASOFT") ?? UrlParDefaut; }
            set { urlApi = value; }
        }

        public class Filtre
        {
            public string Siret;
            public string[] Sirets;
            public string Siren;
            public string RSO;
            public string CdPos;
            public string Ville;
            public string Departement;
        }

        public class InfoDossier
        {
            public string SIREN, NIC, RaisonSociale, Nom, Prenom, Sexe;
            public string Adr_Numero, Adr_Repetition, Adr_Type, Adr_Libelle, Adr_Complement, Adr_Hameau;
            public string CodePostal, Ville, CodeCommune, Departement, Region_Code, APE, Num_IntraCom;
            public string codeJuridiqueInsee, NatureJuridique, EtatAdministratif, Siege;
            public DateTime DateFermeture, DateMiseAJour;
        }

        public static IEnumerable<InfoDossier> RecupInfoFromFiltre(Filtre filtre, string cleApi)
        {
            JObject reponse = Interroger(ConstruireWhere(filtre), NombreMaxResultats, cleApi);
            // A reply without "results" gives an empty array, and non-object entries are skipped.
            // ToArray reads the records once, so enumerating the result again sends no new
            // request.
            return ((reponse["results"] as JArray) ?? new JArray()).OfType<JObject>().Select(Lire).ToArray();
        }

        public static int RecupererNombreResultatRechercheEtablissement(Filtre filtre, string cleApi)
        {
            JObject reponse = Interroger(ConstruireWhere(filtre), 0, cleApi);
            // A limit of 0 asks the service for no records, only the total. A missing or null
            // total_count counts as 0.
            return reponse.Value<int?>("total_count") ?? 0;
        }

        /// <summary>
        /// Numéro de TVA intracommunautaire français (FR + clé sur 2 chiffres + SIREN) : la clé est
        /// contrôlée, puis les établissements du SIREN sont cherchés (sans clé d'API).
        /// </summary>
        public static IEnumerable<InfoDossier> RecupInfoFromTVA(string numeroTva)
        {
            return RecupInfoFromFiltre(new Filtre { Siren = SirenDepuisTva(numeroTva) }, null);
        }

        public static string SirenDepuisTva(string numeroTva)
        {
            // Spaces are removed and letters uppercased first, so "fr 32 123456789" becomes
            // "FR32123456789", which is 13 characters.
            string num = (numeroTva ?? "").Replace(" ", "").ToUpperInvariant();
            if (num.Length != 13 || !num.StartsWith("FR"))
                throw new BRIDATOException("Numéro de TVA intracommunautaire français attendu (FR + 11 chiffres) : " + numeroTva);
            // In the example, cle is "32" and siren is "123456789". Both must be all digits before
            // CleTva runs, so long.Parse there cannot fail on letters.
            string cle = num.Substring(2, 2), siren = num.Substring(4);
            if (!siren.All(char.IsDigit) || !cle.All(char.IsDigit))
                throw new BRIDATOException("Numéro de TVA intracommunautaire invalide : " + numeroTva);
            if (CleTva(siren) != cle)
                throw new BRIDATOException("Clé du numéro de TVA intracommunautaire invalide : " + numeroTva);
            return siren;
        }

        /// <summary>Clé de TVA française d'un SIREN : (12 + 3 × (SIREN mod 97)) mod 97</summary>
        public static string CleTva(string siren)
        {
            // Worked example for 123456789: 123456789 mod 97 = 39, then 12 + 3 × 39 = 129, and 129
            // mod 97 = 32, giving "32". The "00" format pads keys below 10, so 5 becomes "05".
            long n = long.Parse(siren, CultureInfo.InvariantCulture);
            return ((12 + 3 * (n % 97)) % 97).ToString("00", CultureInfo.InvariantCulture);
        }

        private static string Litteral(string valeur)
        {
            // Backslashes are doubled before quotes are escaped, so the backslash added in front
            // of a quote is not doubled again. For example, a"b becomes "a\"b".
            return "\"" + valeur.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
        }

        internal static string ConstruireWhere(Filtre f)
        {
            List<string> conditions = new List<string>();
            // Spaces are removed only from SIRET and SIREN values. Text criteria go through
            // search() on the named field instead of an equality test.
            if (!string.IsNullOrEmpty(f.Siret)) conditions.Add("siret=" + Litteral(f.Siret.Replace(" ", "")));
            if (f.Sirets != null && f.Sirets.Length > 0)
                conditions.Add("siret in (" + string.Join(",", f.Sirets.Select(s => Litteral(s.Replace(" ", "")))) + ")");
            if (!string.IsNullOrEmpty(f.Siren)) conditions.Add("siren=" + Litteral(f.Siren.Replace(" ", "")));
            if (!string.IsNullOrEmpty(f.RSO)) conditions.Add("search(denominationunitelegale," + Litteral(f.RSO) + ")");
            if (!string.IsNullOrEmpty(f.CdPos)) conditions.Add("codepostaletablissement=" + Litteral(f.CdPos));
            if (!string.IsNullOrEmpty(f.Ville)) conditions.Add("search(libellecommuneetablissement," + Litteral(f.Ville) + ")");
            if (!string.IsNullOrEmpty(f.Departement)) conditions.Add("codedepartementetablissement=" + Litteral(f.Departement));
            // A filter whose criteria are all null or empty is refused here, before any request is
            // sent. Otherwise the conditions are joined with " and ", for example
            // siren="123456789" and codepostaletablissement="75001".
            if (conditions.Count == 0)
                throw new BRIDATOException("Aucun critère de recherche");
            return string.Join(" and ", conditions);
        }

        private static JObject Interroger(string where, int limite, string cleApi)
        {
            // Trailing slashes on the base address are trimmed so that the fixed path is not
            // doubled. The where clause and the key are URL-escaped.
            StringBuilder url = new StringBuilder(UrlApi.TrimEnd('/'));
            url.Append("/api/explore/v2.1/catalog/datasets/").Append(JeuDeDonnees).Append("/records?where=")
               .Append(Uri.EscapeDataString(where)).Append("&limit=").Append(limite);
            // Without a key, the apikey parameter is left out completely; RecupInfoFromTVA always
            // takes this path.
            if (!string.IsNullOrEmpty(cleApi))
                url.Append("&apikey=").Append(Uri.EscapeDataString(cleApi));
            using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
            {
                try
                {
                    return JObject.Parse(client.DownloadString(url.ToString()));
                }
                catch (WebException e) when (e.Response is HttpWebResponse r)
                {
                    // Only HTTP failures that carry a response reach here. Other WebExceptions,
                    // such as those with no response, propagate unchanged.
                    string detail = "";
                    // Any failure while reading the error body is ignored, and detail stays empty,
                    // so the status code is still reported.
                    try { using (var lecteur = new System.IO.StreamReader(r.GetResponseStream())) detail = lecteur.ReadToEnd(); } catch { }
                    throw new BRIDATOException("Registre des entreprises : erreur " + (int)r.StatusCode + " " + detail);
                }
            }
        }

        private static InfoDossier Lire(JObject o)
        {
            // A field that is missing or holds JSON null gives null; any other token gives its
            // string form.
            string s(string champ) => o[champ] == null || o[champ].Type == JTokenType.Null ? null : o[champ].ToString();
            // A missing or unparsable date gives DateTime.MinValue rather than an exception.
            DateTime d(string champ) => DateTime.TryParse(s(champ), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime v) ? v : DateTime.MinValue;
            // Num_IntraCom is built only for a 9-digit SIREN, for example "FR32123456789";
            // otherwise it is null.
            string siren = s("siren");
            return new InfoDossier
            {
                SIREN = siren,
                NIC = s("nic"),
                RaisonSociale = s("denominationunitelegale"),
                Nom = s("nomunitelegale"),
                Prenom = s("prenom1unitelegale"),
                Sexe = s("sexeunitelegale"),
                Adr_Numero = s("numerovoieetablissement"),
                Adr_Repetition = s("indicerepetitionetablissement"),
                Adr_Type = s("typevoieetablissement"),
                Adr_Libelle = s("libellevoieetablissement"),
                Adr_Complement = s("complementadresseetablissement"),
                Adr_Hameau = s("distributionspecialeetablissement"),
                CodePostal = s("codepostaletablissement"),
                Ville = s("libellecommuneetablissement"),
                CodeCommune = s("codecommuneetablissement"),
                Departement = s("codedepartementetablissement"),
                Region_Code = s("coderegionetablissement"),
                APE = s("activiteprincipaleetablissement"),
                codeJuridiqueInsee = s("categoriejuridiqueunitelegale"),
                NatureJuridique = s("naturejuridiqueunitelegale"),
                EtatAdministratif = s("etatadministratifetablissement"),
                Siege = s("etablissementsiege"),
                DateFermeture = d("datefermetureetablissement"),
                DateMiseAJour = d("datederniertraitementetablissement"),
                Num_IntraCom = siren != null && siren.Length == 9 && siren.All(char.IsDigit) ? "FR" + CleTva(siren) + siren : null,
            };
        }
    }
}
