namespace ProxyWdl
{
	using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Text;
    using System.Windows.Forms;
    using BRIDATO.DiaClient.Gestion;
    using BRIDATO.DiaClient.Gestion.GED.Filtre;
    using BRIDATO.DiaClient.Metier;
    using System.Linq;
    using ProxyWdl.ArbreWindev;
    using static ProxyWdl.ArbreWindev.BRIDATOArbreWindev;
    using static BRIDATO.DiaClient.Gestion.BRIDATOGedFiltre;
    using static BRIDATO.DiaClient.Gestion.BRIDATOGedFiltreCritere;
    using static BRIDATO.DiaClient.Gestion.BRIDATOGedRacineEmail;
    using BRIDATO.DiaClient.Gestion.GED.Enum;

    /// <summary>
    /// Holds the loaded root (racine), the branch list built from it (arbreWindev) and the current
    /// selection, so every public method works on state left by an earlier loader or selection call
    /// rather than on its arguments alone.
    /// </summary>
    public class ProxyGed : ProxyMetier
    {

        /// <summary>
        /// Empty subclass used purely as a type marker: getListeDossier wraps the lost documents in
        /// an instance of it, and getfromIndex tests for this type before the general
        /// BRIDATOEnrArboged test so that the node is reported as _TYPE_DOCLOST.
        /// </summary>
        public class BRIDATOEnrArbogedLost : BRIDATOEnrArboged
        {
        }

        /// <summary>
        /// Branch type codes passed to ajouteBranche and read back as iType; supprimeBrancheparent
        /// and getListeDocumentsBranche switch on them. getfromIndex returns them as well and uses
        /// 0 for an unrecognised branch, so 0 must stay free of any meaning here.
        /// </summary>
        public const int _TYPE_DOCARBO = 1;
        public const int _TYPE_ARBOGED = 2;
        public const int _TYPE_PDCCRITERE = 3;
        public const int _TYPE_EMAIL = 4;
        public const int _TYPE_DOCLOST = 5;
        public const int _TYPE_IDEPOT = 6;
        public const int _TYPE_IGED = 7;

        /// <summary>
        /// Business objects built by InitProxy on the shared connection; several loaders replace
        /// metierGed with a fresh instance before querying.
        /// </summary>
        private BRIDATOMetierGed metierGed;
        private BRIDATOMetierGedVue metierGedVue;
        private BRIDATOMetierDossier metieradresse;
        /// <summary>
        /// Created on first use by each online-document method and then reused for the lifetime of
        /// this proxy.
        /// </summary>
        private BRIDATOMetierGedSharepoint metierGedSharepoint;

        /// <summary>
        /// Root object of the last successful load: a BRIDATOGedRacine (getListeDossier,
        /// getListeDossieraPlat, getListeVueEcriture, the iGed loaders), a
        /// BRIDATOGedPlanDeClassementCritere (getListeDossierCrit) or a plain BRIDATOEnrArboged
        /// (getListeDossierGenre*). The edit methods test "racine is BRIDATOGedRacine" and
        /// otherwise cast to the criteria type.
        /// </summary>
        public object racine;
        /// <summary>
        /// Read by the folder label builders: when true and the count is above zero, the count is
        /// appended as " (n)". InitProxy sets it to true.
        /// </summary>
        public bool baffichenbdoc;

        /// <summary>
        /// Its idId is the address passed to every folder and document query; InitProxy also hands
        /// this same object to metierGed.adresseEnCours.
        /// </summary>
        public BRIDATOEnrAdresse adresseencours;
        /// <summary>
        /// Set by getfromIndex to the folder behind the selected branch (the parent folder when a
        /// document leaf is selected) and read by getNbdocPDCencours.
        /// </summary>
        public BRIDATOEnrArboged arbogedencours;
        public BRIDATOArboiGed arboigedencours;

        /// <summary>
        /// Updated by SelectBranche and getfromIndex so callers can read which branch was last
        /// chosen.
        /// </summary>
        public BRIDATOArbreWindev.BRIDATOBrancheArbre brancheencours;

        /// <summary>
        /// paramPDC drives the plain-tree loaders and the document display flags. After InitProxy,
        /// paramCrit.paramGed is this same object, so both share one filtreGed.
        /// </summary>
        public BRIDATOGedParamPlanDeClassement paramPDC;
        public BRIDATOGedParamPlanDeClassementCritere paramCrit;

        /// <summary>
        /// Last document fetched by AjouteDocument; cleared at the start of each call and left null
        /// when the fetch fails or comes back empty.
        /// </summary>
        public BRIDATOEnrDoc_arbo_adr doccree;
        /// <summary>
        /// Synthetic folder for documents filed under unknown rubrics, rebuilt (or set to null) on
        /// every getListeDossier; SupprimeDocument keeps its count and label in step with
        /// racine.iNbDocumentsPerdus.
        /// </summary>
        private BRIDATOEnrArbogedLost oarbodoclost;

        public BRIDATOArbreWindev arbreWindev;
        /// <summary>
        /// Data object of the branch last resolved by getfromIndex; getDocumentIndex,
        /// getArbogedIndex and getArbogedCritereIndex cast it without checking.
        /// </summary>
        private object monObjIndexEnCours;

        /// <summary>
        /// Filled from the caught exception by every online-document method except
        /// VerifierConfiguration. Only a failure overwrites it, whereas errDernierMessageErreur is
        /// reset to "" at the start of each call, so after a success this may still hold the codes
        /// of an earlier failure.
        /// </summary>
        public string[] CodesErreursSharePoint { get; private set; }

        /// <summary>
        /// Only the branch tree is created here; the business objects, filters and address built by
        /// InitProxy stay null, so any loader that touches metierGed or paramPDC needs one of the
        /// other constructors.
        /// </summary>
        public ProxyGed() : base()
        {
            arbreWindev = new BRIDATOArbreWindev();
        }


        public ProxyGed(ProxyCnx proxyCnx) : base(proxyCnx)
        {
            this.InitProxy();
        }

        /// <summary>
        /// Opens its own connection through the base class; on failure the base class's last error
        /// message becomes the text of the exception thrown, and nothing else is initialised.
        /// </summary>
        public ProxyGed(string psUser, string psPass, string psServeur, string psBase)
        {
            if (base.Connect(psUser, psPass, psServeur, psBase))
            {
                this.InitProxy();
            }
            else
            {
                throw new Exception(errDernierMessageErreur);
            }
        }

        /// <summary>
        /// Wires the shared state that every loader reads: business objects on the connection, the
        /// filter pair and the current address.
        /// </summary>
        private void InitProxy()
        {
            metierGed = new BRIDATOMetierGed(cnx);
            metierGedVue = new BRIDATOMetierGedVue(cnx);
            metieradresse = new BRIDATOMetierDossier(cnx);
            paramPDC = new BRIDATOGedParamPlanDeClassement();
            paramCrit = new BRIDATOGedParamPlanDeClassementCritere();
            paramPDC.filtreGed = new BRIDATOGedFiltre();
            // From here paramCrit.paramGed and paramPDC point at one filter object, so the
            // advanced and specific sub-filters created on the next two lines land on
            // paramPDC.filtreGed as well.
            paramCrit.paramGed.filtreGed = paramPDC.filtreGed;
            paramCrit.paramGed.filtreGed.filtreAvance = new BRIDATOGedFiltreAvance();
            paramCrit.paramGed.filtreGed.filtreSpecifique = new BRIDATOGedFiltreSpecifique();
            arbreWindev = new BRIDATOArbreWindev();
            // Makes paramCrit.paramGed the very paramPDC object, so flags such as bAvecDocuments
            // or bArchive set on paramPDC also govern the criteria loader.
            paramCrit.paramGed = paramPDC;
            adresseencours = new BRIDATOEnrAdresse();
            // metierGed keeps a reference to this same address object, so changing its fields is
            // enough; replacing adresseencours needs SetAdrid to relink it.
            metierGed.adresseEnCours = adresseencours;
            // Giving the address a genre and a company object up front lets getListeDossier read
            // adresseencours.oGenre.sCode for the lost-documents label without a null oGenre.
            adresseencours.oGenre = new BRIDATOEnrGenre();
            adresseencours.oSociete = new BRIDATOEnrSociete();
            baffichenbdoc = true;
        }

        /// <summary>
        /// Turns a filter into text for storage: BinaryFormatter writes the whole object graph to
        /// memory and the bytes are returned as Base64, so the filter type and everything it
        /// references must be serialisable. DeSerialize is the inverse.
        /// </summary>
        public static string Serialize(BRIDATOGedFiltre filtreGed)
        {
            MemoryStream memoryStream = new MemoryStream();
            System.Runtime.Serialization.Formatters.Binary.BinaryFormatter bf1 = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            bf1.Serialize(memoryStream, filtreGed);
            return Convert.ToBase64String(memoryStream.ToArray());
        }

        /// <summary>
        /// Reverses Serialize. Text that is not valid Base64 raises a FormatException from Convert,
        /// and a payload of another type fails the cast to BRIDATOGedFiltre.
        /// </summary>
        public static BRIDATOGedFiltre DeSerialize(string myStr)
        {
            byte[] bytArray = Convert.FromBase64String(myStr);
            BRIDATOGedFiltre filtreGed;
            using (MemoryStream destream = new MemoryStream(bytArray))
            {
                System.Runtime.Serialization.Formatters.Binary.BinaryFormatter dbf1 = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
                filtreGed = (BRIDATOGedFiltre)dbf1.Deserialize(destream);
            }
            return filtreGed;
        }

        /// <summary>
        /// Relinks metierGed to adresseencours after either of them has been replaced by a new
        /// object.
        /// </summary>
        public void SetAdrid()
        {
            this.metierGed.adresseEnCours = this.adresseencours;
        }

        public string getConditionSQLFiltreArbo(BRIDATOGedFiltrePlanDeClassement filtre)
        {
            return this.metierGed.getConditionSQlFromFiltrePDC(filtre);
        }

        /// <summary>
        /// Returns an empty label when no folder filter is set rather than passing null to
        /// metierGed.
        /// </summary>
        public string getLibelleFiltreArbo()
        {
            if (this.paramPDC.filtreGed.filtrePlanDeClassement == null)
                return "";
            return metierGed.getLibelleFiltrePlanDeClassement(paramPDC.filtreGed.filtrePlanDeClassement);
        }

        public string getLibelleFiltreDocument()
        {
            if (paramPDC.filtreGed == null)
                return "";
            return this.metierGed.getLibelleFiltreDocument(paramPDC.filtreGed);
        }

        /// <summary>
        /// Resets the document criteria to an empty array; AjouteDocCrit copies the current array
        /// into a list, which needs a non-null array, so calling this first guarantees one.
        /// </summary>
        public void DeleteTableauDocCrit()
        {
            paramPDC.filtreGed.filtreAvance.filtreCritere.criteres = new BRIDATOGedFiltreCritere.BRIDATOGedConditionCritere[0];
        }

        /// <summary>
        /// Arrays have a fixed size, so the criterion is added by copying into a list and storing a
        /// new array: two existing criteria become a new array of three, with ocrit last.
        /// </summary>
        public void AjouteDocCrit(BRIDATOGedConditionCritere ocrit)
        {
            List<BRIDATOGedConditionCritere> lstCriteres = new List<BRIDATOGedConditionCritere>(paramPDC.filtreGed.filtreAvance.filtreCritere.criteres);
            lstCriteres.Add(ocrit);
            paramPDC.filtreGed.filtreAvance.filtreCritere.criteres = lstCriteres.ToArray();
        }

        /// <summary>
        /// Same reset as DeleteTableauDocCrit, for the folder-filter criteria that AjouteArboCrit
        /// extends.
        /// </summary>
        public void DeleteTableauArboCrit()
        {
            paramPDC.filtreGed.filtrePlanDeClassement.criteres = new BRIDATOGedFiltreCriterePlanDeClassement.Critere[0];
        }

        public void AjouteArboCrit(BRIDATOGedFiltreCriterePlanDeClassement.Critere ocrit)
        {
            var lstCriteres = new List<BRIDATOGedFiltreCriterePlanDeClassement.Critere>(paramPDC.filtreGed.filtrePlanDeClassement.criteres);
            lstCriteres.Add(ocrit);
            paramPDC.filtreGed.filtrePlanDeClassement.criteres = lstCriteres.ToArray();
        }

        /// <summary>
        /// Builds a one-level view: the folder hierarchy is loaded only to obtain a root, its
        /// children are cut off, and the documents whose ids are in tabint are hung as leaves
        /// directly under the root branch.
        /// </summary>
        public BRIDATOGedRacine getListeVueEcriture(long[] tabint)
        {
            paramPDC.filtreGed.Criteres = true;
            BRIDATOGedRacine oPlanDeClassement = metierGed.recuperePlanDeClassementDossier(this.adresseencours.idId, this.paramPDC);
            // With fils null, transformeArborescenceEnPlat below does not recurse, so only the
            // documents fetched from tabint appear.
            oPlanDeClassement.fils = null;
            oPlanDeClassement.filsInvisible = null;
            this.arbreWindev.razArbre();
            // The root branch always carries the fixed text "Documents", with no count, instead of
            // the label calculLibelleObjet would build.
            this.arbreWindev.ajouteBranche("", "Documents", oPlanDeClassement, _TYPE_ARBOGED, false);

            // iNbDoc is set from the number of documents returned so that getNbdoc and the
            // count-based removal rules see the right value; a null result leaves the root without
            // leaves.
            oPlanDeClassement.documents = this.metierGed.recupereDocuments(tabint, this.paramPDC.filtreGed);
            if (oPlanDeClassement.documents != null)
            {
                oPlanDeClassement.iNbDoc = oPlanDeClassement.documents.Length;
                this.transformeArborescenceEnPlat("1", oPlanDeClassement);
            }
            this.racine = oPlanDeClassement;
            return oPlanDeClassement;
        }

        /// <summary>
        /// Loads the full folder hierarchy for the current address but shows it flat: one root
        /// branch whose label carries the count, with every document of every sub-folder as a
        /// direct leaf, and no sub-folder branches.
        /// </summary>
        public BRIDATOGedRacine getListeDossieraPlat()
        {
            BRIDATOGedRacine oPlanDeClassement;
            try
            {
                paramPDC.filtreGed.Criteres = true;
                oPlanDeClassement = metierGed.recuperePlanDeClassementDossier(this.adresseencours.idId, this.paramPDC);
                this.arbreWindev.razArbre();
                this.arbreWindev.ajouteBranche("", this.calculLibelleObjet(oPlanDeClassement), oPlanDeClassement, _TYPE_ARBOGED, false);
                this.transformeArborescenceEnPlat("1", oPlanDeClassement);
                this.racine = oPlanDeClassement;
            }
            catch
            {
                oPlanDeClassement = new BRIDATOGedRacine();
                if (paramPDC.bArchive)
                {
                    oPlanDeClassement.sLibelle = "Archive inaccessible";
                    this.arbreWindev.razArbre();
                    this.TransformeArborescenceEnArbre("", oPlanDeClassement);
                }
                else
                {
                    MessageBox.Show("Erreur lors de la récuperation de la Ged");
                }
            }
            return oPlanDeClassement;
        }

        /// <summary>
        /// Adds the documents of arboged and of all its descendants, depth first, as leaves under
        /// branch "1". Idparent is not used, and folders get no branch of their own; for example, a
        /// root with one document and a child with two yields three leaves side by side.
        /// </summary>
        private void transformeArborescenceEnPlat(string Idparent, BRIDATOEnrArboged arboged)
        {
            if (arboged.documents != null)
            {
                foreach (BRIDATOEnrDoc_arbo_adr da in arboged.documents)
                {
                    this.arbreWindev.ajouteBranche("1", this.calculLibelleObjet(da), da, _TYPE_DOCARBO, true);
                }
            }

            if (arboged.fils != null)
            {
                foreach (BRIDATOEnrArboged pdcliste in arboged.fils)
                {
                    this.transformeArborescenceEnPlat("1", pdcliste);
                }
            }
        }

        /// <summary>
        /// Reorders only the document leaves, keyed by the document id converted to text; does
        /// nothing when documents are not shown in the tree.
        /// </summary>
        public void Trie()
        {
            if (!this.paramPDC.bAvecDocuments)
                return;
            this.arbreWindev.triBrancheDeType(_TYPE_DOCARBO, (T) => { return ((BRIDATOEnrDoc_arbo_adr)T.data).oDocument.idId.ToString(); });
        }

        /// <summary>
        /// Loads the complete folder hierarchy for one genre and shows either all of it
        /// (piarbogedid 0) or only the sub-tree rooted at that folder. An unknown id gives a null
        /// subtree, so the tree stays empty and null is returned; racine is not changed here.
        /// </summary>
        public BRIDATOEnrArboged getListeDossierComplet(long piarbogedid, string psgenre)
        {
            BRIDATOEnrArboged cdliste = this.metierGed.recuperePlanDeClassementComplet(psgenre);
            this.arbreWindev.razArbre();
            BRIDATOEnrArboged dliste = null;
            if (piarbogedid != 0)
            {
                dliste = this.GetArbofils(cdliste, piarbogedid);
            }
            else
                dliste = cdliste;
            this.TransformeArborescenceEnArbre("", dliste);
            return dliste;
        }

        /// <summary>
        /// Rebuilds the tree from the complete hierarchy returned by a fresh metierGed, using the
        /// call that also includes folders specific to individual dossiers, and makes that
        /// hierarchy the new racine.
        /// </summary>
        public void getListeDossierCompletavecPdcPropresAuxDossiers()
        {
            metierGed = new BRIDATOMetierGed(this.cnx);
            BRIDATOEnrArboged piUtilisateurid = this.metierGed.recuperePlanDeClassementCompletavecPropresauDossiers();
            arbreWindev.razArbre();
            this.TransformeArborescenceEnArbre("", piUtilisateurid);
            this.racine = piUtilisateurid;
        }

        /// <summary>
        /// Depth-first search for the node whose idId equals piarbogedid exactly, the root itself
        /// included; returns the first match or null.
        /// </summary>
        private BRIDATOEnrArboged GetArbofils(BRIDATOEnrArboged Rootarboged, long piarbogedid)
        {
            if (Rootarboged.idId == piarbogedid)
                return Rootarboged;
            if (Rootarboged.fils == null)
                return null;
            foreach (BRIDATOEnrArboged child in Rootarboged.fils)
            {
                BRIDATOEnrArboged sarboged = this.GetArbofils(child, piarbogedid);
                if (sarboged != null)
                    return sarboged;
            }
            return null;
        }

        /// <summary>
        /// Main loader for the current address: folder tree first, then, under root branch "1", a
        /// lost-documents folder, one branch per e-mail box and the deposit folder, each only when
        /// present. On failure it behaves like getListeDossieraPlat.
        /// </summary>
        public BRIDATOGedRacine getListeDossier()
        {
            BRIDATOGedRacine oPlanDeClassement;
            try
            {
                paramPDC.filtreGed.Criteres = true;
                oPlanDeClassement = metierGed.recuperePlanDeClassementDossier(this.adresseencours.idId, this.paramPDC);
                this.arbreWindev.razArbre();
                this.TransformeArborescenceEnArbre("", oPlanDeClassement);
                // Cleared before the new tree is examined, so SupprimeDocument never updates a
                // lost-documents node left from a previous address.
                this.oarbodoclost = null;
                // The synthetic node takes the lost documents and their count from the root, so
                // with three lost documents its label reads "<text> (3)" when counts are shown.
                if (oPlanDeClassement.iNbDocumentsPerdus > 0)
                {
                    this.oarbodoclost = new BRIDATOEnrArbogedLost();
                    this.oarbodoclost.documents = oPlanDeClassement.documentsPerdus;
                    this.oarbodoclost.iNbDoc = oPlanDeClassement.iNbDocumentsPerdus;
                    this.oarbodoclost.sLibelle = "Doc. classés sur rubriques non référencées pour le genre "
                        + this.adresseencours.oGenre.sCode.ToLower();
                    string idbranche = this.arbreWindev.ajouteBranche("1", this.calculLibelleObjet(this.oarbodoclost), this.oarbodoclost, _TYPE_DOCLOST, false);

                    if (this.paramPDC.bAvecDocuments)
                    {
                        // Walked from last to first, the same order TransformeArborescenceEnArbre
                        // uses for documents directly under the root.
                        for (int i = this.oarbodoclost.documents.Length - 1; i >= 0; i--)
                        {
                            BRIDATOEnrDoc_arbo_adr da = oarbodoclost.documents[i];
                            this.arbreWindev.ajouteBranche(idbranche, this.calculLibelleObjet(da), da, _TYPE_DOCARBO, true);
                        }
                    }
                }

                // E-mail boxes get a branch each, labelled with their mail count even when it is
                // zero, but no leaves.
                if (oPlanDeClassement.dossiersEmails != null && oPlanDeClassement.dossiersEmails.Count() > 0)
                {
                    foreach (BRIDATOGedRacineEmail boite in oPlanDeClassement.dossiersEmails)
                    {
                        this.arbreWindev.ajouteBranche("1", this.calculLibelleObjet(boite), boite, _TYPE_EMAIL, false);
                    }
                }
                // The deposit folder is a single branch labelled with its document count;
                // SupprimeDocumentpaniere and RefreshNbDocIdepot update it later.
                if (oPlanDeClassement.dossieridepot != null)
                {
                    this.arbreWindev.ajouteBranche("1", this.calculLibelleObjet(oPlanDeClassement.dossieridepot), oPlanDeClassement.dossieridepot, _TYPE_IDEPOT, false);
                }
                this.racine = oPlanDeClassement;
            }
            catch
            {
                oPlanDeClassement = new BRIDATOGedRacine();
                if (paramPDC.bArchive)
                {
                    oPlanDeClassement.sLibelle = "Archive inaccessible";
                    this.arbreWindev.razArbre();
                    this.TransformeArborescenceEnArbre("", oPlanDeClassement);
                }
                else
                {
                    MessageBox.Show("Erreur lors de la récuperation de la Ged");
                }
            }

            return oPlanDeClassement;
        }

        /// <summary>
        /// Adds one branch for arboged under Idparent, then its sub-folders recursively, then, when
        /// documents are shown, its documents as leaves. A null arboged adds nothing, which is how
        /// getListeDossierComplet ends up with an empty tree for an unknown folder id.
        /// </summary>
        private void TransformeArborescenceEnArbre(string Idparent, BRIDATOEnrArboged arboged)
        {
            if (arboged == null)
                return;

            string idbranche = "";
            // The exact runtime type, not "is", picks the branch type: ACDiGedRacine and
            // BRIDATOArboiGed nodes become _TYPE_IGED and every other node _TYPE_ARBOGED, which
            // getfromIndex and supprimeBrancheparent later rely on.
            if (arboged.GetType() == typeof(ACDiGedRacine))
            {
                ACDiGedRacine iarboged = (ACDiGedRacine)arboged;
                idbranche = this.arbreWindev.ajouteBranche(Idparent, this.calculLibelleObjet(iarboged), iarboged, _TYPE_IGED, false);
            }
            else if (arboged.GetType() == typeof(BRIDATOArboiGed))
            {
                idbranche = this.arbreWindev.ajouteBranche(Idparent, this.calculLibelleObjet(arboged), arboged, _TYPE_IGED, false);
            }
            else
            {
                idbranche = this.arbreWindev.ajouteBranche(Idparent, this.calculLibelleObjet(arboged), arboged, _TYPE_ARBOGED, false);
            }

            if (arboged.fils != null)
            {
                foreach (BRIDATOEnrArboged pdcfils in arboged.fils)
                {
                    this.TransformeArborescenceEnArbre(idbranche, pdcfils);
                }
            }

            // Documents are skipped entirely unless paramPDC.bAvecDocuments is set, so with that
            // flag off the branches hold folders only while iNbDoc still carries the counts.
            if (!this.paramPDC.bAvecDocuments || arboged.documents == null)
                return;
            // An empty Idparent marks the root call: the root's own documents are added last to
            // first, while documents of deeper folders are added in array order.
            if (Idparent == "")
            {
                for (int i = arboged.documents.Length - 1; i >= 0; i--)
                {
                    BRIDATOEnrDoc_arbo_adr da = arboged.documents[i];
                    this.arbreWindev.ajouteBranche(idbranche, this.calculLibelleObjet(da), da, _TYPE_DOCARBO, true);
                }
            }
            else
            {
                foreach (BRIDATOEnrDoc_arbo_adr da in arboged.documents)
                    this.arbreWindev.ajouteBranche(idbranche, this.calculLibelleObjet(da), da, _TYPE_DOCARBO, true);
            }
        }

        /// <summary>
        /// Loads the hierarchy split by criterion values through paramCrit and rebuilds the tree
        /// with _TYPE_PDCCRITERE branches. On failure it returns a placeholder node with an empty
        /// folder, labelled "Archive inaccessible" in archive mode; racine keeps its previous
        /// value.
        /// </summary>
        public BRIDATOGedPlanDeClassementCritere getListeDossierCrit()
        {
            BRIDATOGedPlanDeClassementCritere oPlanDeClassement;
            try
            {
                // paramCrit.paramGed is paramPDC after InitProxy, so this sets the same Criteres
                // flag as the plain-tree loaders do.
                this.paramCrit.paramGed.filtreGed.Criteres = true;
                oPlanDeClassement = metierGed.recuperePlanDeClassementDossierCriteres(adresseencours.idId, this.paramCrit);
                this.arbreWindev.razArbre();
                this.transformeArborescenceEnArbreCritere("", oPlanDeClassement);
                this.racine = oPlanDeClassement;
            }
            catch
            {
                oPlanDeClassement = new BRIDATOGedPlanDeClassementCritere(new BRIDATOEnrArboged(), "", "");
                if (paramPDC.bArchive)
                {
                    oPlanDeClassement.arboged.sLibelle = "Archive inaccessible";
                    this.arbreWindev.razArbre();
                    this.transformeArborescenceEnArbreCritere("", oPlanDeClassement);
                }
                else
                {
                    MessageBox.Show("Erreur lors de la récuperation de la Ged");
                }
            }

            return oPlanDeClassement;
        }

        /// <summary>
        /// Loads the complete hierarchy for one genre through a fresh metierGed and makes it
        /// racine, a plain folder object; the overloads below differ only in the query used (no
        /// document counts, or several genres).
        /// </summary>
        public void getListeDossierGenre(string psGenre)
        {
            metierGed = new BRIDATOMetierGed(cnx);
            BRIDATOEnrArboged dliste = metierGed.recuperePlanDeClassementComplet(psGenre);
            arbreWindev.razArbre();
            this.TransformeArborescenceEnArbre("", dliste);
            this.racine = dliste;
        }

        public void getListeDossierGenreSansDoc(string psGenre)
        {
            metierGed = new BRIDATOMetierGed(cnx);
            BRIDATOEnrArboged dliste = metierGed.recuperePlanDeClassementSansNbDoc(psGenre);
            arbreWindev.razArbre();
            this.TransformeArborescenceEnArbre("", dliste);
            this.racine = dliste;
        }

        public void getListeDossierGenre(String[] sGenre)
        {
            metierGed = new BRIDATOMetierGed(cnx);
            BRIDATOEnrArboged dliste = metierGed.recuperePlanDeClassementComplet(sGenre);
            arbreWindev.razArbre();
            this.TransformeArborescenceEnArbre("", dliste);
            this.racine = dliste;
        }

        /// <summary>
        /// With documents loaded in the tree, collects them from racine, which is cast to
        /// BRIDATOEnrArboged; otherwise asks the server for the address's documents under the
        /// current filter. Any exception gives null rather than an empty array.
        /// </summary>
        public BRIDATOEnrDoc_arbo_adr[] getListeDocuments()
        {
            try
            {
                if (this.paramPDC.bAvecDocuments)
                {
                    List<BRIDATOEnrDoc_arbo_adr> listeDoc = new List<BRIDATOEnrDoc_arbo_adr>(this.getdocPDC((BRIDATOEnrArboged)this.racine));
                    return listeDoc.ToArray();
                }
                return metierGed.recupereListeDocument(this.adresseencours.idId, paramPDC.filtreGed, paramPDC);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Pre-order collection: a node's own documents come before those of each child in turn;
        /// for example, a root with [a], a first child with [b, c] and a second child with none
        /// gives [a, b, c]. Null document arrays count as empty.
        /// </summary>
        public BRIDATOEnrDoc_arbo_adr[] getdocPDC(BRIDATOEnrArboged planDeClassement)
        {
            List<BRIDATOEnrDoc_arbo_adr> listdoc = new List<BRIDATOEnrDoc_arbo_adr>(planDeClassement.documents ?? new BRIDATOEnrDoc_arbo_adr[0]);
            if (planDeClassement.fils != null)
            {
                foreach (BRIDATOEnrArboged cPDC in planDeClassement.fils)
                {
                    listdoc.AddRange(this.getdocPDC(cPDC).ToList());
                }
            }
            return listdoc.ToArray();
        }

        /// <summary>
        /// Total document count of the loaded tree, built from the stored iNbDoc counters rather
        /// than from loaded arrays, so it also works when documents are not shown.
        /// </summary>
        public long getNbdoc()
        {
            return this.getNbdocPDC((BRIDATOEnrArboged)this.racine);
        }

        /// <summary>
        /// Requires arbogedencours, normally set by getfromIndex, since getNbdocPDC reads its
        /// iNbDoc directly.
        /// </summary>
        public long getNbdocPDCencours()
        {
            return this.getNbdocPDC(this.arbogedencours);
        }

        /// <summary>
        /// Adds a node's iNbDoc to those of all descendants: a root with 2 and children with 3 and
        /// 0 gives 5.
        /// </summary>
        public long getNbdocPDC(BRIDATOEnrArboged planDeClassement)
        {
            long iNbdoc = planDeClassement.iNbDoc;
            if (planDeClassement.fils != null)
            {
                foreach (BRIDATOEnrArboged cPDC in planDeClassement.fils)
                {
                    iNbdoc += this.getNbdocPDC(cPDC);
                }
            }
            return iNbdoc;
        }

        /// <summary>
        /// Never returns null or an empty array: a document without criteria gets a one-element
        /// array holding a fixed marker value, built fresh so that odaaid itself is left unchanged.
        /// </summary>
        public BRIDATOEnrDoc_crit[] getcriteres(BRIDATOEnrDoc_arbo_adr odaaid)
        {
            BRIDATOEnrDoc_crit[] oTabCriteres;
            if (odaaid.criteres == null || odaaid.criteres.Count() == 0)
            {
                oTabCriteres = new BRIDATOEnrDoc_crit[1];
                oTabCriteres[0] = new BRIDATOEnrDoc_crit();
                oTabCriteres[0].sValeur = "AZURNON";
            }
            else
            {
                oTabCriteres = odaaid.criteres;
            }
            return oTabCriteres;
        }

        /// <summary>
        /// Criteria counterpart of TransformeArborescenceEnArbre: a branch per node, children
        /// before documents, documents in array order and only when
        /// paramCrit.paramGed.bAvecDocuments is set.
        /// </summary>
        private void transformeArborescenceEnArbreCritere(string Idparent, BRIDATOGedPlanDeClassementCritere pdc)
        {
            string idbranche = this.arbreWindev.ajouteBranche(Idparent, this.calculLibelleObjet(pdc), pdc, _TYPE_PDCCRITERE, false);
            if (pdc.fils != null)
            {
                foreach (BRIDATOGedPlanDeClassementCritere PDCfils in pdc.fils)
                {
                    this.transformeArborescenceEnArbreCritere(idbranche, PDCfils);
                }
            }
            if (this.paramCrit.paramGed.bAvecDocuments && pdc.documents != null)
            {
                foreach (BRIDATOEnrDoc_arbo_adr da in pdc.documents)
                {
                    this.arbreWindev.ajouteBranche(idbranche, this.calculLibelleObjet(da), da, _TYPE_DOCARBO, true);
                }
            }
        }

        /// <summary>
        /// Reloads the folder record from the server and copies only its sLibelle onto the object
        /// already in the tree, then rebuilds the branch label (object passed as both old and new)
        /// and reselects branch sid when one is given.
        /// </summary>
        public void RenommeArboged(BRIDATOEnrArboged planDeClassement, string sid)
        {
            if (this.racine == null) return;
            this.trouveArboged(planDeClassement.idId, (BRIDATOEnrArboged)this.racine);
            BRIDATOEnrArboged modifie = metierGed.recuperePlanDeClassement(planDeClassement.idId);
            planDeClassement.sLibelle = modifie.sLibelle;
            arbreWindev.ChangeobjetBranche(planDeClassement, planDeClassement, this.calculLibelleObjet(planDeClassement));
            if (sid != "")
            {
                BRIDATOArbreWindev.BRIDATOBrancheArbre branche = this.GetBrancheParent(sid);
                this.SelectBranche(branche);
            }
        }

        private void ChangeArboged(BRIDATOEnrArboged oldarboged, BRIDATOEnrArboged newarboged)
        {
            if (oldarboged.idId == newarboged.idId)
            {
                oldarboged = newarboged;
                return;
            }
            if (oldarboged.fils != null)
            {
                foreach (BRIDATOEnrArboged child in oldarboged.fils)
                {
                    this.ChangeArboged(child, newarboged);
                }
            }
        }

        /// <summary>
        /// Reloads one link with criteria and swaps it into every place in the loaded tree that
        /// refers to the same document, updating the branch labels, then reselects the given
        /// branch.
        /// </summary>
        public void RenommeDocument(long piDaaId, string idBrancheParent = "")
        {
            if (this.racine == null) return;
            paramPDC.filtreGed.Criteres = true;
            BRIDATOEnrDoc_arbo_adr modifié = this.metierGed.RecupererDocument(piDaaId, paramPDC.filtreGed);
            if (this.racine is BRIDATOGedRacine)
            {
                this.RenommeDocumentDansPlanDeClassement((BRIDATOEnrArboged)this.racine, modifié);
            }
            else
            {
                this.RenommeDocumentDansPlanDeClassementCritere((BRIDATOGedPlanDeClassementCritere)this.racine, modifié);
            }
            if (idBrancheParent != "")
            {
                BRIDATOArbreWindev.BRIDATOBrancheArbre branche = this.GetBrancheParent(idBrancheParent);
                this.SelectBranche(branche);
            }
        }

        /// <summary>
        /// Matching is on oDocument.idId, the underlying document, so every link to that document
        /// in any folder receives the new object. The branch is updated with the old element before
        /// the array slot is overwritten, because branches are located through the data object they
        /// hold.
        /// </summary>
        private void RenommeDocumentDansPlanDeClassement(BRIDATOEnrArboged pdc, BRIDATOEnrDoc_arbo_adr odaaid)
        {
            if (pdc.documents != null)
            {
                for (int i = 0; i < pdc.documents.Count(); i++)
                {
                    if (pdc.documents[i].oDocument.idId == odaaid.oDocument.idId)
                    {
                        this.arbreWindev.ChangeobjetBranche(pdc.documents[i], odaaid, this.calculLibelleObjet(odaaid));
                        pdc.documents[i] = odaaid;
                    }
                }
            }
            if (pdc.fils != null)
            {
                foreach (BRIDATOEnrArboged child in pdc.fils)
                {
                    this.RenommeDocumentDansPlanDeClassement(child, odaaid);
                }
            }
        }

        /// <summary>
        /// Same replacement over a criteria tree, where one document can sit under several
        /// criterion nodes.
        /// </summary>
        private void RenommeDocumentDansPlanDeClassementCritere(BRIDATOGedPlanDeClassementCritere pdc, BRIDATOEnrDoc_arbo_adr odaaid)
        {
            if (pdc.documents != null)
            {
                for (int i = 0; i < pdc.documents.Count(); i++)
                {
                    if (pdc.documents[i].oDocument.idId == odaaid.oDocument.idId)
                    {
                        this.arbreWindev.ChangeobjetBranche(pdc.documents[i], odaaid, this.calculLibelleObjet(odaaid));
                        pdc.documents[i] = odaaid;
                    }
                }
            }
            if (pdc.fils != null)
            {
                foreach (BRIDATOGedPlanDeClassementCritere child in pdc.fils)
                {
                    this.RenommeDocumentDansPlanDeClassementCritere(child, odaaid);
                }
            }
        }

        /// <summary>
        /// Removes one link (by link id) from the loaded tree and its branches, then reselects the
        /// given branch; a link id that is not in the loaded tree or the lost documents leads to no
        /// change.
        /// </summary>
        public void SupprimeLien(long pidaaid, string idBrancheParent = "")
        {
            if (this.racine == null) return;
            if (this.racine is BRIDATOGedRacine)
            {
                BRIDATOEnrDoc_arbo_adr odaaid = this.trouveDocument(pidaaid, (BRIDATOEnrArboged)this.racine);
                this.supprimeLienDansPlanDeClassement((BRIDATOEnrArboged)this.racine, odaaid);
            }
            else
            {
                BRIDATOEnrDoc_arbo_adr odaaid = this.trouveDocument(pidaaid, (BRIDATOGedPlanDeClassementCritere)this.racine);
                this.supprimeLienDansPlanDeClassementCritere((BRIDATOGedPlanDeClassementCritere)this.racine, odaaid);
            }
            if (idBrancheParent != "")
            {
                BRIDATOArbreWindev.BRIDATOBrancheArbre branche = this.GetBrancheParent(idBrancheParent);
                this.SelectBranche(branche);
            }
        }

        /// <summary>
        /// Visits every node for which isArboGedIdInclue accepts the link's folder id and keeps
        /// walking the children after a match, so more than one node can be updated. List.Remove
        /// finds the link through Equals, so it succeeds only if the array holds that object or an
        /// equal one; the counter is decremented either way, following the server-side count rather
        /// than the loaded array.
        /// </summary>
        private void supprimeLienDansPlanDeClassement(BRIDATOEnrArboged planDeClassement, BRIDATOEnrDoc_arbo_adr odaaid)
        {
            if (odaaid == null) return;
            if (planDeClassement.isArboGedIdInclue(odaaid.idArboged))
            {
                List<BRIDATOEnrDoc_arbo_adr> listTmp = new List<BRIDATOEnrDoc_arbo_adr>(planDeClassement.documents);
                if (listTmp.Remove(odaaid))
                {
                    planDeClassement.documents = listTmp.ToArray();
                    this.arbreWindev.SupprimeBranche(odaaid);
                }
                planDeClassement.iNbDoc--;
                // A node's branch goes once its count reaches 0, its idId is above zero, it has no
                // child nodes and empty folders are not to be shown; for example, iNbDoc 1 to 0 on
                // folder 42 with no fils removes its branch and any ancestors emptied with it.
                // Otherwise only the label count is refreshed.
                if (planDeClassement.iNbDoc == 0 && planDeClassement.idId > 0 && 
                    ((planDeClassement.fils == null || planDeClassement.fils.Length == 0) && !this.paramPDC.bAffichePlanDeClassementVide))
                {
                    this.supprimeBranche(planDeClassement);
                }
                else
                {
                    this.arbreWindev.ModifieLibelleBranche(planDeClassement, this.calculLibelleObjet(planDeClassement));
                }
            }
            if (planDeClassement.fils != null)
            {
                foreach (BRIDATOEnrArboged child in planDeClassement.fils)
                {
                    this.supprimeLienDansPlanDeClassement(child, odaaid);
                }
            }
        }

        /// <summary>
        /// Criteria version of supprimeLienDansPlanDeClassement. The branch is dropped as soon as
        /// iNbDoc reaches 0, without the idId, child-node or bAffichePlanDeClassementVide checks;
        /// supprimeBranche still keeps it while it has child branches.
        /// </summary>
        private void supprimeLienDansPlanDeClassementCritere(BRIDATOGedPlanDeClassementCritere planDeClassement, BRIDATOEnrDoc_arbo_adr odaaid)
        {
            if (odaaid == null) return;
            if (planDeClassement.arboged.isArboGedIdInclue(odaaid.idArboged))
            {
                List<BRIDATOEnrDoc_arbo_adr> listTmp = new List<BRIDATOEnrDoc_arbo_adr>(planDeClassement.documents);
                if (listTmp.Remove(odaaid))
                {
                    planDeClassement.documents = listTmp.ToArray();
                    this.arbreWindev.SupprimeBranche(odaaid);
                }
                planDeClassement.iNbDoc--;
                if (planDeClassement.iNbDoc == 0)
                {
                    this.supprimeBranche(planDeClassement);
                }
                else
                {
                    this.arbreWindev.ModifieLibelleBranche(planDeClassement, this.calculLibelleObjet(planDeClassement));
                }
            }
            if (planDeClassement.fils != null)
            {
                foreach (BRIDATOGedPlanDeClassementCritere child in planDeClassement.fils)
                {
                    this.supprimeLienDansPlanDeClassementCritere(child, odaaid);
                }
            }
        }

        /// <summary>
        /// Decrements the mail count of each e-mail box whose boiteEmail is the given box (compared
        /// with ==) and refreshes its label; the branch stays even at zero, and nothing happens
        /// unless racine is a BRIDATOGedRacine.
        /// </summary>
        public void SupprimeEmail(BRIDATOGedRacineEmailBoite piboite)
        {
            if (this.racine == null) return;
            if (this.racine is BRIDATOGedRacine)
            {
                BRIDATOGedRacine odaaid = (BRIDATOGedRacine)this.racine;
                if (odaaid.dossiersEmails != null && odaaid.dossiersEmails.Count() > 0)
                {
                    foreach (BRIDATOGedRacineEmail boite in odaaid.dossiersEmails)
                    {
                        if (boite.boiteEmail == piboite)
                        {
                            boite.iNbMails--;
                            this.arbreWindev.ModifieLibelleBranche(boite, this.calculLibelleObjet(boite));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decrements the deposit folder's count, dropping its branch at zero and otherwise
        /// refreshing its label; requires racine.dossieridepot to be set, and pdocid plays no part.
        /// </summary>
        public void SupprimeDocumentpaniere(long pdocid)
        {
            if (this.racine == null) return;
            if (this.racine is BRIDATOGedRacine)
            {
                ((BRIDATOGedRacine)this.racine).dossieridepot.iNbDoc--;
                if (((BRIDATOGedRacine)this.racine).dossieridepot.iNbDoc == 0)
                {
                    this.supprimeBranche(((BRIDATOGedRacine)this.racine).dossieridepot);
                }
                else
                {
                    this.arbreWindev.ModifieLibelleBranche(((BRIDATOGedRacine)this.racine).dossieridepot, this.calculLibelleObjet(((BRIDATOGedRacine)this.racine).dossieridepot));
                }
            }
        }

        /// <summary>
        /// Recounts the deposit folder from the server instead of adjusting it: the Value of each
        /// entry returned for the address and type is summed, for example entries 2 and 3 give 5.
        /// </summary>
        public void RefreshNbDocIdepot(int idTypeIdepot, bool avecPrisEnCompte)
        {
            if (this.racine == null) return;
            if (this.racine is BRIDATOGedRacine)
            {
                var metierIDepot = new BRIDATOMetierIDepot(cnx);
                var filtre = new BRIDATOFiltrePaniere_doc { adrId = adresseencours.idId, bAvecPrisEnCompte = avecPrisEnCompte, idtypeIdepot = idTypeIdepot };
                var nbDocs = metierIDepot.recupNbDocdandDossierParType(filtre);
                ((BRIDATOGedRacine)this.racine).dossieridepot.iNbDoc = nbDocs.Sum(x => x.Value);
                // The branch is removed only for a zero total when every type (idTypeIdepot 0)
                // with avecPrisEnCompte is counted; for a narrower count a zero total just
                // relabels it, so the folder stays visible.
                if (idTypeIdepot == 0 && avecPrisEnCompte && ((BRIDATOGedRacine)this.racine).dossieridepot.iNbDoc == 0)
                {
                    this.supprimeBranche(((BRIDATOGedRacine)this.racine).dossieridepot);
                }
                else
                {
                    this.arbreWindev.ModifieLibelleBranche(((BRIDATOGedRacine)this.racine).dossieridepot, this.calculLibelleObjet(((BRIDATOGedRacine)this.racine).dossieridepot));
                }
            }
        }

        /// <summary>
        /// Finds the link in the loaded tree, then among the lost documents, then on the server; a
        /// link found nowhere is ignored. It is removed from the lost documents if it is there,
        /// otherwise from every matching folder of the tree; the criteria branch does the same
        /// through the criteria helpers.
        /// </summary>
        public void SupprimeDocument(long pidaaid)
        {
            if (this.racine == null) return;
            if (this.racine is BRIDATOGedRacine)
            {
                BRIDATOEnrDoc_arbo_adr odaaid = this.trouveDocument(pidaaid, (BRIDATOEnrArboged)this.racine);
                if (odaaid == null)
                {
                    if (((BRIDATOGedRacine)this.racine).documentsPerdus != null)
                    {
                        foreach (BRIDATOEnrDoc_arbo_adr da in ((BRIDATOGedRacine)this.racine).documentsPerdus)
                        {
                            if (da.idId == pidaaid)
                            {
                                odaaid = da;
                                break;
                            }
                        }
                    }
                }
                if (odaaid == null)
                {
                    paramPDC.filtreGed.Criteres = true;
                    odaaid = metierGed.RecupererDocument(pidaaid, paramPDC.filtreGed);
                    if (odaaid == null)
                        return;
                    // A link fetched from the server carries only its folder id, so its folder
                    // object is looked up in the loaded tree or, failing that, fetched as well.
                    odaaid.oArboged = GetArboged(odaaid.idArboged, "", "");
                }
                if (odaaid == null) return;
                if (odaaid.oArboged == null)
                {
                    odaaid.oArboged = GetArboged(odaaid.idArboged, "", "");
                }
                bool supprime = false;
                // The candidate must match a lost document by oDocument.idId and be removed from
                // the list copy by Equals; after the first removal later matches fail Remove, so
                // at most one entry is taken out.
                if (((BRIDATOGedRacine)this.racine).documentsPerdus != null)
                {
                    List<BRIDATOEnrDoc_arbo_adr> listdoc = new List<BRIDATOEnrDoc_arbo_adr>(((BRIDATOGedRacine)this.racine).documentsPerdus);
                    for (int i = 0; i < ((BRIDATOGedRacine)this.racine).documentsPerdus.Count(); i++)
                    {
                        if (((BRIDATOGedRacine)this.racine).documentsPerdus[i].oDocument.idId == odaaid.oDocument.idId && listdoc.Remove(odaaid))
                        {
                            supprime = true;
                            ((BRIDATOGedRacine)this.racine).documentsPerdus = listdoc.ToArray();
                            this.arbreWindev.SupprimeBranche(odaaid);
                        }
                    }
                }
                // A lost document is counted only in the root's iNbDocumentsPerdus, mirrored onto
                // oarbodoclost; at zero the lost-documents branch is removed, and the regular tree
                // is not searched.
                if (supprime)
                {
                    ((BRIDATOGedRacine)this.racine).iNbDocumentsPerdus--;
                    this.oarbodoclost.iNbDoc = ((BRIDATOGedRacine)this.racine).iNbDocumentsPerdus;
                    if (((BRIDATOGedRacine)this.racine).iNbDocumentsPerdus == 0)
                        this.supprimeBranche(this.oarbodoclost);
                    else
                    {
                        this.arbreWindev.ModifieLibelleBranche(this.oarbodoclost, this.calculLibelleObjet(this.oarbodoclost));
                    }
                    return;
                }
                this.supprimeDocumentsDansPlanDeClassement((BRIDATOEnrArboged)this.racine, odaaid);
            }
            else
            {
                // In a criteria tree the link is searched across all criterion nodes, then fetched
                // from the server; a null result is ignored by the helper.
                BRIDATOEnrDoc_arbo_adr odaaid = this.trouveDocument(pidaaid, (BRIDATOGedPlanDeClassementCritere)this.racine);
                if (odaaid == null)
                {
                    paramPDC.filtreGed.Criteres = true;
                    odaaid = metierGed.RecupererDocument(pidaaid, paramPDC.filtreGed);
                }
                this.supprimeDocumentsDansPlanDeClassementCritere((BRIDATOGedPlanDeClassementCritere)this.racine, odaaid);
            }
        }

        /// <summary>
        /// Plain-tree removal used by SupprimeDocument: like supprimeLienDansPlanDeClassement, but
        /// it tolerates nodes whose documents were not loaded and removes an entry only when its
        /// oDocument.idId matches as well. The counter drops in each matching node even when
        /// nothing was removed from the array.
        /// </summary>
        private void supprimeDocumentsDansPlanDeClassement(BRIDATOEnrArboged planDeClassement, BRIDATOEnrDoc_arbo_adr odaaid)
        {
            if (odaaid == null) return;
            if (planDeClassement.isArboGedIdInclue(odaaid.idArboged))
            {
                if (planDeClassement.documents != null)
                {
                    List<BRIDATOEnrDoc_arbo_adr> listTmp = new List<BRIDATOEnrDoc_arbo_adr>(planDeClassement.documents);
                    for (int i = 0; i < planDeClassement.documents.Count(); i++)
                    {
                        if (planDeClassement.documents[i].oDocument.idId == odaaid.oDocument.idId && listTmp.Remove(odaaid))
                        {
                            planDeClassement.documents = listTmp.ToArray();
                            this.arbreWindev.SupprimeBranche(odaaid);
                        }
                    }

                }

                planDeClassement.iNbDoc--;
                if (planDeClassement.iNbDoc == 0 && planDeClassement.idId > 0 &&
                    ((planDeClassement.fils == null || planDeClassement.fils.Length == 0) && !this.paramPDC.bAffichePlanDeClassementVide))
                {
                    this.supprimeBranche(planDeClassement);
                }
                else
                {
                    this.arbreWindev.ModifieLibelleBranche(planDeClassement, this.calculLibelleObjet(planDeClassement));
                }
            }
            if (planDeClassement.fils != null)
            {
                foreach (BRIDATOEnrArboged child in planDeClassement.fils)
                {
                    this.supprimeDocumentsDansPlanDeClassement(child, odaaid);
                }
            }
        }

        /// <summary>
        /// Criteria-tree removal: a node is affected only when the folder matches and one of the
        /// document's criteria has that node's code and value. For example, a document with
        /// criterion (C1, "A") leaves node (C1, "B") untouched.
        /// </summary>
        private void supprimeDocumentsDansPlanDeClassementCritere(BRIDATOGedPlanDeClassementCritere planDeClassement, BRIDATOEnrDoc_arbo_adr odaaid)
        {
            if (odaaid == null) return;
            // A document without criteria, or whose first criterion lacks a definition, is given
            // placeholder ones written into odaaid itself, so it can match the node that gathers
            // documents without a criterion and the Where below can read oCritged.sCode.
            if (odaaid.criteres == null || odaaid.criteres.Count() == 0)
            {
                odaaid.criteres = new BRIDATOEnrDoc_crit[1];
                odaaid.criteres[0] = new BRIDATOEnrDoc_crit();
                odaaid.criteres[0].sValeur = "";
            }
            if (odaaid.criteres[0].oCritged == null)
            {
                odaaid.criteres[0].oCritged = new BRIDATOEnrCritged();
                odaaid.criteres[0].oCritged.sCode = "<AUCUN>";
            }
            BRIDATOEnrDoc_crit[] tabcrit = odaaid.criteres.Where(T => T.oCritged.sCode == planDeClassement.sCodeCritere
            && T.sValeur == planDeClassement.sValeurCritere).ToArray();
            if (planDeClassement.arboged.isArboGedIdInclue(odaaid.idArboged) && tabcrit.Count() > 0)
            {
                if (planDeClassement.documents != null)
                {
                    List<BRIDATOEnrDoc_arbo_adr> listTmp = new List<BRIDATOEnrDoc_arbo_adr>(planDeClassement.documents);
                    for (int i = 0; i < planDeClassement.documents.Count(); i++)
                    {
                        if (planDeClassement.documents[i].oDocument.idId == odaaid.oDocument.idId && listTmp.Remove(odaaid))
                        {
                            planDeClassement.documents = listTmp.ToArray();
                            this.arbreWindev.SupprimeBranche(odaaid);
                        }
                    }
                }

                planDeClassement.iNbDoc--;
                // Unlike the plain tree, bAffichePlanDeClassementVide is not consulted: an empty
                // criterion node with a positive folder id and no child nodes always loses its
                // branch.
                if (planDeClassement.iNbDoc == 0 && planDeClassement.arboged.idId > 0 && (planDeClassement.fils == null || planDeClassement.fils.Length == 0))
                {
                    this.supprimeBranche(planDeClassement);
                }
                else {
                    this.arbreWindev.ModifieLibelleBranche(planDeClassement, this.calculLibelleObjet(planDeClassement));
                }
            }
            if (planDeClassement.fils != null)
            {
                foreach (BRIDATOGedPlanDeClassementCritere child in planDeClassement.fils)
                {
                    this.supprimeDocumentsDansPlanDeClassementCritere(child, odaaid);
                }
            }
        }

        /// <summary>
        /// Removes the first branch holding the given object, and only when it has no child
        /// branches, then climbs to remove ancestors emptied with it; other branches holding the
        /// same object are not touched.
        /// </summary>
        private void supprimeBranche(object planDeClassement)
        {
            BRIDATOBrancheArbre[] tabBranches = this.arbreWindev.trouveBranches(planDeClassement);
            if (tabBranches.Count() > 0)
            {
                BRIDATOBrancheArbre branche = tabBranches[0];
                if (!this.arbreWindev.possedeFils(branche))
                {
                    this.arbreWindev.SupprimeBranche(branche);
                    this.supprimeBrancheparent(branche);
                }
            }
        }

        /// <summary>
        /// Walks up from a removed branch: the parent is removed when it has its own idParent (so a
        /// branch with no parent id is never removed), no remaining child branches and a zero
        /// count. Branch types without a count, such as e-mail or deposit, count as 0.
        /// </summary>
        private void supprimeBrancheparent(BRIDATOBrancheArbre branche)
        {
            if (string.IsNullOrEmpty(branche.idParent))
                return;
            BRIDATOBrancheArbre brancheparent = this.arbreWindev.trouveBranche(branche.idParent);
            int nbDocument = 0;
            switch (brancheparent.iType)
            {
                case _TYPE_ARBOGED:
                case _TYPE_DOCLOST:
                case _TYPE_IGED:
                    // For example, in a chain root "1" > A (iNbDoc 0) > B where B was just
                    // removed, A has no other children and is removed too; the climb then stops at
                    // the root because its idParent is empty.
                    nbDocument = ((BRIDATOEnrArboged)brancheparent.data).iNbDoc;
                    break;
                case _TYPE_PDCCRITERE:
                    nbDocument = ((BRIDATOGedPlanDeClassementCritere)brancheparent.data).iNbDoc;
                    break;
            }
            if (!string.IsNullOrEmpty(brancheparent.idParent) && !this.arbreWindev.possedeFils(brancheparent) && nbDocument == 0)
            {
                this.arbreWindev.SupprimeBranche(brancheparent);
                this.supprimeBrancheparent(brancheparent);
            }
        }

        /// <summary>
        /// Fetches a new link by id and inserts it into every folder of the loaded tree that
        /// accepts it, creating missing folder branches, then optionally selects its first branch
        /// under idBrancheParent. Returns whether the insertion matched; a link that cannot be
        /// fetched at all leads to true with nothing inserted.
        /// </summary>
        public bool AjouteDocument(long pidaaid, string idBrancheParent = "")
        {
            if (this.racine == null) return false;
            bool ajoutReussi = false;
            if (this.doccree != null)
            {
                this.doccree = null;
            }
            BRIDATOEnrDoc_arbo_adr odaaid;

            try
            {
                this.paramPDC.filtreGed.Criteres = true;
                odaaid = this.metierGed.RecupererDocument(pidaaid, this.paramPDC.filtreGed);
            }
            catch (Exception erreur)
            {
                odaaid = this.metierGed.RecupererDocument(pidaaid, null);
                if (odaaid == null)
                {

                    throw erreur;

                }
                else
                {
                    return true;
                }
            }
            this.doccree = odaaid;

            if (odaaid == null) return true;
            // The folder object is attached before insertion so the leaf's data carries its
            // folder; GetArboged searches the loaded tree first.
            odaaid.oArboged = this.GetArboged(odaaid.idArboged, "", "");
            if (this.racine is BRIDATOGedRacine)
            {
                ajoutReussi = this.ajouteDocumentsDansPlanDeClassement((BRIDATOEnrArboged)this.racine, odaaid);
            }
            else
            {
                int nb = ajouteDocumentsDansPlanDeClassementCritere((BRIDATOGedPlanDeClassementCritere)this.racine, odaaid);
                // nbcrit is read after the helper ran, which replaces an empty criteria list with
                // one placeholder; a document with no criteria therefore needs exactly one
                // matching node. With two criteria and two accepting nodes the result is true,
                // with one it is false.
                int nbcrit = 0;
                if (odaaid.criteres != null)
                    nbcrit = odaaid.criteres.Count();
                ajoutReussi = nbcrit == nb;
            }
            if (idBrancheParent != "")
            {
                BRIDATOArbreWindev.BRIDATOBrancheArbre branche = this.arbreWindev.trouvePremiereBranche(idBrancheParent, odaaid);
                this.SelectBranche(branche);
            }
            return ajoutReussi;
        }

        /// <summary>
        /// For every folder that accepts the link's folder id: bump iNbDoc, append the link, create
        /// the folder's branch (and missing ancestors) or refresh its label, and, when documents
        /// are shown, add a leaf under each branch of that folder.
        /// </summary>
        private bool ajouteDocumentsDansPlanDeClassement(BRIDATOEnrArboged planDeClassement, BRIDATOEnrDoc_arbo_adr odaaid)
        {
            bool ajoutReussi = false;
            if (planDeClassement.isArboGedIdInclue(odaaid.idArboged))
            {
                ajoutReussi = true;
                planDeClassement.iNbDoc++;
                if (planDeClassement.documents == null) planDeClassement.documents = new BRIDATOEnrDoc_arbo_adr[0];
                List<BRIDATOEnrDoc_arbo_adr> listTmp = new List<BRIDATOEnrDoc_arbo_adr>(planDeClassement.documents);
                listTmp.Add(odaaid);
                planDeClassement.documents = listTmp.ToArray();
                BRIDATOArbreWindev.BRIDATOBrancheArbre[] tabbranches = this.arbreWindev.trouveBranches(planDeClassement);
                if (tabbranches == null || tabbranches.Count() == 0)
                    this.CreerBranchesParent(planDeClassement);
                else
                {
                    this.arbreWindev.ModifieLibelleBranche(planDeClassement, this.calculLibelleObjet(planDeClassement));
                }


                if (this.paramPDC.bAvecDocuments)
                {
                    // The branches are searched again because CreerBranchesParent may just have
                    // created them.
                    tabbranches = this.arbreWindev.trouveBranches(planDeClassement);
                    foreach (BRIDATOBrancheArbre branche in tabbranches)
                    {
                        this.arbreWindev.ajouteBranche(branche.id, this.calculLibelleObjet(odaaid), odaaid, _TYPE_DOCARBO, true);
                    }
                }
            }
            if (planDeClassement.fils != null)
            {
                foreach (BRIDATOEnrArboged child in planDeClassement.fils)
                {
                    ajoutReussi = ajoutReussi || ajouteDocumentsDansPlanDeClassement(child, odaaid);
                }
            }
            return ajoutReussi;
        }

        /// <summary>
        /// Ensures a folder has a branch by first ensuring its parent has one, then adding the
        /// folder under every branch of the parent. The parent comes from the object's parent
        /// field, else from the loaded tree by idParent, else from the server; the recursion stops
        /// at the first ancestor that already has a branch.
        /// </summary>
        public void CreerBranchesParent(BRIDATOEnrArboged planDeClassement)
        {
            if (planDeClassement == null) return;
            BRIDATOArbreWindev.BRIDATOBrancheArbre[] tabBranches = this.arbreWindev.trouveBranches(planDeClassement);
            if (tabBranches == null || tabBranches.Count() == 0)
            {
                var parent = planDeClassement.parent;
                if (parent == null)
                {
                    parent = trouveArboged(planDeClassement.idParent, (BRIDATOEnrArboged)this.racine);
                }
                if (parent == null)
                {
                    parent = metierGed.recuperePlanDeClassement(planDeClassement.idParent);
                }
                // For example, if folder C under B under A gets a document while B's branch was
                // removed when it emptied: C has none, B has none, A has one, so B is added under
                // A and then C under B.
                CreerBranchesParent(parent);
                var branches = this.arbreWindev.trouveBranches(parent);
                foreach (BRIDATOArbreWindev.BRIDATOBrancheArbre branche in branches)
                {
                    this.arbreWindev.ajouteBranche(branche.id, calculLibelleObjet(planDeClassement), planDeClassement, _TYPE_ARBOGED, false);
                }
            }
        }

        /// <summary>
        /// Criteria version: relies only on the parent field of the node and adds the node as a
        /// _TYPE_PDCCRITERE branch under each branch of its parent.
        /// </summary>
        private void CreerBranchesParent(BRIDATOGedPlanDeClassementCritere planDeClassement)
        {
            BRIDATOArbreWindev.BRIDATOBrancheArbre[] tabBranches = this.arbreWindev.trouveBranches(planDeClassement);
            if (tabBranches == null || tabBranches.Count() == 0)
            {
                BRIDATOGedPlanDeClassementCritere parent = planDeClassement.parent;
                CreerBranchesParent(parent);
                var branches = this.arbreWindev.trouveBranches(parent);
                foreach (BRIDATOArbreWindev.BRIDATOBrancheArbre branche in branches)
                {
                    this.arbreWindev.ajouteBranche(branche.id, calculLibelleObjet(planDeClassement), planDeClassement, _TYPE_PDCCRITERE, false);
                }
            }
        }

        /// <summary>
        /// Returns how many criterion nodes took the document, walking all children and adding
        /// their counts; AjouteDocument compares that number with the document's criteria count.
        /// </summary>
        private int ajouteDocumentsDansPlanDeClassementCritere(BRIDATOGedPlanDeClassementCritere planDeClassement, BRIDATOEnrDoc_arbo_adr odaaid)
        {
            int nb = 0;
            // As in the removal helper, an empty criteria list or a criterion without a definition
            // is replaced by placeholders in odaaid itself.
            if (odaaid.criteres == null || odaaid.criteres.Count() == 0)
            {
                odaaid.criteres = new BRIDATOEnrDoc_crit[1];
                odaaid.criteres[0] = new BRIDATOEnrDoc_crit();
                odaaid.criteres[0].sValeur = "";
            }
            if (odaaid.criteres[0].oCritged == null)
            {
                odaaid.criteres[0].oCritged = new BRIDATOEnrCritged();
                odaaid.criteres[0].oCritged.sCode = "<AUCUN>";
            }
            BRIDATOEnrDoc_crit[] tabcrit = odaaid.criteres.Where(T => T.oCritged.sCode == planDeClassement.sCodeCritere && T.sValeur == planDeClassement.sValeurCritere).ToArray();
            if (planDeClassement.arboged.isArboGedIdInclue(odaaid.idArboged) && tabcrit.Count() > 0)
            {
                nb++;
                planDeClassement.iNbDoc++;
                if (planDeClassement.documents == null) planDeClassement.documents = new BRIDATOEnrDoc_arbo_adr[0];
                List<BRIDATOEnrDoc_arbo_adr> listTmp = new List<BRIDATOEnrDoc_arbo_adr>(planDeClassement.documents);
                listTmp.Add(odaaid);
                planDeClassement.documents = listTmp.ToArray();
                BRIDATOArbreWindev.BRIDATOBrancheArbre[] tabbranches = this.arbreWindev.trouveBranches(planDeClassement);
                if (tabbranches == null || tabbranches.Count() == 0)
                    this.CreerBranchesParent(planDeClassement);
                else
                {
                    this.arbreWindev.ModifieLibelleBranche(planDeClassement, this.calculLibelleObjet(planDeClassement));
                }
                if (this.paramPDC.bAvecDocuments)
                {
                    tabbranches = this.arbreWindev.trouveBranches(planDeClassement);
                    foreach (BRIDATOBrancheArbre branche in tabbranches)
                    {
                        this.arbreWindev.ajouteBranche(branche.id, this.calculLibelleObjet(odaaid), odaaid, _TYPE_DOCARBO, true);
                    }
                }
            }
            if (planDeClassement.fils != null)
            {
                foreach (BRIDATOGedPlanDeClassementCritere child in planDeClassement.fils)
                {
                    nb += this.ajouteDocumentsDansPlanDeClassementCritere(child, odaaid);
                }
            }
            return nb;
        }

        /// <summary>
        /// Mail boxes and the deposit folder always show their count, so an empty box reads
        /// "&lt;name&gt; (0)".
        /// </summary>
        private string calculLibelleObjet(BRIDATOGedRacineEmail pboite)
        {
            return pboite.sLibelle + " (" + pboite.iNbMails.ToString() + ")";
        }

        private string calculLibelleObjet(BRIDATOGedRacineIDepot pidepot)
        {
            return pidepot.sLibelle + " (" + pidepot.iNbDoc.ToString() + ")";
        }

        /// <summary>
        /// A folder named "Invoices" with iNbDoc 3 reads "Invoices (3)"; with 0, or with
        /// baffichenbdoc false, it is just "Invoices".
        /// </summary>
        private string calculLibelleObjet(BRIDATOEnrArboged planDeClassement)
        {
            if (planDeClassement.iNbDoc > 0 && this.baffichenbdoc)
                return planDeClassement.sLibelle + " (" + planDeClassement.iNbDoc.ToString() + ")";
            return planDeClassement.sLibelle;
        }

        /// <summary>
        /// Same rule as for folders, taking the name from the node's arboged.
        /// </summary>
        private string calculLibelleObjet(BRIDATOGedPlanDeClassementCritere planDeClassement)
        {
            if (planDeClassement.iNbDoc > 0 && this.baffichenbdoc)
                return planDeClassement.arboged.sLibelle + " (" + planDeClassement.iNbDoc.ToString() + ")";
            return planDeClassement.arboged.sLibelle;
        }

        /// <summary>
        /// Document leaves show only the document name, never a count.
        /// </summary>
        private string calculLibelleObjet(BRIDATOEnrDoc_arbo_adr document)
        {
            return document.oDocument.sNom;
        }

        /// <summary>
        /// Returns "" when no branch has that id.
        /// </summary>
        public string GetIDParent(string sid)
        {
            BRIDATOArbreWindev.BRIDATOBrancheArbre branche = this.arbreWindev.trouveBranche(sid);
            if (branche == null) return "";
            return branche.idParent;
        }

        /// <summary>
        /// Returns the branch whose id is sid itself, not its parent; GetIDParent treats a null
        /// from trouveBranche as not found.
        /// </summary>
        public BRIDATOArbreWindev.BRIDATOBrancheArbre GetBrancheParent(string sid)
        {
            return this.arbreWindev.trouveBranche(sid);
        }

        /// <summary>
        /// Looks in the loaded tree first (a criteria tree also has to match codecrit and valcrit)
        /// and fetches the folder from the server only when that fails.
        /// </summary>
        public BRIDATOEnrArboged GetArboged(long piarbogedid, string codecrit, string valcrit)
        {
            BRIDATOEnrArboged odaaid;
            if (this.racine is BRIDATOGedRacine)
            {
                odaaid = this.trouveArboged(piarbogedid, (BRIDATOEnrArboged)this.racine);
            }
            else
            {
                odaaid = this.trouveArboged(piarbogedid, (BRIDATOGedPlanDeClassementCritere)this.racine, codecrit, valcrit);
            }
            if (odaaid == null)
            {
                odaaid = metierGed.recuperePlanDeClassement(piarbogedid);
            }
            return odaaid;
        }

        /// <summary>
        /// Returns null when the link is not in the loaded tree; for a criteria tree the empty code
        /// and value make every node eligible.
        /// </summary>
        public BRIDATOEnrDoc_arbo_adr GetDocArbo(long pidaaid)
        {
            if (this.racine is BRIDATOGedRacine)
            {
                return this.trouveDocument(pidaaid, (BRIDATOEnrArboged)this.racine);
            }
            return this.trouveDocument(pidaaid, (BRIDATOGedPlanDeClassementCritere)this.racine);
        }

        /// <summary>
        /// Maps a branch to its folder branch: a document leaf gives its parent's id, any other
        /// branch gives sid itself, and an unknown id gives "".
        /// </summary>
        public string GetParentfromfeuille(string sid)
        {
            BRIDATOArbreWindev.BRIDATOBrancheArbre branche = this.arbreWindev.trouveBranche(sid);
            if (branche == null) return "";
            if (branche.iType != _TYPE_DOCARBO)
                return sid;
            return branche.idParent;
        }

        /// <summary>
        /// Returns false instead of selecting when the id names no branch.
        /// </summary>
        public bool SelectBranche(string id)
        {
            BRIDATOArbreWindev.BRIDATOBrancheArbre branche = this.arbreWindev.trouveBranche(id);
            if (branche == null)
                return false;
            this.SelectBranche(branche);
            return true;
        }

        /// <summary>
        /// Moves the selection in the branch tree and records the branch as brancheencours.
        /// </summary>
        public void SelectBranche(BRIDATOArbreWindev.BRIDATOBrancheArbre branche)
        {
            this.arbreWindev.Selectbranche(branche);
            this.brancheencours = branche;
        }

        public void SelectionneArboged(long piarbogedid, string idBrancheParent = "", string codecrit = "", string valcrit = "")
        {
            BRIDATOArbreWindev.BRIDATOBrancheArbre branche = this.GetBranche(piarbogedid, 0, idBrancheParent, codecrit, valcrit);
            this.SelectBranche(branche);
        }

        public void SelectionneDocument(long piarbogedid, long pidaaid, string idBrancheParent = "", string codecrit = "", string valcrit = "")
        {
            BRIDATOArbreWindev.BRIDATOBrancheArbre branche = this.GetBranche(piarbogedid, pidaaid, idBrancheParent, codecrit, valcrit);
            this.SelectBranche(branche);
        }

        /// <summary>
        /// Resolves in three steps. A hint branch is first reduced to its folder and kept only if
        /// that folder is piarbogedid. A document id then gives the first branch holding the
        /// document, within the hint when kept. If still unresolved, the result is the hint branch
        /// itself or the first branch of the folder.
        /// </summary>
        public BRIDATOArbreWindev.BRIDATOBrancheArbre GetBranche(long piarbogedid, long pidaaid, string idBrancheParent = "", string codecrit = "", string valcrit = "")
        {
            BRIDATOArbreWindev.BRIDATOBrancheArbre branche = null;
            if (this.racine is BRIDATOGedRacine)
            {
                if (idBrancheParent != "")
                {
                    branche = this.arbreWindev.trouveBranche(this.GetParentfromfeuille(idBrancheParent));
                    // The folder branch's data must be a folder object for this cast. For example,
                    // a hint that is a leaf under folder 12 survives when piarbogedid is 12, but
                    // is dropped, and the document searched tree-wide, when it is 30.
                    if (((BRIDATOEnrArboged)branche.data).idId != piarbogedid)
                    {
                        idBrancheParent = "";
                        branche = null;
                    }
                }
                if (pidaaid != 0)
                {
                    BRIDATOEnrDoc_arbo_adr odaaid = this.trouveDocument(pidaaid, (BRIDATOEnrArboged)this.racine);
                    if (idBrancheParent != "")
                    {
                        branche = this.arbreWindev.trouvePremiereBranche(idBrancheParent, odaaid);
                    }
                    else
                    {
                        branche = this.arbreWindev.trouvePremiereBranche(odaaid);
                    }
                }
                if (branche == null)
                {
                    BRIDATOEnrArboged odaaid = this.trouveArboged(piarbogedid, (BRIDATOEnrArboged)this.racine);
                    if (idBrancheParent != "")
                    {
                        branche = this.arbreWindev.trouveBranche(idBrancheParent);
                    }
                    else
                    {
                        branche = this.arbreWindev.trouvePremiereBranche(odaaid);
                    }
                }
            }
            else
            {
                // Same steps for a criteria tree, comparing the node's arboged id and restricting
                // the document and node searches to codecrit and valcrit.
                if (idBrancheParent != "")
                {
                    branche = this.arbreWindev.trouveBranche(this.GetParentfromfeuille(idBrancheParent));
                    if (((BRIDATOGedPlanDeClassementCritere)branche.data).arboged.idId != piarbogedid)
                    {
                        idBrancheParent = "";
                        branche = null;
                    }
                }
                if (pidaaid != 0)
                {
                    BRIDATOEnrDoc_arbo_adr odaaid = this.trouveDocument(pidaaid, (BRIDATOGedPlanDeClassementCritere)this.racine, codecrit, valcrit);
                    if (idBrancheParent != "")
                    {
                        branche = this.arbreWindev.trouvePremiereBranche(idBrancheParent, odaaid);
                    }
                    else
                    {
                        branche = this.arbreWindev.trouvePremiereBranche(odaaid);
                    }
                }
                if (branche == null)
                {
                    if (idBrancheParent != "")
                    {
                        branche = this.arbreWindev.trouveBranche(idBrancheParent);
                    }
                    else
                    {
                        BRIDATOGedPlanDeClassementCritere odaaid = this.trouvePDCCrit(piarbogedid, (BRIDATOGedPlanDeClassementCritere)this.racine, codecrit, valcrit);
                        branche = this.arbreWindev.trouvePremiereBranche(odaaid);
                    }
                }
            }
            return branche;
        }

        /// <summary>
        /// Path text of the branch GetBranche resolves, or "" when none.
        /// </summary>
        public string GetCheminArbre(long piarbogedid, long pidaaid, string idBrancheParent = "")
        {
            BRIDATOArbreWindev.BRIDATOBrancheArbre branche = this.GetBranche(piarbogedid, pidaaid, idBrancheParent);
            if (branche != null)
            {
                return branche.sCheminBranche;
            }
            return "";
        }

        /// <summary>
        /// Pre-order search that stops at the first node for which isArboGedIdInclue accepts the
        /// id, the given node included.
        /// </summary>
        public BRIDATOEnrArboged trouveArboged(long piarbogedid, BRIDATOEnrArboged arboged)
        {
            if (arboged.isArboGedIdInclue(piarbogedid))
                return arboged;
            if (arboged.fils != null)
            {
                foreach (BRIDATOEnrArboged child in arboged.fils)
                {
                    BRIDATOEnrArboged trouve = this.trouveArboged(piarbogedid, child);
                    if (trouve != null)
                        return trouve;
                }
            }
            return null;
        }

        /// <summary>
        /// Finds the branch id of a link (matched by link idId): among the children of idparent
        /// first, then across all branches. When trouveBranchesFils returns null the full list is
        /// searched once; "" means not found.
        /// </summary>
        public string recupIDfromdaaid(long piDaaID, string idparent)
        {
            BRIDATOArbreWindev.BRIDATOBrancheArbre[] tabbranches = this.arbreWindev.trouveBranchesFils(idparent);
            bool tout = false;
            if (tabbranches == null)
            {
                tout = true;
                tabbranches = this.arbreWindev.branches;
            }
            foreach (BRIDATOArbreWindev.BRIDATOBrancheArbre obj in tabbranches)
            {
                if (obj.data is BRIDATOEnrDoc_arbo_adr && ((BRIDATOEnrDoc_arbo_adr)obj.data).idId == piDaaID)
                {
                    return obj.id;
                }
            }
            if (!tout)
            {
                tabbranches = this.arbreWindev.branches;
                foreach (BRIDATOArbreWindev.BRIDATOBrancheArbre obj in tabbranches)
                {
                    if (obj.data is BRIDATOEnrDoc_arbo_adr && ((BRIDATOEnrDoc_arbo_adr)obj.data).idId == piDaaID)
                    {
                        return obj.id;
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Searches the folder tree first and, only when racine-like roots carry lost documents,
        /// falls back to those; the lost documents are reached only through a BRIDATOGedRacine.
        /// </summary>
        public BRIDATOEnrDoc_arbo_adr trouveDocument(long piDaaId, BRIDATOEnrArboged arboged)
        {
            var trouve = InternalTrouveDocument(piDaaId, arboged);
            if (trouve == null)
            {
                BRIDATOGedRacine racine = arboged as BRIDATOGedRacine;
                if (racine != null && racine.documentsPerdus != null)
                {
                    trouve = racine.documentsPerdus.Where(x => x.idId == piDaaId).FirstOrDefault();
                }
            }
            return trouve;
        }

        /// <summary>
        /// Depth-first search by link id: a node's own documents before its children, first match
        /// wins.
        /// </summary>
        private BRIDATOEnrDoc_arbo_adr InternalTrouveDocument(long piDaaId, BRIDATOEnrArboged arboged)
        {
            if (arboged.documents != null)
            {
                foreach (BRIDATOEnrDoc_arbo_adr da in arboged.documents)
                {
                    if (da.idId == piDaaId)
                        return da;
                }
            }
            if (arboged.fils != null)
            {
                foreach (BRIDATOEnrArboged child in arboged.fils)
                {
                    BRIDATOEnrDoc_arbo_adr trouve = this.InternalTrouveDocument(piDaaId, child);
                    if (trouve != null)
                        return trouve;
                }
            }
            return null;
        }

        /// <summary>
        /// A criteria node matches only when code, value and folder inclusion all agree; its folder
        /// object is returned, and the first match in pre-order wins.
        /// </summary>
        public BRIDATOEnrArboged trouveArboged(long piarbogedid, BRIDATOGedPlanDeClassementCritere pdccrit,
            string codecrit, string valcrit)
        {
            if (pdccrit.sCodeCritere == codecrit && pdccrit.sValeurCritere == valcrit && pdccrit.arboged.isArboGedIdInclue(piarbogedid))
                return pdccrit.arboged;
            if (pdccrit.fils != null)
            {
                foreach (BRIDATOGedPlanDeClassementCritere child in pdccrit.fils)
                {
                    BRIDATOEnrArboged trouve = this.trouveArboged(piarbogedid, child, codecrit, valcrit);
                    if (trouve != null)
                        return trouve;
                }
            }
            return null;
        }

        /// <summary>
        /// Same match as the previous method, returning the criteria node itself so its branch can
        /// be located.
        /// </summary>
        public BRIDATOGedPlanDeClassementCritere trouvePDCCrit(long piarbogedid, BRIDATOGedPlanDeClassementCritere pdccrit,
            string codecrit, string valcrit)
        {
            if (pdccrit.sCodeCritere == codecrit && pdccrit.sValeurCritere == valcrit && pdccrit.arboged.isArboGedIdInclue(piarbogedid))
                return pdccrit;
            if (pdccrit.fils != null)
            {
                foreach (BRIDATOGedPlanDeClassementCritere child in pdccrit.fils)
                {
                    BRIDATOGedPlanDeClassementCritere trouve = this.trouvePDCCrit(piarbogedid, child, codecrit, valcrit);
                    if (trouve != null)
                        return trouve;
                }
            }
            return null;
        }

        /// <summary>
        /// With both codecrit and valcrit empty, the documents of every node are searched;
        /// otherwise only nodes with exactly that code and value are, although the walk still
        /// descends through all children.
        /// </summary>
        public BRIDATOEnrDoc_arbo_adr trouveDocument(long piDaaId, BRIDATOGedPlanDeClassementCritere pdccrit,
            string codecrit = "", string valcrit = "")
        {
            if (codecrit == "" && valcrit == "")
            {
                if (pdccrit.documents != null)
                {
                    foreach (BRIDATOEnrDoc_arbo_adr da in pdccrit.documents)
                    {
                        if (da.idId == piDaaId)
                            return da;
                    }
                }
            }
            else
            {
                if (pdccrit.sCodeCritere == codecrit && pdccrit.sValeurCritere == valcrit)
                {
                    if (pdccrit.documents != null)
                    {
                        foreach (BRIDATOEnrDoc_arbo_adr da in pdccrit.documents)
                        {
                            if (da.idId == piDaaId)
                                return da;
                        }
                    }
                }
            }
            if (pdccrit.fils != null)
            {
                foreach (BRIDATOGedPlanDeClassementCritere child in pdccrit.fils)
                {
                    BRIDATOEnrDoc_arbo_adr trouve = this.trouveDocument(piDaaId, child, codecrit, valcrit);
                    if (trouve != null)
                        return trouve;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the documents of a branch: those already loaded on the node when documents are
        /// shown, else fresh ones from the server stored back onto the node, then linked to their
        /// folder. Document leaves, e-mail, deposit and criterion nodes with an empty code give
        /// null, as does an empty result.
        /// </summary>
        public BRIDATOEnrDoc_arbo_adr[] getListeDocumentsBranche(string idBranche)
        {
            Trace("Methode getListeDocumentsBranche de la branche : " + idBranche + "");
            // These locals shadow the fields of the same names, so this method leaves the current
            // selection untouched.
            BRIDATOEnrArboged arbogedencours = null;
            BRIDATOEnrDoc_arbo_adr[] tabdocuments = null;
            try
            {
                BRIDATOArbreWindev.BRIDATOBrancheArbre brancheencours = this.arbreWindev.trouveBranche(idBranche);
                if (brancheencours == null)
                    return null;
                switch (brancheencours.iType)
                {
                    case _TYPE_ARBOGED:
                        arbogedencours = (BRIDATOEnrArboged)brancheencours.data;
                        if (this.paramPDC.bAvecDocuments && arbogedencours.documents != null)
                        {
                            tabdocuments = arbogedencours.documents;
                            // An empty array already loaded on the node gives null rather than an
                            // empty result, matching the final check below.
                            if (tabdocuments.Length == 0)
                                return null;
                            return tabdocuments;
                        }
                        break;
                    case _TYPE_DOCARBO:
                        return tabdocuments;
                    case _TYPE_PDCCRITERE:
                        arbogedencours = ((BRIDATOGedPlanDeClassementCritere)brancheencours.data).arboged;
                        if (((BRIDATOGedPlanDeClassementCritere)brancheencours.data).sCodeCritere == "")
                        {
                            return null;
                        }
                        if (this.paramPDC.bAvecDocuments && ((BRIDATOGedPlanDeClassementCritere)brancheencours.data).documents != null)
                        {
                            tabdocuments = ((BRIDATOGedPlanDeClassementCritere)brancheencours.data).documents;
                            if (tabdocuments.Length == 0)
                                return null;
                            return tabdocuments;
                        }
                        break;
                    case _TYPE_DOCLOST:
                        arbogedencours = (BRIDATOEnrArboged)brancheencours.data;
                        if (this.paramPDC.bAvecDocuments && arbogedencours.documents != null)
                        {
                            tabdocuments = arbogedencours.documents;
                            if (tabdocuments.Length == 0)
                                return null;
                            return arbogedencours.documents;
                        }
                        break;
                    default:
                        return tabdocuments;
                }
                // Reached only when documents are not shown in the tree or the node has no loaded
                // array; server results are stored on the node so that later edits find them.
                paramPDC.filtreGed.Criteres = true;
                switch (brancheencours.iType)
                {
                    case _TYPE_ARBOGED:
                        tabdocuments = this.metierGed.recupereListeDocument(this.adresseencours.idId, arbogedencours, this.paramPDC.filtreGed, this.paramPDC.bArchive);
                        ((BRIDATOEnrArboged)brancheencours.data).documents = tabdocuments;
                        break;
                    case _TYPE_DOCLOST:
                        tabdocuments = this.metierGed.recupereListeDocumentPerdus(this.adresseencours.idId, this.paramPDC);
                        ((BRIDATOEnrArboged)brancheencours.data).documents = tabdocuments;
                        ((BRIDATOGedRacine)this.racine).documentsPerdus = tabdocuments;
                        break;
                    default:
                        tabdocuments = this.metierGed.recupereListeDocument(this.adresseencours.idId, (BRIDATOGedPlanDeClassementCritere)brancheencours.data, this.paramPDC.filtreGed, this.paramPDC.bArchive);
                        ((BRIDATOGedPlanDeClassementCritere)brancheencours.data).documents = tabdocuments;
                        break;
                }
            }
            catch (Exception )
            {

            }

            // For criterion nodes arbogedencours is the node's folder, so every document gets the
            // folder rather than the criterion node.
            if (tabdocuments != null && arbogedencours != null)
            {
                this.metierGed.affecteArbogedAuxDocuments(tabdocuments, arbogedencours);
            }

            if (tabdocuments == null || tabdocuments.Length == 0)
                return null;
            return tabdocuments;
        }

        /// <summary>
        /// Resolves a branch id into the current selection and returns its _TYPE_* code, or 0 for
        /// anything unrecognised. psindex must name an existing branch, as its data is read without
        /// a null check.
        /// </summary>
        public int getfromIndex(string psindex)
        {
            BRIDATOArbreWindev.BRIDATOBrancheArbre brancheencours = this.arbreWindev.trouveBranche(psindex);
            this.brancheencours = brancheencours;
            this.monObjIndexEnCours = brancheencours.data;
            // The lost-documents marker is tested before the general folder type it derives from;
            // otherwise it would be reported as _TYPE_ARBOGED.
            if (this.monObjIndexEnCours is BRIDATOEnrArbogedLost)
            {
                this.arbogedencours = (BRIDATOEnrArboged)this.monObjIndexEnCours;
                return _TYPE_DOCLOST;
            }
            // For a document leaf, the current folder is its parent branch's object, taken from
            // the criterion node's arboged when the tree is a criteria tree.
            if (this.monObjIndexEnCours is BRIDATOEnrDoc_arbo_adr)
            {
                object Parent = this.arbreWindev.GetObjetParent(psindex);
                if (Parent is BRIDATOEnrArboged)
                {
                    this.arbogedencours = (BRIDATOEnrArboged)Parent;
                }
                else
                {
                    this.arbogedencours = ((BRIDATOGedPlanDeClassementCritere)Parent).arboged;
                }
                return _TYPE_DOCARBO;
            }
            // iGed folders are recognised by the branch type code rather than the object type.
            // Branch "1", the iGed root, holds an ACDiGedRacine whose arboiged is used; other iGed
            // branches hold the folder directly.
            if (this.monObjIndexEnCours is BRIDATOEnrArboged && brancheencours.iType == _TYPE_IGED)
            {
                if (psindex == "1")
                {
                    this.arboigedencours = ((ACDiGedRacine)this.monObjIndexEnCours).arboiged;
                }
                else
                {
                    this.arboigedencours = (BRIDATOArboiGed)this.monObjIndexEnCours;

                }
                return _TYPE_IGED;
            }
            if (this.monObjIndexEnCours is BRIDATOEnrArboged)
            {
                this.arbogedencours = (BRIDATOEnrArboged)this.monObjIndexEnCours;
                return _TYPE_ARBOGED;
            }
            if (this.monObjIndexEnCours is BRIDATOGedPlanDeClassementCritere)
            {
                this.arbogedencours = ((BRIDATOGedPlanDeClassementCritere)this.monObjIndexEnCours).arboged;
                return _TYPE_PDCCRITERE;
            }
            if (this.monObjIndexEnCours is BRIDATOGedRacineEmail)
            {
                this.arbogedencours = null;
                return _TYPE_EMAIL;
            }
            if (this.monObjIndexEnCours is BRIDATOGedRacineIDepot)
            {
                this.arbogedencours = null;
                return _TYPE_IDEPOT;
            }
            brancheencours = null;
            this.arbogedencours = null;
            this.arboigedencours = null;
            return 0;
        }

        /// <summary>
        /// Unchecked casts of the object last resolved by getfromIndex: getDocumentIndex fits
        /// _TYPE_DOCARBO, getArbogedIndex fits _TYPE_ARBOGED, _TYPE_DOCLOST and _TYPE_IGED, and
        /// getArbogedCritereIndex fits _TYPE_PDCCRITERE; other combinations raise
        /// InvalidCastException.
        /// </summary>
        public BRIDATOEnrDoc_arbo_adr getDocumentIndex()
        {
            return (BRIDATOEnrDoc_arbo_adr)this.monObjIndexEnCours;
        }

        public BRIDATOEnrArboged getArbogedIndex()
        {
            return (BRIDATOEnrArboged)this.monObjIndexEnCours;
        }

        public BRIDATOGedPlanDeClassementCritere getArbogedCritereIndex()
        {
            return (BRIDATOGedPlanDeClassementCritere)this.monObjIndexEnCours;
        }

        /// <summary>
        /// Returns 0 when no folder matches the full path for that address.
        /// </summary>
        public long getArbogedIdFromLibelle(string libelle, long adrid)
        {
            return metierGed.RecupererArbogedDepuisCheminComplet(libelle, adrid)?.idId ?? 0;
        }

        /// <summary>
        /// Replaces metierGedVue with a fresh instance on the same connection; later view and iGed
        /// calls go through it.
        /// </summary>
        public void RechargerPlanDeClassementiGed()
        {
            this.metierGedVue = new BRIDATOMetierGedVue(cnx);
        }

        /// <summary>
        /// Loads the iGed hierarchy of one address, rebuilds the tree from it and makes it racine.
        /// </summary>
        public BRIDATOGedRacine getPlanDeClassementDossieriGed(long iadrid)
        {
            ACDiGedRacine oPlanDeClassement = metierGedVue.recuperePlanDeClassementDossieriGed(iadrid, paramPDC);
            this.arbreWindev.razArbre();
            this.TransformeArborescenceEnArbre("", oPlanDeClassement);
            this.racine = oPlanDeClassement;
            return oPlanDeClassement;
        }

        /// <summary>
        /// A view without a hierarchy leaves the previous branches in place but sets racine to
        /// null, so the edit methods then do nothing until the next load.
        /// </summary>
        public BRIDATOGedRacine getPlanDeClassementVueiGed(long idvue)
        {
            ACDiGedRacine oPlanDeClassement = metierGedVue.recuperePlanDeClassementiGed(idvue);
            if (oPlanDeClassement != null)
            {
                this.arbreWindev.razArbre();
                this.TransformeArborescenceEnArbre("", oPlanDeClassement);
            }
            this.racine = oPlanDeClassement;
            return oPlanDeClassement;
        }

        public long creerVue(string nomvue)
        {
            return metierGedVue.creeVue(nomvue);
        }

        /// <summary>
        /// Returns 0 without calling the server when the name or genre code is null or empty.
        /// </summary>
        public long creerVueAutomatique(string nomvue, string genrecode)
        {
            if(!string.IsNullOrEmpty(nomvue) && !string.IsNullOrEmpty(genrecode))
            {
                return metierGedVue.creeVueAutomatique(nomvue,genrecode);
            }
            return 0;
        }

        public bool affecteGenresVue(long idvue, string[] genrescodes)
        {
            return metierGedVue.affecteGenresVue(idvue, genrescodes);
        }

        /// <summary>
        /// With a parent, the parent id's text is used as a branch id; that branch is selected and
        /// the id of the folder it holds is sent, which may differ from idarboigedparent. The
        /// branch must exist, as its data is read directly.
        /// </summary>
        public long creePlanDeClassementiGed(string nom, long idvue, long idarboigedparent = 0)
        {
            if (idarboigedparent != 0)
            {
                BRIDATOArbreWindev.BRIDATOBrancheArbre branche = this.GetBrancheParent(idarboigedparent.ToString());
                BRIDATOEnrArboged parent = (BRIDATOEnrArboged)branche.data;
                SelectBranche(branche);
                return metierGedVue.creePlanDeClassementiGed(nom, idvue, parent.idId);
            }
            return metierGedVue.creePlanDeClassementiGed(nom, idvue, idarboigedparent);
        }

        public bool supprimePlanDeClassementiGed(long arboigedid)
        {
            return metierGedVue.supprimePlanDeClassementiGed(arboigedid);
        }

        public bool supprimeVue(long idvue)
        {
            return metierGedVue.supprimeVue(idvue);
        }

        public bool renommePlanDeClassementiGed(long arboigedid, string nom)
        {
            return metierGedVue.renommePlanDeClassementiGed(arboigedid, nom);
        }

        public bool affectePlanDeClassementiGed(long idvue, long arboigedid, long arbogedid, bool avecfils)
        {
            return metierGedVue.affectePlanDeClassementiGed(idvue, arboigedid, arbogedid, avecfils);
        }

        public bool supprimerAffectationPlanDeClassementiGed(long arboigedid, long arbogedid)
        {
            return metierGedVue.supprimerAffectationPlanDeClassementiGed(arboigedid, arbogedid);
        }

        /// <summary>
        /// Shared pattern of the online-document methods: clear the last message, create the
        /// service object on first use, call it, and on any exception keep the extracted error
        /// codes and the message and return the failure value (false here).
        /// </summary>
        public bool LibererDocument(long daaId)
        {
            try
            {
                errDernierMessageErreur = "";
                if (metierGedSharepoint == null)
                {
                    metierGedSharepoint = new BRIDATOMetierGedSharepoint(cnx);
                }
                return metierGedSharepoint.libereDocument(daaId);
            }
            catch (Exception e)
            {
                CodesErreursSharePoint = metierGedSharepoint.RecupererCodesErreurGraph(e);
                errDernierMessageErreur = e.Message;
                return false;
            }
        }
        /// <summary>
        /// Written through the out argument of RecupererLienDocumentEnLigne and
        /// RecupererLienLancementApplication, so it reflects the most recent of those calls.
        /// </summary>
        bool _erreurRecupererLienEstUnBlob = false;
        public bool ErreurRecupererLienEstUnBlob { get { return _erreurRecupererLienEstUnBlob; } }
        public long PartagerDocumentEnLigne(long daaId)
        {
            try
            {
                errDernierMessageErreur = "";
                if (metierGedSharepoint == null)
                {
                    metierGedSharepoint = new BRIDATOMetierGedSharepoint(cnx);
                }
                // Returns the idId of the object the send produces, or 0 on failure.
                return metierGedSharepoint.EnvoyerDocument(daaId).idId;
            }
            catch (Exception e)
            {
                CodesErreursSharePoint = metierGedSharepoint.RecupererCodesErreurGraph(e);
                errDernierMessageErreur = e.Message;
                return 0;
            }
        }

        public string RecupererLienDocumentEnLigne(long daaId, BRIDATOEnumSharepointUrlAction action)
        {
            try
            {
                errDernierMessageErreur = "";
                if (metierGedSharepoint == null)
                {
                    metierGedSharepoint = new BRIDATOMetierGedSharepoint(cnx);
                }
                return metierGedSharepoint.RecupererLienDocumentEnLigne(daaId, action, out _erreurRecupererLienEstUnBlob);
            }
            catch (Exception e)
            {
                CodesErreursSharePoint = metierGedSharepoint.RecupererCodesErreurGraph(e);
                errDernierMessageErreur = e.Message;
                return "";
            }
        }

        public string RecupererLienLancementApplication(long daaId)
        {
            try
            {
                errDernierMessageErreur = "";
                if (metierGedSharepoint == null)
                {
                    metierGedSharepoint = new BRIDATOMetierGedSharepoint(cnx);
                }
                return metierGedSharepoint.RecupererLienLancementApplication(daaId, out _erreurRecupererLienEstUnBlob);
            }
            catch (Exception e)
            {
                CodesErreursSharePoint = metierGedSharepoint.RecupererCodesErreurGraph(e);
                errDernierMessageErreur = e.Message;
                return "";
            }
        }

        public bool RecupererDocumentEnLigne(long daaId, bool force)
        {
            try
            {
                errDernierMessageErreur = "";
                if (metierGedSharepoint == null)
                {
                    metierGedSharepoint = new BRIDATOMetierGedSharepoint(cnx);
                }
                metierGedSharepoint.RecupererDocumentDepuisSharepoint(daaId, force);
                return true;
            }
            catch (Exception e)
            {
                CodesErreursSharePoint = metierGedSharepoint.RecupererCodesErreurGraph(e);
                errDernierMessageErreur = e.Message;
                return false;
            }
        }

        public bool SupprimerDossierPartageEnLigne()
        {
            try
            {
                errDernierMessageErreur = "";
                if (metierGedSharepoint == null)
                {
                    metierGedSharepoint = new BRIDATOMetierGedSharepoint(cnx);
                }
                metierGedSharepoint.SupprimerDossier();
                return true;
            }
            catch (Exception e)
            {
                CodesErreursSharePoint = metierGedSharepoint.RecupererCodesErreurGraph(e);
                errDernierMessageErreur = e.Message;
                return false;
            }
        }

        /// <summary>
        /// On failure only the message is kept and null returned; CodesErreursSharePoint is left as
        /// it was.
        /// </summary>
        public BRIDATOGedConfigurationSharepoint VerifierConfiguration(string idClient, string cleSecrete, string idLocataire, string nomDomaine, string nomSite)
        {
            try
            {
                errDernierMessageErreur = "";
                if (metierGedSharepoint == null)
                {
                    metierGedSharepoint = new BRIDATOMetierGedSharepoint(cnx);
                }
                return metierGedSharepoint.VerifierConfiguration(idClient, cleSecrete, idLocataire, nomDomaine, nomSite);
            }
            catch (Exception e)
            {
                errDernierMessageErreur = e.Message;
                return null;
            }
        }

        public BRIDATOGedPermissionSharepoint[] RecupererPermissions(long daaId)
        {
            try
            {
                errDernierMessageErreur = "";
                if (metierGedSharepoint == null)
                {
                    metierGedSharepoint = new BRIDATOMetierGedSharepoint(cnx);
                }
                return metierGedSharepoint.RecupererPermissions(daaId);
            }
            catch (Exception e)
            {
                CodesErreursSharePoint = metierGedSharepoint.RecupererCodesErreurGraph(e);
                errDernierMessageErreur = e.Message;
                return null;
            }
        }

        public BRIDATOGedPermissionSharepoint[] AjouterPermission(long daaId, string[] mails, BRIDATOEnumSharepointRole role, bool envoiMail = false, string message = null)
        {
            try
            {
                errDernierMessageErreur = "";
                if (metierGedSharepoint == null)
                {
                    metierGedSharepoint = new BRIDATOMetierGedSharepoint(cnx);
                }
                // An empty message is passed on as null, so "" and null behave the same for
                // callers.
                return metierGedSharepoint.AjouterPermissions(daaId, mails, role, envoiMail, message == "" ? null : message);
            }
            catch (Exception e)
            {
                CodesErreursSharePoint = metierGedSharepoint.RecupererCodesErreurGraph(e);
                errDernierMessageErreur = e.Message;
                return null;
            }
        }

        public bool SupprimerPermissions(long daaId, string permissionId)
        {
            try
            {
                errDernierMessageErreur = "";
                if (metierGedSharepoint == null)
                {
                    metierGedSharepoint = new BRIDATOMetierGedSharepoint(cnx);
                }
                metierGedSharepoint.SupprimerPermissions(daaId, permissionId);
                return true;
            }
            catch (Exception e)
            {
                CodesErreursSharePoint = metierGedSharepoint.RecupererCodesErreurGraph(e);
                errDernierMessageErreur = e.Message;
                return false;
            }
        }

        public BRIDATOGedPermissionSharepoint CreerLienPartage(long daaId, BRIDATOEnumSharepointUrlAction action, BRIDATOEnumSharepointScope scope, string dateExpiration)
        {
            try
            {
                errDernierMessageErreur = "";
                if (metierGedSharepoint == null)
                {
                    metierGedSharepoint = new BRIDATOMetierGedSharepoint(cnx);
                }
                // The expiry is passed as text and turned into a nullable date by the shared date
                // helper before the call.
                return metierGedSharepoint.CreerLienPartage(daaId, action, scope, BRIDATO.Util.BRIDATODate.DateChaineVersDateTimeNullable(dateExpiration));
            }
            catch (Exception e)
            {
                CodesErreursSharePoint = metierGedSharepoint.RecupererCodesErreurGraph(e);
                errDernierMessageErreur = e.Message;
                return null;
            }
        }

        /// <summary>
        /// Reports through its return value: "" on success, the exception message on failure, with
        /// no exception escaping.
        /// </summary>
        public static string DecrypterBlob(string fichierCrypt, string fichierResultat)
        {
            try
            {
                BRIDATO.Util.BRIDATOFile.DecrypteDezip(new FileInfo(fichierCrypt), new FileInfo(fichierResultat));
            }
            catch (Exception e)
            {
                return e.Message;
            }
            return string.Empty;
        }

        /// <summary>
        /// CrypteZip returns an intermediate file, which is copied over fichierResultat
        /// (overwriting it) and deleted in the finally block whether or not the copy worked. The
        /// result is "" on success, else the exception message.
        /// </summary>
        public static string CrypterBlob(string fichierCrypt, string fichierResultat)
        {
            FileInfo cryptedFile = null;
            try
            {
                cryptedFile = BRIDATO.Util.BRIDATOFile.CrypteZip(new FileInfo(fichierCrypt));
                cryptedFile.CopyTo(fichierResultat, true);
            }
            catch (Exception e)
            {
                return e.Message;
            }
            finally
            {
                if (cryptedFile != null && cryptedFile.Exists)
                {
                    cryptedFile.Delete();
                }
            }
            return string.Empty;
        }
    }
}
