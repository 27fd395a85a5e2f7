using BRIDATO.DiaClient.Gestion.GED;
using BRIDATO.DiaClient.Gestion.GED.Filtre;
using BRIDATO.DiaClient.Gestion.GED.Modele;
using BRIDATO.DiaClient.Gestion.Securite;
using BRIDATO.SQL;
using BRIDATO.Util;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableArboged : BRIDATOTable<BRIDATOEnrArboged>
    {
        /// <summary>
        /// Set to true by recupPlanDeClassementArborescent when a filtrePlanDeClassement is
        /// applied. While it is true, TraitePlanDeClassement adds no lost-documents node and
        /// ajouteDocumentsDansPlanDeClassement does not fill one.
        /// </summary>
        bool bPDCAvecFiltre = false;
        /// <summary>
        /// Genre codes that genreOk checks both while linking the tree and in
        /// planDeClassementPerduOuIncorrect. Each recupPlanDeClassementArborescent call replaces
        /// them, with the dossier's genre code or, for ADR_ID 0, with the filter's CodeGenre array;
        /// an empty array disables the filter.
        /// </summary>
        string[] CodesGenreAFiltrer;
        /// <summary>
        /// General plus dossier-specific records of the last tree build. TraitePlanDeClassement
        /// reads it in client mode to get the diffusable ids, so it needs an earlier
        /// recupPlanDeClassementArborescent call on the same instance.
        /// </summary>
        BRIDATOEnrArboged[] pdcComplet;
        public BRIDATOTableArboged(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {

        }

        /// <summary>
        /// A call with only a connection resolves to the first constructor, because that one needs
        /// no optional argument; this overload is chosen when barchive is passed explicitly.
        /// </summary>
        internal BRIDATOTableArboged(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrArboged);
        }

        /// <summary>
        /// Each read calls getArrayTableLie again and casts every linked record to
        /// BRIDATOEnrCritarbo, so a linked record of another type makes the cast throw.
        /// </summary>
        public BRIDATOEnrCritarbo[] critarbos => getArrayTableLie("critarbos").Cast<BRIDATOEnrCritarbo>().ToArray();

        private BRIDATOEnrAdresse _adresseEnCours;
        public BRIDATOEnrAdresse adresseEnCours
        {
            get
            {
                return _adresseEnCours;
            }
            // Assigning any non-null address, even the one already held, clears
            // planDeClassementSpecifiqueDossier so the dossier's own folders are reloaded;
            // planDeClassementGeneral is kept.
            set
            {
                if (value != _adresseEnCours)
                {
                    _adresseEnCours = value;
                }
                if (_adresseEnCours != null)
                {
                    planDeClassementSpecifiqueDossier = null;
                }
            }
        }

        /// <summary>
        /// True when the security object was built for a web client, either through a Client or
        /// Utilisateur connection or through chargeSecuriteUtilisateurClient. It turns on client
        /// labels, the diffusable-id keep list and the VUCLIENTCOMPLETE pruning.
        /// </summary>
        bool ModeClient;

        /// <summary>
        /// Cached security provider; null means no restriction, since every wrapper below then
        /// answers visible, writable and unsecured.
        /// </summary>
        IACDSecuritePlanDeClassement arbogedSecurite;
        /// <summary>
        /// Forces the next chargeSecuriteUtilisateurEnCours call to rebuild the security object
        /// from the connection.
        /// </summary>
        public void razSecurite()
        {
            arbogedSecurite = null;
        }
        /// <summary>
        /// Builds the security object only when none is cached. A collaborator gets profile-based
        /// security when at least one access profile comes through its groups; with no profile,
        /// arbogedSecurite stays null, so the profiles are queried again on the next call. Client
        /// and Utilisateur connections get a client security built from the general and dossier
        /// folders, which are loaded first for the connection's current address if the general
        /// cache is empty.
        /// </summary>
        private void chargeSecuriteUtilisateurEnCours()
        {
            if (arbogedSecurite == null)
            {
                // Reset before the switch so a rebuilt security starts in collaborator mode; only
                // the client branch sets it back to true.
                ModeClient = false;
                IACDConnexionDia cnxdia = (IACDConnexionDia)cnx;
                BRIDATOEnrProfilacc_arbo[] profilAccGroupe;
                BRIDATOSecuritePlanDeClassementClient arbogedClient;
                switch (cnxdia.Mode)
                {
                    case BRIDATOEnumTypeConnexion.Collaborateur:
                        profilAccGroupe = new BRIDATOTableProfilacc_collab(cnx).RecupererProfilsAccesCollaborateur(cnxdia.CodeCollaborateurSecurite);   // recherche des profils d'acces attribués via le Groupe
                        if (profilAccGroupe.Count() > 0)       // securité par profil d'accès
                        {
                            BRIDATOTableArboged_profilacc arbogedsecu = new BRIDATOTableArboged_profilacc(cnx);
                            arbogedsecu.initialiseSecurite(profilAccGroupe);
                            arbogedSecurite = arbogedsecu;
                            return;
                        }
                        break;
                    case BRIDATOEnumTypeConnexion.Client:
                    case BRIDATOEnumTypeConnexion.Utilisateur:
                        if (planDeClassementGeneral == null)
                        {
                            // One query returns both the system folders (ADR_ID 0) and the current
                            // address's own folders, and the result is then split on idAdr.
                            SQLSelectEnregistrements(string.Format("ADR_ID=0 OR ADR_ID={0}", cnxdia.adresseEnCours.idId));
                            planDeClassementGeneral = enregistrements.Where(T => T.idAdr == 0).ToArray();
                            planDeClassementSpecifiqueDossier = enregistrements.Where(T => T.idAdr != 0).ToArray();
                        }

                        // The client security receives both arrays joined, so it can decide on
                        // every folder the tree may show.
                        arbogedClient = new BRIDATOSecuritePlanDeClassementClient(cnx, planDeClassementGeneral.Concat(planDeClassementSpecifiqueDossier).ToArray());
                        arbogedSecurite = arbogedClient;
                        ModeClient = true;
                        return;
                }
            }
        }
        private BRIDATOEnrArboged[] planDeClassementGeneral;
        private BRIDATOEnrArboged[] planDeClassementSpecifiqueDossier;

        /// <summary>
        /// Installs a client security built from a web user id rather than from the connection.
        /// Since arbogedSecurite is then non-null, chargeSecuriteUtilisateurEnCours keeps it until
        /// razSecurite is called.
        /// </summary>
        public void chargeSecuriteUtilisateurClient(long webUserId)
        {
            BRIDATOSecuritePlanDeClassementClient arbogedClient = new BRIDATOSecuritePlanDeClassementClient(cnx, webUserId);
            arbogedSecurite = arbogedClient;
            ModeClient = true;
        }

        /// <summary>
        /// Returns the system folders plus those of dossier adrid straight from the query, with no
        /// security filtering and without touching the cached arrays.
        /// </summary>
        public BRIDATOEnrArboged[] RecupererArbogedsDuDossier(long adrid)
        {
            SQLSelectEnregistrements(String.Format("ADR_ID = 0 OR ADR_ID = {0}", adrid));
            return enregistrements;
        }

        /// <summary>
        /// Returns the direct children of one folder sorted by label, where 0 gives the top level.
        /// Only visible children are kept, and each is marked read-only according to security.
        /// </summary>
        public BRIDATOEnrArboged[] RecupererArbogedsFilsDe(long idArbogedParent = 0)
        {
            chargeSecuriteUtilisateurEnCours();
            SQLSelectEnregistrements(string.Format("ARBOGED_ID_PARENT={0}", idArbogedParent), "ARBOGED_LIBELLE");
            return appliqueSecuriteSurArray(enregistrements);
        }

        /// <summary>
        /// Looks up a system folder (ADR_ID 0) by exact label under a given parent. It returns null
        /// when none exists and the record when exactly one does, and throws when the label is
        /// duplicated.
        /// </summary>
        public BRIDATOEnrArboged RecupererPlanDeClassement(long idParent, string libelle)
        {
            SQLSelectEnregistrements($"ARBOGED_LIBELLE = {outilSQL.Quote(libelle)} AND ARBOGED_ID_PARENT = {idParent} AND ADR_ID = 0");
            if (enregistrements.Count() > 1)
            {
                throw new BRIDATOException($"Il existe plusieurs ({enregistrements.Count()}) plan de classement système avec le libellé : '{libelle}'");
            }
            return enregistrements.FirstOrDefault();
        }

        /// <summary>
        /// Keeps the visible records in their input order. The kept records themselves get
        /// bLectureSeul set, so the caller's objects are changed in place.
        /// </summary>
        private BRIDATOEnrArboged[] appliqueSecuriteSurArray(BRIDATOEnrArboged[] listeAFiltrer)
        {
            List<BRIDATOEnrArboged> listeAvecSecu = new List<BRIDATOEnrArboged>();
            foreach (BRIDATOEnrArboged arboged in listeAFiltrer)
            {
                if (planDeClassementVisible(arboged))
                {
                    arboged.bLectureSeul = planDeClassementLectureSeul(arboged);
                    listeAvecSecu.Add(arboged);
                }
            }
            return listeAvecSecu.ToArray();
        }

        /// <summary>
        /// Returns the folder's visibility and outputs its record. Id 0 is the root, so a fresh
        /// root for ADR_ID 0 is returned as visible. For any other id, visibility is decided before
        /// the record is read, so the result can be true while enrArboged is null if the id does
        /// not exist and no security is loaded.
        /// </summary>
        public bool EstPlanDeClassementVisible(long idArboged, out BRIDATOEnrArboged enrArboged)
        {
            enrArboged = null;
            chargeSecuriteUtilisateurEnCours();
            if (idArboged == 0)
            {
                enrArboged = creationArboGedRacine(0, new BRIDATOGedParamPlanDeClassement(), out string _);
                return true;
            }
            // The variable named blectureseul holds the visibility answer, and that is what the
            // method returns.
            bool blectureseul = planDeClassementVisible(idArboged);
            enrArboged = SelectUnEnregistrement(idArboged);

            if (enrArboged != null)
            {
                enrArboged.bLectureSeul = planDeClassementLectureSeul(enrArboged);

                // A record loaded here is appended to the matching cache when that cache exists
                // and lacks it, so planDeClassementPerduOuIncorrect and
                // recupArbogedDepuisCollections can find it later.
                if (enrArboged.idAdr == 0)
                {
                    if (planDeClassementGeneral != null && !planDeClassementGeneral.Any(T => T.idId == idArboged))
                    {
                        planDeClassementGeneral = planDeClassementGeneral.Append(enrArboged).ToArray();
                        return blectureseul;
                    }
                }
                else
                {
                    if (planDeClassementSpecifiqueDossier != null && !planDeClassementSpecifiqueDossier.Any(T => T.idId == idArboged))
                        planDeClassementSpecifiqueDossier = planDeClassementSpecifiqueDossier.Append(enrArboged).ToArray();
                }
            }
            return blectureseul;
        }

        /// <summary>
        /// Loads the given ids through one IN condition with no ordering and returns only the
        /// visible ones, marked read-only as security dictates.
        /// </summary>
        public BRIDATOEnrArboged[] RecupererPlansDeClassement(HashSet<long> idsArboged)
        {
            chargeSecuriteUtilisateurEnCours();
            string condition = outilSQL.construitConditionIn(idsArboged, "ARBOGED_ID");
            SQLSelectEnregistrements(condition, "");
            return appliqueSecuriteSurArray(enregistrements);
        }

        /// <summary>
        /// Builds the whole tree of one dossier with empty folders kept, without document counts or
        /// TraitePlanDeClassement pruning, then sorts every level by label.
        /// </summary>
        public BRIDATOEnrArboged recupPlanDeClassementCompletDossier(BRIDATOEnrAdresse adresse)
        {
            // For a dossier id above 0, the genre filter used while linking is the one read from
            // the loaded address in creationArboGedRacine; the CodeGenre set here only travels
            // inside filtreGed.
            BRIDATOGedParamPlanDeClassement param = new BRIDATOGedParamPlanDeClassement()
            {
                bAffichePlanDeClassementVide = true,
                filtreGed = new BRIDATOGedFiltre() { filtreSpecifique = new BRIDATOGedFiltreSpecifique() { CodeGenre = new string[1] { adresse.oGenre?.sCode ?? string.Empty } } }
            };

            BRIDATOGedRacine gedRacine = recupPlanDeClassementArborescent(adresse.idId, param);

            trieAlpha(gedRacine);
            return gedRacine;
        }

        /// <summary>
        /// An empty code becomes an empty array, which genreOk treats as no filter; any other code
        /// becomes a one-element array.
        /// </summary>
        public BRIDATOEnrArboged recupPlanDeClassementComplet(string sCodeGenre = "")
        {
            string []CodeGenre = new string[0];
            if (sCodeGenre != "")
            {
                CodeGenre = new string[1];
                CodeGenre[0] = sCodeGenre;
            }

            return recupPlanDeClassementComplet(CodeGenre);
        }
        /// <summary>
        /// Builds the system tree (ADR_ID 0) with counts covering all dossiers, live and archived.
        /// It prunes the tree through TraitePlanDeClassement without a keep list, then sorts it by
        /// label.
        /// </summary>
        public BRIDATOEnrArboged recupPlanDeClassementComplet(string []CodeGenre)
        {
            BRIDATOGedParamPlanDeClassement param = new BRIDATOGedParamPlanDeClassement()
            {
                bAffichePlanDeClassementVide = true,
                bAvecDocuments = false,
                bAvecEmails = false,
                bCachePlanDeClassementTypeInvisible = false,
                filtreGed = new BRIDATOGedFiltre() { filtreSpecifique = new BRIDATOGedFiltreSpecifique() { CodeGenre = CodeGenre } },
            };
            // An empty address is passed so the counts cover every dossier.
            Dictionary<long, int> nbDocDansPlanDeClassement = new BRIDATOTableDoc_arbo_adr(cnx).recupNbDocParPlanDeClassement(new BRIDATOEnrAdresse());
            // Archive counts are added to the live ones per folder: live {5:2} and archive {5:3,
            // 7:1} give {5:5, 7:1}. Any exception in this block is swallowed, and the counts then
            // stay live-only.
            try
            {
                Dictionary<long, int> nbDocDansPlanDeClassement_Archive = new BRIDATOTableDoc_arbo_adr_Archive(cnx).recupNbDocParPlanDeClassement(new BRIDATOEnrAdresse());
                foreach (long idid in nbDocDansPlanDeClassement_Archive.Keys)
                {
                    if (nbDocDansPlanDeClassement.ContainsKey(idid))
                    {
                        nbDocDansPlanDeClassement[idid] += nbDocDansPlanDeClassement_Archive[idid];
                    }
                    else
                    {
                        nbDocDansPlanDeClassement.Add(idid, nbDocDansPlanDeClassement_Archive[idid]);
                    }
                }
            }
            catch { }

            BRIDATOGedRacine racine = recupPlanDeClassementArborescent(0, param);
            // TraitePlanDeClassement removes each count as it assigns it, so the dictionary is not
            // reused after this call.
            racine = TraitePlanDeClassement(racine, null, nbDocDansPlanDeClassement, param);            
            trieAlpha(racine);
            return racine;
        }

        /// <summary>
        /// Sorts children by label at every depth, recursing only below nodes whose fils is not
        /// null.
        /// </summary>
        private void trieAlpha(BRIDATOEnrArboged racine)
        {
            if (racine.fils != null)
            {
                racine.fils = racine.fils.OrderBy(T => T.sLibelle).ToArray();

                foreach (var fils in racine.fils)
                {
                    trieAlpha(fils);
                }
            }
        }

        /// <summary>
        /// Returns the unpruned tree for the given genre codes. Only top-level system folders
        /// (iSysteme not 0) are removed; deeper system folders stay.
        /// </summary>
        public BRIDATOEnrArboged recupPlanDeClassementCompletSansNbDoc(string[] codeGenre)
        {
            BRIDATOGedParamPlanDeClassement param = new BRIDATOGedParamPlanDeClassement()
            {
                bAffichePlanDeClassementVide = true,
                filtreGed = new BRIDATOGedFiltre() { filtreSpecifique = new BRIDATOGedFiltreSpecifique() { CodeGenre = codeGenre } },
            };

            var racine = recupPlanDeClassementArborescent(0, param);

            racine.fils = racine.fils?.Where(T => T.iSysteme == 0).ToArray();

            trieAlpha(racine);

            return racine;
        }

        /// <summary>
        /// Builds a dossier tree whose counts follow param.filtreGed. arbogedagarder restricts the
        /// tree to those ids plus the ancestors needed to reach them.
        /// </summary>
        public BRIDATOGedRacine recuperePlanDeClassementAdministrationUtilisateurClient(long iAdrId, BRIDATOGedParamPlanDeClassement param, long[] arbogedagarder)
        {
            BRIDATOTableDoc_arbo_adr table = new BRIDATOTableDoc_arbo_adr(cnx);
            Dictionary<long, int> nbDocDansPlanDeClassement = table.recupNbDocParPlanDeClassement(iAdrId, param.filtreGed);

            var gedRacine = recupPlanDeClassementArborescent(iAdrId, param);

            gedRacine = TraitePlanDeClassement(gedRacine, arbogedagarder, nbDocDansPlanDeClassement, param);

            return gedRacine;
        }

        /// <summary>
        /// Builds a dossier tree from the live or archive document table. When documents are
        /// requested, counts are derived from the fetched list so they match the attached
        /// documents; otherwise the table counts them.
        /// </summary>
        public BRIDATOGedRacine RecupererPlanDeClassementDossier(long adrId, BRIDATOGedParamPlanDeClassement parametres)
        {
            BRIDATOEnrDoc_arbo_adr[] documents = null;
            Dictionary<long, int> nbDocDansPlanDeClassement;

            BRIDATOTableDoc_arbo_adr tableautre = parametres.bArchive ? new BRIDATOTableDoc_arbo_adr_Archive(cnx) : new BRIDATOTableDoc_arbo_adr(cnx);

            if (parametres.bAvecDocuments)
            {
                documents = tableautre.recupListeDocuments(adrId, parametres.filtreGed); //On récupère la liste des documents
                // Grouping documents by folder gives the counts: documents in folders 4, 4 and 9
                // give {4:2, 9:1}.
                nbDocDansPlanDeClassement = documents.GroupBy(G => G.idArboged).ToDictionary(T => T.Key, T => T.Count());
            }
            else
            {
                nbDocDansPlanDeClassement = tableautre.recupNbDocParPlanDeClassement(adrId, parametres.filtreGed);
            }

            BRIDATOGedRacine gedRacine = recupPlanDeClassementArborescent(adrId, parametres);

            if (parametres.bAffichePlanDeClassementVide)
            {
                gedRacine = TraitePlanDeClassement(gedRacine, null, nbDocDansPlanDeClassement, parametres);
            }
            else
            {
                // The keys are copied to an array before the call because TraitePlanDeClassement
                // removes entries as it assigns counts. The keep list then holds only folders that
                // contain documents, so empty branches are pruned.
                gedRacine = TraitePlanDeClassement(gedRacine, nbDocDansPlanDeClassement.Keys.ToArray(), nbDocDansPlanDeClassement, parametres);
            }

            if (parametres.bAvecDocuments)
            {
                // Documents are attached after pruning, so they land only on folders still in the
                // tree and the unplaced ones can be gathered as lost.
                ajouteDocumentsDansPlanDeClassement(gedRacine, documents);
            }

            return gedRacine;
        }

        /// <summary>
        /// Builds the system tree with every dossier's own folders loaded as well
        /// (btouslesdossiers), using counts over all dossiers from the live table only.
        /// </summary>
        internal BRIDATOEnrArboged recupPlanDeClassementCompletavecPropresauDossiers()
        {
            BRIDATOGedParamPlanDeClassement param = new BRIDATOGedParamPlanDeClassement()
            {
                bAffichePlanDeClassementVide = true,
                bAvecDocuments = false,
                bAvecEmails = false,
                bCachePlanDeClassementTypeInvisible = false,
            };
            BRIDATOTableDoc_arbo_adr table = new BRIDATOTableDoc_arbo_adr(cnx);
            Dictionary<long, int> nbDocDansPlanDeClassement = table.recupNbDocParPlanDeClassement((BRIDATOEnrAdresse)null);
            BRIDATOGedRacine gedRacine = recupPlanDeClassementArborescent(0, param, true);
            gedRacine = TraitePlanDeClassement(gedRacine, null, nbDocDansPlanDeClassement, param);
            trieAlpha(gedRacine);
            return gedRacine;
        }

        /// <summary>
        /// Récupérer l'ensemble de documents dans un arboged et dans leurs fils
        /// </summary>
        /// <param name="racine">L'arboged parent</param>
        /// <returns>les documents présents dans l'arboged et dans leurs fils</returns>
        public static BRIDATOEnrDoc_arbo_adr[] recupeDocumentsFromPlanDeClassement(BRIDATOEnrArboged racine)
        {
            // The node's own documents come first, copied into a new list so the node's array is
            // left untouched; each child's documents follow, depth first, in child order.
            List<BRIDATOEnrDoc_arbo_adr> documents;
            if (racine.documents == null)
            {
                documents = new List<BRIDATOEnrDoc_arbo_adr>();
            }
            else
            {
                documents = new List<BRIDATOEnrDoc_arbo_adr>(racine.documents);
            }
            if (racine.fils != null)
            {
                foreach (var fils in racine.fils)
                {
                    documents.AddRange(recupeDocumentsFromPlanDeClassement(fils));
                }
            }
            return documents.ToArray();
        }

        /// <summary>
        /// Récupérer l'ensemble de documents dans un arboged (critères) et dans leurs fils
        /// </summary>
        /// <param name="racine">L'arboged parent</param>
        /// <returns>les documents présents dans l'arboged et dans leurs fils</returns>
        public static BRIDATOEnrDoc_arbo_adr[] recupeDocumentsFromPlanDeClassement(BRIDATOGedPlanDeClassementCritere racine)
        {
            // Same depth-first order as the overload above, applied to criterion nodes.
            List<BRIDATOEnrDoc_arbo_adr> documents;
            if (racine.documents == null)
            {
                documents = new List<BRIDATOEnrDoc_arbo_adr>();
            }
            else
            {
                documents = new List<BRIDATOEnrDoc_arbo_adr>(racine.documents);
            }
            if (racine.fils != null)
            {
                foreach (var fils in racine.fils)
                {
                    var documentsFils = recupeDocumentsFromPlanDeClassement(fils);
                    documents.AddRange(documentsFils);
                }
            }
            return documents.ToArray();
        }

        /// <summary>
        /// Builds a tree keyed by document criteria. The root holds one node per criterion label,
        /// each label holds one node per value, and each value holds a copy of the dossier tree
        /// pruned to folders with documents carrying that value. Later steps can collapse the root
        /// onto a selected criterion or value and add a node for documents without any criterion.
        /// </summary>
        public BRIDATOGedPlanDeClassementCritere recupPlanDeClassementDossierCriteres(long iAdrId, BRIDATOGedParamPlanDeClassementCritere param)
        {
            BRIDATOTableDoc_crit table = param.paramGed.bArchive ? new BRIDATOTableDoc_crit_Archive(cnx) : new BRIDATOTableDoc_crit(cnx);
            BRIDATOGedFiltre filtre = param.paramGed.filtreGed;

            BRIDATOEnrDoc_crit[] documentsCrit = table.recupListeDocumentsCritere(iAdrId, filtre, param);
            // tousLesCriteres is the table's record array as left by recupListeDocumentsCritere;
            // it supplies all the criteria of a document and tells which documents have any
            // criterion. The matching rows are then grouped into label to sorted distinct values:
            // rows (A,x), (A,y), (A,x), (B,z) give {A:[x,y], B:[z]}.
            BRIDATOEnrDoc_crit[] tousLesCriteres = table.enregistrements;

            //liste critères
            Dictionary<string, string[]> listeCriteres = documentsCrit
                .OrderBy(criteres => criteres.sLibelleCritere)
                .GroupBy(criteres => criteres.sLibelleCritere)
                .Select(grouping => new
                {
                    grouping.Key,
                    valeurs = grouping
                        .Where(valeursPossible => valeursPossible.sLibelleCritere == grouping.Key)
                        .OrderBy(valeursPossible => valeursPossible.sValeur)
                        .GroupBy(valeursPossible => valeursPossible.sValeur)
                        .Select(grouping2 => grouping2.Key)
                        .ToArray()
                })
                .ToDictionary(T => T.Key, T => T.valeurs);

            // The unpruned dossier tree is built once here and copied for every value.
            var planDeClassement = recupPlanDeClassementArborescent(iAdrId, param.paramGed);

            BRIDATOGedPlanDeClassementCritere racinePlanDeClassement = new BRIDATOGedPlanDeClassementCritere(planDeClassement, "", "");
            string libelleCritereSelectionne = "";

            foreach (string libelleCritere in listeCriteres.Keys)
            {
                // The criterion code comes from the first row carrying this label; when it equals
                // param.sCodeCritere, the label is kept for naming the root later.
                string codeCritere = documentsCrit.Where(T => T.sLibelleCritere == libelleCritere).Select(T => T.sCodeCritere).First();
                if (codeCritere == param.sCodeCritere)
                {
                    libelleCritereSelectionne = libelleCritere;
                }

                var arbogedCritere = new BRIDATOGedPlanDeClassementCritere(new BRIDATOEnrArboged(), codeCritere, "");

                arbogedCritere.arboged.sLibelle = libelleCritere;

                foreach (string valeurCritere in listeCriteres[libelleCritere])
                {
                    var idArbogedValeur = new BRIDATOGedPlanDeClassementCritere(new BRIDATOEnrArboged(), codeCritere, valeurCritere);

                    idArbogedValeur.arboged.sLibelle = valeurCritere;

                    // Counts criterion rows per folder for this label and value. The inner Count
                    // filter matches the group key, so each count equals the group size.
                    Dictionary<long, int> nbdocDansPlanDeClassement = documentsCrit
                        .Where(criteres => criteres.sLibelleCritere == libelleCritere && criteres.sValeur == valeurCritere)
                        .GroupBy(criteres => criteres.oDoc_arbo_adr.idArboged)
                        .Select(grouping => new { grouping.Key, nbDocDansPlanClass = grouping.Count(p => p.oDoc_arbo_adr.idArboged == grouping.Key) })
                        .ToDictionary(T => T.Key, T => T.nbDocDansPlanClass);

                    // A fresh copy of the tree tagged with this code and value, so each value node
                    // owns its own subtree.
                    var arbogedDoc = TransformeArbogedEnArbogedCritere(planDeClassement.fils, codeCritere, valeurCritere);

                    // The value node itself takes the count keyed by its own arboged id.
                    if (nbdocDansPlanDeClassement.TryGetValue(idArbogedValeur.arboged.idId, out int nbDoc))
                    {
                        idArbogedValeur.iNbDoc = nbDoc;
                    }

                    // Prunes the copy to folders holding documents for this value, or leading to
                    // them; counts are read here but not removed.
                    arbogedDoc = TraitePlanDeClassementCritere(arbogedDoc, nbdocDansPlanDeClassement.Keys.ToArray(), nbdocDansPlanDeClassement, param.bCachePlanDeClassementTypeInvisible, param.paramGed.bAvecSysteme);

                    foreach (var arbocrit in arbogedDoc)
                    {
                        idArbogedValeur.ajouteFils(arbocrit);
                    }

                    // Distinct keeps each document once per value even when several rows match;
                    // with filtreGed.Criteres, every document also receives all its criterion
                    // rows.
                    if (param.paramGed.bAvecDocuments)
                    {
                        //On chercher à extraire les documents correspondant au critère
                        var docsCritere = documentsCrit.Where(criteres => criteres.sLibelleCritere == libelleCritere && criteres.sValeur == valeurCritere).Select(criteres => criteres.oDoc_arbo_adr).Distinct();
                        BRIDATOEnrDoc_arbo_adr[] documents = docsCritere.ToArray();

                        if (param.paramGed.filtreGed.Criteres)
                        {
                            foreach (var document in documents)
                            {
                                document.criteres = tousLesCriteres.Where(criteres => criteres.oDoc_arbo_adr.idId == document.idId).ToArray();
                            }
                        }
                        ajouteDocumentsDansPlanDeClassementCritere(idArbogedValeur, documents);
                        
                    }

                    // A value with no count and no remaining folder is skipped.
                    if (idArbogedValeur.iNbDoc <= 0)
                    {
                        if (idArbogedValeur.fils == null || idArbogedValeur.fils?.Length <= 0)
                        {
                            continue;
                        }
                    }

                    arbogedCritere.ajouteFils(idArbogedValeur);
                }

                // A criterion node is added only when it has a count or at least one value node.
                if (arbogedCritere.iNbDoc > 0 || arbogedCritere.fils != null && arbogedCritere.fils.Count() > 0)
                {
                    racinePlanDeClassement.ajouteFils(arbogedCritere);
                }
            }

            // When the selected code matched no document, its label was never met in the loop, so
            // it is read from the criterion table instead.
            if (string.IsNullOrEmpty(libelleCritereSelectionne) && !string.IsNullOrEmpty(param.sCodeCritere))
            {
                BRIDATOEnrCritged critged = new BRIDATOTableCritged(cnx).SelectUnEnregistrement(param.sCodeCritere);
                if (critged != null)
                {
                    libelleCritereSelectionne = critged.sLibelle;
                }
            }

            // With a selected value, the root takes over the first value under the first
            // criterion: its folders, count and documents, with each folder's parent rewired to
            // the root. The root is labelled label=value, e.g. label X and value v give X=v.
            if (!string.IsNullOrEmpty(param.sValeurCritere))
            {
                if (racinePlanDeClassement.fils != null && racinePlanDeClassement.fils.Count() > 0 && racinePlanDeClassement.fils[0].fils != null && racinePlanDeClassement.fils[0].fils.Count() > 0)
                {
                    BRIDATOGedPlanDeClassementCritere valeurSelectionnee = racinePlanDeClassement.fils[0].fils[0];
                    racinePlanDeClassement.fils = valeurSelectionnee.fils;
                    racinePlanDeClassement.iNbDoc = valeurSelectionnee.iNbDoc;
                    racinePlanDeClassement.documents = valeurSelectionnee.documents;
                    if (racinePlanDeClassement.fils != null)
                    {
                        foreach (BRIDATOGedPlanDeClassementCritere fils in racinePlanDeClassement.fils)
                        {
                            fils.parent = racinePlanDeClassement;
                        }
                    }
                }
                racinePlanDeClassement.arboged.sLibelle = libelleCritereSelectionne + "=" + param.sValeurCritere;
                racinePlanDeClassement.sCodeCritere = param.sCodeCritere;
                racinePlanDeClassement.sValeurCritere = param.sValeurCritere;
            }
            else if (!string.IsNullOrEmpty(param.sCodeCritere))
            {
                // With only a code selected, the root takes the value nodes of the first criterion
                // and is labelled with that criterion's label; with no criterion node, only the
                // label changes.
                if (racinePlanDeClassement.fils != null && racinePlanDeClassement.fils.Count() > 0)
                {
                    BRIDATOGedPlanDeClassementCritere critereSelectionne = racinePlanDeClassement.fils[0];
                    racinePlanDeClassement.fils = critereSelectionne.fils;
                    if (racinePlanDeClassement.fils != null)
                    {
                        foreach (BRIDATOGedPlanDeClassementCritere fils in racinePlanDeClassement.fils)
                        {
                            fils.parent = racinePlanDeClassement;
                        }
                    }
                }
                racinePlanDeClassement.arboged.sLibelle = libelleCritereSelectionne;
            }

            // Adds a final Aucun critère node, tagged with the code <AUCUN>, for documents that
            // carry no criterion row.
            if (param.bAfficheSansCritere)
            {
                BRIDATOTableDoc_arbo_adr tableDocuments = param.paramGed.bArchive ? new BRIDATOTableDoc_arbo_adr_Archive(cnx) : new BRIDATOTableDoc_arbo_adr(cnx);
                long[] daaIdAvecCritereSelonFiltre = tousLesCriteres.Select(critere => critere.oDoc_arbo_adr.idId).Distinct().ToArray();
                BRIDATOEnrDoc_arbo_adr[] documentsDossier = tableDocuments.recupListeDocuments(iAdrId, filtre);

                // Counts per folder over the dossier's documents minus those having a criterion:
                // documents 1, 2 and 3 in folder 4, where only 2 has a criterion, give {4:2}.
                Dictionary<long, int> nbDocSansCritere = documentsDossier
                    .Where(docs => !daaIdAvecCritereSelonFiltre.Contains(docs.idId))
                    .GroupBy(docs => docs.idArboged)
                    .Select(grouping => new { grouping.Key, iNbDoc = grouping.Count(T => T.idArboged == grouping.Key) })
                    .ToDictionary(T => T.Key, T => T.iNbDoc);

                BRIDATOGedPlanDeClassementCritere sansCritere = new BRIDATOGedPlanDeClassementCritere(new BRIDATOEnrArboged(), "<AUCUN>", "");
                sansCritere.arboged.sLibelle = "Aucun critère";
                // The node's own count is the number of such documents filed at folder 0.
                nbDocSansCritere.TryGetValue(0, out sansCritere.iNbDoc);

                BRIDATOGedPlanDeClassementCritere[] arbogedsSansCritere = TransformeArbogedEnArbogedCritere(planDeClassement.fils, "<AUCUN>", "");
                // Same pruning as the value copies, with the no-criterion counts serving as the
                // keep list.
                arbogedsSansCritere = TraitePlanDeClassementCritere(arbogedsSansCritere, nbDocSansCritere.Keys.ToArray(), nbDocSansCritere, param.bCachePlanDeClassementTypeInvisible, param.paramGed.bAvecSysteme);

                foreach (var arbocrit in arbogedsSansCritere)
                {
                    sansCritere.ajouteFils(arbocrit);
                }

                if (param.paramGed.bAvecDocuments)
                {
                    BRIDATOEnrDoc_arbo_adr[] documentsSansCritere = documentsDossier.Where(docs => !daaIdAvecCritereSelonFiltre.Contains(docs.idId)).Distinct().ToArray();
                    ajouteDocumentsDansPlanDeClassementCritere(sansCritere, documentsSansCritere);
                }

                racinePlanDeClassement.ajouteFils(sansCritere);
            }
            return racinePlanDeClassement;
        }
        /// <summary>
        /// Copies an arboged tree into criterion nodes recursively, tagging every node with the
        /// same code and value and setting each copy's parent; null input gives null.
        /// </summary>
        private BRIDATOGedPlanDeClassementCritere[] TransformeArbogedEnArbogedCritere(BRIDATOEnrArboged[] bridaToEnrArboged, string sCodeCritere, string sValeurCritere)
        {
            if(bridaToEnrArboged == null)
            {
                return null;
            }

            List<BRIDATOGedPlanDeClassementCritere> plans = new List<BRIDATOGedPlanDeClassementCritere>();
            foreach(BRIDATOEnrArboged arboged in bridaToEnrArboged)
            {
                BRIDATOGedPlanDeClassementCritere plan = new BRIDATOGedPlanDeClassementCritere(arboged, sCodeCritere, sValeurCritere);

                plans.Add(plan);

                if (arboged.fils != null)
                {
                    plan.fils = TransformeArbogedEnArbogedCritere(arboged.fils,sCodeCritere, sValeurCritere);
                    foreach (BRIDATOGedPlanDeClassementCritere fils in plan.fils)
                    {
                        fils.parent = plan;
                    }
                }
            }

            return plans.ToArray();
        }

        /// <summary>
        /// Attaches documents to a node and its descendants. Each node gets every document that
        /// isArboGedIdInclue accepts. A document filed exactly at the node points to it; any other
        /// is pointed in turn at each of the node's filsInvisible entries, and the last one
        /// iterated remains. The full list is passed down to every level.
        /// </summary>
        private void ajouteDocumentsDansPlanDeClassement(BRIDATOEnrArboged planDeClassement, BRIDATOEnrDoc_arbo_adr[] documentsSelonFiltre)
        {
            var documents = documentsSelonFiltre.Where(T => planDeClassement.isArboGedIdInclue(T.idArboged)).ToArray();
            foreach (var document in documents)
            {
                if (document.idArboged == planDeClassement.idId)
                {
                    document.oArboged = planDeClassement;
                }
                else
                {
                    foreach (var i in planDeClassement.filsInvisible)
                    {
                        document.oArboged = i;
                    }
                }
            }

            planDeClassement.documents = documents;

            if (planDeClassement.fils != null)
            {
                foreach (BRIDATOEnrArboged fils in planDeClassement.fils)
                {
                    ajouteDocumentsDansPlanDeClassement(fils, documentsSelonFiltre);
                }
            }

            // At the root (id 0), the recursion has already set oArboged on every placed document.
            // The lost-documents node is then refilled with the documents still unplaced whose
            // folder planDeClassementPerduOuIncorrect reports, sorted by document name; this step
            // is skipped when a tree filter was applied.
            if (planDeClassement.idId == 0)
            {
                if (!bPDCAvecFiltre)
                {
                    BRIDATOGedRacineDocumentsPerdus docperdu = planDeClassement.fils?.OfType<BRIDATOGedRacineDocumentsPerdus>().FirstOrDefault();
                    if (docperdu != null)
                    {
                        var docsPerdus = documentsSelonFiltre.Where(d => d.oArboged == null && planDeClassementPerduOuIncorrect(d.idArboged)).OrderBy(d => d.oDocument.sNom).ToArray();
                        docperdu.documents = docsPerdus;
                        docperdu.iNbDoc = docsPerdus.Length;
                    }
                }
                // The node with id 0 is cast to BRIDATOGedRacine, so this recursion expects its
                // root to be one.
                BRIDATOGedRacine racine = (BRIDATOGedRacine)planDeClassement;
                // Deposit documents are loaded only when creationArboGedRacine counted some, with
                // adresseEnCours giving the dossier.
                if (racine.dossieridepot != null && racine.dossieridepot.iNbDoc > 0)
                {
                    BRIDATOFiltrePaniere_doc filtre = new BRIDATOFiltrePaniere_doc();
                    filtre.adrId = adresseEnCours.idId;
                    filtre.bAvecPrisEnCompte = true;

                    BRIDATOTablePaniere_doc table = new BRIDATOTablePaniere_doc(cnx);
                    racine.dossieridepot.documents = table.recupDocuments(filtre);
                }
            }
        }

        /// <summary>
        /// Criterion version of the attach step, without the root-only lost and deposit handling.
        /// </summary>
        private void ajouteDocumentsDansPlanDeClassementCritere(BRIDATOGedPlanDeClassementCritere planDeClassement, BRIDATOEnrDoc_arbo_adr[] documentsSelonFiltre)
        {
            var documents = documentsSelonFiltre.Where(T => planDeClassement.isArboGedIdInclue(T.idArboged)).ToArray();
            foreach (var document in documents)
            {
                if (document.idArboged == planDeClassement.arboged.idId)
                {
                    document.oArboged = planDeClassement.arboged;
                }
                else
                {
                    foreach (var i in planDeClassement.arboged.filsInvisible)
                    {
                        document.oArboged = i;
                    }
                }
            }

            planDeClassement.documents = documents;

            if (planDeClassement.fils != null)
            {
                foreach (BRIDATOGedPlanDeClassementCritere fils in planDeClassement.fils)
                {
                    ajouteDocumentsDansPlanDeClassementCritere(fils, documentsSelonFiltre);
                }
            }
        }

        /// <summary>
        /// Prunes one level of the tree post-order: children are processed first, so a folder is
        /// kept when any child survives. A folder is kept when there is no keep list, when it still
        /// has children, or when its id is in arbogedIdAGarder. Example: keep list [12] and folder
        /// 10 with children 12 and 13 keeps 12, drops 13, and keeps 10 through its child. Survivors
        /// are sorted by label.
        /// </summary>
        private BRIDATOEnrArboged[] TraitePlanDeClassementFils(BRIDATOEnrArboged[] planDeClassement, long[] arbogedIdAGarder, Dictionary<long, int> nbDocParPlanDeClassement, BRIDATOGedParamPlanDeClassement param)
        {
            if (planDeClassement == null)
            {
                return null;
            }

            // Removals are made on a copy so the array being enumerated stays unchanged.
            List<BRIDATOEnrArboged> plans = new List<BRIDATOEnrArboged>(planDeClassement);
            foreach (BRIDATOEnrArboged plan in planDeClassement)
            {
                if (plan.fils != null)
                {
                    var fils = TraitePlanDeClassementFils(plan.fils, arbogedIdAGarder, nbDocParPlanDeClassement, param);
                    plan.remplaceFils(fils);

                    // An empty child array becomes null, so the keep test below treats the folder
                    // as childless.
                    if (plan.fils.Length == 0)
                    {
                        plan.fils = null;
                    }
                }

                plan.Autorise = arbogedIdAGarder != null ? arbogedIdAGarder.Contains(plan.idId) : false;

                bool bAGarder = arbogedIdAGarder == null || plan.fils != null || plan.Autorise;

                if (bAGarder && param != null)
                {
                    // In iPaie or iCompta mode, a folder lacking the matching flag survives only
                    // as a path to its children: its documents are cleared and its count entry
                    // removed. A childless one is dropped.
                    if (param.bModeIPaie && !plan.bPaye ||
                        param.bModeICompta && !plan.bCompta)
                    {
                        if (plan.fils != null && plan.fils.Length != 0)
                        {
                            plan.documents = null;
                            nbDocParPlanDeClassement.Remove(plan.idId);
                        }
                        else
                        {
                            bAGarder = false;
                        }
                    }
                }

                // System folders (iSysteme above 0) are dropped unless param allows them; with no
                // param they are dropped in every case.
                if (bAGarder)
                {
                    if (param != null)
                    {
                        if (!param.bAvecSysteme && plan.iSysteme > 0)
                            bAGarder = false;
                    }
                    else
                    {
                        if (plan.iSysteme > 0)
                            bAGarder = false;
                    }
                }

                //résultat des sous requêtes
                if (bAGarder)
                {
                    //récupère les infos nb doc si l'utilisateur en cours a déja récupéré ce plan de classement du serveur (=> il existe déja un nombre de documents pour ce plan de classement)
                    AffecterNombreDocuments(plan, nbDocParPlanDeClassement);

                    // Invisible-type children are moved only when the caller asks to hide them.
                    if (param?.bCachePlanDeClassementTypeInvisible == true)
                    {
                        plan.deplaceFilsInvisible();
                    }
                }
                else
                {
                    plans.Remove(plan);
                }
            }
            return plans.OrderBy(T => T.sLibelle).ToArray();
        }

        /// <summary>
        /// Prunes the tree under the root and completes it. The root's count is taken first, then
        /// the children are pruned while their counts are removed from the dictionary as they are
        /// assigned. Whatever remains therefore belongs to folders not placed in the tree, and the
        /// visible ones reported lost are summed into a Documents non classés node.
        /// </summary>
        private BRIDATOGedRacine TraitePlanDeClassement(BRIDATOGedRacine planDeClassement, long[] arbogedIdAGarder, Dictionary<long, int> nbDocsParPlansDeClassements, BRIDATOGedParamPlanDeClassement param)
        {
            //récupère les infos nb doc si l'utilisateur en cours a déja récupéré ce plan de classement du serveur (=> il existe déja un nombre de documents pour ce plan de classement)
            AffecterNombreDocuments(planDeClassement, nbDocsParPlansDeClassements);

            // In client mode without a keep list, the keep list becomes the diffusable folders
            // plus the folders holding documents, without duplicates.
            if (ModeClient && arbogedIdAGarder == null)
            {
                arbogedIdAGarder = pdcComplet.Where(T => T.bDiffusable).Select(T => T.idId).ToArray();

                long[] arbogeds = nbDocsParPlansDeClassements.Keys.ToArray();
                arbogedIdAGarder = arbogedIdAGarder.Concat(arbogeds).ToArray();
                
                arbogedIdAGarder = arbogedIdAGarder.Distinct().ToArray();
            }
            planDeClassement.remplaceFils(TraitePlanDeClassementFils(planDeClassement.fils, arbogedIdAGarder, nbDocsParPlansDeClassements, param));

            // Leftover example: {99:2, 15:1}, where 99 is in neither cache and 15 was pruned but
            // is visible, in the caches and directly under the root with matching genre, gives 2
            // lost documents.
            if (!bPDCAvecFiltre && param != null && !param.bModeICompta && !param.bModeIPaie && !param.CachePlanDeClassementDocumentsPerdus)
            {
                int idtropplein = 0;
                foreach (var pair in nbDocsParPlansDeClassements)
                {
                    if (planDeClassementPerduOuIncorrect(pair.Key))
                    {
                        idtropplein += pair.Value;
                    }

                }
                if (idtropplein > 0)
                {
                    BRIDATOGedRacineDocumentsPerdus racine = new BRIDATOGedRacineDocumentsPerdus();
                    racine.iNbDoc = idtropplein;
                    // The label ends with the current address's genre code in lower case; with no
                    // address or no genre, the suffix is empty.
                    racine.sLibelle = "Documents non classés sur le genre " + this.adresseEnCours?.oGenre?.sCode.ToLower();
                    planDeClassement.ajouteFils(racine);
                }
            }

            // Unless the web parameter GED/VUCLIENTCOMPLETE is true, a client sees no empty
            // folders; their content is lifted to the root.
            if (ModeClient && !((IACDConnexionDia)cnx).parametresWeb.getParamBool("GED", "VUCLIENTCOMPLETE", false))
            {
                epurePDCPourVuClientNonComplete(planDeClassement, planDeClassement);
            }

            return planDeClassement;
        }

        /// <summary>
        /// Flattens folders with no count. A zero-count folder's children are added to the root,
        /// each child is processed the same way, and the folder is then passed to supprimeFils on
        /// the root. A folder with a count keeps its subtree as it is, since the recursion stops
        /// there.
        /// </summary>
        private void epurePDCPourVuClientNonComplete(BRIDATOEnrArboged pdc, BRIDATOGedRacine pdcRacine)
        {
            if (pdc.iNbDoc == 0)
            {
                if (pdc.fils != null)
                {
                    foreach (BRIDATOEnrArboged fils in pdc.fils)
                    {
                        if (pdc != pdcRacine)
                        {
                            pdcRacine.ajouteFils(fils);
                        }
                        epurePDCPourVuClientNonComplete(fils, pdcRacine);
                    }
                }
                pdcRacine.supprimeFils(pdc);
            }
        }

        /// <summary>
        /// Copies a folder's count from the dictionary and removes the entry, so each count is used
        /// once and the leftovers mark folders missing from the tree.
        /// </summary>
        private void AffecterNombreDocuments(BRIDATOEnrArboged planDeClassement, Dictionary<long, int> nbDocParPlanDeClassement)
        {
            if (nbDocParPlanDeClassement.TryGetValue(planDeClassement.idId, out var iNbDoc))
            {
                planDeClassement.iNbDoc = iNbDoc;

                //On passe le nombre de document à 0 car on ne veut pas que qu'un plan de classement soit comptabilisé 2x
                nbDocParPlanDeClassement.Remove(planDeClassement.idId);
            }
        }

        /// <summary>
        /// Criterion-tree counterpart of TraitePlanDeClassementFils with the same keep rule, with
        /// four differences. Null input gives an empty array, and counts are only read, since one
        /// dictionary serves every branch. System folders are dropped after the keep test, and the
        /// order is left unchanged.
        /// </summary>
        private BRIDATOGedPlanDeClassementCritere[] TraitePlanDeClassementCritere(BRIDATOGedPlanDeClassementCritere[] planDeClassementCritere, long[] arbogedIdAGarder, Dictionary<long, int> nbDocParPlanDeClassement, bool bCachePlanDeClassementTypeInvisible, bool bAvecSysteme)
        {
            if (planDeClassementCritere == null)
            {
                return new BRIDATOGedPlanDeClassementCritere[0];
            }

            List<BRIDATOGedPlanDeClassementCritere> plans = new List<BRIDATOGedPlanDeClassementCritere>(planDeClassementCritere);
            foreach (BRIDATOGedPlanDeClassementCritere plan in planDeClassementCritere)
            {
                if (plan.fils != null)
                {
                    plan.fils = TraitePlanDeClassementCritere(plan.fils, arbogedIdAGarder, nbDocParPlanDeClassement, bCachePlanDeClassementTypeInvisible, bAvecSysteme);

                    // An empty result from the recursion becomes null, so the keep test sees a
                    // childless folder.
                    if (plan.fils.Count() == 0)
                    {
                        plan.fils = null;
                    }
                }

                //résultat des sous requêtes
                bool bAGarder = arbogedIdAGarder == null || plan.fils != null || arbogedIdAGarder.Contains(plan.arboged.idId);
                
                if (bAGarder)
                {
                    //récupère les infos nb doc si l'utilisateur en cours a déja récupéré ce plan de classement du serveur (=> il existe déja un nombre de documents pour ce plan de classement)
                    if (nbDocParPlanDeClassement.TryGetValue(plan.arboged.idId, out var iNbDoc))
                    {
                        plan.iNbDoc = iNbDoc;
                    }

                    if (bCachePlanDeClassementTypeInvisible)
                    {
                        plan.deplaceFilsInvisible();
                    }

                    if (!bAvecSysteme && plan.arboged.iSysteme > 0)
                    {
                        plans.Remove(plan);
                    }
                }
                else
                {
                    plans.Remove(plan);
                }
            }
            return plans.ToArray();
        }

        /// <summary>
        /// Builds the linked tree for a dossier, or for ADR_ID 0. Records come from the caches,
        /// reloading what each case needs, and each record is reset because the same objects are
        /// reused between calls. Records are then attached under their parent in repeated passes,
        /// since a parent may come after its children; a record attaches only when it is visible,
        /// its parent is already attached and its genre matches. Archive mode marks everything
        /// read-only, and the optional filters run last.
        /// </summary>
        private BRIDATOGedRacine recupPlanDeClassementArborescent(long iAdrId, BRIDATOGedParamPlanDeClassement param, bool btouslesdossiers = false)
        {
            BRIDATOGedRacine racine = creationArboGedRacine(iAdrId, param, out string codeGenreAFiltrer);
            // For ADR_ID 0, when a specific filter exists, its CodeGenre array replaces the single
            // code, which is empty there because no dossier was loaded.
            CodesGenreAFiltrer = new string[1] { codeGenreAFiltrer };

            if (iAdrId == 0)
            {
                if (param?.filtreGed?.filtreSpecifique != null)
                {
                    CodesGenreAFiltrer = param.filtreGed.filtreSpecifique.CodeGenre;
                }
            }

            // The condition 1 loads every folder of every dossier.
            if (btouslesdossiers)
            {
                SQLSelectEnregistrements("1");
                planDeClassementGeneral = enregistrements.Where(T => T.idAdr == 0).ToArray();
                planDeClassementSpecifiqueDossier = enregistrements.Where(T => T.idAdr != 0).ToArray();
            }
            else if (planDeClassementGeneral == null)
            {
                // With no cache, system and dossier folders are loaded together. In the last
                // branch, the general cache is reused and only the dossier's own folders are
                // reloaded, none for id 0.
                SQLSelectEnregistrements(string.Format("ADR_ID=0 OR ADR_ID={0}", iAdrId));
                planDeClassementGeneral = enregistrements.Where(T => T.idAdr == 0).ToArray();
                planDeClassementSpecifiqueDossier = enregistrements.Where(T => T.idAdr != 0).ToArray();
            }
            else
            {
                //recupérer les plan de classement spécifique au dossier, que si on n'a pas déja récupéré tous les plans de classements spécifiques avant
                planDeClassementSpecifiqueDossier = new BRIDATOEnrArboged[0];
                if (iAdrId != 0)
                {
                    SQLSelectEnregistrements($"ADR_ID={iAdrId}");
                    planDeClassementSpecifiqueDossier = enregistrements;
                }
            }

            // Security is set up after the caches, so the client branch reuses them instead of
            // querying again.
            chargeSecuriteUtilisateurEnCours();

            Dictionary<long, BRIDATOEnrArboged> plansDeClassementParId = new Dictionary<long, BRIDATOEnrArboged>();
            Dictionary<long, BRIDATOEnrArboged> plansDeClassementNonTraites = new Dictionary<long, BRIDATOEnrArboged>();

            // The root sits under id 0, so top-level records (parent 0) attach to it.
            plansDeClassementParId.Add(0, racine);

            pdcComplet = planDeClassementGeneral.Concat(planDeClassementSpecifiqueDossier).ToArray();

            if (pdcComplet.Count() > 0)
            {
                foreach (BRIDATOEnrArboged arboged in pdcComplet)
                {
                    // Cached records keep state from earlier builds; clearing parent, count,
                    // documents, visibility and children stops a record from being attached twice.
                    arboged.parent = null;
                    arboged.iNbDoc = 0;
                    arboged.documents = null;
                    arboged.bVisible = null;

                    //remettre à vide les fils pour l'ajout des fils au bon endroit et non pas empiler 2 fois l'arbo
                    arboged.razFils();

                    //remplacement du libelle par celui défini pour le client WEB
                    if (ModeClient)
                    {
                        // Client mode shows sLibelleClient when it is not empty.
                        if (arboged.sLibelleClient != "")
                        {
                            arboged.sLibelle = arboged.sLibelleClient;
                        }
                    }

                    plansDeClassementNonTraites.Add(arboged.idId, arboged);
                }

                //comme un seul passage ne suffit pas à problablement ajouter les enfants avant le parent
                //on boucle tant que l'on a pas traité les enfants (chaque boucle traite les niveaux de classement)
                bool bARefaireUnePasse = true;

                //pour vérifier la visibilité des plans de classement déjà existant, dont le pré-requis est la génération de tout le plan de classement pour connecyter les visibilité parent non visible => fils visible
                affectVisibiliteInitiale(plansDeClassementNonTraites.Values);

                // Loops until nothing is pending or a pass changes nothing. Example: A (1, parent
                // 0), B (2, parent 1) and C (3, parent 2), with only B visible. One pass finds B's
                // parent missing, and if parentDeVisible returns true, A is marked visible and
                // registered. Later passes attach A to the root, then B to A. C never gets a
                // visibility, so it is never attached, and the loop stops once a pass makes no
                // change.
                while (plansDeClassementNonTraites.Values.Count > 0 & bARefaireUnePasse)
                {
                    bARefaireUnePasse = false;
                    foreach (BRIDATOEnrArboged arboged in plansDeClassementNonTraites.Values.ToArray())
                    {
                        if (arboged.bVisible == true) //si parent visible
                        {
                            plansDeClassementParId.TryGetValue(arboged.idParent, out BRIDATOEnrArboged parentArboged);

                            if (parentArboged != null) //Si le parent est trouvé
                            {
                                // A record whose genre fails stays pending and is never attached,
                                // since every later pass tests it the same way.
                                if (!genreOk(CodesGenreAFiltrer, arboged))
                                { // si le genre n'est pas OK on le laisse traiter plus tard
                                    continue;
                                }

                                arboged.bLectureSeul = planDeClassementLectureSeul(arboged);
                                arboged.bSecurise = planDeClassementSecurise(arboged);
                                parentArboged.ajouteFils(arboged);

                                // Registering the record lets its own children attach in this pass
                                // or a later one.
                                plansDeClassementParId.Add(arboged.idId, arboged);

                                plansDeClassementNonTraites.Remove(arboged.idId);

                                //si l'on a trouvé le deuxieme pdc parent, il peut être que l'arborescence n'est pas encore rattachée au premier pdc parent qui est donc le racine => on refait une passe
                                bARefaireUnePasse = true;
                            }
                            else
                            {
                                if (planDeClassementParentVisible(arboged))
                                { //si le parent doit etre visible => on le considere comme visible
                                    plansDeClassementNonTraites.TryGetValue(arboged.idParent, out var parentArbogedAVisible);
                                    if (parentArbogedAVisible != null)
                                    {
                                        if (parentArbogedAVisible.bVisible == null)
                                        { //lors d'un parent non visible
                                            parentArbogedAVisible.bVisible = true;
                                            ajoutePlanDeClassementVisible(parentArbogedAVisible.idId);
                                            bARefaireUnePasse = true;
                                        }
                                        else
                                        {
                                            //Si le parent à déja été repéré comme visible on laisse en bVisible=true pour le laisser sur une future passe
                                        }
                                    }
                                    else
                                    {
                                        //le statuat du parent n'est pas encore traité
                                    }
                                }
                                else
                                { //sinon on signal l'erreur de parenté
                                    // When the parent cannot be made visible, the record is
                                    // dropped, and profile security records it as not visible.
                                    if (arbogedSecurite is BRIDATOTableArboged_profilacc)
                                    {
                                        (arbogedSecurite as BRIDATOTableArboged_profilacc).arbogedIdsNonVisible.Add(arboged.idId);
                                    }
                                    plansDeClassementNonTraites.Remove(arboged.idId);
                                }
                            }
                        }
                        else if (arboged.bVisible == false)
                        {
                            // A record marked not visible is dropped from the pending set.
                            plansDeClassementNonTraites.Remove(arboged.idId);
                        }
                        else
                        {
                            //visibilité non traité car on n'est pas encore descendu dans l'arborescence
                        }
                    }
                }
                
                // Archive mode makes every loaded record and the root read-only; ToArray runs the
                // Select so the assignments happen.
                if (param.bArchive)
                {
                    pdcComplet = pdcComplet.Select(T => { T.bLectureSeul = true; return T; }).ToArray();
                    racine.bLectureSeul = true;
                }
            }
            else
            {
                // With no records, the root is returned before bPDCAvecFiltre is reset, so the
                // flag keeps its value from the previous build.
                return racine;
            }

            bPDCAvecFiltre = false;

            if (racine != null)
            {
                // A plan filter sets bPDCAvecFiltre, which later suppresses the lost-documents
                // node; the id filter of filtrePDC does not set it.
                if (param?.filtreGed?.filtrePlanDeClassement != null)
                {
                    bPDCAvecFiltre = true;
                    racine = param.filtreGed.filtrePlanDeClassement.filtreArborescence(racine);
                }

                if (param?.filtreGed?.filtrePDC?.arbogedIdsFiltre != null)
                {
                    racine = param.filtreGed.filtrePDC.filtreArborescence(racine);
                }

                return racine;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Choisire la visibilité initiale des plan de classement en fonction de la sécurité
        /// </summary>
        /// <param name="pdc">plan de classement à traiter</param>
        private void affectVisibiliteInitiale(IEnumerable<BRIDATOEnrArboged> pdc)
        {
            // Marks the records that security shows as visible; the others keep null, and the
            // linking loop decides on them later.
            foreach (BRIDATOEnrArboged arboged in pdc)
            {
                if (planDeClassementVisible(arboged))
                {
                    arboged.bVisible = true;
                }
            }
        }

        /// <summary>
        /// Creates the synthetic root (id 0) and outputs the dossier's genre code. For a dossier id
        /// above 0, it loads the address when the current one differs, throws if the address cannot
        /// be read, and names the root after the dossier. Optional email and deposit sub-roots are
        /// added with their counts.
        /// </summary>
        private BRIDATOGedRacine creationArboGedRacine(long adrId, BRIDATOGedParamPlanDeClassement param, out string codeGenreAFiltrer)
        {
            codeGenreAFiltrer = string.Empty;
            if (adrId > 0)
            {
                if (adresseEnCours?.idId != adrId)
                {
                    // Assigning through the property also clears the dossier-specific cache.
                    adresseEnCours = new BRIDATOTableAdresse(cnx).getDossier(adrId, true);
                }
                if (adresseEnCours == null)
                {
                    throw new BRIDATOException(string.Format("Dossier {0} introuvable ou inaccessible pour l'utilisateur courant", adrId));
                }
                codeGenreAFiltrer = adresseEnCours.oGenre?.sCode ?? string.Empty;
            }

            // The root is read-only when the collaborator parameter GED/NOAJOUT_RACINE is true.
            BRIDATOGedRacine racine = new BRIDATOGedRacine()
            {
                idId = 0,
                sLibelle = adrId == 0 ? "Racine" : $"{adresseEnCours.sNom} {adresseEnCours.sPrenom}",
                bLectureSeul = ((IACDConnexionDia)cnx).parametres.getParamCollabBool("GED","NOAJOUT_RACINE","",false)
            };

            // An archive root takes its label from the DOCUMENT terminology followed by archivés,
            // with the first letter upper-cased.
            if (param?.bArchive == true)
            {
                racine.bArchive = true;
                racine.sLibelle = (((IACDConnexionDia)cnx).RecupererTerminologie("DOCUMENT",true)+" archivés").FirstLetterToUpper();
            }

            // Email sub-roots are added only for a dossier, and only when isSecurise returns false
            // for FCT_GED_PDC_EMAIL_IN_AND_OUT. Each count is matched to a mailbox by comparing
            // the enum values as integers.
            if (param?.bAvecEmails == true && adrId > 0 && !((IACDConnexionDia)cnx).Securite.isSecurise(BRIDATOEnumSecuriteFct.FCT_GED_PDC_EMAIL_IN_AND_OUT))
            {
                racine.ajouteRacinesEmail();

                var nbemails = new BRIDATOTableEmail_log(cnx).countEmail(adrId);

                foreach (var enr in nbemails)
                {
                    var acdracemail = racine.dossiersEmails.FirstOrDefault(t => (int)t.boiteEmail == (int)enr.Key);

                    if (acdracemail != null)
                        acdracemail.iNbMails = enr.Value;
                }
            }

            // For a dossier, adds the deposit sub-root with its document count;
            // ajouteDocumentsDansPlanDeClassement later loads those documents when the count is
            // positive.
            if (param?.bAvecIDepot == true && adrId > 0)
            {
                racine.ajouteRacineIDepot();
                var tblDepot = new BRIDATOTablePaniere_doc(cnx);
                racine.dossieridepot.iNbDoc = tblDepot.countDoc(adrId);
            }

            return racine;
        }

        /// <summary>
        /// Renvoi la propriété lecture seul d'un plan de classement en fonction de la sécurité de l'utilisateur
        /// </summary>
        private bool planDeClassementLectureSeul(BRIDATOEnrArboged arboged)
        {
            // With no security, no folder is read-only.
            if (arbogedSecurite == null) return false;

            return arbogedSecurite.planDeClassementLectureSeul(arboged.idId);
        }
        private bool planDeClassementSecurise(BRIDATOEnrArboged arboged)
        {
            if (arbogedSecurite == null) return false;

            return arbogedSecurite.planDeClassementSecurise(arboged.idId);
        }

        /// <summary>
        /// Renvoi la visibilité du parent d'un plan de classement en fonction de la sécurité de l'utilisateur
        /// </summary>
        private bool planDeClassementParentVisible(BRIDATOEnrArboged arboged)
        {
            // With no security, a parent counts as visible, so a missing parent never blocks a
            // record.
            if (arbogedSecurite == null) return true;
            return arbogedSecurite.parentDeVisible(arboged.idId, arboged.idParent);
        }
        private bool planDeClassementVisible(BRIDATOEnrArboged arboged)
        {
            return planDeClassementVisible(arboged.idId);
        }
        private bool planDeClassementVisible(long iid)
        {
            // With no security, every folder is visible.
            if (arbogedSecurite == null) return true;
            return arbogedSecurite.planDeClassementVisible(iid);
        }
        void ajoutePlanDeClassementVisible(long iid)
        {
            // With no security there is nothing to record.
            arbogedSecurite?.ajoutePDCVisible(iid);
        }

        /// <summary>
        /// Reports whether documents filed in a folder must count as lost, and a hidden folder
        /// never does. A visible one is lost when it, or a parent, is missing from the caches or
        /// fails the genre filter; it is not lost once a top-level ancestor is reached. Each call
        /// covers two levels and recurses on the grandparent, which is tested the same way,
        /// visibility included. Example: folder 7 under 3 under 0, all cached and matching, gives
        /// false.
        /// </summary>
        private bool planDeClassementPerduOuIncorrect(long idid)
        {
            if (planDeClassementVisible(idid))
            {
                BRIDATOEnrArboged arboged;
                if (recupArbogedDepuisCollections(idid, out arboged))
                {
                    if (genreOk(CodesGenreAFiltrer, arboged))
                    {
                        if (arboged.idParent == 0)
                        {
                            return false;
                        }
                        BRIDATOEnrArboged arbogedparent;
                        if (recupArbogedDepuisCollections(arboged.idParent, out arbogedparent))
                        {
                            if (genreOk(CodesGenreAFiltrer, arbogedparent))
                            {
                                if(arbogedparent.idParent == 0)
                                {
                                    return false;
                                }
                                return planDeClassementPerduOuIncorrect(arbogedparent.idParent);
                            }
                            return true;
                        }
                        return true;
                    }
                    return true;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Searches the general cache first, then the dossier cache, returning the first record
        /// with the id; a null cache is skipped.
        /// </summary>
        private bool recupArbogedDepuisCollections(long idid, out BRIDATOEnrArboged arboged)
        {
            if (planDeClassementGeneral != null)
            {
                var query = planDeClassementGeneral.Where(T => T.idId == idid).ToArray();
                if (query.Count() > 0)
                {
                    arboged = query[0];
                    return true;
                }
            }
            if (planDeClassementSpecifiqueDossier != null)
            {
                var query = planDeClassementSpecifiqueDossier.Where(T => T.idId == idid).ToArray();
                if (query.Count() > 0)
                {
                    arboged = query[0];
                    return true;
                }
            }
            arboged = null;
            return false;
        }

        /// <summary>
        /// SQLDistinct returns rows of values; every value of every row is converted to long,
        /// giving the distinct ids of folders with ARBOGED_B_PAYE = 1.
        /// </summary>
        public long[] recupPlanDeClassementPaie()
        {
            string[] rubriques = new string[] { "ARBOGED_ID" };
            string condition = "ARBOGED_B_PAYE = 1";

            var valeurs = SQLDistinct(rubriques, condition);
            List<long> listelibres = new List<long>();
            foreach (var val in valeurs)
            {
                foreach (var val2 in val)
                {
                    listelibres.Add(Convert.ToInt64(val2));
                }
            }
            return listelibres.ToArray();
        }
        /// <summary>
        /// Same flattening for folders with ARBOGED_B_COMPTA = 1.
        /// </summary>
        public long[] recupPlanDeClassementCompta()
        {
            string[] rubriques = new string[] { "ARBOGED_ID" };
            string condition = "ARBOGED_B_COMPTA = 1";

            var valeurs = SQLDistinct(rubriques, condition);
            List<long> listelibres = new List<long>();
            foreach (var val in valeurs)
            {
                foreach (var val2 in val)
                {
                    listelibres.Add(Convert.ToInt64(val2));
                }
            }
            return listelibres.ToArray();
        }
        /// <summary>
        /// Same flattening written with SelectMany, for folders whose ARBOGED_I_SYSTEME is not 0.
        /// </summary>
        public long[] recupPlanDeClassementSysteme()
        {
            string[] rubriques = new string[] { "ARBOGED_ID" };
            string condition = "ARBOGED_I_SYSTEME <> 0";

            var lignes = SQLDistinct(rubriques, condition);
            return lignes.SelectMany(ligne => ligne.Select(rubrique => Convert.ToInt64(rubrique))).ToArray();
        }

        /// <summary>
        /// An empty or null filter accepts every folder. A folder with no main genre code also
        /// matches any filter. A null secondary code simply does not match.
        /// </summary>
        private static bool genreOk(string[] psCodeGenreAFiltrer, BRIDATOEnrArboged arboged)
        {
            // si pas de filtre on renvoi true
            if (psCodeGenreAFiltrer == null || psCodeGenreAFiltrer.Length == 0)
            {
                return true;
            }
            try
            {
                // Compares case-insensitively, through ToUpper, against the main code and codes 2
                // to 10. FirstOrDefault returns the first matching filter code, so null means no
                // match. Any exception, for example a null filter entry when the folder has a main
                // code, gives false.
                var codegenreok = psCodeGenreAFiltrer.Where(T =>
                                            string.IsNullOrEmpty(arboged.sGenreCode)
                                            || (T).ToUpper() == (arboged.sGenreCode).ToUpper()
                                            || (T).ToUpper() == (arboged.sGenreCode2)?.ToUpper()
                                            || (T).ToUpper() == (arboged.sGenreCode3)?.ToUpper()
                                            || (T).ToUpper() == (arboged.sGenreCode4)?.ToUpper()
                                            || (T).ToUpper() == (arboged.sGenreCode5)?.ToUpper()
                                            || (T).ToUpper() == (arboged.sGenreCode6)?.ToUpper()
                                            || (T).ToUpper() == (arboged.sGenreCode7)?.ToUpper()
                                            || (T).ToUpper() == (arboged.sGenreCode8)?.ToUpper()
                                            || (T).ToUpper() == (arboged.sGenreCode9)?.ToUpper()
                                            || (T).ToUpper() == (arboged.sGenreCode10)?.ToUpper()
                    ).FirstOrDefault();

                return codegenreok != null;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Depth-first, pre-order search by id starting at the given node; the first match wins,
        /// and null means absent.
        /// </summary>
        public static BRIDATOEnrArboged trouvePDCDansArbo(long id, BRIDATOEnrArboged parent)
        {
            if (parent.idId == id)
            {
                return parent;
            }
            if (parent.fils != null)
            {
                foreach (var fils in parent.fils)
                {
                    BRIDATOEnrArboged a = trouvePDCDansArbo(id, fils);
                    if (a != null)
                    {
                        return a;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Looks in the node's own documents before its children, depth first.
        /// </summary>
        public static BRIDATOEnrDoc_arbo_adr trouveDocDansArbo(long id, BRIDATOEnrArboged parent)
        {

            if (parent.documents != null)
            {
                BRIDATOEnrDoc_arbo_adr doc = trouveDocDansArray(id, parent.documents);
                if (doc != null)
                {
                    return doc;
                }
            }
            if (parent.fils != null)
            {
                foreach (var fils in parent.fils)
                {
                    BRIDATOEnrDoc_arbo_adr doc = trouveDocDansArbo(id, fils);
                    if (doc != null)
                    {
                        return doc;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// foreach casts the non-generic list item by item to BRIDATOEnrDoc_arbo_adr, so an item of
        /// another type throws InvalidCastException.
        /// </summary>
        public static BRIDATOEnrDoc_arbo_adr trouveDocDansArray(long id, IEnumerable listeDoc)
        {
            foreach (BRIDATOEnrDoc_arbo_adr itDoc in listeDoc)
            {
                if (itDoc.idId == id)
                {
                    return itDoc;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first node, in pre-order, whose isArboGedIdInclue accepts the id, or null.
        /// </summary>
        public static BRIDATOEnrArboged trouveArbogedDansRacine(long piarbogedid, BRIDATOEnrArboged racine)
        {
            if (racine.isArboGedIdInclue(piarbogedid))
                return racine;

            if (racine.fils != null)
            {
                foreach (var fils in racine.fils)
                {
                    BRIDATOEnrArboged retour = trouveArbogedDansRacine(piarbogedid, fils);
                    if (retour != null)
                    {
                        return retour;
                    }
                }
            }
            return null;
        }

        #region CRUD
        /// <summary>
        /// Before saving, refuses a label already used under the same parent by a system folder or
        /// a folder of the same dossier (ADR_ID in 0 and idAdr). An existing record (idId not 0) is
        /// left out of the check. Example: saving label L under parent 3 for dossier 8 throws if a
        /// folder L under 3 has ADR_ID 0 or 8.
        /// </summary>
        public override BRIDATOEnrArboged SauvegardeEnregistrement(BRIDATOEnrArboged arboged)
        {
            //vérification compatibilité
            string condSQL=" ARBOGED_LIBELLE=" + outilSQL.Quote(arboged.sLibelle) +
                " AND ARBOGED_ID_PARENT=" + arboged.idParent +
                " AND " + outilSQL.construitConditionIn( new long[] { 0, arboged.idAdr }, "ADR_ID");

            if (arboged.idId != 0)
            {
                condSQL += " AND ARBOGED_ID != " + arboged.idId;
            }

            
            // The check runs on a separate table instance, so this instance's loaded records stay
            // untouched.
            BRIDATOTableArboged tablearbo = new BRIDATOTableArboged(cnx);
            tablearbo.SQLSelectEnregistrements(condSQL);
            if (tablearbo.enregistrements.Count() > 0)
            {
                throw new BRIDATOException("Un plan de classement avec le libellé " + arboged.sLibelle + " existe déja");
            }

            return base.SauvegardeEnregistrement(arboged);
            
        }
        #endregion
    }
}
