using System;
using System.Collections.Generic;
using System.Linq;
using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Critères des documents de la GED (table DOC_CRIT, variante DOC_CRIT_ARCHIVE). Les lectures rejoignent le
    /// rangement du document (DOC_ARBO_ADR), le document (DOCUMENT) et la définition du critère (CRITGED) : c'est
    /// la table que BRIDATOTableDoc_arbo_adr interroge quand le filtre GED porte sur des critères (conditions sur
    /// DOC_CRIT). Un filtre plein texte passe à la variante Memo, qui rejoint aussi DOC_MEMO. Un document qui a
    /// plusieurs critères revient sur plusieurs lignes : les documents sont rendus une fois chacun.
    /// </summary>
    [
        BRIDATOAttributSecuriteDiaClient(BRIDATOSecuriteDiaClient.Adresse, "ADR_ID"),
        BRIDATOAttributSecuriteDocDiffusable
    ]
    internal class BRIDATOTableDoc_crit : BRIDATOTable<BRIDATOEnrDoc_crit>
    {
        public BRIDATOTableDoc_crit(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        }

        internal BRIDATOTableDoc_crit(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrDoc_crit);
        }

        #region Outils

        /// <summary>
        /// Le filtre plein texte lit DOC_MEMO : il passe à la variante Memo (sauf si on y est déjà)
        /// </summary>
        private bool isPourTableMemo(BRIDATOGedFiltre filtreGed)
        {
            return filtreGed != null && filtreGed.isFiltreFullText()
                && (GetType() == typeof(BRIDATOTableDoc_crit) || GetType() == typeof(BRIDATOTableDoc_crit_Archive));
        }

        private BRIDATOTableDoc_crit tableMemo()
        {
            return shema.isModeArchive() ? new BRIDATOTableDoc_critMemo_Archive(cnx) : new BRIDATOTableDoc_critMemo(cnx, false);
        }

        /// <summary>
        /// Documents courants (hors anciennes versions) du dossier, restreints par le filtre
        /// </summary>
        private string conditionDossier(long iAdrId, BRIDATOGedFiltre filtreGed)
        {
            string conditionSQL = "DOC_ARBO_ADR.ADR_ID=" + iAdrId.ToString() + " AND DOC_ARBO_ADR.DAA_ID_VERSIONNING=0";
            if (filtreGed != null)
            {
                conditionSQL += filtreGed.getConditionSQL(cnx);
            }
            return conditionSQL;
        }

        /// <summary>
        /// Les documents des critères lus, chacun une fois (le premier lu), sans ceux dont le document manque
        /// </summary>
        private BRIDATOEnrDoc_arbo_adr[] documentsDistincts(IEnumerable<BRIDATOEnrDoc_crit> criteres)
        {
            return criteres.Select(T => T.oDoc_arbo_adr)
                .Where(T => T != null && T.oDocument != null)
                .GroupBy(T => T.idId)
                .Select(T => T.First())
                .ToArray();
        }

        /// <summary>
        /// Nom physique courant d'une table jointe (archive ou non)
        /// </summary>
        private string nomTableJointe(string sNomTableBase)
        {
            BRIDATOAttributTableBdd table = shema.tabTables.FirstOrDefault(T => string.Equals(T.sNomTableBase, sNomTableBase, StringComparison.OrdinalIgnoreCase));
            return table != null ? table._sNomTable : sNomTableBase;
        }

        #endregion

        #region Plans de classement et comptages

        /// <summary>
        /// Plans de classement des documents courants du dossier qui répondent au filtre
        /// </summary>
        public long[] recupPlanDeClassementUtilise(long iAdrId, BRIDATOGedFiltre filtreGed = null)
        {
            if (isPourTableMemo(filtreGed))
            {
                return tableMemo().recupPlanDeClassementUtilise(iAdrId, filtreGed);
            }
            object[][] resultats = SQLDistinct(new string[] { "DOC_ARBO_ADR.ARBOGED_ID" }, conditionDossier(iAdrId, filtreGed), "", true);
            return resultats.Select(T => Convert.ToInt64(T[0])).ToArray();
        }

        /// <summary>
        /// Nombre de documents courants du dossier qui répondent au filtre (chaque document une fois)
        /// </summary>
        public int recupNbDoc(long iAdrId, BRIDATOGedFiltre filtreGed = null)
        {
            if (isPourTableMemo(filtreGed))
            {
                return tableMemo().recupNbDoc(iAdrId, filtreGed);
            }
            return SQLDistinct(new string[] { "DOC_ARBO_ADR.DAA_ID" }, conditionDossier(iAdrId, filtreGed), "", true).Length;
        }

        /// <summary>
        /// Nombre de documents par plan de classement ; un client ne compte que les documents diffusables
        /// </summary>
        public Dictionary<long, int> recupNbDocParPlanDeClassement(long iAdrId, BRIDATOGedFiltre filtreGed = null)
        {
            if (isPourTableMemo(filtreGed))
            {
                return tableMemo().recupNbDocParPlanDeClassement(iAdrId, filtreGed);
            }
            string conditionSQL = conditionDossier(iAdrId, filtreGed);
            if (((IACDConnexionDia)cnx).estUnClient)
            {
                conditionSQL += " AND DOCUMENT.DOC_B_DIFFUSABLE=1";
            }
            object[][] resultats = SQLDistinct(new string[] { "DOC_ARBO_ADR.ARBOGED_ID", "DOC_ARBO_ADR.DAA_ID" }, conditionSQL, "", true);
            return resultats.GroupBy(T => Convert.ToInt64(T[0])).ToDictionary(T => T.Key, T => T.Count());
        }

        /// <summary>
        /// Plans de classement des documents diffusables du dossier qui répondent au filtre
        /// </summary>
        public long[] recupPlanDeClassementDiffusable(long iAdrid, BRIDATOGedFiltre filtreGed = null)
        {
            if (isPourTableMemo(filtreGed))
            {
                return tableMemo().recupPlanDeClassementDiffusable(iAdrid, filtreGed);
            }
            string conditionSQL = conditionDossier(iAdrid, filtreGed) + " AND DOCUMENT.DOC_B_DIFFUSABLE=1";
            object[][] resultats = SQLDistinct(new string[] { "DOC_ARBO_ADR.ARBOGED_ID" }, conditionSQL, "", true);
            return resultats.Select(T => Convert.ToInt64(T[0])).ToArray();
        }

        #endregion

        #region Documents

        /// <summary>
        /// Documents courants du dossier qui répondent au filtre, les plus récents d'abord, comme
        /// BRIDATOTableDoc_arbo_adr.recupListeDocuments ; leurs critères sont joints sur demande (filtreGed.Criteres)
        /// </summary>
        public BRIDATOEnrDoc_arbo_adr[] recupListeDocuments(long iAdrId, BRIDATOGedFiltre filtreGed)
        {
            if (isPourTableMemo(filtreGed))
            {
                return tableMemo().recupListeDocuments(iAdrId, filtreGed);
            }
            SQLSelectEnregistrementsAvecSecurite(conditionDossier(iAdrId, filtreGed), "", filtreGed != null ? filtreGed.getLimit() : "");
            BRIDATOEnrDoc_arbo_adr[] documents = documentsDistincts(enregistrements)
                .Select(x =>
                {
                    x.oDocument.dhDateCreat = x.oDocument.dhDateCreat?.Replace('_', '0');
                    if (!String.IsNullOrEmpty(x.oDocument.dDateModif))
                    {
                        x.oDocument.dDateModif = x.oDocument.dDateModif?.Replace('_', '0');
                        x.oDocument.hHeureModif = String.IsNullOrEmpty(x.oDocument.hHeureModif) ? "0000" : x.oDocument.hHeureModif.Replace('_', '0');
                    }
                    return x;
                })
                .OrderByDescending(x => x.oDocument.dhDateCreat)
                .ToArray();

            if (documents.Length > 0 && filtreGed != null && filtreGed.Criteres)
            {
                AffecteCriteresDocuments(documents);
            }
            return documents;
        }

        /// <summary>
        /// Critères des documents courants du dossier qui répondent au filtre, restreints au critère (et à la
        /// valeur) demandés par param. Après l'appel, enregistrements garde tous les critères lus selon le filtre.
        /// </summary>
        public BRIDATOEnrDoc_crit[] recupListeDocumentsCritere(long iAdrId, BRIDATOGedFiltre filtre, BRIDATOGedParamPlanDeClassementCritere param)
        {
            if (isPourTableMemo(filtre))
            {
                BRIDATOTableDoc_crit memo = tableMemo();
                BRIDATOEnrDoc_crit[] criteresMemo = memo.recupListeDocumentsCritere(iAdrId, filtre, param);
                enregistrements = memo.enregistrements;
                return criteresMemo;
            }
            SQLSelectEnregistrementsAvecSecurite(conditionDossier(iAdrId, filtre));
            return enregistrements
                .Where(T => T.oDoc_arbo_adr != null && T.oDoc_arbo_adr.oDocument != null)
                .Where(T => param == null || string.IsNullOrEmpty(param.sCodeCritere) || T.sCodeCritere == param.sCodeCritere)
                .Where(T => param == null || string.IsNullOrEmpty(param.sValeurCritere) || T.sValeur == param.sValeurCritere)
                .ToArray();
        }

        /// <summary>
        /// Document de DAA_ID donné s'il répond au filtre ; sinon BRIDATOExceptionGedDocumentInaccessible
        /// </summary>
        public BRIDATOEnrDoc_arbo_adr recupDocument(long iDaaId, BRIDATOGedFiltre filtreGed)
        {
            if (isPourTableMemo(filtreGed))
            {
                return tableMemo().recupDocument(iDaaId, filtreGed);
            }
            string conditionSQL = "DOC_ARBO_ADR.DAA_ID=" + iDaaId.ToString();
            if (filtreGed != null)
            {
                conditionSQL += filtreGed.getConditionSQL(cnx);
            }
            SQLSelectEnregistrementsAvecSecurite(conditionSQL);
            BRIDATOEnrDoc_arbo_adr[] documents = documentsDistincts(enregistrements);
            if (documents.Length == 0)
            {
                throw new BRIDATOTableDoc_arbo_adr.BRIDATOExceptionGedDocumentInaccessible("Le document est inexistant ou ne répond pas au filtre.");
            }
            if (filtreGed != null && filtreGed.Criteres)
            {
                AffecteCriteresDocuments(documents);
            }
            return documents[0];
        }

        /// <summary>
        /// Affecte à chaque document tous ses critères (lus sans recharger les documents ; chaque critère ne
        /// porte que le DAA_ID de son document)
        /// </summary>
        public void AffecteCriteresDocuments(BRIDATOEnrDoc_arbo_adr[] documents)
        {
            if (documents == null || documents.Length == 0)
            {
                return;
            }
            BRIDATOTableDoc_critLight tableLight = shema.isModeArchive() ? new BRIDATOTableDoc_critLight_Archive(cnx) : new BRIDATOTableDoc_critLight(cnx);
            Dictionary<long, BRIDATOEnrDoc_crit[]> criteresParDocument = tableLight.getEnregistrementsFromDaaid(documents)
                .GroupBy(T => T.oDoc_arbo_adr.idId)
                .ToDictionary(T => T.Key, T => T.ToArray());
            foreach (BRIDATOEnrDoc_arbo_adr document in documents)
            {
                document.criteres = criteresParDocument.TryGetValue(document.idId, out BRIDATOEnrDoc_crit[] criteres) ? criteres : new BRIDATOEnrDoc_crit[0];
            }
        }

        #endregion

        #region Paie

        /// <summary>
        /// DAA_ID des documents diffusables aux salariés (critère DIFFUEMP à OUI) qui portent l'activité paie du
        /// salarié (critère ACTPAIE), créés depuis sDateDeb (AAAAMMJJ) quand elle est donnée
        /// </summary>
        public long[] getDocumentsDIFFUEMPetACTPAIE(string sDateDeb)
        {
            Dictionary<string, object> parametres = new Dictionary<string, object>();
            string tableCrit = "`" + shema._sNomTable + "`";
            string sql = "SELECT DISTINCT D.DAA_ID FROM " + tableCrit + " AS D"
                + " JOIN " + tableCrit + " AS E ON (E.DAA_ID = D.DAA_ID AND E.CRITGED_CODE = 'ACTPAIE')";
            string where = " WHERE D.CRITGED_CODE = 'DIFFUEMP' AND D.DOC_CRIT_VALEUR = 'OUI'";
            if (!string.IsNullOrEmpty(sDateDeb))
            {
                sql += " JOIN `" + nomTableJointe("DOC_ARBO_ADR") + "` AS A ON (A.DAA_ID = D.DAA_ID)"
                    + " JOIN `" + nomTableJointe("DOCUMENT") + "` AS DOC ON (DOC.DOC_ID = A.DOC_ID)";
                where += " AND LEFT(DOC.DOC_DATE_CREAT,8) >= @dateDeb";
                parametres["@dateDeb"] = sDateDeb;
            }
            try
            {
                return cnx.lit(sql + where, parametres, out _).Select(T => Convert.ToInt64(T[0])).ToArray();
            }
            catch (Exception e)
            {
                throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Erreur SQL : " + e.Message + " : " + sql + where);
            }
        }

        /// <summary>
        /// Le salarié (critère EMPLOYE) est un critère du dossier : les documents du dossier qui portent un autre
        /// salarié prennent celui donné
        /// </summary>
        public void remplaceEmploye(long idAdr, string sValeur)
        {
            string sql = "UPDATE `" + shema._sNomTable + "` SET DOC_CRIT_VALEUR = @valeur"
                + " WHERE CRITGED_CODE = 'EMPLOYE' AND DOC_CRIT_VALEUR <> @valeur"
                + " AND DAA_ID IN (SELECT DAA_ID FROM `" + nomTableJointe("DOC_ARBO_ADR") + "` WHERE ADR_ID = @adr)";
            try
            {
                cnx.execute(sql, new Dictionary<string, object> { { "@valeur", sValeur ?? "" }, { "@adr", idAdr } });
            }
            catch (Exception e)
            {
                throw new BRIDATOBddMySQLCnx.BRIDATOMySQLException("Erreur SQL : " + e.Message + " : " + sql);
            }
        }

        #endregion
    }
}
