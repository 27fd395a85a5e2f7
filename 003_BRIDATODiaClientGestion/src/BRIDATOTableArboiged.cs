using BRIDATO.DiaClient.Gestion.GED.Modele;
using BRIDATO.SQL;
using BRIDATO.DiaClient.Gestion.GED.Filtre;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Table access for the GED classification plan (arboiged rows); builds the visible tree, fills
    /// it with a client file's documents and flattens or prunes it.
    /// </summary>
    internal class BRIDATOTableArboiged : BRIDATOTable<BRIDATOEnrArboiged>
    {
        #region plan de classement
        /// <summary>
        /// cette méthode permet de construire l'arborescence du plan de classement à partir d'un tableau résultant d'une requête (les enregistrements vont être trié et affecté à des classes en fonction du niveau hiérarchique)
        /// </summary>
        /// <param name="arboiGeds"></param>
        /// <param name="idRacine"></param>
        /// <returns></returns>
        private BRIDATOArboiGed ConstruirePlanDeClassementArborescent(BRIDATOArboiGed[] arboiGeds,long idRacine)
        {
            // ToDictionary throws on a duplicate idId, so the input array must hold each node
            // once.
            Dictionary<long, BRIDATOArboiGed> dicArboiGeds = arboiGeds.ToDictionary(T => T.arboiged.idId, T => T);
            // on cherche le noeud racine
            if (!dicArboiGeds.TryGetValue(idRacine, out BRIDATOArboiGed arboiGedRacine))
                return null;

            // On initialise le dictionnaire des résultats
            Dictionary<long, BRIDATOArboiGed> dicArboiGedsAjoutes = new Dictionary<long, BRIDATOArboiGed> { { arboiGedRacine.arboiged.idId, arboiGedRacine } };
            // The root is moved to the result set first so its children can be attached on the
            // first pass.
            dicArboiGeds.Remove(arboiGedRacine.arboiged.idId);
            // On utilise une boucle avec une condition d'arrêt. Comme à chaque itération on ajoute des éléments dans le dictionnaire des résultats et que l'on supprime des éléments dans le dictionnaire source,
            // On arrête si la source ne se vide plus.
            bool bArboChanged = true;
            // The loop stops once the source is empty or a full pass attaches nothing; nodes whose
            // parent never appears stay out of the tree instead of looping forever.
            while (dicArboiGeds.Values.Count > 0 & bArboChanged)
            {
                // Reset each pass so the loop ends on the first pass that attaches no node.
                bArboChanged = false;
                // ATTENTION : on ne peux pas itérer dans un dictionnaire que valides car on le modifierait dans la boucle
                BRIDATOArboiGed[] arboGedsASupprimer = dicArboiGeds.Values.ToArray();
                // Iterating over a copy because entries are removed from dicArboiGeds inside the
                // loop.
                foreach (BRIDATOArboiGed arboiGed in arboGedsASupprimer)
                {
                    // On check si le parent est dans le dictionnaire des résultats
                    if (dicArboiGedsAjoutes.TryGetValue(arboiGed.arboiged.idParent, out BRIDATOArboiGed pdc))
                    {
                        // Parent already in the tree: the node is attached and moved to the result
                        // set so its own children can follow on this or a later pass.
                        pdc.ajouteFils(arboiGed);
                        dicArboiGedsAjoutes.Add(arboiGed.arboiged.idId, arboiGed);
                        dicArboiGeds.Remove(arboiGed.arboiged.idId);
                        bArboChanged = true;
                    }
                    // Sinon, on regarde si le parent est dans le dictionnaire
                    else if (dicArboiGeds.TryGetValue(arboiGed.arboiged.idParent, out BRIDATOArboiGed pdcSource))
                    {
                        // la seule raison pour laquelle on pourrait accéder au parent dans ce dictionnaire est que le noeud soit visible
                        pdcSource.bVisible = true;
                        // The parent is still in the source, so it is not linked to the root yet;
                        // the child is attached under it now and the parent itself is moved on a
                        // later pass.
                        pdcSource.ajouteFils(arboiGed);
                        dicArboiGedsAjoutes.Add(arboiGed.arboiged.idId, arboiGed);
                        dicArboiGeds.Remove(arboiGed.arboiged.idId);
                        bArboChanged = true;
                    }
                }
            }

            // On recherche les liaisons
            long[] arboGedsAutorises = dicArboiGedsAjoutes.Select(T => T.Key).ToArray();
            // Links are fetched once for all kept nodes and then split per node, instead of one
            // query per node.
            BRIDATOEnrArboiged_arboged[] liaisons = new BRIDATOTableArboiged_arboged(cnx).recupAiaFromArboigedid(arboGedsAutorises);
            // On les ajoutes dans les plans respectifs
            foreach (var pdcAjoute in dicArboiGedsAjoutes)
                pdcAjoute.Value.affecteArboGed(liaisons.Where(T => T.idArboiged == pdcAjoute.Key).ToArray());

            // Enfin on renvoi le noeud racine
            return arboiGedRacine;
        }

        /// <summary>
        /// Permet de recuperer un plan de classement en arborescence et de manière synchone
        /// </summary>
        /// <param name="idRacine"></param>
        /// <returns></returns>
        public BRIDATOArboiGed recupPlanDeClassementArborescent(long idRacine)
        {
            // Builds from every record currently loaded in the table, without any user-rights
            // filter.
            BRIDATOArboiGed[] arboiGeds = base.enregistrements.Select(T => new BRIDATOArboiGed(T)).ToArray();
            return ConstruirePlanDeClassementArborescent(arboiGeds, idRacine);
        }

        /// <summary>
        /// Tree for a user of the GED: with no specific rights (null visible list) the whole plan
        /// is returned, otherwise only the visible branches.
        /// </summary>
        public BRIDATOArboiGed RecupererPlanDeClassementUtilisateurSecuriseiGed(long idUtilisateur)
        {
            IEnumerable<BRIDATOArboiGed> arboiGeds = base.enregistrements.Select(T => new BRIDATOArboiGed(T));
            long idRacine = new BRIDATOTableVueiged(cnx).getIdRootVue(((IACDConnexionDia)cnx).adresseEnCours.oGenre.idVueiged);
            // First throws if the view root is not among the loaded records.
            BRIDATOArboiGed racine = arboiGeds.First(T => T.idId==idRacine);
            BRIDATOArboiGed[] arboiGedsVisibles = RecupererArboiGedsVisibles(idUtilisateur, racine, arboiGeds);
            if (arboiGedsVisibles == null)    // droit d'accès total
                return ConstruirePlanDeClassementArborescent(arboiGeds.ToArray(), idRacine);
            else
                return ConstruirePlanDeClassementArborescent(arboiGedsVisibles, idRacine);
        }

        /// <summary>
        /// Admin variant: unlike the GED variant, no specific rights means no tree at all (null).
        /// </summary>
        public BRIDATOArboiGed RecupererPlanDeClassementUtilisateurSecuriseiAdmin(long idUtilisateur)
        {
            IEnumerable<BRIDATOArboiGed> arboiGeds = base.enregistrements.Select(T => new BRIDATOArboiGed(T));
            long idRacine = new BRIDATOTableVueiged(cnx).getIdRootVue(((IACDConnexionDia)cnx).adresseEnCours.oGenre.idVueiged);
            BRIDATOArboiGed racine = arboiGeds.First(T => T.idId == idRacine);
            BRIDATOArboiGed[] arboiGedsVisibles = RecupererArboiGedsVisibles(idUtilisateur, racine, arboiGeds);
            if (arboiGedsVisibles == null)  //droit d'accès null
                return null;
            else
                return ConstruirePlanDeClassementArborescent(arboiGedsVisibles, idRacine);
        }

        /// <summary>
        /// Returns null when the user has no specific rights on the current address, otherwise the
        /// nodes that are authorised or lead to an authorised node.
        /// </summary>
        private BRIDATOArboiGed[] RecupererArboiGedsVisibles(long idUtilisateur, BRIDATOArboiGed racine, IEnumerable<BRIDATOArboiGed> arboiGeds)
        {
             long[] arboGedAutorises = new BRIDATOTableWebuser_arboged(cnx).recupPlanDeClassementAutorise(idUtilisateur, ((IACDConnexionDia)cnx).adresseEnCours.idId);
            // Le premier webuser_arbo_adr trouvé est un peu spécial : 
            // quand la liste est destinée à limiter les droits d'accès à l'arborescence de la GED,
            // au premier webuser_arbo_adr trouvé est associé un arboGedNull, ce qui a pour effet de bloquer
            // l'affichage de tous les éléments de l'arborescence.
            // Donc, si on a des droits spécifiques :
            if (arboGedAutorises == null || !arboGedAutorises.Any())
                return null;

            // On recupère les entrées de la table ARBOIGED_ARBOGED permettant de lier les arboiged aux arbogeds
            BRIDATOEnrArboiged_arboged[] liaisons = new BRIDATOTableArboiged_arboged(cnx).recupAiaFromArboigedid(arboiGeds.Select(T => T.arboiged.idId).ToArray());
            List<BRIDATOArboiGed> arboiGedsVisibles = new List<BRIDATOArboiGed>();
            // Depth-first walk from the root fills arboiGedsVisibles, children before their
            // parent.
            AjouterArboiGedsVisibles(racine, arboiGeds, liaisons, arboGedAutorises, arboiGedsVisibles);
            return arboiGedsVisibles.ToArray();
        }

        /// <summary>
        /// Charge récursivement dans la liste arboiGedsVisibles tous les plans de classements où l'utilisateur a des droits :
        /// GED : droits d'accès aux plan de classements,
        /// Admin : droits sur les adresses.
        /// </summary>
        /// <param name="arboiGed"></param>
        private bool AjouterArboiGedsVisibles(BRIDATOArboiGed arboiGed, IEnumerable<BRIDATOArboiGed> arboiGeds, BRIDATOEnrArboiged_arboged[] liaisons, long[] arboGedAutorises, List<BRIDATOArboiGed> arboiGedsVisibles)
        {
            bool bflag = false;
            // Rescans the whole sequence for each node, so the cost grows with the square of the
            // node count.
            var fils = arboiGeds.Where(T => T.idParent == arboiGed.idId);
            if (fils.Any())
            {
                foreach (var filsItem in fils)
                {
                    if (AjouterArboiGedsVisibles(filsItem, arboiGeds, liaisons, arboGedAutorises, arboiGedsVisibles))
                        bflag = true;
                }
            }
            // Only a directly linked authorised arboged sets Autorise; ancestors kept for a
            // descendant stay unauthorised.
            if (liaisons.Where(T => T.idArboiged == arboiGed.idId).Select(T => T.idArboged).Any(E => arboGedAutorises.Contains(E)))
            {
                arboiGed.Autorise = true;
                bflag = true;
            }
            if (bflag)
                arboiGedsVisibles.Add(arboiGed);
            return bflag;
        }

        /// <summary>
        ///methode permettant d'affecter les documents a l'arboiGed a partir de l'adrid et retourner le plan de classement
        /// </summary>
        /// <param name="adrid"></param>
        /// <param name="root"></param>
        /// <param name="param"></param>
        /// <returns>l'arboiGed root renvoyée</returns>
        public BRIDATOArboiGed affecteDocumentsiGed(long adrid, BRIDATOArboiGed root, BRIDATOGedParamPlanDeClassement param)
        {
            BRIDATOTableArboged tablePdc = new BRIDATOTableArboged(cnx);
            // filtrage de l'arbo pour ne retourner que les pdc utilisés par l'adresse
            BRIDATOGedRacine arbo = tablePdc.RecupererPlanDeClassementDossier(adrid, param);

            // on récupère toutes les rubriques du plan de classement : tous les noeuds hormis les noeus 'non classé'
            BRIDATOArboiGed[] arboGeds = recupArboigeds(root);
            // on créer un dictionnaire à partir des arboiGeds récupérés
            Dictionary<long, BRIDATOArboiGed> dicArboGed = arboGeds.ToDictionary(T => T.idId, T => T);

            // Il faudra récupérer les ids des docs classés, l'algo qui permet de savoir qu'il y a des doc non classés le réutilise        
            List<BRIDATOEnrDoc_arbo_adr> idDocsClasses = new List<BRIDATOEnrDoc_arbo_adr>();
            // Pour chaque élément
            if (dicArboGed.Count() > 0)
            {
                // A rubric gets documents only when at least one linked plan exists in the address
                // tree.
                foreach (var enregArboGed in dicArboGed)    //enrgistrement est une rubrique de l'arbo
                {
                    List<BRIDATOEnrDoc_arbo_adr> idDoc = new List<BRIDATOEnrDoc_arbo_adr>();
                    // Pour chaque pdc de l'enrgistrement
                    foreach (var enreg in enregArboGed.Value.pdc)   
                    {
                        // On lit dans la classe retournée par l'appel de la requete voir BRIDATO.DiaClient.Gestion.GED.Filtre.BRIDATOGedFiltrePlanDeClassement.BRIDATOGedFiltreArboGed
                        //dans le cas de la GED il est impossible d'avoir plusieurs niveaux de sélections dans l'arboiGed car toutes les sélections sont sur un filtre=> pas de test à faire sur le pdcRoot bIncludeSousNiveau
                        var pdcTouve = BRIDATOTableArboged.trouvePDCDansArbo(enreg.arbogedId, arbo);
                        // A linked plan absent from the address tree adds nothing.
                        if (pdcTouve is object)
                        {
                            // on recupère les documents du pdcTrouvé et du sous-niveau associé
                            if (enreg.bincluresousrubrique)
                            {
                                // With bincluresousrubrique set, documents of the whole sub-tree
                                // are collected, otherwise only those of the plan itself.
                                idDoc.AddRange(BRIDATOTableArboged.recupeDocumentsFromPlanDeClassement(pdcTouve));
                            }
                            // ou on recupère juste les documents du pdcTrouvé
                            else if (pdcTouve.documents is object)
                            {
                                idDoc.AddRange(pdcTouve.documents);
                            }
                        }
                    }
                    // pour chaque enregistrement du plan de classement à afficher les documents
                    if (idDoc.Count() > 0)
                    {
                        // The lookup goes by key in root, so it relies on the dictionary keys
                        // being nodes of that same tree.
                        var arboGedTrouve = BRIDATOTableArboged.trouvePDCDansArbo(enregArboGed.Key, root);
                        arboGedTrouve.documents = idDoc.ToArray(); //on rempli le tableau documents        
                        arboGedTrouve.iNbDoc = idDoc.Count();
                        // Classed documents are gathered so they can be subtracted from the full
                        // list below.
                        idDocsClasses.AddRange(idDoc);
                    }
                }
            }

            // Starts from every document of the address plan; each classed occurrence removes one
            // matching entry.
            List<BRIDATOEnrDoc_arbo_adr> idDocsNonClasses = new List<BRIDATOEnrDoc_arbo_adr>(BRIDATOTableArboged.recupeDocumentsFromPlanDeClassement((BRIDATOEnrArboged)arbo));
            foreach (BRIDATOEnrDoc_arbo_adr id in idDocsClasses)
                idDocsNonClasses.Remove(id);

            if (idDocsNonClasses.Count > 0)
            {
                // Id -2 marks this synthetic node, which has no database row.
                BRIDATOEnrArboiged enregNonClasse = new BRIDATOEnrArboiged { idParent = root.idId, idId = -2, sLibelle = "Non classés" };
                BRIDATOArboiGed arboNonClasse = new BRIDATOArboiGed(enregNonClasse);
                arboNonClasse.documents = idDocsNonClasses.ToArray();
                arboNonClasse.iNbDoc = idDocsNonClasses.Count();
                root.ajouteFils(arboNonClasse);
            }

            // les valeurs des fils ont été mises à jour
            return root;
        }

        #endregion

        #region Méthodes privées       
        /// <summary>
        /// Loads one record by id; null when none exists.
        /// </summary>
        private BRIDATOArboiGed getArboiGed(long arboigedid)
        {
            SelectUnEnregistrement(arboigedid);
            if (premierEnregistrementExist())
                return new BRIDATOArboiGed(enregistrements[0]);
            return null;
        }

        /// <summary>
        /// la méthode renvoi un tableau des branches parent en fonction de l'idparent de l'enreg
        /// </summary>
        /// <param name="idparent"></param>
        /// <returns>un tableau de BRIDATOEnrArboiged</returns>
        private BRIDATOEnrArboiged[] recupereBranchesFromParent(long idparent)
        {
            List<BRIDATOEnrArboiged> arbos = new List<BRIDATOEnrArboiged>();
            // The id is concatenated straight into the SQL condition.
            SQLSelectEnregistrements("ARBOIGED_IDPARENT" + "=" + idparent);
            if (premierEnregistrementExist())
            {
                foreach (BRIDATOEnrArboiged enreg in enregistrements)
                {
                    arbos.Add(enreg);
                }
            }
            return arbos.ToArray();
        }

        /// <summary>
        /// méthode qui recupère avec une seule base un plan de classement qui remplie les deux propriété AIA et PDC
        /// </summary>
        /// <returns>BRIDATOArboiGed[]</returns>
        private BRIDATOArboiGed[] recupPlanDeClassementComplet()
        {
            // Empty array rather than null when the table has no row.
            SQLSelectEnregistrements();
            if (premierEnregistrementExist())
                return enregistrements.Select(T => new BRIDATOArboiGed(T)).ToArray();
            else
                return new BRIDATOArboiGed[0];
        }
        #endregion

        /// <summary>
        /// méthode appelée par le webDia afin de ne pas accéder à la table BRIDATOTableVueiged dont la méthode recuperePlanClassementFromIdVue peut être internal
        /// </summary>
        /// <param name="vueId"></param>
        /// <returns></returns>
        public BRIDATOArboiGed recuperePlanDeClassementiGedFromVue(long vueId)
        {
            // A web user always gets the rights-filtered tree of the current address view; vueId
            // is only used for other callers.
            if (((IACDConnexionDia)cnx).estUnUtilisateur)
            {
                return RecupererPlanDeClassementUtilisateurSecuriseiGed(((IACDConnexionDia)cnx).webuserEnCours.idId);
            }
            else
            {
                long racineid = new BRIDATOTableVueiged(cnx).getIdRootVue(vueId);
                // A non-positive root id is treated as no view root and yields null.
                if (racineid > 0)
                    return recupPlanDeClassementArborescent(racineid);
            }
            return null;
        }
        /// <summary>
        /// Recuperer les documents à partir du plan de classementmais sur les N sous-niveaux configurés.
        /// </summary>
        /// <param name="arboiged"></param>
        /// <param name="adrid"></param>
        /// <returns></returns>
        public BRIDATOEnrDoc_arbo_adr[] recupereDocumentsDossierFromPlanDeClassement(BRIDATOArboiGed arboiged, long adrid)
        {
            // One query per linked plan; a document reachable from two plans appears twice.
            List<BRIDATOEnrDoc_arbo_adr> documents = new List<BRIDATOEnrDoc_arbo_adr>();
            foreach (var e in arboiged.pdc)
            {
                BRIDATOGedFiltre filtreGed = new BRIDATOGedFiltre();
                filtreGed.filtrePDC = new BRIDATOGedFiltrePlanDeClassement();
                filtreGed.filtrePDC.ajouteArbogedId(e.arbogedId, e.bincluresousrubrique);
                BRIDATOTableDoc_arbo_adr tableArboAdr = new BRIDATOTableDoc_arbo_adr(cnx);
                documents.AddRange(tableArboAdr.recupListeDocuments(adrid, filtreGed));
            }
            return documents.ToArray();
        }

        /// <summary>
        /// Post-order flattening: descendants come before their parent and the root is last.
        /// </summary>
        public static BRIDATOEnrArboiged[] recuperePlanDeClassementAplat(BRIDATOArboiGed root)
        {
            List<BRIDATOEnrArboiged> result = new List<BRIDATOEnrArboiged>();
            if (root.fils is object)
            {
                foreach (BRIDATOEnrArboged fils in root.fils)
                {
                    var filsFils = recuperePlanDeClassementAplat((BRIDATOArboiGed)fils);
                    result.AddRange(filsFils);
                }
            }
            result.AddRange(new[] { root.arboiged });
            return result.ToArray();
        }

        /// <summary>
        /// Prunes empty branches; returns true when the node itself has no child and no documents,
        /// so the caller can remove it.
        /// </summary>
        public bool epurePDC(BRIDATOArboiGed arboiged)
        {
            if (arboiged.fils is object)
            {
                foreach (BRIDATOArboiGed fils in arboiged.fils)
                {
                    // Children are removed while arboiged.fils is enumerated, so supprimeFils must
                    // not change the sequence being read.
                    bool b = epurePDC(fils);
                    if (b is true)
                        arboiged.supprimeFils(fils);
                }
            }
            else if (arboiged.documents is object)
                return false;
            else
                return true;
            // After pruning, a node with no child left and no documents is itself empty.
            if (arboiged.fils.Count() == 0 && arboiged.documents is null)
                return true;
            return false;
        }

        /// <summary>
        /// Pre-order list of root and all its descendants.
        /// </summary>
        private BRIDATOArboiGed[] recupArboigeds(BRIDATOArboiGed root)
        {
            List<BRIDATOArboiGed> arboiGeds = new List<BRIDATOArboiGed>();
            arboiGeds.Add(root);
            if (root.fils is object && root.fils.Length > 0)
            {
                foreach (BRIDATOArboiGed fils in root.fils)
                {
                    arboiGeds.AddRange(recupArboigeds(fils));
                }
            }
            return arboiGeds.ToArray();
        }

        public BRIDATOTableArboiged(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
        }

        internal BRIDATOTableArboiged(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }

        protected override System.Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrArboiged);
        }
    }
}
