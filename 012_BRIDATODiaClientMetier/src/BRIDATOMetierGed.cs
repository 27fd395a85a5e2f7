using System.Collections.Generic;
using System.Linq;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Gestion.GED.Filtre;
using BRIDATO.DiaClient.Gestion.GED.Modele;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Objet métier de la GED d'un dossier client : plans de classement (arborescences), documents et leurs
    /// comptes, libellés et conditions SQL des filtres. Lit seulement : rien n'est écrit en base.
    /// </summary>
    public partial class BRIDATOMetierGed
    {
        private readonly BRIDATOBddDiaClientCnx cnx;
        // Kept between calls: it caches the general plan (ADR_ID = 0) and the current file's own folders
        private readonly BRIDATOTableArboged tableArboged;
        private BRIDATOTableArboged tableArbogedArchive;

        public BRIDATOMetierGed(BRIDATOBddDiaClientCnx cnx)
        {
            this.cnx = cnx;
            tableArboged = new BRIDATOTableArboged(cnx);
        }

        /// <summary>
        /// Dossier client courant ; le changer vide le cache des plans propres au dossier précédent
        /// </summary>
        public BRIDATOEnrAdresse adresseEnCours
        {
            get { return tableArboged.adresseEnCours; }
            set
            {
                tableArboged.adresseEnCours = value;
                if (tableArbogedArchive != null)
                    tableArbogedArchive.adresseEnCours = value;
            }
        }

        private BRIDATOTableArboged table(bool archive)
        {
            if (!archive)
                return tableArboged;
            if (tableArbogedArchive == null)
                tableArbogedArchive = new BRIDATOTableArboged(cnx, true) { adresseEnCours = tableArboged.adresseEnCours };
            return tableArbogedArchive;
        }

        private BRIDATOTableDoc_arbo_adr tableDocuments(bool archive)
        {
            return archive ? new BRIDATOTableDoc_arbo_adr_Archive(cnx) : new BRIDATOTableDoc_arbo_adr(cnx);
        }

        #region Filtres
        /// <summary>
        /// Libellé lisible du filtre de documents ("Aucun filtre" sans rien)
        /// </summary>
        public string getLibelleFiltreDocument(BRIDATOGedFiltre filtre)
        {
            return filtre == null ? "Aucun filtre" : filtre.calculLibelle();
        }

        /// <summary>
        /// Libellé des critères de plan de classement : "CODE=valeur OU CODE=valeur" ("aucun filtre" sans critère)
        /// </summary>
        public string getLibelleFiltrePlanDeClassement(BRIDATOGedFiltreCriterePlanDeClassement filtre)
        {
            return filtre == null ? "aucun filtre" : filtre.calculLibelle();
        }

        /// <summary>
        /// Condition SQL " AND DOC_ARBO_ADR.ARBOGED_ID IN (...)" du filtre sur plans (sous-plans lus en base) ; "" sans plan
        /// </summary>
        public string getConditionSQlFromFiltrePDC(BRIDATOGedFiltrePlanDeClassement filtre)
        {
            return filtre == null ? "" : filtre.getConditionSQL(cnx);
        }
        #endregion

        #region Plans de classement
        /// <summary>
        /// Plan de classement du dossier (avec documents si param.bAvecDocuments). Les documents rangés sur des
        /// plans inconnus ou hors du genre du dossier sont sortis de l'arbre dans documentsPerdus / iNbDocumentsPerdus.
        /// </summary>
        public BRIDATOGedRacine recuperePlanDeClassementDossier(long adrId, BRIDATOGedParamPlanDeClassement param)
        {
            BRIDATOGedRacine racine = table(param?.bArchive == true).RecupererPlanDeClassementDossier(adrId, param);
            BRIDATOGedRacineDocumentsPerdus perdus = racine.fils?.OfType<BRIDATOGedRacineDocumentsPerdus>().FirstOrDefault();
            if (perdus != null)
            {
                racine.fils = racine.fils.Where(f => !ReferenceEquals(f, perdus)).ToArray();
                racine.documentsPerdus = perdus.documents ?? new BRIDATOEnrDoc_arbo_adr[0];
                racine.iNbDocumentsPerdus = racine.documentsPerdus.Length;
            }
            return racine;
        }

        /// <summary>
        /// Plan du dossier regroupé par valeur de critère de document
        /// </summary>
        public BRIDATOGedPlanDeClassementCritere recuperePlanDeClassementDossierCriteres(long adrId, BRIDATOGedParamPlanDeClassementCritere param)
        {
            return table(param?.paramGed?.bArchive == true).recupPlanDeClassementDossierCriteres(adrId, param);
        }

        /// <summary>
        /// Plan général complet d'un genre ("" : tous les genres), avec les nombres de documents, trié par libellé
        /// </summary>
        public BRIDATOEnrArboged recuperePlanDeClassementComplet(string codeGenre)
        {
            return tableArboged.recupPlanDeClassementComplet(codeGenre ?? "");
        }

        public BRIDATOEnrArboged recuperePlanDeClassementComplet(string[] codesGenre)
        {
            return tableArboged.recupPlanDeClassementComplet(codesGenre ?? new string[0]);
        }

        /// <summary>
        /// Plan général d'un genre ("" : tous) sans compter les documents ni garder les plans système du premier niveau
        /// </summary>
        public BRIDATOEnrArboged recuperePlanDeClassementSansNbDoc(string codeGenre)
        {
            return tableArboged.recupPlanDeClassementCompletSansNbDoc(string.IsNullOrEmpty(codeGenre) ? new string[0] : new[] { codeGenre });
        }

        /// <summary>
        /// Plan général et plans propres à chaque dossier, tous genres
        /// </summary>
        public BRIDATOEnrArboged recuperePlanDeClassementCompletavecPropresauDossiers()
        {
            return tableArboged.recupPlanDeClassementCompletavecPropresauDossiers();
        }

        /// <summary>
        /// Un plan de classement lu en base ; null s'il n'existe pas
        /// </summary>
        public BRIDATOEnrArboged recuperePlanDeClassement(long arbogedId)
        {
            BRIDATOTableArboged t = new BRIDATOTableArboged(cnx);
            return t.SelectUnEnregistrement(arbogedId);
        }

        /// <summary>
        /// Plan désigné par le chemin de ses libellés ("Fiscal\TVA", séparateur \ ou /), parmi les plans généraux et
        /// ceux du dossier ; null si un niveau manque
        /// </summary>
        public BRIDATOEnrArboged RecupererArbogedDepuisCheminComplet(string chemin, long adrId)
        {
            if (string.IsNullOrWhiteSpace(chemin))
                return null;
            BRIDATOTableArboged t = new BRIDATOTableArboged(cnx) { bRecuperesLesValeursDesTablesLies = false };
            BRIDATOChaineSQL sql = new BRIDATOChaineSQL(cnx);
            BRIDATOEnrArboged trouve = null;
            long idParent = 0;
            foreach (string libelle in chemin.Split('\\', '/').Select(s => s.Trim()).Where(s => s != ""))
            {
                t.SQLSelectEnregistrements($"ARBOGED_ID_PARENT = {idParent} AND (ADR_ID = 0 OR ADR_ID = {adrId}) AND ARBOGED_LIBELLE = {sql.Quote(libelle)}", "ADR_ID DESC, ARBOGED_ID");
                trouve = t.enregistrements.FirstOrDefault();
                if (trouve == null)
                    return null;
                idParent = trouve.idId;
            }
            return trouve;
        }
        #endregion

        #region Documents
        /// <summary>
        /// Documents du dossier selon le filtre (dernières versions seulement)
        /// </summary>
        public BRIDATOEnrDoc_arbo_adr[] recupereListeDocument(long adrId, BRIDATOGedFiltre filtre, BRIDATOGedParamPlanDeClassement param)
        {
            return tableDocuments(param?.bArchive == true).recupListeDocuments(adrId, filtre);
        }

        /// <summary>
        /// Documents du dossier rangés dans ce plan (ou ses sous-plans invisibles, qu'il absorbe)
        /// </summary>
        public BRIDATOEnrDoc_arbo_adr[] recupereListeDocument(long adrId, BRIDATOEnrArboged arboged, BRIDATOGedFiltre filtre, bool archive)
        {
            return tableDocuments(archive).recupListeDocuments(adrId, filtre)
                .Where(d => arboged.isArboGedIdInclue(d.idArboged)).ToArray();
        }

        /// <summary>
        /// Documents du dossier rangés dans le plan du nœud et portant son critère (code et valeur) ; un document sans
        /// critère compte pour le code "&lt;AUCUN&gt;" et la valeur ""
        /// </summary>
        public BRIDATOEnrDoc_arbo_adr[] recupereListeDocument(long adrId, BRIDATOGedPlanDeClassementCritere pdc, BRIDATOGedFiltre filtre, bool archive)
        {
            if (filtre != null)
                filtre.Criteres = true;
            return tableDocuments(archive).recupListeDocuments(adrId, filtre)
                .Where(d => pdc.arboged.isArboGedIdInclue(d.idArboged) && porteCritere(d, pdc.sCodeCritere, pdc.sValeurCritere)).ToArray();
        }

        private static bool porteCritere(BRIDATOEnrDoc_arbo_adr document, string code, string valeur)
        {
            if (document.criteres == null || document.criteres.Length == 0)
                return code == "<AUCUN>" && string.IsNullOrEmpty(valeur);
            return document.criteres.Any(c => (c.oCritged?.sCode ?? "<AUCUN>") == code && (c.sValeur ?? "") == (valeur ?? ""));
        }

        /// <summary>
        /// Documents du dossier rangés sur des plans inconnus ou hors de son genre
        /// </summary>
        public BRIDATOEnrDoc_arbo_adr[] recupereListeDocumentPerdus(long adrId, BRIDATOGedParamPlanDeClassement param)
        {
            bool avecDocuments = param.bAvecDocuments;
            try
            {
                param.bAvecDocuments = true;
                return recuperePlanDeClassementDossier(adrId, param).documentsPerdus ?? new BRIDATOEnrDoc_arbo_adr[0];
            }
            finally
            {
                param.bAvecDocuments = avecDocuments;
            }
        }

        /// <summary>
        /// Documents donnés par leurs DAA_ID
        /// </summary>
        public BRIDATOEnrDoc_arbo_adr[] recupereDocuments(long[] daaIds, BRIDATOGedFiltre filtre)
        {
            if (daaIds == null || daaIds.Length == 0)
                return new BRIDATOEnrDoc_arbo_adr[0];
            return new BRIDATOTableDoc_arbo_adr(cnx).recupDocuments(daaIds, filtre);
        }

        /// <summary>
        /// Un document par son DAA_ID ; null s'il est écarté par le filtre, inexistant ou inaccessible
        /// </summary>
        public BRIDATOEnrDoc_arbo_adr RecupererDocument(long daaId, BRIDATOGedFiltre filtre)
        {
            try
            {
                return new BRIDATOTableDoc_arbo_adr(cnx).recupDocument(daaId, filtre);
            }
            catch (BRIDATOTableDoc_arbo_adr.BRIDATOExceptionGedDocumentInaccessible)
            {
                return null;
            }
        }

        /// <summary>
        /// Rattache chaque document au plan de l'arbre donné qui le range (lui-même ou un sous-plan invisible)
        /// </summary>
        public void affecteArbogedAuxDocuments(BRIDATOEnrDoc_arbo_adr[] documents, BRIDATOEnrArboged arboged)
        {
            if (documents == null || arboged == null)
                return;
            foreach (BRIDATOEnrDoc_arbo_adr document in documents)
            {
                document.oArboged = BRIDATOTableArboged.trouvePDCDansArbo(document.idArboged, arboged) ?? arboged;
            }
        }
        #endregion
    }
}
