using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using BRIDATO.DiaClient.Gestion.Cache;
using BRIDATO.DiaClient.Gestion.Cache.Compartiment;
using BRIDATO.DiaClient.Gestion.Cache.Enum;
using BRIDATO.Log;
using BRIDATO.Secu;
using BRIDATO.SQL;
using BRIDATO.Util;
using BRIDATO.Util.Parametres;

namespace BRIDATO.DiaClient.Gestion.Parametres;

/// <summary>
/// Settings cache over the parameter and template tables. Lookups fall back from collaborator or
/// company level to system level, then to the default template, and writes update the table, the
/// cache and the web API.
/// </summary>
public class BRIDATOCacheParametres: BRIDATOCache
{
    private readonly IACDTableParametres          tableParametre;
    private readonly IACDTableParametresModele tableParametreDefaut;

    public BRIDATOCacheParametres(BRIDATOBddCnx cnx): this(cnx, new BRIDATOTableParametre(cnx), new BRIDATOTableModele_param(cnx), BRIDATOEnumCompartiment.Parametres)
    {}
    
    protected BRIDATOCacheParametres(BRIDATOBddCnx cnx, IACDTableParametres tableParametre, IACDTableParametresModele tableParametreDefaut, BRIDATOEnumCompartiment nomCompartiemnt): base(cnx, nomCompartiemnt)
    {
        this.tableParametre        = tableParametre;
        this.tableParametreDefaut = tableParametreDefaut;
    }

    /// <summary>
    /// Fonction raccourci pour appliquer un paramêtre "Système"
    /// </summary>
    /// <param name="section">Section du paramêtre</param>
    /// <param name="cle">Nom du paramêtre</param>
    /// <param name="rafraichir">Si vrai l'information sera toujours récupérée en base de donnée, sinon on la récupère en cache si possible</param>
    /// <returns></returns>
    public string getParam(string section, string cle, bool rafraichir = false)
    {
        return RecupererValeurParametre(section, cle, rafraichir: rafraichir);
    }

    /// <summary>
    /// Fonction raccourci pour appliquer un paramêtre "Collaborateur"
    /// </summary>
    /// <param name="section">Section du paramêtre</param>
    /// <param name="cle">Nom du paramêtre</param>
    /// <param name="codeCollaborateur">Le code du collaborateur, si il n'est pas précisé le collab actuelement connecté à l'application sera utilisé</param>
    /// <param name="rafraichir">Si vrai l'information sera toujours récupérée en base de donnée, sinon on la récupère en cache si possible</param>
    /// <returns></returns>
    public string getParamCollab(string section, string cle, string codeCollaborateur = "", bool rafraichir = false)
    {
        // When no code is given and no collaborator is connected, the code stays empty and the
        // lookup falls to the system and template levels.
        if (string.IsNullOrEmpty(codeCollaborateur) && cnxDia.collabEnCours != null) codeCollaborateur = cnxDia.collabEnCours.sCode;
        return RecupererValeurParametre(section, cle, codeCollaborateur, null, rafraichir);
    }

    /// <summary>
    /// Fonction raccourci pour appliquer un paramêtre "Société"
    /// </summary>
    /// <param name="section">Section du paramêtre</param>
    /// <param name="cle">Nom du paramêtre</param>
    /// <param name="codeSociete">Le code de la société, si il n'est pas précisé la société du collaborateur actuelement connecté à l'application sera utilisé, si l'utilisateur est un client sa société sera prise en compte</param>
    /// <param name="rafraichir">Si vrai l'information sera toujours récupérée en base de donnée, sinon on la récupère en cache si possible</param>
    /// <returns></returns>
    public string getParamSociete(string section, string cle, string codeSociete = "", bool rafraichir = false)
    {
        if (string.IsNullOrEmpty(codeSociete)) 
        {
            // When both flags are true, the client branch runs second and its company code wins.
            if (cnxDia.estUnCollaborateur) 
            {
                codeSociete = cnxDia.collabEnCours.oSociete?.sCode;
            }

            if (cnxDia.estUnClient)
            {
                // A null company gives a null code, and the lookup then uses the system and
                // template levels.
                codeSociete = cnxDia.adresseEnCours.oSociete?.sCode;
            }
        }
        return RecupererValeurParametre(section, cle, null, codeSociete, rafraichir);
    }

    /// <summary>
    /// Fonction raccourci pour appliquer un paramêtre "Système" boolean
    /// </summary>
    /// <param name="section">Section du paramêtre</param>
    /// <param name="cle">Nom du paramêtre</param>
    /// <param name="rafraichir">Si vrai l'information sera toujours récupérée en base de donnée, sinon on la récupère en cache si possible</param>
    /// <returns></returns>
    public bool getParamBool(string section, string cle, bool rafraichir = false)
    {
        return BRIDATOChaine.ConvertirEnBooleen(RecupererValeurParametre(section, cle, rafraichir: rafraichir));
    }

    /// <summary>
    /// Fonction raccourci pour appeler un paramêtre "Collaborateur" boolean
    /// </summary>
    /// <param name="section">Section du paramêtre</param>
    /// <param name="cle">Nom du paramêtre</param>
    /// <param name="codeCollaborateur">Le code du collaborateur, si il n'est pas précisé le collab actuelement connecté à l'application sera utilisé</param>
    /// <param name="rafraichir">Si vrai l'information sera toujours récupérée en base de donnée, sinon on la récupère en cache si possible</param>
    /// <returns></returns>
    public bool getParamCollabBool(string section, string cle, string codeCollaborateur = "", bool rafraichir = false)
    {
        return BRIDATOChaine.ConvertirEnBooleen(getParamCollab(section, cle, codeCollaborateur, rafraichir));
    }

    /// <summary>
    /// Fonction raccourci pour appeler un paramêtre "Société" boolean
    /// </summary>
    /// <param name="section">Section du paramêtre</param>
    /// <param name="cle">Nom du paramêtre</param>
    /// <param name="codeSociete">Le code de la société, si il n'est pas précisé la société du collaborateur actuelement connecté à l'application sera utilisé, si l'utilisateur est un client sa société sera prise en compte</param>
    /// <param name="rafraichir">Si vrai l'information sera toujours récupérée en base de donnée, sinon on la récupère en cache si possible</param>
    /// <returns></returns>
    public bool getParamSocieteBool(string section, string cle, string codeSociete = "", bool rafraichir = false)
    {
        return BRIDATOChaine.ConvertirEnBooleen(getParamSociete(section, cle, codeSociete, rafraichir));
    }

    /// <summary>
    /// Fonction raccourci pour appeler un mémo
    /// </summary>
    /// <param name="section">Section du paramêtre</param>
    /// <param name="cle">Nom du paramêtre</param>
    /// <param name="sCodeCollab">Le code du collaborateur, si il n'est pas précisé le collab actuelement connecté à l'application sera utilisé</param>
    /// <param name="sCodeSociete">Le code de la société, si elle n'est pas précisé la société du collaborateur actuelement connecté à l'applicatino sera utilisée, si l'utilisateur est un client sa société sera prise en compte</param>
    /// <returns></returns>
    public string getParamMemo(string section, string cle, string sCodeCollab = "", string sCodeSociete = "")
    {
        return RecupererMemoParametre(section, cle, sCodeCollab, sCodeSociete);
    }

    public IACDEnrParametre RecupererParametreEnBase(string section, string entree, string? codeCollab = null, string? codeSociete = null)
    {
        return tableParametre.RecupererParametre(section, entree, codeCollab, codeSociete);
    }

    public IACDEnrParametre[] RecupererParametresEnBase(string section, string entree, string codeCollab = null, string codeSociete = null)
    {
        return tableParametre.RecupererParametres(section, entree, codeCollab, codeSociete);
    }

    /// <summary>
    /// Permet de somme d'exécuter une fonction pour récupérer les enregistrements paramêtres correspondantes à la requête
    /// </summary>
    /// <param name="condition">La fonction qui sera évaluée pour qu'on récupère l'enregistrement</param>
    /// <returns>La liste des paramêtres qui correspondent à la fonction de recherche</returns>
    public IACDEnrParametre[] RecupererParametresSelonCondition(Func<IACDEnrParametre, bool> condition)
    {
        return RecupererOuCreerCompartimentCache<BRIDATOCacheCompartiment>().parametresSysteme.Values.Where(condition).ToArray();
    }

    public IACDEnrParametre[] RecupererParametresModeleSelonCondition(Func<IACDEnrParametre, bool> condition)
    {
        return RecupererOuCreerCompartimentCache<BRIDATOCacheCompartiment>().parametresModele.Values.Where(condition).ToArray();
    }

    /// <summary>
    /// Permet de récupérer un paramêtre en incluant ses modificateurs (société, collab)
    /// Le classement de recherche est : Collaborateur -> Société -> Système -> Modèle
    /// 
    /// Si rafraichir est vrai, la recherche n'utilisera pas les données éventuellement en cache,
    /// et récupérera puis mettra en cache les enregistrements de paramêtres du compartiement ciblée
    /// </summary>
    /// <param name="section">Section du paramêtre</param>
    /// <param name="cle">Entrée du paraêtre</param>
    /// <param name="codeCollaborateur">Le code du collaborateur associé au paramêtre</param>
    /// <param name="codeSociete">Le code de la société associé au paramêtre</param>
    /// <returns>L'enregistrement de paramêtre correspondant</returns>
    private IACDEnrParametre ChercherParametre(string section, string cle, string codeCollaborateur=null, string codeSociete = null, bool rafraichir = false)
    {
        // Without a refresh, only the cached compartment is read. With a refresh, the database is
        // read and the result is written back into the cache.
        if (!rafraichir) return ChercherParametre(section, cle, codeCollaborateur, codeSociete);
        else return ChercherEtRafraichirParametre(section, cle, codeCollaborateur, codeSociete);
    }
    
    /// <summary>
    /// Permet de récupérer un paramêtre en incluant ses modificateurs (société, collab)
    /// Le classement de recherche est : Collaborateur -> Société -> Système -> Modèle
    /// </summary>
    /// <param name="section">Section du paramêtre</param>
    /// <param name="cle">Entrée du paraêtre</param>
    /// <param name="codeCollaborateur">Le code du collaborateur associé au paramêtre</param>
    /// <param name="codeSociete">Le code de la société associé au paramêtre</param>
    /// <returns>L'enregistrement de paramêtre correspondant</returns>
    private IACDEnrParametre ChercherParametre (string section, string cle, string codeCollaborateur=null, string codeSociete = null)
    {
        IACDEnrParametre param;
        BRIDATOCacheCompartiment compartiment = RecupererOuCreerCompartimentCache<BRIDATOCacheCompartiment>();
        // The collaborator code takes priority: when it is set, the company code is ignored
        // entirely. A company-level value is therefore never reached from a collaborator lookup.
        if (!string.IsNullOrEmpty(codeCollaborateur))
        {
            //Recherche d'un paramêtre associé au collaborateur, absent on guarde
            if (compartiment.RecupererParametresCollaborateur(tableParametre, codeCollaborateur).TryGetValue((section, cle), out param) ) {}
            else //Absent, on vérifie le système
                if (compartiment.parametresSysteme.TryGetValue((section, cle), out param)) {}
                    else //Absent, on vérifie le modèle
                        compartiment.parametresModele.TryGetValue((section, cle), out param);
        } else if (!string.IsNullOrEmpty(codeSociete)) {
            //Recherche d'un paramêtre associé à la société, absent on guarde
            if (compartiment.RecupererParametresSociete(tableParametre, codeSociete).TryGetValue((section, cle), out param)) {}
            else //Absent, on vérifie le système
                if (compartiment.parametresSysteme.TryGetValue((section, cle), out param)) {}
                    else //Absent, on vérifie le modèle
                        compartiment.parametresModele.TryGetValue((section, cle), out param);
        } else {
            //Pas de modificateurs, on vérifie directement le système et le modele
            if (compartiment.parametresSysteme.TryGetValue((section, cle), out param)) {}
                else //Absent, on vérifie le modèle
                    compartiment.parametresModele.TryGetValue((section, cle), out param);
        }
        // Null when no level has the key. Callers turn this into an empty string.
        return param;
    }

    /// <summary>
    /// Permet de récupérer un paramêtre en bdd en incluant ses modificateurs (société, collab)
    /// et met en cache le résultat obtenu, toujours dans l'ordre de recherche
    /// Collaborateur -> Société -> Système -> Modèle
    /// 
    /// Si l'on recherche un paramètre spécialisé (Société/Collaborateur) la recherche s'arrêtera au niveau d'une recherche, sauf si on récupère le paramètre Système/Modèle équivalent
    /// </summary>
    /// <param name="section">Section du paramêtre</param>
    /// <param name="cle">Entrée du paraêtre</param>
    /// <param name="codeCollaborateur">Le code du collaborateur associé au paramêtre</param>
    /// <param name="codeSociete">Le code de la société associé au paramêtre</param>
    /// <returns>L'enregistrement de paramêtre correspondant</returns>
    private IACDEnrParametre ChercherEtRafraichirParametre(string section, string cle, string codeCollaborateur = null, string codeSociete = null)
    {
        IACDEnrParametre param;
        BRIDATOCacheCompartiment compartiment = RecupererOuCreerCompartimentCache<BRIDATOCacheCompartiment>();
        if (!string.IsNullOrEmpty(codeCollaborateur))
        {
            param = tableParametre.RecupererParametre(section, cle, codeCollaborateur, null);
            if (param != null)
            {
                // The table may return the system row when no collaborator row exists, so the
                // row's own code decides which cache map receives it.
                if (!string.IsNullOrEmpty(param.sColCode)) 
                    compartiment.RecupererParametresCollaborateur(tableParametre, codeCollaborateur)[(section, cle)] = param;
                else 
                    compartiment.parametresSysteme[(section, cle)] = param;
            }
            else
            {
                // Only the template table is read here. A missing row leaves the existing cache
                // entries untouched rather than evicting them.
                param = tableParametreDefaut.RecupererParametreModele(section, cle);
                if (param != null) compartiment.parametresModele[(section, cle)] = param;
            }
        } else if (!string.IsNullOrEmpty(codeSociete)) {
            param = tableParametre.RecupererParametre(section, cle, null, codeSociete);
            if (param != null)
            {
                // Same rule as the collaborator branch: a row without a company code belongs in
                // the system map.
                if (!string.IsNullOrEmpty(param.sSocCode)) 
                    compartiment.RecupererParametresSociete(tableParametre, codeSociete)[(section, cle)] = param;
                else 
                    compartiment.parametresSysteme[(section, cle)] = param;
            }
            else
            {
                param = tableParametreDefaut.RecupererParametreModele(section, cle);
                if (param != null) compartiment.parametresModele[(section, cle)] = param;
            }
        } else {
            //Pas de modificateurs, on vérifie directement le système
            {
                param = tableParametre.RecupererParametre(section, cle, null, null);
                if (param != null) compartiment.parametresSysteme[(section, cle)] = param;
                else
                {
                    param = tableParametreDefaut.RecupererParametreModele(section, cle);
                    if (param != null) compartiment.parametresModele[(section, cle)] = param;
                }
            }
        }
        return param;
    }

    private string RecupererValeurParametre (string section, string cle, string codeCollaborateur = null, string codeSociete = null, bool rafraichir = false)
    {
        // Missing parameters and null values both become an empty string, so callers cannot tell
        // an absent key from an empty value.
        return ChercherParametre(section, cle, codeCollaborateur, codeSociete, rafraichir)?.sValeur ?? string.Empty;
    }

    private string RecupererMemoParametre (string section, string cle, string codeCollaborateur = null, string codeSociete = null)
    {
        IACDEnrParametre param = ChercherParametre(section, cle, codeCollaborateur, codeSociete);
        // The memo is loaded lazily and kept on the cached record, so later reads skip the
        // database. An empty memo is still a non-null value and is never reloaded.
        if (param != null && param.sMemo == null) { param.sMemo = tableParametre.RecupererParametreMemo(section, cle, codeCollaborateur, codeSociete); }
        return param?.sMemo ?? string.Empty;
    }

    public void setParam(string sSection, string sCle, string sValeur)
    {
        SauvegarderParametre(sSection, sCle, string.Empty, string.Empty, sValeur);
    }

    public void setParamBool(string sSection, string sCle, bool bValeur)
    {
        SauvegarderParametre(sSection, sCle, string.Empty, string.Empty, bValeur.ToString());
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
        // The stored memo is compared first so that an unchanged memo causes no write, no API
        // notification and no change to the cache.
        bool corrStocke = tableParametre.RecupererParametreMemo(section, cle, codeCollaborateur, codeSociete) != memo;
        if (corrStocke)
        {
            IACDEnrParametre param = tableParametre.SauvegarderParametreMemo(section, cle, memo, codeCollaborateur, codeSociete);
            NotifierAPIEvenementParametre(param, false);
            ModifierParametreEnCache(param);
        }
    }

    public void SupprimerParametre(string section, string cle, string? codeCollab = null, string? codeSociete = null)
    {
        BRIDATOCacheCompartiment compartiment = RecupererOuCreerCompartimentCache<BRIDATOCacheCompartiment>();
        // The collaborator code takes priority over the company code, so only one level is deleted
        // per call.
        if (!string.IsNullOrEmpty(codeCollab))
        {
            tableParametre.SupprimerParametreCollab(section, cle, codeCollab);
            compartiment.RecupererParametresCollaborateur(tableParametre, codeCollab).TryRemove((section, cle), out _);
        } else if (!string.IsNullOrEmpty(codeSociete))
        {
            tableParametre.SupprimerParametreSociete(section, cle, codeSociete);
            compartiment.RecupererParametresSociete(tableParametre, codeSociete).TryRemove((section, cle), out _);
        }
        else
        {
            tableParametre.SupprimerParametreSysteme(section, cle);
            compartiment.parametresSysteme.TryRemove((section, cle), out _);
        }
        // The deletion is notified even when no row existed, with null value and memo.
        NotifierAPIEvenementParametre(ConvertirEnIACDEnrParametre(section, cle, codeCollab, codeSociete, null, null), true);
    }

    public void ModifierParametreEnCache(IACDEnrParametre parametre)
    {
        BRIDATOCacheCompartiment compartiment = RecupererOuCreerCompartimentCache<BRIDATOCacheCompartiment>();
        // The cache level is picked from the record's own codes, collaborator first, then company,
        // then system.
        if (!string.IsNullOrEmpty(parametre.sColCode)) 
            compartiment.RecupererParametresCollaborateur(tableParametre,parametre.sColCode)[(parametre.sSection, parametre.sEntree)] = parametre;
        else if (!string.IsNullOrEmpty(parametre.sSocCode))
            compartiment.RecupererParametresSociete(tableParametre, parametre.sSocCode)[(parametre.sSection, parametre.sEntree)] = parametre;
        else 
            compartiment.parametresSysteme[(parametre.sSection, parametre.sEntree)] = parametre;
    }

    public void SupprimerParametreEnCache(IACDEnrParametre parametre)
    {
        BRIDATOCacheCompartiment compartiment = RecupererOuCreerCompartimentCache<BRIDATOCacheCompartiment>();
        if (!string.IsNullOrEmpty(parametre.sColCode))
            compartiment.RecupererParametresCollaborateur(tableParametre,parametre.sColCode).TryRemove((parametre.sSection, parametre.sEntree), out _);
        else if (!string.IsNullOrEmpty(parametre.sSocCode))
            compartiment.RecupererParametresSociete(tableParametre, parametre.sSocCode).TryRemove((parametre.sSection, parametre.sEntree), out _);
        else 
            compartiment.parametresSysteme.TryRemove((parametre.sSection, parametre.sEntree), out _);
    }

    private void SauvegarderParametre(string section, string cle, string codeCollaborateur, string codeSociete, string valeur)
    {
        // Only the first matching row is compared and saved when several match.
        IACDEnrParametre? param = tableParametre.RecupererParametres(section, cle, codeCollaborateur, codeSociete).FirstOrDefault();
        bool paramExiste = param != null;
        param ??= ConvertirEnIACDEnrParametre(section, cle, codeCollaborateur, codeSociete, valeur, string.Empty);
        // A new row is always saved. An existing row is saved only when its value changes, which
        // avoids useless writes and notifications.
        if (!paramExiste || param.sValeur != valeur)
        {
            // A null value is stored as an empty string, so a later comparison against null will
            // always see a difference.
            param.sValeur = valeur ?? string.Empty;
            param = tableParametre.SauvegarderParametre(param);
            NotifierAPIEvenementParametre(param, false);
        }

        // The record returned by the table is the one cached, so any fields it fills are kept.
        ModifierParametreEnCache(param);
    }
    
    protected virtual void NotifierAPIEvenementParametre(IACDEnrParametre parametre, bool suppression)
    {
        NotifierAPIEvenementParametre(parametre, suppression, false);
    }

    protected void NotifierAPIEvenementParametre(IACDEnrParametre parametre, bool suppression, bool web)
    {
        // URL de base de l'API depuis l'en-tête de la connexion BDD (en dehors du try pour les logs finally)
        string urlAPI = BRIDATOCache.ConstruireUrlNotificationAPI((BRIDATOBddCnx)cnxDia);
        // Without a configured API address, notifications are silently skipped.
        if (string.IsNullOrEmpty(urlAPI))
        {
            return;
        }
        
        HttpClientHandler? httpClientHandler    = null;
        HttpClient?        clientHttp           = null;

        Task<HttpResponseMessage> reponseAPI;

        try
        {
            // Configuration du client HTTP
            httpClientHandler = new();
            clientHttp = new(httpClientHandler);

            // Requête API

            string urlRequeteAPI = $"{urlAPI}/Cache/NotifierEvenementParametre";

            //Ajout de l'authentification HMAC
            string dateActuelle, cleHmac, signatureHmac;
            
            // The same date string is both signed and sent in the body, so the server can rebuild
            // the signature. It uses the current culture format.
            dateActuelle = DateTime.Now.ToUniversalTime().ToString();
            // The HMAC key is the system parameter SQL/UUID, read through the connection's
            // parameter cache.
            cleHmac = cnxDia.parametres.getParam("SQL", "UUID");
            signatureHmac = BRIDATOCrypto.GetHMACSHA256(dateActuelle + "_" + parametre.sSection + "_" + parametre.sEntree, cleHmac);
            
            clientHttp.DefaultRequestHeaders.Add("HMAC", signatureHmac);
            // The request is fire-and-forget: the method returns before the response arrives, and
            // errors are only logged.
            reponseAPI = clientHttp.PostAsync(urlRequeteAPI, JsonContent.Create(new
            {
                Section = parametre.sSection, 
                Entree = parametre.sEntree, 
                CodeCollab = parametre.sColCode, 
                CodeSociete = parametre.sSocCode,
                Valeur = parametre.sValeur,
                Memo = parametre.sMemo,
                Web = web,
                Suppression = suppression,
                Date = dateActuelle
            }));
        }
        catch (Exception e)
        {
            // The client is disposed here only when the send never started. Otherwise the
            // continuation owns disposal.
            clientHttp?.Dispose();
            httpClientHandler?.Dispose();
            
            BRIDATOLog.Log($"Erreur lors de l'envoi d'une notification à l'API pour un évenement de paramètre: {e}");
            return;
        }
        
        reponseAPI.ContinueWith(tache =>
        {
            try
            {
                // Reading Result rethrows a faulted request's exception inside the continuation.
                // The finally block still releases the client.
                if (tache.Result is HttpResponseMessage reponse && !reponse.IsSuccessStatusCode)
                {
                    BRIDATOLog.Log($"Erreur lors l'appel de l'API pour mettre à jour le cache des paramètres suite à une modification / suppression d'un paramètre : {reponse.StatusCode}.");
                }
            }
            finally
            {
                clientHttp?.Dispose();
                httpClientHandler?.Dispose();
            }
        });
    }

    protected override IACDCacheCompartiment InstancierCompartiment()
    {
        return new BRIDATOCacheCompartiment(tableParametre, tableParametreDefaut);
    }

    /// <summary>
    /// Virtual so that derived caches can supply their own record type.
    /// </summary>
    public virtual IACDEnrParametre ConvertirEnIACDEnrParametre(string section, string cle, string codeCollaborateur, string codeSociete, string valeur, string memo)
    {
        return new BRIDATOEnrParametre
        {
            sSection   = section,
            sEntree    = cle,
            sColCode   = codeCollaborateur,
            sSocCode   = codeSociete,
            sValeur    = valeur,
            sMemo      = memo
        };
    }
}
