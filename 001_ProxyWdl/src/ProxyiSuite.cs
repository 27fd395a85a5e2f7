/*
 * Wraps business-layer calls on the connection cnx. They cover web sessions, portal URLs, document
 * publication links, tiles and which contacts hold roles on a file. Most methods catch exceptions
 * and report them through errmsg and errmsgComplet, returning false, an empty string, an empty
 * array or null. A caller that wants a session usually calls changeAdrSessionCollab and
 * ajouteVariableSession first, then GenererSessionWeb, then passes the returned token to one of
 * the URL methods. Several methods change the current file on the shared cnx, so later calls on
 * the same connection work against that file.
 */
using BRIDATO;
using BRIDATO.DiaClient;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Metier;
using ProxyWdl.Outil;
using System;
using System.Collections.Generic;
using System.Linq;
using WebGED = BRIDATO.DiaClient.Gestion.GED;

namespace ProxyWdl
{
    /// <summary>
    /// Holds per-instance state: the selected file id, the session variables to attach and a cached
    /// iSuite business object. An instance should not be shared between unrelated sessions.
    /// </summary>
    public class ProxyiSuite : ProxyMetier
    {
        /// <summary>
        /// Id of the file chosen by changeAdrSessionCollab. 0 means no file was chosen, and
        /// GenererSessionWeb only switches the current file when this is above 0.
        /// </summary>
        private long adriidSession = 0;

        /// <summary>
        /// Short user-facing message of the last failure. Only some methods reset it at their
        /// start, so after a successful call to another method it may still hold an older message.
        /// </summary>
        public string errmsg = "";
        /// <summary>
        /// Exception text matching errmsg. It is left unchanged by failures that are detected
        /// without an exception.
        /// </summary>
        public string errmsgComplet = "";

        /// <summary>
        /// Created lazily by CreerDocumentsPublication and replaced on every getLienPublication
        /// call.
        /// </summary>
        private BRIDATOMetieriSuiteExpert metieriSuite;

        /// <summary>
        /// Stays null until the first ajouteVariableSession call. It is then passed unchanged to
        /// every later token generation and is never emptied, so the variables accompany each
        /// session this instance creates.
        /// </summary>
        private Dictionary<string, string> varSessionAAjouter;

        /// <summary>
        /// Reuses a connection that is already open, through the base class.
        /// </summary>
        public ProxyiSuite(ProxyCnx proxyCnx) : base(proxyCnx)
        {
        }

        /// <summary>
        /// Opens its own connection. If Connect fails, the object is still built and only errmsg is
        /// set, so callers must check errmsg before using it.
        /// </summary>
        public ProxyiSuite(string psUser, string psPass, string psServeur, string psBase)
        {
            if (!Connect(psUser, psPass, psServeur, psBase))
            {
                errmsg = "Erreur de connexion";
                return;
            }
        }

        /// <summary>
        /// Purges identification tokens. Returns true whenever the purge call throws nothing.
        /// </summary>
        public bool EpureConnexions()
        {
            try
            {
                (new BRIDATOMetierSessionWeb(this.cnx)).EpurerJetonsIdentification();
                return true;
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de l'épuration des connexions iSuite";
                errmsgComplet = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Only records the file id. The current file on cnx is switched later, by
        /// GenererSessionWeb for a collaborator session.
        /// </summary>
        public bool changeAdrSessionCollab(string code)
        {
            try
            {
                BRIDATOMetierDossier metier = new BRIDATOMetierDossier(this.cnx);
                BRIDATOEnrAdresse dossier = metier.getDossier(code);
                if (dossier != null)
                {
                    this.adriidSession = dossier.idId;
                    return true;
                }
                else return false;
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors du changement de dossier";
                errmsgComplet = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Crée une session web pour le collaborateur, le dossier ou le webuser passé en paramètre
        /// </summary>
        /// <param name="typeConnexion"></param>
        /// <param name="identifiant"></param>
        /// <returns>l'identifiant de la session générée</returns>
        public string GenererSessionWeb(BRIDATOEnumTypeConnexion typeConnexion, string identifiant)
        {
            if (this.cnx == null)
            {
                this.errmsg = "Une connexion est obligatoire.";
                return string.Empty;
            }

            if (string.IsNullOrEmpty(identifiant))
            {
                this.errmsg = "Un identifiant de connexion est obligatoire";
                return string.Empty;
            }
            
            // Record handed to the token generator. For any type not matched below it stays null
            // and is still passed on.
            object o = null;

            switch (typeConnexion)
            {
                case BRIDATOEnumTypeConnexion.Collaborateur:
                    // On change de dossier pour récupérer le collaborateur afin de récupérer ses droits pour le dossier en cours
                    if (this.adriidSession > 0)
                    {
                        // Switches the shared connection to the chosen file before loading the
                        // collaborator, so the rights read are those for that file. The switch
                        // remains in effect after this method returns.
                        this.cnx.changeDossierCourant(this.adriidSession);
                    }

                    try
                    {
                        BRIDATOMetierCollab collabMetier = new BRIDATOMetierCollab(this.cnx);
                        o = collabMetier.RecupererCollaborateur(identifiant, true);
                        // If no collaborator is found, collab is null and execution goes on to
                        // token generation with o null. The outcome then depends only on whether a
                        // token comes back.
                        BRIDATOEnrCollab collab = o as BRIDATOEnrCollab;
                        if (collab != null)
                        {
                            // Modes 1 and 2 refuse the web connection with their own messages. Any
                            // other value lets the session be created.
                            switch (collab.iModecnxweb)
                            {
                                case 1:
                                    errmsg = "Vous n'êtes pas autorisé à vous connecter à iSuiteExpert. Veuillez contacter votre administrateur.";
                                    return string.Empty;
                                case 2:
                                    errmsg = "La connexion directe à iSuiteExpert n'est pas possible. \n Votre mot de passe vient de vous etre attribué. Veuillez vous connecter directement sur iSuiteExpert afin de le rédéfinir puis réessayer .";
                                    return string.Empty;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        errmsg = "Erreur lors de la récuperation de la session web pour le collaborateur " + identifiant;
                        errmsgComplet = ex.Message;
                        return string.Empty;
                    }
                    break;
                // A client session needs an existing file with that code. If none exists, the
                // method stops before any token is made.
                case BRIDATOEnumTypeConnexion.Client:
                    try
                    {
                        BRIDATOMetierDossier adrMetier = new BRIDATOMetierDossier(this.cnx);
                        o = adrMetier.getDossier(identifiant);
                        if (o == null)
                        {
                            errmsg = "Aucun dossier ne correspond au code " + identifiant;
                            return string.Empty;
                        }
                    }
                    catch (Exception ex)
                    {
                        errmsg = "Erreur lors de la récuperation de la session web pour le dossier " + identifiant;
                        errmsgComplet = ex.Message;
                        return string.Empty;
                    }
                    break;
                // Web-user sessions are looked up by the identifier, which the message below
                // treats as an email address.
                case BRIDATOEnumTypeConnexion.Utilisateur:
                    try
                    {
                        BRIDATOMetierIAdmin metierIAdmin = new BRIDATOMetierIAdmin(this.cnx);
                        o = metierIAdmin.RecupererUtilisateur(identifiant);
                        if (o == null)
                        {
                            errmsg = "Aucun webuser ne correspond à l'email " + identifiant;
                            return string.Empty;
                        }
                    }
                    catch (Exception ex)
                    {
                        errmsg = "Erreur lors de la récuperation de la session web pour le webuser " + identifiant;
                        errmsgComplet = ex.Message;
                        return string.Empty;
                    }
                    break;
                default:
                    break;
            }

            //creation de la session web et  recup de l'UUID
            string uuid = (new BRIDATOMetierSessionWeb(this.cnx)).GenererJetonIdentification(o, this.varSessionAAjouter);
            // The token generation on the line above sits outside any try block, so an exception
            // it throws reaches the caller instead of errmsg. A null or empty token is reported as
            // a failure.
            if (string.IsNullOrEmpty(uuid))
            {
                this.errmsg = "Aucun uuid n'a été généré pour cette connexion";
                return string.Empty;
            }
            return uuid;
        }

        /// <summary>
        /// Récupère l'url d'accès suite expert avec
        /// éventuellement un uuid de connexion ajouté à l'URL en paramètre
        /// </summary>
        public string RecupererUrlSuiteExpert(string uuid = null)
        {
            // The null-conditional sends a null cnx down the same error path as missing web
            // parameters.
            if (this.cnx?.parametresWeb == null)
            {
                this.errmsg = "Aucun parametres web n'est défini";
                return string.Empty;
            }

            BRIDATOMetieriSuiteExpert metier = new BRIDATOMetieriSuiteExpert(this.cnx);
            string url = metier.RecupererUrlSuiteExpert();
            // Only a null URL is rejected. With url U and uuid "abc" the result is U followed by
            // "?UUID=abc". With no uuid, U is returned as is.
            if (url == null)
            {
                this.errmsg = "Aucune url isuite n'est définie dans les paramètres. Veuillez la configurer via le menu administration dans Diaclient.";
                return string.Empty;
            }
            else
            {
                // Ajout de l'uuid à l'url
                if (!string.IsNullOrEmpty(uuid))
                {
                    url += "?UUID=" + uuid;
                }
            }

            return url;
        }

        /// <summary>
        /// Same flow as RecupererUrlSuiteExpert, but it reads the URL from the
        /// RecupererUrliSuiteExpert getter.
        /// </summary>
        public string RecupererUrliSuiteExpert(string uuid = null)
        {
            if (this.cnx?.parametresWeb == null)
            {
                this.errmsg = "Aucun parametres web n'est défini";
                return string.Empty;
            }

            BRIDATOMetieriSuiteExpert metier = new BRIDATOMetieriSuiteExpert(this.cnx);
            string url = metier.RecupererUrliSuiteExpert();
            if (url == null)
            {
                this.errmsg = "Aucune url isuite n'est définie dans les paramètres. Veuillez la configurer via le menu administration dans Diaclient.";
                return string.Empty;
            }
            else
            {
                // Ajout de l'uuid à l'url
                if (!string.IsNullOrEmpty(uuid))
                {
                    url += "?UUID=" + uuid;
                }
            }

            return url;
        }

        /// <summary>
        /// Both the name and the value must be non-empty. A second call with a name already stored
        /// makes Dictionary.Add throw ArgumentException, which this method does not catch.
        /// </summary>
        public bool ajouteVariableSession(string variable, string valeur)
        {
            if (string.IsNullOrEmpty(variable))
            {
                this.errmsg = "la variable est obligatoire.";
                return false;
            }
            if (string.IsNullOrEmpty(valeur))
            {
                this.errmsg = "la valeur est obligatoire.";
                return false;
            }
            if (this.varSessionAAjouter == null)
            {
                this.varSessionAAjouter = new Dictionary<string, string>();
            }

            this.varSessionAAjouter.Add(variable, valeur);
            return true;
        }

        /// <summary>
        /// Créé des liens de publication pour une liste de document
        /// </summary>
        /// <param name="daaids">liste d'identifiant document_arbo_adresse</param>
        public BRIDATODocumentPublication[] ajouteLiensPublication(long[] daaids, int type, string date)
        {
            // type is cast straight to the publication-type enum, and date is parsed with the
            // AMJ_2Points format before the links are created. Any exception, including one from
            // the parse, gives null with errmsg set.
            try
            {
                BRIDATOMetierGed gedMetier = new BRIDATOMetierGed(this.cnx);

                // Loads the document records for the ids using a default, empty filter.
                BRIDATOEnrDoc_arbo_adr[] documents = gedMetier.recupereDocuments(daaids, new BRIDATOGedFiltre());
                BRIDATOEnrDoc_web[] docs_web = gedMetier.ajouteLiensPublication(documents, (WebGED.Enum.BRIDATOEnumTypePublication)type, BRIDATO.Util.BRIDATODate.DateChaineVersDateTimeNullable(date, BRIDATO.Util.BRIDATODate.Format.AMJ_2Points));

                return CreerDocumentsPublication(docs_web);
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de l'ajout des liens de publications.";
                errmsgComplet = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Recupere les liens de publication pour une liste de document
        /// </summary>
        /// <param name="daaids">liste d'identifiant document_arbo_adresse</param>
        public BRIDATODocumentPublication[] recupereLiensPublication(long[] daaids)
        {
            try
            {
                BRIDATOMetierGed gedMetier = new BRIDATOMetierGed(this.cnx);

                BRIDATOEnrDoc_arbo_adr[] documents = gedMetier.recupereDocuments(daaids, new BRIDATOGedFiltre());
                // Reads existing links only. It creates or deletes nothing before the results are
                // turned into publication entries.
                BRIDATOEnrDoc_web[] docs_web = gedMetier.recupereLiensPublication(documents);

                return CreerDocumentsPublication(docs_web);
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de la récupération des liens de publications.";
                errmsgComplet = ex.Message;
                return null;
            }
        }

        /// <summary>
        /// Turns link records into the returned DTOs. Records without idDaaId are skipped, so the
        /// result can be shorter than the input. A null input throws at docs_web.Length, which the
        /// callers' try blocks turn into errmsg and null.
        /// </summary>
        private BRIDATODocumentPublication[] CreerDocumentsPublication(BRIDATOEnrDoc_web[] docs_web)
        {
            List<BRIDATODocumentPublication> documents = new List<BRIDATODocumentPublication>(docs_web.Length);

            if (this.metieriSuite == null)
            {
                this.metieriSuite = new BRIDATOMetieriSuiteExpert(this.cnx);
            }

            bool valid = true;

            // Only the iSuite URL is checked here. When it is blank, every entry gets the
            // configuration message in Lien instead of a link.
            if (string.IsNullOrWhiteSpace(this.metieriSuite.RecupererUrliSuiteExpert()))
            {
                valid = false;
            }

            foreach (BRIDATOEnrDoc_web doc_web in docs_web)
            {
                if (!doc_web.idDaaId.HasValue) continue;

                if(valid)
                {
                    // Share type 1 gives a download link built from the suite URL. For daa id 42
                    // it is that URL followed by "?daa_id=42&cmd=DOWNLOAD". Other types use the
                    // API URL plus "/v1/ged/documents/public/{sPkey}/apercu".
                    if (doc_web.iTypePartage == 1)
                    {
                        documents.Add(
                            new BRIDATODocumentPublication(
                                doc_web.idDaaId.Value,
                                doc_web.iTypePartage,
                                doc_web.dhValidite,
                                $"{this.metieriSuite.RecupererUrlSuiteExpert()}?daa_id={doc_web.idDaaId}&cmd=DOWNLOAD"
                            )
                        );
                    }
                    else
                    {
                        documents.Add(
                            new BRIDATODocumentPublication(
                                doc_web.idDaaId.Value,
                                doc_web.iTypePartage,
                                doc_web.dhValidite,
                                this.metieriSuite.RecupererUrlAPI() + "/v1/ged/documents/public/" + doc_web.sPkey + "/apercu"
                            )
                        );
                    }
                }
                else
                {
                    // DaaId, Type and Date are still filled in, so callers can match each message
                    // to its document.
                    documents.Add(
                        new BRIDATODocumentPublication(
                            doc_web.idDaaId.Value,
                            doc_web.iTypePartage,
                            doc_web.dhValidite,
                            $"Veuillez configurer le paramètre web (URL, ISUITEEXPERT), s'il vous plaît."
                        )
                    );
                }
            }

            return documents.ToArray();
        }

        /// <summary>
        /// Supprime les liens de publication pour une liste de document
        /// </summary>
        /// <param name="daaids">liste d'identifiant document_arbo_adresse</param>
        public bool supprimeLiensPublication(long[] daaids)
        {
            // Fetches the document records first, then removes their links. The boolean result
            // comes from the GED business call.
            try
            {
                BRIDATOMetierGed gedMetier = new BRIDATOMetierGed(this.cnx);

                BRIDATOEnrDoc_arbo_adr[] documents = gedMetier.recupereDocuments(daaids, new BRIDATOGedFiltre());
                return gedMetier.supprimeLiensPublication(documents);
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de la suppression des liens de publications.";
                errmsgComplet = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns a path only. For idWebDoc "k1" it gives "/v1/ged/documents/public/k1/apercu?".
        /// urlApi is read just to decide whether to return the configuration message.
        /// </summary>
        public string getLienPublication(string idWebDoc)
        {
           var url = "";
           this.metieriSuite = new BRIDATOMetieriSuiteExpert(this.cnx);
           string urlApi = this.metieriSuite.RecupererUrlAPI();
           string pkey = idWebDoc;
           url +="/v1/ged/documents/public/" + pkey + "/apercu?";            

            // When the API URL, the connection or the identifier is missing, the path is replaced
            // by the configuration message.
            if (string.IsNullOrEmpty(urlApi) || this.cnx == null || string.IsNullOrEmpty(pkey))
            {
                url = "Veuillez configurer le paramètre web (URL, ISUITEEXPERT), s'il vous plaît.";
            }

           return url;
        }


        /// <summary>
        /// Serialises the tiles with WindevJson. On error it returns an empty string, so a caller
        /// tells failure apart from an empty list through errmsg.
        /// </summary>
        public string RecupererTuiles()
        {
            try
            {
                BRIDATOTuile[] tuiles = (new BRIDATOMetierTuiles(this.cnx)).RecupererTuiles();
                return WindevJson.SerialiseJsonPourWindev(tuiles);
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de la récupération des tuiles";
                errmsgComplet = ex.Message;
                return "";
            }
        }

        /// <summary>
        /// Same as RecupererTuiles, but limited to the tiles the current collaborator is allowed to
        /// use.
        /// </summary>
        public string RecupererTuilesAutoriseesDuCollaborateur()
        {
            try
            {
                BRIDATOTuile[] tuiles = (new BRIDATOMetierTuiles(this.cnx)).RecupererTuilesAutoriseesDuCollaborateur();
                return WindevJson.SerialiseJsonPourWindev(tuiles);
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de la récupération des tuiles du collaborateur";
                errmsgComplet = ex.Message;
                return "";
            }
        }

        /// <summary>
        /// Counts the web options the licence grants to the file. 0 is returned for an unknown
        /// code, for an error and for a file with no options, so errmsg is the only way to tell
        /// these apart.
        /// </summary>
        public int recupNombreTuileDossier(string adrcode)
        {
            errmsg = "";
            errmsgComplet = "";

            try
            {
                BRIDATOMetierDossier dossierMetier = new BRIDATOMetierDossier(this.cnx);
                BRIDATOEnrAdresse dossier = dossierMetier.getDossier(adrcode);
                if (dossier == null)
                {
                    errmsg = "le code adresse ne correspond à aucun dossier";
                    return 0;
                }

                BRIDATOLicenceDia dia = new BRIDATOLicenceDia(this.cnx);
                var options = dia.RecupererOptionsWebDossier(dossier);
                return options.Count;
                    
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de la récupération du nombre de tuiles";
                errmsgComplet = ex.Message;
                return 0;
            }
        }

        // Récupère les dossiers associés au correspondant
        public BRIDATODossierRoles[] recupDossiersRolesCorrespondant(long cor_id)
        {
            errmsg = "";
            errmsgComplet = "";

            try
            {
                BRIDATOMetierCorresp correspondantMetier = new BRIDATOMetierCorresp(this.cnx);

                // The map pairs each file with the contact's web user. The web user may be null,
                // which BRIDATODossierRoles turns into roles -1.
                Dictionary<BRIDATOEnrAdresse, BRIDATOEnrWebuser_isuite> liens = correspondantMetier.RecupererCorrespondantRolesParDossier(cor_id);

                if (liens != null)
                {
                    // Each pair in the map becomes one entry, in the map's enumeration order. A
                    // null map gives an empty array, but an exception gives null.
                    return liens.Select(T => new BRIDATODossierRoles(T.Key, T.Value)).ToArray();
                }
                else
                {
                    return new BRIDATODossierRoles[0];
                }
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de la récupération des dossiers associés au correspondant :";
                errmsgComplet = ex.Message;
                return null;
            }
        }

        // Récupère les correspondants avec leurs rôles
        public BRIDATOCorresp[] recupCorrespondantsAvecRoles(string adrcode)
        {
            errmsg = "";
            errmsgComplet = "";

            try
            {
                BRIDATOMetierDossier dossierMetier = new BRIDATOMetierDossier(this.cnx);

                // Unlike the other lookups in this class, this one passes bTraceAcces as true.
                // Every failure path here returns an empty array rather than null.
                BRIDATOEnrAdresse dossier = dossierMetier.getDossier(adrcode , bTraceAcces: true);
                if (dossier == null)
                {
                    errmsg = "le code adresse ne correspond à aucun dossier";
                    return new BRIDATOCorresp[0];
                }

                BRIDATOEnrCorresp[] correspondants = (new BRIDATOMetierCorresp(this.cnx)).RecupererCorrespondantsAvecRoles(dossier.idId);

                if (correspondants == null)
                {
                    return new BRIDATOCorresp[0];
                }
                else
                {
                    return correspondants.Select(T => new BRIDATOCorresp(T)).ToArray();
                }
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de la récupération des correspondants du dossier";
                errmsgComplet = ex.Message;
                return new BRIDATOCorresp[0];
            }
        }

        /// <summary>
        /// Duplicate ids and emails are removed before the query. A null array makes Distinct
        /// throw, which the catch turns into an empty result with errmsg set.
        /// </summary>
        public BRIDATOWebUserRole[] recupWebUsersFiltre(long[] adrids, string[] emails)
        {
            List<BRIDATOWebUserRole> users = new List<BRIDATOWebUserRole>();

            errmsg = "";
            errmsgComplet = "";

            try
            {
                BRIDATOMetierCorresp correspondantMetier = new BRIDATOMetierCorresp(this.cnx);
                BRIDATOEnrWebuser_adresse[] roles = correspondantMetier.RecupererWebUserRoles(adrids.Distinct().ToArray(), emails.Distinct().ToArray());

                if (roles == null)
                {
                    return users.ToArray();
                }

                foreach (BRIDATOEnrWebuser_adresse role in roles)
                {
                    users.Add(new BRIDATOWebUserRole(role));
                }

                return users.ToArray();
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de la récupération des correspondants du dossier";
                errmsgComplet = ex.Message;
                // Returns whatever entries were added before the exception, which may be a partial
                // list.
                return users.ToArray();
            }
        }

        public BRIDATOCorresp[] recupAdministrateurDossier(string adrcode)
        {
            errmsg = "";
            errmsgComplet = "";

            try
            {
                // recupCorrespondantsAvecRoles resets errmsg itself, so any message it sets is
                // still present when this method returns.
                BRIDATOCorresp[] corresps = this.recupCorrespondantsAvecRoles(adrcode);

                if (corresps == null)
                {
                    return new BRIDATOCorresp[0];
                }

                // Keeps contacts whose roles has bit 1 set. For example, 3 is kept and 2 is
                // dropped. -1 means no web user and is excluded explicitly, because -1 & 1 is 1
                // and would otherwise pass.
                return corresps.Where(T => T.roles != -1 && ((T.roles & 1) > 0)).ToArray();
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de la récupération des administrateurs du dossier";
                errmsgComplet = ex.Message;
                return new BRIDATOCorresp[0];
            }
        }

        /// <summary>
        /// Adding fails if the contact already has any web user on the file. See
        /// modifieAdministrateurDossier.
        /// </summary>
        public bool ajouteAdministrateurDossier(long corid, string adrcode)
        {
            return this.modifieAdministrateurDossier(corid, adrcode, true);
        }

        /// <summary>
        /// Removal does nothing and still returns true when the contact is not an administrator of
        /// the file.
        /// </summary>
        public bool supprimeAdministrateurDossier(long corid, string adrcode)
        {
            return this.modifieAdministrateurDossier(corid, adrcode, false);
        }

        private bool modifieAdministrateurDossier(long corid, string adrcode, bool addAdmin)
        {
            errmsg = "";
            errmsgComplet = "";

            try
            {
                BRIDATOMetierDossier dossierMetier = new BRIDATOMetierDossier(this.cnx);
                BRIDATOEnrAdresse adresse = dossierMetier.getDossier(adrcode);

                if (adresse == null)
                {
                    errmsg = "le code adresse ne correspond à aucun dossier";
                    return false;
                }

                // Switches the shared connection to this file before the role queries. The switch
                // stays in effect after the method returns.
                this.cnx.changeDossierCourant(adresse.idId);
                BRIDATOMetierCorresp correspondantMetier = new BRIDATOMetierCorresp(this.cnx);
                Dictionary<BRIDATOEnrAdresse, BRIDATOEnrWebuser_isuite> adrWebusers = correspondantMetier.RecupererCorrespondantRolesParDossier(corid);

                BRIDATOEnrWebuser_isuite webuser = null;
                if (adrWebusers != null)
                {
                    // Keeps only the web user linked to this exact file. It is null when the
                    // contact has none there.
                    webuser = adrWebusers.Where(T => T.Key.idId == adresse.idId).Select(T => T.Value).FirstOrDefault();
                }

                if (addAdmin == true)
                {
                    // Any existing web user on the file blocks the addition, whether or not it is
                    // an administrator. The two messages only tell the two cases apart.
                    if (webuser != null)
                    {
                        if (webuser.HasRole(BRIDATOEnrWebuser_adresse.EnumWuserType.Administrateur))
                        {
                            errmsg = "Affectation impossible : Ce correspondant est déjà défini comme « administrateur » sur ce dossier.";
                        }
                        else
                        {
                            errmsg = "Affectation impossible : Ce correspondant est déjà défini comme « utilisateur » dans i-Admin."
                                + "Modifier son paramétrage directement dans i-Admin pour en faire un « administrateur » si vous le souhaitez.";
                        }
                        return false;
                    }
                    correspondantMetier.DeclarerCorrespondantAvecRoleAdministrateur(corid, adresse.idId);
                }
                else
                {
                    // Only an existing administrator role is removed. Every other case falls
                    // through to return true.
                    if (webuser != null && webuser.HasRole(BRIDATOEnrWebuser_adresse.EnumWuserType.Administrateur))
                    {
                        correspondantMetier.SupprimerRoleAdministrateurDunCorrespondant(corid, adresse.idId);
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                errmsg = "Erreur lors de la modification des permissions administrateurs";
                errmsgComplet = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Row sent back to the caller for a contact. Title and criterion code become "" when their
        /// sub-record is missing. roles is -1 when there is no web user. nomPrenom joins nom and
        /// prenom with one space, so nom "A" and prenom "B" give "A B".
        /// </summary>
        public class BRIDATOCorresp
        {
            public long id { get; set; }
            public string nom { get; set; }
            public string prenom { get; set; }

            public string nomPrenom
            {
                get { return this.nom + " " + this.prenom; }
            }

            public string email { get; set; }
            public string titre { get; set; }
            public string critcode { get; set; }
            public string tel { get; set; }
            public string gsm { get; set; }
            public string fax { get; set; }
            public int roles { get; set; }

            public BRIDATOCorresp() { }

            public BRIDATOCorresp(BRIDATOEnrCorresp enr)
            {
                id = enr.idId;
                nom = enr.sNom;
                prenom = enr.sPrenom;
                email = enr.sEmail;
                titre = enr.oTitre != null ? enr.oTitre.sCourt : "";
                critcode = enr.oCritcor != null ? enr.oCritcor.sCode : "";
                tel = enr.sTel1;
                gsm = enr.sGsm;
                fax = enr.sFax;
                roles = enr.Webuser != null ? enr.Webuser.Roles : -1;
            }
        }

        /// <summary>
        /// Row for one file and the contact's roles on it. roles follows the same -1 convention
        /// when there is no web user.
        /// </summary>
        public class BRIDATODossierRoles
        {
            public long id { get; set; }
            public string nom { get; set; }
            public string code { get; set; }
            public int roles { get; set; }

            public BRIDATODossierRoles() { }

            public BRIDATODossierRoles(BRIDATOEnrAdresse dossier, BRIDATOEnrWebuser_isuite webuser)
            {
                id = dossier.idId;
                nom = dossier.sNom;
                code = dossier.sCode;
                roles = webuser != null ? webuser.Roles : -1;
            }
        }

        public class BRIDATOWebUserRole
        {
            public long adrId { get; set; }
            public string email { get; set; }
            public int roles { get; set; }

            public BRIDATOWebUserRole() { }

            /// <summary>
            /// Reads the web user's email and roles through oWebuser_isuite, without a null check
            /// on that record.
            /// </summary>
            public BRIDATOWebUserRole(BRIDATOEnrWebuser_adresse liaison)
            {
                adrId = liaison.idAdr;
                email = liaison.oWebuser_isuite.sEmail;
                roles = liaison.oWebuser_isuite.Roles;
            }
        }

        /// <summary>
        /// Lien holds either a usable link or the configuration message built in
        /// CreerDocumentsPublication. Date and Lien start as empty strings when the parameterless
        /// constructor is used.
        /// </summary>
        public class BRIDATODocumentPublication
        {
            public long DaaId { get; set; }
            public int Type { get; set; }
            public string Date { get; set; } = string.Empty;
            public string Lien { get; set; } = string.Empty;
        
            public BRIDATODocumentPublication() { }

            public BRIDATODocumentPublication(long daaid, int type, string date, string lien)
            {
                DaaId = daaid;
                Type = type;
                Date = date;
                Lien = lien;
            }
        }
    }
}
