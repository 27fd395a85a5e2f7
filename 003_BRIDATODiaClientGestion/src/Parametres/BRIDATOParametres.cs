/*
 * Keeps an in-memory cache of parameters, each keyed by section and entry, on top of the parameter
 * and model tables. The caches are static, so every instance in the process shares them. The model
 * and system caches load once, under a lock, in the first constructor that gets a connection.
 * Collaborator and company caches load lazily, one code at a time. Reads resolve from the most
 * specific cache down to the model, or go to the database when a refresh is asked for. Writes
 * persist first, then update the cache, then post a signed notification to the API without waiting
 * for the reply.
 */
using BRIDATO.Log;
using BRIDATO.Secu;
using BRIDATO.SQL;
using BRIDATO.Util;
using BRIDATO.Util.Parametres;
using BRIDATO.DiaClient.Gestion.iSuite.Enum;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace BRIDATO.DiaClient.Gestion.Parametres
{
    public class BRIDATOParametres
    {
        #region Variables

        /// <summary>
        /// Serialises the one-time load of the model and system caches across every instance.
        /// </summary>
        private static readonly object verrouParametres = new object();
        /// <summary>
        /// One dictionary per collaborator code, each filled from the database on first access and
        /// then reused by every instance.
        /// </summary>
        private static readonly ConcurrentDictionary<string, ConcurrentDictionary<(string, string), IACDEnrParametre>> parametresCollab = new();
        private static readonly ConcurrentDictionary<string, ConcurrentDictionary<(string, string), IACDEnrParametre>> parametresSociete = new();
        /// <summary>
        /// Filled from the model table by the first constructor that finds it null; it is the last
        /// fallback of every lookup.
        /// </summary>
        private static ConcurrentDictionary<(string, string), IACDEnrParametre> parametresModele;
        private static ConcurrentDictionary<(string, string), IACDEnrParametre> parametresSysteme;

        internal IACDConnexionDia cnxDia;
        internal IACDTableParametres tableParametre;
        internal IACDTableParametresModele tableParametreDefaut;

        #endregion
        #region Proprietés

        /// <summary>
        /// Every method and the constructor reach the lock and the caches only through these
        /// virtual properties, so a derived class can supply its own storage.
        /// </summary>
        protected virtual object VerrouParametres => verrouParametres;
        protected virtual ConcurrentDictionary<(string, string), IACDEnrParametre> ParametresModele { get => parametresModele; set => parametresModele = value; }
        protected virtual ConcurrentDictionary<(string, string), IACDEnrParametre> ParametresSysteme { get => parametresSysteme; set => parametresSysteme = value; }
        protected virtual ConcurrentDictionary<string, ConcurrentDictionary<(string, string), IACDEnrParametre>> ParametresParCollab => parametresCollab;
        protected virtual ConcurrentDictionary<string, ConcurrentDictionary<(string, string), IACDEnrParametre>> ParametresParSociete => parametresSociete;

        #endregion
        #region Méthodes

        /// <summary>
        /// All internal callers go through this overload, which sends the notification with the web
        /// flag false.
        /// </summary>
        protected virtual void NotifierAPIEvenementParametre(IACDEnrParametre parametre, bool suppression)
        {
            NotifierAPIEvenementParametre(parametre, suppression, false);
        }
        protected void NotifierAPIEvenementParametre(IACDEnrParametre parametre, bool suppression, bool web)
        {
            // The URL joins the connection base URL, the description of the API application value
            // and a fixed route.
            string urlApiNotification = cnxDia.Url + BRIDATOEnumApplicationIIS.API.getEnumDescription() + "/Parametres/NotifierEvenementParametre";
            // The UTC time is formatted with the current culture; this same string is signed and
            // sent, so the receiver can rebuild the HMAC from it.
            string timeStamp = DateTime.Now.ToUniversalTime().ToString();
            Task<HttpResponseMessage> envoi;
            HttpClient client = null;

            try
            {
                client = new();
                // The HMAC is computed by the parameters object of the connection, not necessarily
                // this instance, over section, entry and timestamp.
                string hmac = cnxDia.parametres.GenererHMAC(parametre.sSection, parametre.sEntree, timeStamp);

                client.DefaultRequestHeaders.Add("HMAC", hmac);

                // PostAsync starts the request and returns a task; the method does not wait for
                // it, so it returns before the API answers.
                envoi = client.PostAsync(urlApiNotification, JsonContent.Create(new
                {
                    Section = parametre.sSection,
                    Entree = parametre.sEntree,
                    Code_Collab = parametre.sColCode,
                    Code_Soc = parametre.sSocCode,
                    Valeur = parametre.sValeur,
                    Memo = parametre.sMemo,
                    Web = web,
                    Suppression = suppression,
                    TimeStamp = timeStamp
                }));
            }
            catch (Exception e)
            {
                // Failures before the task exists dispose the client here, get logged and are
                // rethrown to the caller.
                client?.Dispose();
                BRIDATOLog.Log($"Erreur lors de l'envoi d'une notification à l'API pour un évenement de paramètre: {e}");
                throw;
            }

            // The continuation owns the client from now on and disposes it in finally, whether
            // reading the result succeeds or throws.
            envoi.ContinueWith((tache) =>
            {
                try
                {
                    HttpResponseMessage response = tache.Result;

                    if (!response.IsSuccessStatusCode)
                    {
                        // A non-success status is only logged; the caller has already returned and
                        // sees nothing.
                        BRIDATOLog.Log($"Erreur lors l'appel de l'API pour mettre à jour le cache des paramètres suite à une modification / suppression d'un paramètre : {response.StatusCode}.");
                    }
                }
                finally
                {
                    client?.Dispose();
                }
            });
        }
        public string GenererHMAC(string section, string cle, string timeStamp)
        {
            // The signed text is section, key and timestamp joined by underscores, e.g. section
            // "S", key "K" and timestamp "t" give "S_K_t". ToString with a culture on a string
            // returns the same string.
            string valeur = $"{section}_{cle}_{timeStamp.ToString(System.Globalization.CultureInfo.InvariantCulture)}";
            // The HMAC secret is the system parameter stored under section "SQL", entry "UUID".
            string secret = cnxDia.parametres.getParam("SQL", "UUID");

            return BRIDATOCrypto.GetHMACSHA256(valeur, secret);
        }
        public bool ValiderHMAC(string section, string cle, string timeStamp, string hash)
        {
            // DateTime.Parse uses the current culture and throws FormatException on text it cannot
            // read.
            DateTime heureCrea = DateTime.Parse(timeStamp);
            // Valid only when the timestamp plus five minutes is not earlier than the current UTC
            // time and the hash matches. Example: a timestamp of 10:00 passes the time check at
            // 10:04 UTC and fails it at 10:06.
            bool estValide = heureCrea.AddMinutes(5) >= DateTime.Now.ToUniversalTime() && hash == GenererHMAC(section, cle, timeStamp);

            return estValide;
        }

        #endregion
        #region Constructeures

        /// <summary>
        /// Leaves the connection, the tables and possibly the static caches null, so they must be
        /// set before any lookup or save.
        /// </summary>
        internal BRIDATOParametres()
        {
        }
        internal BRIDATOParametres(BRIDATOBddCnx cnx)
        {
            // The connection object must implement IACDConnexionDia, or the cast throws
            // InvalidCastException.
            cnxDia = (IACDConnexionDia)cnx;
            tableParametre = new BRIDATOTableParametre(cnx);
            tableParametreDefaut = new BRIDATOTableModele_param(cnx);

            // Only the first instance to enter the lock loads the model and system caches. Later
            // instances find them set and skip the database reads.
            lock (VerrouParametres)
            {
                if (ParametresModele == null)
                    ParametresModele = CreerDictionnaireParametres(tableParametreDefaut.RecupererParametresModele());
                if (ParametresSysteme == null)
                    ParametresSysteme = CreerDictionnaireParametres(tableParametre.RecupererParametresSysteme());
            }
        }

        #endregion
        #region Fonctions

        public string getParam(string section, string cle, bool rafraichir = false)
        {
            return RecupererValeurParametre(section, cle, rafraichir: rafraichir);
        }
        public string getParamCollab(string section, string cle, string codeCollaborateur = "", bool rafraichir = false)
        {
            // With no code given, the connected collaborator's code is used; if there is none, the
            // code stays empty and the lookup falls back to system and model.
            if (string.IsNullOrEmpty(codeCollaborateur) && cnxDia.collabEnCours != null)
                codeCollaborateur = cnxDia.collabEnCours.sCode;

            return RecupererValeurParametre(section, cle, codeCollaborateur, rafraichir: rafraichir);
        }
        public string getParamSociete(string section, string cle, string codeSociete = "", bool rafraichir = false)
        {
            if (string.IsNullOrEmpty(codeSociete))
            {
                // The client check runs second, so it wins when both flags are true; a null
                // company leaves the code null and the lookup becomes a system lookup.
                if (cnxDia.estUnCollaborateur)
                    codeSociete = cnxDia.collabEnCours.oSociete?.sCode;
                if (cnxDia.estUnClient)
                    codeSociete = cnxDia.adresseEnCours.oSociete?.sCode;
            }

            return RecupererValeurParametre(section, cle, codeSociete: codeSociete, rafraichir: rafraichir);
        }
        public bool getParamBool(string section, string cle, bool rafraichir = false)
        {
            // A missing parameter reaches ConvertirEnBooleen as an empty string, never as null.
            return RecupererValeurParametre(section, cle, rafraichir: rafraichir).ConvertirEnBooleen();
        }
        public bool getParamCollabBool(string section, string cle, string codeCollaborateur = "", bool rafraichir = false)
        {
            return getParamCollab(section, cle, codeCollaborateur, rafraichir).ConvertirEnBooleen();
        }
        public bool getParamSocieteBool(string section, string cle, string codeSociete = "", bool rafraichir = false)
        {
            return getParamSociete(section, cle, codeSociete, rafraichir).ConvertirEnBooleen();
        }
        /// <summary>
        /// Memo reads never take the refresh path; the memo itself is loaded lazily by
        /// RecupererMemoParametre.
        /// </summary>
        public string getParamMemo(string section, string cle, string sCodeCollab = "", string sCodeSociete = "")
        {
            return RecupererMemoParametre(section, cle, sCodeCollab, sCodeSociete);
        }

        /// <summary>
        /// Reads the table directly and never touches the caches.
        /// </summary>
        public IACDEnrParametre RecupererParametreEnBase(string section, string entree, string codeCollab = null, string codeSociete = null)
        {
            return tableParametre.RecupererParametre(section, entree, codeCollab, codeSociete);
        }
        public IACDEnrParametre[] RecupererParametresEnBase(string section, string entree, string codeCollab = null, string codeSociete = null)
        {
            return tableParametre.RecupererParametres(section, entree, codeCollab, codeSociete);
        }
        /// <summary>
        /// Filters only the system cache; collaborator, company and model values are not included.
        /// </summary>
        public IACDEnrParametre[] RecupererParametresSelonCondition(Func<IACDEnrParametre, bool> condition)
        {
            return ParametresSysteme.Values.Where(condition).ToArray();
        }
        /* Va chercher les paramètres du cache correspondant au code collaborateur */
        private ConcurrentDictionary<(string, string), IACDEnrParametre> RecupererParametresCollaborateur(string codeCollaborateur)
        {
            // GetOrAdd runs the database load only when the code is absent. Under contention the
            // factory may run more than once, but only one dictionary is kept.
            return ParametresParCollab.GetOrAdd(codeCollaborateur, (c) => { return CreerDictionnaireParametres(tableParametre.RecupererParametresCollaborateur(c)); });
        }
        /* Va chercher les paramètres du cache correspondant au code société */
        private ConcurrentDictionary<(string, string), IACDEnrParametre> RecupererParametresSociete(string codeSociete)
        {
            return ParametresParSociete.GetOrAdd(codeSociete, (c) => { return CreerDictionnaireParametres(tableParametre.RecupererParametresSociete(c)); });
        }

        /* Fonction de base pour chercher un paramètre en mémoire */
        private IACDEnrParametre ChercherParametre(string section, string cle, string codeCollaborateur = null, string codeSociete = null, bool rafraichir = false)
        {
            // With refresh the database is queried and the caches are overwritten with what it
            // returns; without it only memory is read.
            return !rafraichir ? ChercherParametre(section, cle, codeCollaborateur, codeSociete) : ChercherEtRafraichirParametre(section, cle, codeCollaborateur, codeSociete);
        }
        private IACDEnrParametre ChercherParametre(string section, string cle, string codeCollaborateur = null, string codeSociete = null)
        {
            IACDEnrParametre parametre = null;

            // A collaborator code takes precedence: when both codes are given, the company code is
            // ignored.
            if (!string.IsNullOrEmpty(codeCollaborateur))
            {
                /* Collab paramètre, Collab global, Système paramètre, Système global, Modèle */
                if ((RecupererParametresCollaborateur(codeCollaborateur).TryGetValue((section, cle), out parametre)) ||
                    (ParametresSysteme.TryGetValue((section, cle), out parametre) || ParametresModele.TryGetValue((section, cle), out parametre)))
                    return parametre;
            }
            else if (!string.IsNullOrEmpty(codeSociete))
            {
                /* Société paramètre, Société global, Système paramètre, Système global, Modèle */
                if ((RecupererParametresSociete(codeSociete).TryGetValue((section, cle), out parametre)) ||
                    (ParametresSysteme.TryGetValue((section, cle), out parametre)) || ParametresModele.TryGetValue((section, cle), out parametre))
                    return parametre;
            }
            else
            {
                /* Système paramètre, Système global, Modèle */
                if (ParametresSysteme.TryGetValue((section, cle), out parametre) || ParametresModele.TryGetValue((section, cle), out parametre))
                    return parametre;
            }

            // Reached only when every cache missed; each failed TryGetValue left parametre null,
            // so null is returned.
            return parametre;
        }
        private IACDEnrParametre ChercherEtRafraichirParametre(string section, string cle, string codeCollaborateur = null, string codeSociete = null)
        {
            IACDEnrParametre parametre = null;

            if (!string.IsNullOrEmpty(codeCollaborateur))
            {
                // The table may return either the collaborator's own row or a system-level row;
                // sColCode tells which cache should receive it.
                if ((parametre = tableParametre.RecupererParametre(section, cle, codeCollaborateur: codeCollaborateur)) != null)
                {
                    if (!string.IsNullOrEmpty(parametre.sColCode))
                        RecupererParametresCollaborateur(codeCollaborateur)[(section, cle)] = parametre;
                    else
                        ParametresSysteme[(section, cle)] = parametre;
                }
                else if ((parametre = tableParametreDefaut.RecupererParametreModele(section, cle)) != null)
                    ParametresModele[(section, cle)] = parametre;
            }
            else if (!string.IsNullOrEmpty(codeSociete))
            {
                if ((parametre = tableParametre.RecupererParametre(section, cle, codeSociete: codeSociete)) != null)
                {
                    // Same routing as the collaborator case, using sSocCode to tell a company row
                    // from a system row.
                    if (!string.IsNullOrEmpty(parametre.sSocCode))
                        RecupererParametresSociete(codeSociete)[(section, cle)] = parametre;
                    else
                        ParametresSysteme[(section, cle)] = parametre;
                }
                else if ((parametre = tableParametreDefaut.RecupererParametreModele(section, cle)) != null)
                    ParametresModele[(section, cle)] = parametre;
            }
            else if ((parametre = tableParametre.RecupererParametre(section, cle)) != null)
                ParametresSysteme[(section, cle)] = parametre;
            else if ((parametre = tableParametreDefaut.RecupererParametreModele(section, cle)) != null)
                ParametresModele[(section, cle)] = parametre;

            // Null when neither table holds the parameter; in that case no cache is changed.
            return parametre;
        }

        /* Fonction de base pour chercher un paramètre en mémoire et recupérer la valeur */
        private string RecupererValeurParametre(string section, string cle, string codeCollaborateur = null, string codeSociete = null, bool rafraichir = false)
        {
            // A missing parameter and a parameter with a null value both give an empty string.
            return ChercherParametre(section, cle, codeCollaborateur, codeSociete, rafraichir)?.sValeur ?? string.Empty;
        }

        /* Fonction de base pour chercher un paramètre en mémoire et recupérer le mémo (en base) */
        private string RecupererMemoParametre(string section, string cle, string codeCollaborateur = null, string codeSociete = null)
        {
            // Only the cached lookup is used, so this reads the same layer order as value lookups.
            IACDEnrParametre p = ChercherParametre(section, cle, codeCollaborateur, codeSociete);

            // The memo is fetched from the database on first use and stored on the shared cached
            // record, so later reads skip the query. If the database returns null, the query runs
            // again next time.
            if (p != null && p.sMemo == null)
                p.sMemo = tableParametre.RecupererParametreMemo(section, cle, codeCollaborateur, codeSociete);

            return p?.sMemo ?? string.Empty;
        }

        public void setParam(string sSection, string sCle, string sValeur)
        {
            SauvegarderParametre(sSection, sCle, null, null, sValeur);
        }
        public void setParamBool(string sSection, string sCle, bool bValeur)
        {
            // The bool is stored as its ToString text, "True" or "False".
            SauvegarderParametre(sSection, sCle, null, null, bValeur.ToString());
        }
        public void setParamCollab(string sSection, string sCle, string sCodeCollab, string sValeur)
        {
            SauvegarderParametre(sSection, sCle, sCodeCollab, null, sValeur);
        }
        public void setParamSociete(string sSection, string sCle, string sCodeSociete, string sValeur)
        {
            SauvegarderParametre(sSection, sCle, null, sCodeSociete, sValeur);
        }
        public void setParamMemo(string section, string cle, string memo, string codeCollaborateur = null, string codeSociete = null)
        {
            // The memo is saved in the database first; the returned record is then given the memo
            // before it replaces the cached entry, so the memo is available from memory without a
            // separate query.
            IACDEnrParametre parametre = tableParametre.SauvegarderParametreMemo(section, cle, memo, codeCollaborateur, codeSociete);

            parametre.sMemo = memo;
            ModifierParametreEnCache(parametre);
            NotifierAPIEvenementParametre(parametre, false);
        }

        /// <summary>
        /// The same collaborator-before-company precedence as lookups decides which row is deleted.
        /// </summary>
        public void SupprimerParametre(string section, string cle, string codeCollab = null, string codeSociete = null)
        {
            /* Supprimer directement en base */
            if (!string.IsNullOrEmpty(codeCollab))
            {
                tableParametre.SupprimerParametreCollab(section, cle, codeCollab);
                // If this collaborator's cache was not yet loaded, it is loaded now, after the
                // delete, so it no longer holds the entry.
                RecupererParametresCollaborateur(codeCollab).TryRemove((section, cle), out _);
            }
            else if (!string.IsNullOrEmpty(codeSociete))
            {
                tableParametre.SupprimerParametreSociete(section, cle, codeSociete);
                RecupererParametresSociete(codeSociete).TryRemove((section, cle), out _);
            }
            else
            {
                tableParametre.SupprimerParametreSysteme(section, cle);
                ParametresSysteme.TryRemove((section, cle), out _);
            }

            // The notification carries a record built from the keys alone, with null value and
            // memo, and the deletion flag set.
            NotifierAPIEvenementParametre(ConvertirEnIACDEnrParametre(section, cle, codeCollab, codeSociete, null, null), true);
        }

        public void ModifierParametreEnCache(IACDEnrParametre parametre)
        {
            // A record goes to the collaborator cache if it has a collaborator code, else the
            // company cache if it has a company code, else the system cache; the model cache is
            // never written here.
            if (!string.IsNullOrEmpty(parametre.sColCode))
                RecupererParametresCollaborateur(parametre.sColCode)[(parametre.sSection, parametre.sEntree)] = parametre;
            else if (!string.IsNullOrEmpty(parametre.sSocCode))
                RecupererParametresSociete(parametre.sSocCode)[(parametre.sSection, parametre.sEntree)] = parametre;
            else
                ParametresSysteme[(parametre.sSection, parametre.sEntree)] = parametre;
        }

        public void SupprimerParametreEnCache(IACDEnrParametre parametre)
        {
            // Mirrors ModifierParametreEnCache: the same codes choose which cache loses the entry.
            if (!string.IsNullOrEmpty(parametre.sColCode))
                RecupererParametresCollaborateur(parametre.sColCode).TryRemove((parametre.sSection, parametre.sEntree), out _);
            else if (!string.IsNullOrEmpty(parametre.sSocCode))
                RecupererParametresSociete(parametre.sSocCode).TryRemove((parametre.sSection, parametre.sEntree), out _);
            else
                ParametresSysteme.TryRemove((parametre.sSection, parametre.sEntree), out _);
        }

        private void SauvegarderParametre(string section, string cle, string codeCollab, string codeSociete, string valeur)
        {
            // The database save comes first; if it throws, neither the cache nor the API is
            // touched.
            IACDEnrParametre parametre = tableParametre.SauvegarderParametre(section, cle, valeur, codeCollab, codeSociete);

            ModifierParametreEnCache(parametre);
            NotifierAPIEvenementParametre(parametre, false);
        }

        /// <summary>
        /// A virtual factory, so a derived class can choose the concrete record type used for
        /// delete notifications.
        /// </summary>
        public virtual IACDEnrParametre ConvertirEnIACDEnrParametre(string section, string cle, string codeCollaborateur, string codeSociete, string valeur, string memo)
        {
            return new BRIDATOEnrParametre()
            {
                sSection = section,
                sEntree = cle,
                sColCode = codeCollaborateur,
                sSocCode = codeSociete,
                sValeur = valeur,
                sMemo = memo,
            };
        }

        protected static ConcurrentDictionary<(string, string), IACDEnrParametre> CreerDictionnaireParametres(IACDEnrParametre[] parametres)
        {
            // Rows sharing section, entry, collaborator and company collapse to the first row.
            // Rows with the same section and entry but different codes give two groups with one
            // dictionary key, and ToDictionary then throws ArgumentException; e.g. (S,E,"C1",null)
            // and (S,E,null,null) in the same array.
            return new(parametres.GroupBy(parametre => (parametre.sSection, parametre.sEntree, parametre.sColCode, parametre.sSocCode))
                                 .ToDictionary(groupe => (groupe.Key.sSection, groupe.Key.sEntree), groupe => groupe.First()));
        }

        #endregion
    }
}
