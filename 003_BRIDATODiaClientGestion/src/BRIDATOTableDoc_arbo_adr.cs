/*
 * Reads and writes DOC_ARBO_ADR rows. Each row links a document (DOC_ID, with its DOCUMENT columns
 * reached through oDocument) to a dossier (ADR_ID), a classification node (ARBOGED_ID) and a
 * stored blob (DOCBLOB_ID). Rows with DAA_ID_VERSIONNING=0 are current rows, and other rows point
 * to the row they are a version of. Query methods build SQL conditions, and when a GED filter
 * carries criteria or a full-text search they hand the whole call to the criteria table or the
 * memo table, using archive variants when the schema is in archive mode. Document creation goes
 * through PrivateAjouterDocument, which resolves the dossier, exercise and node, reserves three
 * ids, saves DOCUMENT and then DOC_ARBO_ADR, stores the blob, criteria and a creation log, and
 * deletes both rows again if those later steps fail. Many methods read the inherited
 * enregistrements array, which only ever holds the result of the last select run on the same
 * instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;


using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.SQL;
using BRIDATO.Util;

using System.Reflection;
using BRIDATO.DiaClient.Gestion.GED.Modele;
using BRIDATO.Log;
using BRIDATO.DiaClient.Gestion.GED.Filtre;
using BRIDATO.DiaClient.Gestion.GED.Enum;

using BRIDATO.DiaClient.Gestion.Dossier;
using BRIDATO.DiaClient.Gestion.Connexion.Enum;
using BRIDATO.DiaClient.Gestion.Dossier.Filtre;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Attaches the dossier security attribute to the ADR_ID column and adds the
	/// diffusable-document security attribute. BRIDATOTableDoc_arbo_adr_Archive derives from this
	/// class, and several methods compare GetType() with both exact types before delegating a
	/// full-text search.
	/// </summary>
	[
		BRIDATOAttributSecuriteDiaClient( BRIDATOSecuriteDiaClient.Adresse, "ADR_ID"),
		BRIDATOAttributSecuriteDocDiffusable
	]
	internal class BRIDATOTableDoc_arbo_adr: BRIDATOTable<BRIDATOEnrDoc_arbo_adr>
	{
		/// <summary>
		/// A call that passes only the connection binds here, because C# prefers this overload,
		/// which needs no default argument, over the internal one below.
		/// </summary>
		public BRIDATOTableDoc_arbo_adr(BRIDATOBddCnx bddcnx): base( bddcnx )
		{

		}
		/// <summary>
		/// Used only when barchive is given explicitly; the flag is forwarded to the base table.
		/// </summary>
		internal BRIDATOTableDoc_arbo_adr(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
		{ }


		/// <summary>
		/// Tells the base table which record class the DOC_ARBO_ADR rows map to.
		/// </summary>
		protected override System.Type getTypeEnregistrement()
		{
			return typeof(BRIDATOEnrDoc_arbo_adr);
		}
		/// <summary>
		/// Linked records loaded by the base table under the key "documents"; Cast throws
		/// InvalidCastException if any linked item is not a BRIDATOEnrDocument.
		/// </summary>
		public BRIDATOEnrDocument[] documents
		{
            get
            {
                return getArrayTableLie("documents").Cast<BRIDATOEnrDocument>().ToArray();
            }
			
		}
        /// <summary>
        /// Returns the distinct ARBOGED_ID values of a dossier's current rows, that is, the nodes
        /// that actually hold documents. A filter with criteria is answered by the criteria table,
        /// a full-text filter by the memo table, and any other filter only adds its SQL condition.
        /// </summary>
        public long[] recupPlanDeClassementUtilise(long iAdrId, BRIDATOGedFiltre filtreGed = null) {
            string[] Colonnes = new string[] { "DOC_ARBO_ADR.ARBOGED_ID" } ;
            // DAA_ID_VERSIONNING=0 keeps current rows and leaves out version rows, which carry the
            // DAA_ID of the row they are a version of.
            string conditionsql =  "DOC_ARBO_ADR.ADR_ID=" + iAdrId.ToString() + " AND DOC_ARBO_ADR.DAA_ID_VERSIONNING=0" ;
            if ( filtreGed != null) {
                if (filtreGed.isFiltreAvecCritere()) {
                    BRIDATOTableDoc_crit tbodccrit = new BRIDATOTableDoc_crit(cnx);
                    return tbodccrit.recupPlanDeClassementUtilise( iAdrId, filtreGed );
                }
                // Full-text delegation here applies only to this exact type; an archive instance
                // falls through and gets just the filter's SQL condition.
                if (filtreGed.isFiltreFullText() && (this.GetType() == typeof(BRIDATOTableDoc_arbo_adr)) ) {
                    BRIDATOTableDoc_arbo_adrMemo tbodamto = new BRIDATOTableDoc_arbo_adrMemo(cnx, false);
                    return tbodamto.recupPlanDeClassementUtilise( iAdrId, filtreGed );
                }
                // The filter condition is appended directly after the base condition, so
                // getConditionSQL has to return text that starts with its own connector, such as
                // AND.
                conditionsql += filtreGed.getConditionSQL(cnx);
            }
            // Each result row holds the single selected column, so the nested loops yield one id
            // per distinct node: rows [12] and [40] give {12, 40}. Convert.ToInt64 throws on a
            // value that is not numeric.
            object[][] resultats = SQLDistinct(Colonnes, conditionsql, "", false);
            List<long> tIds = new List<long>();
            foreach (object[] ligneR in resultats)
            {
                foreach (object ids in ligneR)
                {                    
                    tIds.Add(Convert.ToInt64(ids));
                }
            }
            return tIds.ToArray();
        }

        /// <summary>
        /// Counts the current documents of one dossier. Criteria and full-text filters are
        /// delegated as in recupPlanDeClassementUtilise, but here the archive variants of the
        /// criteria and memo tables are chosen when the schema is in archive mode.
        /// </summary>
        public int recupNbDoc(long iAdrId, BRIDATOGedFiltre filtreGed = null)
        {
            string conditionSQL = "DOC_ARBO_ADR.ADR_ID=" + iAdrId.ToString() + " AND DOC_ARBO_ADR.DAA_ID_VERSIONNING=0";
            string[] colonnes = new string[] { "DOC_ARBO_ADR.ADR_ID" } ;

            if (filtreGed != null)
            {
                if (filtreGed.isFiltreAvecCritere())
                {                    
                    // The cast gives both branches of the conditional operator a common type, so
                    // an archive schema gets the archive criteria table.
                    BRIDATOTableDoc_crit tbodccrit = (this.shema.isModeArchive() ? (BRIDATOTableDoc_crit)new BRIDATOTableDoc_crit_Archive(cnx) : new BRIDATOTableDoc_crit(cnx)) ;
                    return tbodccrit.recupNbDoc(iAdrId, filtreGed);
                }

                // These are exact type checks, so only this class and its archive subclass
                // delegate full-text searches; no other derived type does.
                if ( filtreGed.isFiltreFullText() && ((this.GetType() == typeof(BRIDATOTableDoc_arbo_adr) ) || (this.GetType() == typeof(BRIDATOTableDoc_arbo_adr_Archive) ) ) )
                {
                    if (this.shema.isModeArchive())
                    {
                        BRIDATOTableDoc_arbo_adrMemo_Archive tbaMemo_Archive = new BRIDATOTableDoc_arbo_adrMemo_Archive(cnx);
                        return tbaMemo_Archive.recupNbDoc(iAdrId, filtreGed);
                    }
                    BRIDATOTableDoc_arbo_adrMemo tbaMemo = new BRIDATOTableDoc_arbo_adrMemo(cnx, false);
                    return tbaMemo.recupNbDoc(iAdrId, filtreGed);
                }

                // Reached when the filter has no criteria and its full-text search is not
                // delegated; the filter's SQL is then added to the count condition.
                conditionSQL += filtreGed.getConditionSQL(cnx);
            }

            
            // SQLCompte groups by ADR_ID, which is fixed by the condition, so the first value is
            // the total. When no row matches, the total is 0.
            return Convert.ToInt32( SQLCompte(colonnes, conditionSQL).Values.FirstOrDefault()) ;
        }

        /// <summary>
        /// Compte le nombre de documents en attente de scellement ou de signature pour chaque adresse donnée, séparés entre first-level warning et second-level warning.
        /// </summary>
        /// <param name="adrIds">Numéros de dossier</param>
        /// <param name="typesSignatures">Liste des modes de signature à prendre en compte (/!\ attention si le filtre est null, tous les types de signature seront pris en compte. Un filtre vide ne renverra que les types de signature non définis.)</param>
        /// <param name="typesLogs">Liste des types de logs de documents à prendre en compte (la table DOC_LOG excluant les logs OpenEntreprise côté DiaCloud)</param>
        /// <param name="dateAvertissement">Date à partir de laquelle les documents sont en alerte. Les dates fournies doivent impérativement être égales à minuit strictement.</param>
        /// <param name="dateCritique">Date à partir de laquelle les documents sont en alerte critique. Les dates fournies doivent impérativement être égales à minuit strictement.</param>
        /// <returns>Item1 : le nombre de documents en avertissement, Item2 : le nombre de documents en alerte critique</returns>
        public (int, int) CompterDocumentsEnAttenteScellementSignature(long[] adrIds, BRIDATOEnumTypeSignature[]? typesSignatures, BRIDATOEnumTypeLog[]? typesLogs, DateTime dateAvertissement, DateTime dateCritique)
        {
            // Null or empty adrIds returns (0, 0) without running a query.
            if (adrIds == null || adrIds.Length == 0)
                return default;

            StringBuilder txt = new StringBuilder();
            // Each optional condition carries its own leading AND because the WHERE clause is
            // already open; the same dossier, signature and log conditions are appended to both
            // halves of the UNION.
            string conditionAdrIds = "AND " + outilSQL.construitConditionIn(adrIds, "DOC_ARBO_ADR.ADR_ID");
            string formattedDateCritique = BRIDATODate.DateTimeVersDateChaine(dateCritique);
            string formattedDateAvertissement = BRIDATODate.DateTimeVersDateChaine(dateAvertissement);
            string conditionTypeSignature = string.Empty;
            // A null or empty array adds no condition, so every signature type is counted; the
            // log-type array works the same way.
            if (typesSignatures != null && typesSignatures.Length != 0)
            {
                conditionTypeSignature = "AND " + outilSQL.construitConditionIn(typesSignatures.Select(t => (long)t).ToArray(), "DOCUMENT.DOC_I_TYPE_SIGNATURE");
            }
            string conditionTypeLog = string.Empty;
            if (typesLogs != null && typesLogs.Length != 0)
            {
                conditionTypeLog = "AND " + outilSQL.construitConditionIn(typesLogs.Select(t => (long)t).ToArray(), "DOC_LOG.DOCLOG_I_TYPE");
            }

            // The first half counts the warning band: log dates after the critical date and up to
            // the warning date. With the warning date 30 days back and the critical date 60 days
            // back, a log 45 days old counts here, one 90 days old counts in the second half, and
            // one 10 days old counts in neither.
            txt.AppendLine("SELECT 'Avertissement',");
            txt.AppendLine("COUNT(*) AS Valeur");
            txt.AppendLine("FROM DOC_ARBO_ADR");
            // The WHERE clause tests DOC_LOG.DOCLOG_DATE, so rows without a log are dropped
            // despite the LEFT JOIN. COUNT(*) counts joined rows, so a document with two log rows
            // in the band adds 2.
            txt.AppendLine("LEFT JOIN DOCUMENT ON(doc_arbo_adr.doc_id = document.doc_id)");
            txt.AppendLine("LEFT JOIN DOC_LOG ON(doc_arbo_adr.doc_id = doc_log.doc_id)");
            txt.AppendLine($"WHERE DOC_LOG.DOCLOG_DATE <= '{formattedDateAvertissement}' AND DOC_LOG.DOCLOG_DATE > '{formattedDateCritique}'");
            txt.AppendLine("AND DOC_ARBO_ADR.DAA_ID_VERSIONNING=0");
            txt.AppendLine(conditionAdrIds);
            txt.AppendLine(conditionTypeSignature);
            txt.AppendLine(conditionTypeLog);
            txt.AppendLine("UNION ALL");
            // The second half counts the critical band: every log dated on or before the critical
            // date, with no lower bound.
            txt.AppendLine("SELECT 'Critique',");
            txt.AppendLine("COUNT(*) AS Valeur");
            txt.AppendLine("FROM DOC_ARBO_ADR");
            txt.AppendLine("LEFT JOIN DOCUMENT ON(doc_arbo_adr.doc_id = document.doc_id)");
            txt.AppendLine("LEFT JOIN DOC_LOG ON(doc_arbo_adr.doc_id = doc_log.doc_id)");
            txt.AppendLine($"WHERE DOC_LOG.DOCLOG_DATE <= '{formattedDateCritique}'");
            txt.AppendLine("AND DOC_ARBO_ADR.DAA_ID_VERSIONNING=0");
            txt.AppendLine(conditionAdrIds);
            txt.AppendLine(conditionTypeSignature);
            txt.AppendLine(conditionTypeLog);

            using ACDSQL tSQL = new ACDSQL(cnx);
            // The using declaration disposes the query object when the method ends. A failed
            // execution throws, and the generated SQL is passed along with the exception.
            if (!tSQL.Exec(txt.ToString()))
                throw new BRIDATOException("Erreur lors du comptage du total de documents en attente de scellement ou de signature.", txt.ToString());

            (int warning, int critical) result = default;
            // Both counts start at 0, so a label missing from the result leaves its count at 0.
            // Rows are matched by the literal label in column 0, not by position, so the order in
            // which the UNION returns them does not matter.
            while (tSQL.Suivant())
            {
                switch (tSQL.Col(0))
                {
                    case "Critique":
                        result.critical = tSQL.ColInt(1);
                        break;

                    case "Avertissement":
                        result.warning = tSQL.ColInt(1);
                        break;
                }
            }
            return result;
        }
        /// <summary>
        /// Returns, per dossier and per document, the latest log date and time among the matching
        /// DOC_LOG rows; no date filter applies here. Null or empty adrIds returns null, not an
        /// empty dictionary.
        /// </summary>
        public Dictionary<long, Dictionary<long, DateTime>> RecupererDocumentsEnAttenteScellementSignatureParDossier(long[] adrIds, BRIDATOEnumTypeSignature[]? typesSignatures, BRIDATOEnumTypeLog[]? typesLogs)
        {
            if (adrIds == null || adrIds.Length == 0)
            {
                return default;
            }

            var selectPart = new StringBuilder();
            // DOCLOG_DATE and DOCLOG_HEURE are concatenated in SQL and parsed below with the
            // _DATE_AAAAMMJJHHMM format, so the two columns together have to produce that layout.
            selectPart.AppendLine("SELECT DOC_ARBO_ADR.ADR_ID, DOCUMENT.DOC_ID, CONCAT(DOC_LOG.DOCLOG_DATE, DOC_LOG.DOCLOG_HEURE)");
            selectPart.AppendLine("FROM DOC_ARBO_ADR");
            selectPart.AppendLine("LEFT JOIN DOCUMENT ON(doc_arbo_adr.doc_id = document.doc_id)");
            selectPart.AppendLine("LEFT JOIN DOC_LOG ON(doc_arbo_adr.doc_id = doc_log.doc_id)");
            string selectPartTxt = selectPart.ToString();

            BRIDATOChaineSQL chaineSql = new BRIDATOChaineSQL(cnx);
            // The WHERE clause starts with the versioning test, so every later condition can begin
            // with AND.
            string wherePartTxt = " WHERE DOC_ARBO_ADR.DAA_ID_VERSIONNING=0 ";
            wherePartTxt += " AND " + chaineSql.construitConditionIn(adrIds, "DOC_ARBO_ADR.ADR_ID") + "";

            // Null or empty type arrays add no condition, as in the counting methods.
            if (typesSignatures != null && typesSignatures.Length > 0)
            {
                wherePartTxt += $" AND {chaineSql.construitConditionIn(typesSignatures.Select(t => (long)t).ToArray(), "DOCUMENT.DOC_I_TYPE_SIGNATURE")}";
            }

            if (typesLogs != null && typesLogs.Length > 0)
            {
                wherePartTxt += $" AND {chaineSql.construitConditionIn(typesLogs.Select(t => (long)t).ToArray(), "DOC_LOG.DOCLOG_I_TYPE")}";
            }

            string txt = selectPartTxt + wherePartTxt;

            Dictionary<long, Dictionary<long, DateTime>> result = new Dictionary<long, Dictionary<long, DateTime>>();

            using (var Requeteur = new ACDSQL(cnx))
            {
                Requeteur.Exec(txt);
                while (Requeteur.Suivant())
                {
                    // ColInt returns int, and the values widen to the long keys. A document
                    // appears once under its dossier even when several of its logs match.
                    var adrId = Requeteur.ColInt(0);
                    var docId = Requeteur.ColInt(1);
                    var dateHeureStr = Requeteur.Col(2);

                    // The inner dictionary is created on the first row seen for a dossier.
                    if (!result.ContainsKey(adrId))
                    {
                        result.Add(adrId, new Dictionary<long, DateTime>());
                    }

                    // Keeps the latest date and time per document. A document with logs at 09:00
                    // and 14:30 on the same day ends with 14:30, whatever order the rows arrive
                    // in.
                    var dateTime = BRIDATODate.DateChaineVersDateTime(dateHeureStr, BRIDATODate.Format._DATE_AAAAMMJJHHMM);
                    if (!result[adrId].ContainsKey(docId))
                    {
                        result[adrId].Add(docId, dateTime);
                    }
                    else if (dateTime > result[adrId][docId])
                    {
                        result[adrId][docId] = dateTime;
                    }
                }
                return result;
            }
        }
        /// <summary>
        /// Counts matching log rows per dossier into a warning dictionary and a critical
        /// dictionary, using the same date bands as CompterDocumentsEnAttenteScellementSignature.
        /// Null or empty adrIds returns a tuple of two nulls.
        /// </summary>
        public (Dictionary<long, int>, Dictionary<long, int>) RecupererNombreDocumentsEnAttenteScellementSignatureParDossier(long[] adrIds, BRIDATOEnumTypeSignature[]? typesSignatures, BRIDATOEnumTypeLog[]? typesLogs, DateTime dateAvertissement, DateTime dateCritique)
        {
            if (adrIds == null || adrIds.Length == 0)
            {
                return default;
            }

            string formattedDateAvertissement = BRIDATODate.DateTimeVersDateChaine(dateAvertissement);
            string formattedDateCritique = BRIDATODate.DateTimeVersDateChaine(dateCritique);
            StringBuilder txt = new StringBuilder();
            // The CASE labels each joined row with its band; a row that matches neither WHEN gets
            // NULL and is not counted by the switch below.
            txt.AppendLine("SELECT DOC_ARBO_ADR.ADR_ID, CASE");
            txt.AppendLine($"WHEN DOC_LOG.DOCLOG_DATE <= '{formattedDateAvertissement}' AND DOC_LOG.DOCLOG_DATE > '{formattedDateCritique}' THEN 'Avertissement'");
            txt.AppendLine($"WHEN DOC_LOG.DOCLOG_DATE <= '{formattedDateCritique}' THEN 'Critique' END");
            txt.AppendLine("FROM DOC_ARBO_ADR");
            txt.AppendLine("LEFT JOIN DOCUMENT ON DOC_ARBO_ADR.DOC_ID = DOCUMENT.DOC_ID");
            txt.AppendLine("LEFT JOIN DOC_LOG ON DOC_ARBO_ADR.DOC_ID = DOC_LOG.DOC_ID");
            txt.AppendLine("WHERE DOC_ARBO_ADR.DAA_ID_VERSIONNING = 0");
            txt.AppendLine("AND " + outilSQL.construitConditionIn(adrIds, "DOC_ARBO_ADR.ADR_ID") + "");

            if (typesSignatures != null && typesSignatures.Length > 0)
            {
                txt.AppendLine(" AND " + outilSQL.construitConditionIn(typesSignatures.Select(t => (long)t).ToArray(), "DOCUMENT.DOC_I_TYPE_SIGNATURE"));
            }

            if (typesLogs != null && typesLogs.Length > 0)
            {
                txt.AppendLine(" AND " + outilSQL.construitConditionIn(typesLogs.Select(t => (long)t).ToArray(), "DOC_LOG.DOCLOG_I_TYPE"));
            }
            // Caps the log date at the warning date, so only rows in one of the two bands come
            // back; the trailing semicolon ends the statement.
            txt.AppendLine($"AND DOC_LOG.DOCLOG_DATE <= '{formattedDateAvertissement}';");
            string result = txt.ToString();

            (Dictionary<long, int> warning, Dictionary<long, int> critical) alerts = (new Dictionary<long, int>(), new Dictionary<long, int>());

            // Both dictionaries start empty, so a dossier with no row in a band is absent from
            // that dictionary rather than mapped to 0.
            using (var Requeteur = new ACDSQL(cnx))
            {
                Requeteur.Exec(result);
                while (Requeteur.Suivant())
                {
                    var adrId = Requeteur.ColInt(0);
                    var alertType = Requeteur.Col(1);

                    switch (alertType)
                    {
                        case "Critique":
                            // Each row adds one, so a document with three critical log rows adds 3
                            // to its dossier's count.
                            if (!alerts.critical.ContainsKey(adrId))
                            {
                                alerts.critical[adrId] = 0;
                            }
                            alerts.critical[adrId]++;
                            break;

                        case "Avertissement":
                            if (!alerts.warning.ContainsKey(adrId))
                            {
                                alerts.warning[adrId] = 0;
                            }
                            alerts.warning[adrId]++;
                            break;
                    }
                }
                return alerts;
            }
        }

        /// <summary>
        /// Counts current rows for several dossiers in one grouped query. The filter only adds its
        /// SQL condition; criteria and full-text filters are not delegated here. Keys are the
        /// ADR_ID values as text, taken from the first element of each group key, and dossiers with
        /// no row are absent.
        /// </summary>
        public Dictionary<string, int> RecupererNombreDocumentsParDossier(long[] adrIds, BRIDATOGedFiltre filtreGed = null)
        {
            // Fetch Data
            var chaineSql = new BRIDATOChaineSQL(cnx);
            // The IN condition comes first, so the versioning test and the filter condition are
            // joined after it with AND.
            string Condition = chaineSql.construitConditionIn(adrIds, "DOC_ARBO_ADR.ADR_ID") + " AND DOC_ARBO_ADR.DAA_ID_VERSIONNING=0";
            if (filtreGed != null)
            {
                Condition += filtreGed.getConditionSQL(cnx);
            }

            return SQLCompte(new string[] { "DOC_ARBO_ADR.ADR_ID" }, Condition).ToDictionary(T => T.Key[0], T => (Int32)T.Value);
        }
        /// <summary>
        /// Counts a dossier's current documents per classification node. Criteria and full-text
        /// filters are delegated, with the archive variants used as in recupNbDoc.
        /// </summary>
        public Dictionary<long, int> recupNbDocParPlanDeClassement(long iAdrId, BRIDATOGedFiltre filtreGed = null)
        {
            string conditionSQL = "DOC_ARBO_ADR.ADR_ID=" + iAdrId.ToString() + " AND DOC_ARBO_ADR.DAA_ID_VERSIONNING=0";

            if (((IACDConnexionDia)cnx).estUnClient)
            {
                // On a client connection only diffusable documents are counted. This condition is
                // added before the filter is examined, and the delegated calls below receive only
                // the dossier id and the filter.
                conditionSQL += " AND DOCUMENT.DOC_B_DIFFUSABLE=1";
            }
            string[] colonnes = new string[] { "DOC_ARBO_ADR.ARBOGED_ID" } ;
            if (filtreGed != null)
            {
                if (filtreGed.isFiltreAvecCritere())
                {
                    BRIDATOTableDoc_crit tbodccrit = (this.shema.isModeArchive() ? (BRIDATOTableDoc_crit)new BRIDATOTableDoc_crit_Archive(cnx) : new BRIDATOTableDoc_crit(cnx));
                    return tbodccrit.recupNbDocParPlanDeClassement(iAdrId, filtreGed);
                }

                if (filtreGed.isFiltreFullText() && ((this.GetType() == typeof(BRIDATOTableDoc_arbo_adr) ) || (this.GetType() == typeof(BRIDATOTableDoc_arbo_adr_Archive) ) ) )
                {
                    if (this.shema.isModeArchive())
                    {
                        BRIDATOTableDoc_arbo_adrMemo_Archive tbaMemo_Archive = new BRIDATOTableDoc_arbo_adrMemo_Archive(cnx);
                        return tbaMemo_Archive.recupNbDocParPlanDeClassement(iAdrId, filtreGed);
                    }
                    BRIDATOTableDoc_arbo_adrMemo tbaMemo = new BRIDATOTableDoc_arbo_adrMemo(cnx, false);
                    return tbaMemo.recupNbDocParPlanDeClassement(iAdrId, filtreGed);
                }

                conditionSQL += filtreGed.getConditionSQL(cnx);
            }

            // SQLCompte groups by the single selected column, returning each group's key values as
            // a string array and its count as a decimal.
            Dictionary<string[], decimal> comptage = SQLCompte(colonnes, conditionSQL);
            Dictionary<long, int> retour = new Dictionary<long, int>();

            // Converts each group: the key ["57"] with a count of 3 becomes the entry 57 → 3.
            // Convert.ToInt64 throws on a key that is not numeric.
            for (int i = 0; i < comptage.Count; i++)
            {
                retour.Add(Convert.ToInt64(comptage.Keys.ElementAt(i)[0]), Convert.ToInt32(comptage.Values.ElementAt(i)));
            }
            return retour;
        }

		/// <summary>
		/// Counts current documents per classification node across all dossiers. When a dossier is
		/// given, only nodes whose ARBOGED row has ADR_ID 0 or that dossier's id are counted.
		/// </summary>
		public Dictionary<long, int> recupNbDocParPlanDeClassement( BRIDATOEnrAdresse adresse = null )
		{
			string conditionSQL =  "DOC_ARBO_ADR.DAA_ID_VERSIONNING=0";
			string[] colonnes = new string[] { "DOC_ARBO_ADR.ARBOGED_ID" } ;
			if (adresse!=null)
			{
				conditionSQL +=" AND ( ARBOGED_ID IN ( SELECT ARBOGED_ID FROM ARBOGED WHERE ADR_ID IN ( 0 ,"+ adresse.idId.ToString()+")))" ;
			}
			
			// Linked tables are not loaded during the count, and the flag is set back to true
			// afterwards so later selects on this instance load them again.
			bRecuperesLesValeursDesTablesLies = false ;
			Dictionary<string[], decimal> comptage = SQLCompte( colonnes, conditionSQL );
			bRecuperesLesValeursDesTablesLies = true ;

			Dictionary<long, int> retour = new Dictionary<long, int>();
			for (int i = 0; i < comptage.Count; i++)
			{
				retour.Add( Convert.ToInt64(comptage.Keys.ElementAt(i)[0]), Convert.ToInt32(comptage.Values.ElementAt(i)) ) ;
			}
			return retour;
		}
		
        /// <summary>
        /// Recupère la liste des pdc des documents diffusables pour un dossier.
        /// </summary>
        /// <param name="iAdrid"></param>
        /// <returns></returns>
        public long[] recupPlanDeClassementDiffusable(long iAdrid, BRIDATOGedFiltre? filtreGed = null, bool bavecPdcVide = false)
		{
			// Returns the distinct nodes that hold at least one diffusable current document of the
			// dossier; delegated full-text calls pass false as their third argument.
			string[] Colonnes = new string[] { "DOC_ARBO_ADR.ARBOGED_ID" } ;
			string conditionSQL =  "DOC_ARBO_ADR.ADR_ID=" + iAdrid.ToString() + " AND DOCUMENT.DOC_B_DIFFUSABLE=1 AND DOC_ARBO_ADR.DAA_ID_VERSIONNING=0" ;
			
			if ( filtreGed != null) {
                if (filtreGed.isFiltreAvecCritere()) {
                    BRIDATOTableDoc_crit tbodccrit = (this.shema.isModeArchive() ? (BRIDATOTableDoc_crit)new BRIDATOTableDoc_crit_Archive(cnx) : new BRIDATOTableDoc_crit(cnx)) ;
                    return tbodccrit.recupPlanDeClassementDiffusable( iAdrid, filtreGed );
                }
                if (filtreGed.isFiltreFullText() && ((this.GetType() == typeof(BRIDATOTableDoc_arbo_adr) ) || (this.GetType() == typeof(BRIDATOTableDoc_arbo_adr_Archive) ) ) ) {
                    if ( this.shema.isModeArchive() ) {
                        BRIDATOTableDoc_arbo_adrMemo_Archive tbaMemo_Archive = new BRIDATOTableDoc_arbo_adrMemo_Archive(cnx);
                        return tbaMemo_Archive.recupPlanDeClassementDiffusable(iAdrid, filtreGed, false);
                    }
                    BRIDATOTableDoc_arbo_adrMemo tbaMemo = new BRIDATOTableDoc_arbo_adrMemo( cnx, false );
                    return tbaMemo.recupPlanDeClassementDiffusable(iAdrid, filtreGed, false);
				}

				conditionSQL += filtreGed.getConditionSQL(cnx);
			}

			// Only column 0 is read from each distinct row.
			object[][] resultats = SQLDistinct(Colonnes, conditionSQL, "", true);
			List<long> tIds = new List<long>();
			
			for (int i = 0; i < resultats.Count(); i++)
			{
				tIds.Add(Convert.ToInt64(resultats[i][0]));
			}

			return tIds.ToArray();
        }
		
        /// <summary>
        /// Recupère les documents d'un dossier.
        /// </summary>
        /// <param name="iAdrId"></param>
        /// <param name="filtreGed"></param>
        /// <returns></returns>
        public BRIDATOEnrDoc_arbo_adr[] recupListeDocuments(long iAdrId, BRIDATOGedFiltre? filtreGed) {
            // Loads a dossier's current documents with security applied, delegating criteria and
            // full-text filters as in recupNbDoc. The returned array is sorted again in memory, so
            // the filter's ORDER BY only decides which rows its limit keeps, not the final order.
            string conditionSQL =  "DOC_ARBO_ADR.ADR_ID=" + iAdrId.ToString() + " AND DOC_ARBO_ADR.DAA_ID_VERSIONNING=0" ;

            if ( filtreGed != null) {
                
                if (filtreGed.isFiltreAvecCritere()) {
                    BRIDATOTableDoc_crit tbodccrit = (this.shema.isModeArchive() ? (BRIDATOTableDoc_crit)new BRIDATOTableDoc_crit_Archive(cnx) : new BRIDATOTableDoc_crit(cnx)) ;
                    return tbodccrit.recupListeDocuments( iAdrId, filtreGed);
                }
                
                if ( filtreGed.isFiltreFullText() && ((this.GetType() == typeof(BRIDATOTableDoc_arbo_adr) ) || (this.GetType() == typeof(BRIDATOTableDoc_arbo_adr_Archive) ) ) ) {
                    if ( this.shema.isModeArchive() ) {
                        BRIDATOTableDoc_arbo_adrMemo_Archive tbaMemo_Archive = new BRIDATOTableDoc_arbo_adrMemo_Archive(cnx);
                        return tbaMemo_Archive.recupListeDocuments(iAdrId, filtreGed);
                    }
                    BRIDATOTableDoc_arbo_adrMemo tbaMemo = new BRIDATOTableDoc_arbo_adrMemo( cnx, false );
                    return tbaMemo.recupListeDocuments( iAdrId, filtreGed );
                }

                conditionSQL += filtreGed.getConditionSQL(cnx);
            }

            // Fills the inherited enregistrements array; a null filter passes empty ORDER BY and
            // limit strings.
            SQLSelectEnregistrementsAvecSecurite(conditionSQL, filtreGed != null ? filtreGed.getOrderBy() : "", filtreGed != null ? filtreGed.getLimit() : "");
            // Rows without a loaded DOCUMENT record are dropped from the returned array but stay
            // in enregistrements. The remaining rows are sorted newest first by comparing
            // dhDateCreat strings, which matches the yyyyMMddHHmm layout that
            // PrivateAjouterDocument writes.
            var result = enregistrements
                .Where(x=> x.oDocument != null)
                .Select(x =>
                {
                    // Underscores in the date and time strings become zeros so the strings hold
                    // only digits. A modification time that is empty while a modification date is
                    // set becomes "0000".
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

            // result holds the same record instances as enregistrements, so criteria attached to
            // those records here are visible in the returned array.
            if (enregistrements.Length > 0 && filtreGed != null && filtreGed.Criteres) {
                
                BRIDATOTableDoc_crit tbodccrit = (this.shema.isModeArchive() ? (BRIDATOTableDoc_crit)new BRIDATOTableDoc_crit_Archive(cnx) : new BRIDATOTableDoc_crit(cnx)) ;
                tbodccrit.AffecteCriteresDocuments( enregistrements );

            }
            
            return result;

        }

        /// <summary>
        /// Loads documents by DAA_ID with security applied and without a versioning condition, so
        /// version rows are returned too. The filter is only used to attach criteria, and the
        /// caller receives the table's enregistrements array itself.
        /// </summary>
        public BRIDATOEnrDoc_arbo_adr[] recupDocuments(long[] iDaaIds, BRIDATOGedFiltre? filtreGed)
        {
            SQLSelectEnregistrementsAvecSecurite(outilSQL.construitConditionIn(iDaaIds, "DOC_ARBO_ADR.DAA_ID"));

            if (filtreGed != null && filtreGed.Criteres)
            {

                BRIDATOTableDoc_crit tbodccrit = (this.shema.isModeArchive() ? (BRIDATOTableDoc_crit)new BRIDATOTableDoc_crit_Archive(cnx) : new BRIDATOTableDoc_crit(cnx));
                tbodccrit.AffecteCriteresDocuments(enregistrements);
            }

            return enregistrements;
        }

        /// <summary>
        /// Finds the row for a dossier's stored blob. When no row is visible and the schema is
        /// live, the lookup is retried in the archive table if that table exists. If still no row
        /// is found, it throws BRIDATOExceptionGedDocumentInaccessible; if several rows match, the
        /// first is returned.
        /// </summary>
        public BRIDATOEnrDoc_arbo_adr recupDocument(long idAdr, long idDocblob)
        {
            SQLSelectEnregistrementsAvecSecurite($"DOC_ARBO_ADR.ADR_ID={idAdr} AND DOC_ARBO_ADR.DOCBLOB_ID={idDocblob}");
            if (enregistrements.Length == 0 && !shema.isModeArchive())
            {
                BRIDATOTableDoc_arbo_adr_Archive dossierArchive = new BRIDATOTableDoc_arbo_adr_Archive(cnx);
                if (dossierArchive.Exists())
                {
                    return dossierArchive.recupDocument(idAdr, idDocblob);
                }
            }

            if (enregistrements.Length == 0)
            {
                throw new BRIDATOExceptionGedDocumentInaccessible("Le document est inexistant.");
            }

            return enregistrements.First();
        }
		/// <summary>
		/// Loads one row by DAA_ID through the secured select and delegates criteria and full-text
		/// filters. In the full-text branch the archive memo table is chosen by the runtime type,
		/// not by the schema mode.
		/// </summary>
		public BRIDATOEnrDoc_arbo_adr recupDocument( long iDaaId, BRIDATOGedFiltre filtreGed) {
            string conditionSQL =  "DOC_ARBO_ADR.DAA_ID=" + iDaaId.ToString() ;
            if (filtreGed != null) {
                if (filtreGed.isFiltreAvecCritere()) {
                    BRIDATOTableDoc_crit tbodccrit = (this.shema.isModeArchive() ? (BRIDATOTableDoc_crit)new BRIDATOTableDoc_crit_Archive(cnx) : new BRIDATOTableDoc_crit(cnx)) ;
                    return tbodccrit.recupDocument( iDaaId, filtreGed );
                }
                if (filtreGed.isFiltreFullText() && ((this.GetType() == typeof(BRIDATOTableDoc_arbo_adr) ) || (this.GetType() == typeof(BRIDATOTableDoc_arbo_adr_Archive) ) ) ) {
                    if ( this.GetType() == typeof(BRIDATOTableDoc_arbo_adr_Archive) ) {
                        BRIDATOTableDoc_arbo_adrMemo_Archive tbaMemo_Archive = new BRIDATOTableDoc_arbo_adrMemo_Archive(cnx);
                        return tbaMemo_Archive.recupDocument( iDaaId, filtreGed );
                    }
                    BRIDATOTableDoc_arbo_adrMemo tbaMemo = new BRIDATOTableDoc_arbo_adrMemo( cnx, false );
                    return tbaMemo.recupDocument( iDaaId, filtreGed );
                }

                conditionSQL += filtreGed.getConditionSQL(cnx);
            }

            // No versioning condition is added, so a version row can be loaded by its own DAA_ID.
            SQLSelectEnregistrementsAvecSecurite(conditionSQL);
            if (enregistrements.Length > 0 && filtreGed != null && filtreGed.Criteres) {
                BRIDATOTableDoc_crit tbodccrit = (this.shema.isModeArchive() ? (BRIDATOTableDoc_crit)new BRIDATOTableDoc_crit_Archive(cnx) : new BRIDATOTableDoc_crit(cnx)) ;
                tbodccrit.AffecteCriteresDocuments( enregistrements );
            }
            if ( enregistrements.Length == 0 ) {
                // Le document n'est pas accessible avec la sécurité : on vérifie s'il existe sans contrainte pour qualifier l'erreur.
                BRIDATOTableDoc_arbo_adr tbDoc_arbo_adr = (this.shema.isModeArchive() ? (BRIDATOTableDoc_arbo_adr)new BRIDATOTableDoc_arbo_adr_Archive(cnx) : new BRIDATOTableDoc_arbo_adr(cnx)) ;
                BRIDATOEnrDoc_arbo_adr eDoc_arbo_adr = tbDoc_arbo_adr.SelectUnEnregistrement( iDaaId, false );
                // A row found this way exists but was filtered out. A client connection gets a
                // specific message when the document is not diffusable; every other case gets the
                // generic security message.
                if (eDoc_arbo_adr != null && eDoc_arbo_adr.oDocument != null) {
                    if (eDoc_arbo_adr.oDocument.bDiffusable == false && ((IACDConnexionDia)cnx).estUnClient)
                    {
                        throw new BRIDATOExceptionGedDocumentInaccessible("L'accès iGed n'est pas autorisé pour ce document.");
                    }
                    throw new BRIDATOExceptionGedDocumentInaccessible( "Le document est inaccesible pour des raisons de sécurité." );
                }
                // A row absent from the live table is looked up, with the same filter, in the
                // archive table if that table exists; otherwise the document is reported as
                // nonexistent.
                if (!this.shema.isModeArchive())
                {
                    BRIDATOTableDoc_arbo_adr_Archive tbDoc_arbo_adrArchive = new BRIDATOTableDoc_arbo_adr_Archive( cnx );
                    if (tbDoc_arbo_adrArchive.Exists())
                    {
                        return tbDoc_arbo_adrArchive.recupDocument( iDaaId, filtreGed );
                    }
                }
                throw new BRIDATOExceptionGedDocumentInaccessible("Le document est inexistant.");
            }
            return enregistrements.First();

        }
        /// <summary>
        /// Indique si l'utilisateur peut accéder à un document sur un Pdc visible
        /// </summary>
        /// <param name="daaATester"></param>
        /// <returns></returns>
        public Boolean isDocumentAutorise(BRIDATOEnrDoc_arbo_adr daaATester)
        {
            // Builds a plan request for the document's dossier, restricted to this one DAA_ID, and
            // returns true only when the plan built for the user still contains at least one
            // document.
            BRIDATOTableArboged tArboged = new BRIDATOTableArboged(cnx);

            // The node is loaded only when it is missing and visible; an invisible node leaves
            // oArboged null.
            if (daaATester.oArboged == null && tArboged.EstPlanDeClassementVisible(daaATester.idArboged, out BRIDATOEnrArboged oArboged))
            {
                daaATester.oArboged = oArboged;
            }
            // bAvecSysteme compares a lifted nullable int, so a null oArboged makes it false. The
            // DAA id filter added just below restricts the plan to this document.
            BRIDATOGedParamPlanDeClassement oParamPdc = new BRIDATOGedParamPlanDeClassement() {  bAvecDocuments = true,
                                                                                         bArchive = daaATester.bArchive,
                                                                                         bAvecSysteme = daaATester.oArboged?.iSysteme > 0,
                                                                                         filtreGed = new BRIDATOGedFiltre() {
                                                                                                                         nbDoc = 1,
                                                                                                                         filtreSpecifique = new BRIDATO.DiaClient.Gestion.GED.Filtre.BRIDATOGedFiltreSpecifique()
                                                                                                                        } } ;
            oParamPdc.filtreGed.filtreSpecifique.ajouteDaaId(daaATester.idId);
            var pdc = tArboged.RecupererPlanDeClassementDossier(daaATester.idAdr, oParamPdc);

            // The plan is cast to BRIDATOEnrArboged, and Any() turns the document list it yields
            // into the answer.
            return BRIDATOTableArboged.recupeDocumentsFromPlanDeClassement((BRIDATOEnrArboged)pdc).Any();
        }

        /// <summary>
        /// Returns the version rows of a document, that is, those whose DAA_ID_VERSIONNING holds
        /// the given DAA_ID, with security applied; the current row itself is not included.
        /// </summary>
        public BRIDATOEnrDoc_arbo_adr[] recupListeDocumentsVersion(long daaIdVersion)
        {
            SQLSelectEnregistrementsAvecSecurite("DOC_ARBO_ADR.DAA_ID_VERSIONNING=" + daaIdVersion.ToString());
            return enregistrements;
        }
        /// <summary>
        /// Asks the database for the document's output name, calling AZGEDNOMMAGEARCHIVE for
        /// archived rows and AZGEDNOMMAGEDOCSORTIE otherwise, each with the DAA_ID as text. An
        /// empty result gives an empty string.
        /// </summary>
        public string recupaznommage(BRIDATOEnrDoc_arbo_adr daa)
		{
			string aznommage = "" ;
            string[] arg = new string[1] { daa.idId.ToString() };
            object[][] aznommages;
			if (daa.bArchive == false) {
				aznommages = this.ExecuteFunctionSQL("AZGEDNOMMAGEDOCSORTIE", arg) ;
			} else {
				aznommages = this.ExecuteFunctionSQL("AZGEDNOMMAGEARCHIVE", arg) ;
			}
			if (aznommages.Count() >0) {
				aznommage = aznommages[0][0].ToString();
			}
			return  aznommage ;
		}
		/// <summary>
		/// Writes the document's content to a local file and returns its FileInfo. Authorisation
		/// and naming run on a fresh table instance.
		/// </summary>
		public FileInfo getDocument(BRIDATOEnrDoc_arbo_adr daa, bool decrypte = true)
		{
			BRIDATOTableDoc_arbo_adr tdaa=new BRIDATOTableDoc_arbo_adr(cnx);
			// This FileInfo is returned unchanged when daa is null or not authorised, so in those
			// cases the caller gets a path this method did not write.
			FileInfo LeDocument = new FileInfo(@"@\") ;
			if (daa!=null && tdaa.isDocumentAutorise(daa))
			{
				string sNomSortieCompletLocalLisible = tdaa.recupaznommage(daa) ;
				// The local path combines the database-generated name with the base identifier and
				// the web session identifier.
				LeDocument = BRIDATOFile.getNomFichierGed(sNomSortieCompletLocalLisible, cnx.GenererIdentifiantBase(), cnx.getIdentifiantSessionWeb());
				
				//Récup de docblob_contenu et stockage du fichier clair sur le disque dur.
				BRIDATOTableDocblob tdocblob=new BRIDATOTableDocblob(cnx);
				// Copies the stored content into that file, passing decrypte through, which
				// defaults to true.
				tdocblob.RecupererDocumentGed(daa,  LeDocument, decrypte);
            }            
			return LeDocument ;
		}

        /// <summary>
        /// Holds the two flags computed by calculDiffusabilite; both start false.
        /// </summary>
        private class diffusabilite
        {
            public Boolean bavalider;
            public Boolean bdiffusable;
        }

        /// <summary>
        /// Decides whether a new document on the node needs validation and may be distributed. A
        /// node with id 0 gets false for both flags. Otherwise the GED parameter PARAM_DOC_DIFFU is
        /// read as XML giving allowed extensions and a valid-only flag; a parameter that cannot be
        /// read is treated as no list and the flag off.
        /// </summary>
        private diffusabilite calculDiffusabilite(BRIDATOEnrArboged arboged, string extension, bool bdocvalide = false)
        {
            diffusabilite tdiffusabilite = new diffusabilite();

            if (arboged.idId == 0)
            {
                return tdiffusabilite;
            }

            List<string> lesExtAutorisees = new List<string>();
            bool bNeVauderQueSiDocumentEstValide = false;
            string parambyte = ((IACDConnexionDia)cnx).parametres.getParamMemo("GED", "PARAM_DOC_DIFFU", "", "");
            if (!string.IsNullOrEmpty(parambyte))
            {
                try
                {
                    BRIDATOXml oConfiguration = new BRIDATOXml(parambyte, true);
                    int lesExtensions = oConfiguration.getCount("DOCUMENT/strConfigDiffusabilite/tabext/item");
                    for (int i = 0; i < lesExtensions; i++)
                    {
                        lesExtAutorisees.Add(oConfiguration.getvalue("DOCUMENT/strConfigDiffusabilite/tabext/item", i));
                    }
                    bNeVauderQueSiDocumentEstValide = oConfiguration.getvalue("DOCUMENT/strConfigDiffusabilite/bvalideuniquement", 0) == "1";
                }
                catch
                {
                }
            }
            tdiffusabilite.bavalider = arboged.bAvalider;            
            // A document is not diffusable when its node is not diffusable, or when the valid-only
            // flag is on, the document is not validated and the node requires validation.
            // PrivateAjouterDocument passes no bdocvalide, so in that path the flag blocks every
            // node that requires validation.
            if ( (bNeVauderQueSiDocumentEstValide && !bdocvalide && tdiffusabilite.bavalider) || (!arboged.bDiffusable) ) {
                tdiffusabilite.bdiffusable = false;
            } else if (lesExtAutorisees.Count > 0) {
                string ext = extension.ToLower();
                if (ext.IndexOf(".") >= 0) {
                    ext = ext.Split('.')[1];
                }
                tdiffusabilite.bdiffusable = lesExtAutorisees.Contains(ext);
            } else {
                tdiffusabilite.bdiffusable = true;
            }
            return tdiffusabilite;
        }

        /// <summary>
        /// Adds a document from a file path, which supplies the default name and extension and the
        /// log text. The stream is closed once PrivateAjouterDocument returns or throws.
        /// </summary>
        public BRIDATOEnrDoc_arbo_adr AjouterDocument(BRIDATOEnrDoc_arbo_adr daa, string file, BRIDATOEnumModeAjout modeAjoutDansPdc = BRIDATOEnumModeAjout.Normal, bool crypte = true)
		{

			if (!new FileInfo(file).Exists) {
                throw new BRIDATOException("Le fichier " + System.IO.Path.GetFileName(file) + " n'existe pas ou est inaccessible.");
            }

            using(var stream = File.OpenRead(file))
            {
                return PrivateAjouterDocument(daa, stream, file, modeAjoutDansPdc, crypte );
            }
        }

        /// <summary>
        /// Méthode dédiée à l'ajout de document modèle(sans classe documentaire) car la logique est complètement differente
        /// </summary>
        /// <param name="daa"></param>
        /// <param name="file"></param>
        /// <param name="modeAjoutDansPdc"></param>
        /// <returns></returns>
        /// <exception cref="BRIDATOException"></exception>
        public BRIDATOEnrDoc_arbo_adr AjouterDocumentModele(BRIDATOEnrDoc_arbo_adr daa, string file, BRIDATOEnumModeAjout modeAjoutDansPdc = BRIDATOEnumModeAjout.Normal, bool crypte = true)
        {

            // Same as the path overload, but passes estModele, so the genre and exercise checks
            // are skipped, the exercise code is cleared and an empty address record stands for the
            // dossier.
            if (!new FileInfo(file).Exists)
            {
                throw new BRIDATOException("Le fichier " + System.IO.Path.GetFileName(file) + " n'existe pas ou est inaccessible.");
            }

            using (var stream = File.OpenRead(file))
            {
                return PrivateAjouterDocument(daa, stream, file, modeAjoutDansPdc, crypte, true);
            }
        }
        /// <summary>
        /// Adds a document from a caller's stream, which is not disposed here. daa.oDocument must
        /// already carry a name and an extension because there is no path to derive them from; the
        /// name is passed as the file argument and appears in the log.
        /// </summary>
        public BRIDATOEnrDoc_arbo_adr AjouterDocument(BRIDATOEnrDoc_arbo_adr daa, Stream stream, BRIDATOEnumModeAjout modeAjoutDansPdc = BRIDATOEnumModeAjout.Normal, bool crypte = true)
        {
            
            if (String.IsNullOrWhiteSpace(daa.oDocument.sNom))
            {
                throw new BRIDATOException("Le fichier à ajouter n'a pas de nom" );
            }

            if (String.IsNullOrWhiteSpace(daa.oDocument.sType))
            {
                throw new BRIDATOException("Le fichier " + daa.oDocument.sNom + " n'a pas d'extension.");
            }
            return PrivateAjouterDocument(daa, stream, daa.oDocument.sNom, modeAjoutDansPdc, crypte );
        }

        /// <summary>
        /// Shared creation path. Order matters: defaults are filled, the dossier, exercise and node
        /// are resolved, three ids are reserved, DOCUMENT is saved before DOC_ARBO_ADR, and the
        /// name is generated from the saved row. Only then are the blob, criteria and log written,
        /// inside the block that deletes both rows on failure.
        /// </summary>
        private BRIDATOEnrDoc_arbo_adr PrivateAjouterDocument(BRIDATOEnrDoc_arbo_adr daa, Stream stream, string file, BRIDATOEnumModeAjout modeAjoutDansPdc = BRIDATOEnumModeAjout.Normal, bool crypte = true, bool estModele = false)
        {
            
            BRIDATOLog.Log(BRIDATOEnumLogMetier._DIA_METIER_DOSSIER, BRIDATOEnumLogClasse._DIA_LOG_CLASSE_2, "Stockage du fichier " + file);

            // Rejects a null or unreadable stream, and a seekable stream of length 0.
            if (stream == null || !stream.CanRead || (stream.CanSeek && stream.Length == 0))
            {
                throw new BRIDATOException("Le flux du document est invalide ou vide.");
            }

            if ( daa.oDocument == null ) {
                daa.oDocument = new BRIDATOEnrDocument { gestionEnr = new BRIDATOGestionEnr(false) };
            }
            if ( String.IsNullOrEmpty( daa.oDocument.sNom ) ) {
                daa.oDocument.sNom = Path.GetFileNameWithoutExtension(file);
            }

            // The original file name is set, checked by valideNomFichier against a 255-character
            // limit, only for a row that is not a version.
            if ( !daa.bVersionning ) {
                daa.oDocument.sNomficOrigine = BRIDATO.Util.BRIDATOFile.valideNomFichier( daa.oDocument.sNom, 255 );
            }
            
            if ( String.IsNullOrEmpty( daa.oDocument.sType ) ) {
                daa.oDocument.sType = Path.GetExtension(file).Replace(".","");
            }
            
            // The size is taken from the stream length.
            daa.oDocument.idTaille = stream.Length;
            if ( String.IsNullOrEmpty( daa.oDocument.dhDateCreat ) ) {
                // Written in yyyyMMddHHmm, the layout that recupListeDocuments sorts on.
                daa.oDocument.dhDateCreat = DateTime.Now.ToString( "yyyyMMddHHmm" );
            }
			

            IACDConnexionDia ldiaCnx = (IACDConnexionDia)cnx;
            // The creator defaults to the connection's current collaborator, then to the ADMIN
            // collaborator.
            if ( daa.oDocument.oCollab == null ) {
                daa.oDocument.oCollab = ldiaCnx.collabEnCours;
                if ( daa.oDocument.oCollab == null ) {
                    
                    daa.oDocument.oCollab = new BRIDATOTableCollab(cnx).RecupererCollaborateur("ADMIN", true);
                }
            }

            BRIDATOEnrAdresse oDossier;
			
            // A template gets an empty address record. An id of 0 or less takes the connection's
            // current dossier. Any other id must load, or the call throws.
            if ( estModele ) {
                oDossier = new BRIDATOEnrAdresse();
            } else if ( daa.idAdr <= 0 ) {
	            // Pas de dossier spécifié, on récupère la sélection globale
                oDossier = ldiaCnx.adresseEnCours;
            }
            else
            {
                oDossier = new BRIDATOTableAdresse(cnx).getDossier(daa.idAdr, true);
                if (oDossier == null)
                {
                    throw new BRIDATOException($"Dossier {daa.idAdr} introuvable ou inaccessible pour l'utilisateur courant.");
                }
            }
            // Contrôle diaclient
            // Si on est en diaclient et que l'option IGED n'est pas activé on autorise pas le document à se positionner dans un plan de classement non "circulant"
            if (ldiaCnx.estUnClient && !ldiaCnx.isOptionDisponible(BRIDATOEnumOptionWeb._OPTION_IGED) && modeAjoutDansPdc == BRIDATOEnumModeAjout.Normal) {
                throw new BRIDATOException("Impossible d'ajouter un document car vous n'avez pas l'option iGed.");
            }

            // The resolved dossier id overwrites daa.idAdr, so a caller passing 0 gets the current
            // dossier's id back in the record.
            daa.idAdr = oDossier.idId;
			    
            if (!estModele)
            {
                if (oDossier.oGenre == null)
                {
                    throw new BRIDATOException(string.Format("Dossier {0} sans genre connu.", daa.idAdr));
                }

                // An exercise code that is empty and was never set takes the dossier's current
                // exercise, or stays empty if there is none; any other code must exist for the
                // dossier.
                if (string.IsNullOrEmpty( daa.sExoCode ) && !daa.isPropertyModifiee("sExoCode") )
                {
                    // L'exercice n'a pas été défini, on utilise l'exercice en cours, s'il est défini
                    BRIDATOEnrExercice exerciceCourant = new BRIDATOTableExercice(cnx).getExercicecourant(daa.idAdr);
                    if (exerciceCourant != null)
                    {
                        daa.sExoCode = exerciceCourant.sCode;
                    }
                }
                else if (new BRIDATOTableExercice(cnx).getExcercice(daa.idAdr, daa.sExoCode) == null)
                {
                    // Le code exercice spécifié ne correspond pas à un exercice existant pour l'adresse
                    throw new BRIDATOException($"L'exercice demandé ({daa.sExoCode}) n'existe pas pour le {((IACDConnexionDia)cnx).RecupererTerminologie("ADRESSE", false).ToLower()} {oDossier.sNom}");
                }
            }
            else
            {
                daa.sExoCode = "";
            }

            var tArboged = new BRIDATOTableArboged(cnx);
            // Normal requires the node to be inside the dossier's full plan and not read-only.
            // Forcer accepts any visible node and clears its read-only flag. Critique keeps
            // whatever node the visibility check returns, even when the check reports false, and
            // throws only if no node comes back.
            switch (modeAjoutDansPdc)
            {
                case BRIDATOEnumModeAjout.Normal:
                    var pdc = (BRIDATOGedRacine)tArboged.recupPlanDeClassementCompletDossier(oDossier);
                    daa.oArboged = BRIDATOTableArboged.trouveArbogedDansRacine(daa.idArboged , pdc);
                    if (daa.oArboged == null || daa.oArboged.bLectureSeul) {
                        throw new BRIDATOException( $"Plan de classement {daa.idArboged} introuvable ou inaccessible pour l'utilisateur courant.");
                    }

                    break;

                case BRIDATOEnumModeAjout.Forcer:
                    if (tArboged.EstPlanDeClassementVisible(daa.idArboged, out daa.oArboged))
                    {
                        daa.oArboged.bLectureSeul = false;
                    }
                    else
                    {
                        throw new BRIDATOException($"Plan de classement {daa.idArboged} introuvable ou inaccessible pour l'utilisateur courant.");
                    }
                    break;

                case BRIDATOEnumModeAjout.Critique:
                    _ = tArboged.EstPlanDeClassementVisible(daa.idArboged, out daa.oArboged);
                    if (daa.oArboged == null)
                    {
                        throw new BRIDATOException($"Plan de classement {daa.idArboged} introuvable pour l'utilisateur courant.");
                    }
                    daa.oArboged.bLectureSeul = false;

                    break;
            }

            // For a real node, ExerciceObligatoire requires an exercise code and ExerciceAucun
            // clears any code.
            if (daa.oArboged.idId > 0)
            {
                switch ((BRIDATOEnumExerciceMode)daa.oArboged.iSelexercice)
                {
                    case BRIDATOEnumExerciceMode.ExerciceObligatoire:
                        if (String.IsNullOrEmpty(daa.sExoCode))
                        {
                            throw new BRIDATOException($"Le plan de classement {daa.oArboged.sLibelleComplet} requiert un code exercice.");
                        }
                        break;

                    case BRIDATOEnumExerciceMode.ExerciceAucun:
                        if (!String.IsNullOrEmpty(daa.sExoCode))
                        {
                            BRIDATOLog.Log(BRIDATOEnumLogMetier._DIA_METIER_DOSSIER, "Plan de classement sans exercice, on l'efface.");
                            daa.sExoCode = "";
                        }
                        break;
                }
            }

            BRIDATOTableDocblob docbloblocal = new BRIDATOTableDocblob(cnx);
            // Reserves the three ids, where a returned 0 means the reservation failed. The blob
            // counter is per dossier, so dossier 42 uses the counter DOCBLOB_42.
            daa.idId = docbloblocal.getAzUUID("DOC_ARBO_ADR", 1);
            if (daa.idId == 0)
            {
                throw new BRIDATOException("Erreur lors de la reservation du compteur DOC_ARBO_ADR");
            }

            daa.idDocblob = docbloblocal.getAzUUID("DOCBLOB_" + daa.idAdr.ToString(), 1);
            if (daa.idDocblob == 0)
            {
                throw new BRIDATOException("Erreur lors de la reservation du compteur DOCBLOB");
            }

            daa.oDocument.idId = docbloblocal.getAzUUID("DOCUMENT", 1);
            if (daa.oDocument.idId == 0)
            {
                throw new BRIDATOException("Erreur lors de la reservation du compteur DOCUMENT");
            }

            // The computed flags fill bAvalider and bDiffusable only when the caller did not set
            // them; versioning is copied from a real node under the same rule.
            diffusabilite diffus = calculDiffusabilite(daa.oArboged, daa.oDocument.sType);
            if (!daa.oDocument.isPropertyModifiee("bAvalider"))
            {
                daa.oDocument.bAvalider = diffus.bavalider;
            }
            if (!daa.oDocument.isPropertyModifiee("bDiffusable"))
            {
                daa.oDocument.bDiffusable = diffus.bdiffusable;
            }
            if (!daa.oDocument.isPropertyModifiee("bVersionning") && daa.oArboged.idId > 0)
            {
                daa.oDocument.bVersionning = daa.oArboged.bVersionning;
            }
			
            // A non-empty s value is saved as a DOC_MEMO record keyed by the reserved document id,
            // then cleared before the DOCUMENT record is saved.
            if (!string.IsNullOrEmpty(daa.oDocument.s))
            {
                BRIDATOEnrDoc_memo oDoc_memo = new BRIDATOEnrDoc_memo
                {
                    idDoc = daa.oDocument.idId,
                    sDocText = daa.oDocument.s
                };
                new BRIDATOTableDoc_memo(cnx).SauvegardeEnregistrement(oDoc_memo);
                daa.oDocument.s = string.Empty;
            }


            // DOCUMENT is saved first and DOC_ARBO_ADR second. AZGEDNOMMAGEDOCCREATION then runs
            // on the saved DAA_ID, and the DOCUMENT record is saved again to store the generated
            // name.
            var tDocument = new BRIDATOTableDocument(cnx);
            tDocument.SauvegardeEnregistrement(daa.oDocument);

            var tDaa = new BRIDATOTableDoc_arbo_adr(cnx);
            tDaa.SauvegardeEnregistrement(daa);
            
            try
            {
                if (!daa.bVersionning)
                {
                    var o2 = this.ExecuteFunctionSQL("AZGEDNOMMAGEDOCCREATION", daa.idId);
                    daa.oDocument.sNom = o2[0][0].ToString();
                }
                tDocument.SauvegardeEnregistrement(daa.oDocument);
            }
            catch
            {

            }
            try
            {
                // Stores the content under the reserved blob id; encryption is requested only when
                // crypte is set and the document is not flagged bNomade.
                docbloblocal.AjouterDocumentGed(daa.idAdr, daa.idDocblob, stream, daa.oDocument.oCollab.sLocalis,
                                                !daa.oDocument.bNomade && crypte);

                // Criteria are matched by code against every CRITGED row, and codes unknown there
                // are dropped. ToDictionary throws if two CRITGED rows share a code.
                if (daa.criteres != null && daa.criteres.Length > 0)
                {
                    BRIDATOLog.Log(BRIDATOEnumLogMetier._DIA_METIER_DOSSIER, BRIDATOEnumLogClasse._DIA_LOG_CLASSE_2,
                               "Ajout des criteres documents");

                    BRIDATOTableCritged_liste tCritListe = new BRIDATOTableCritged_liste(cnx);

                    var lstDaaCritere = new List<BRIDATOEnrDoc_crit>();
                    BRIDATOTableCritged tcritged = new BRIDATOTableCritged(cnx);
                    tcritged.SQLSelectEnregistrements();
                    var dicoCritged = tcritged.enregistrements.ToDictionary(c => c.sCode);
                    foreach (BRIDATOEnrDoc_crit critere in daa.criteres)
                    {
                        if (dicoCritged.TryGetValue(critere.oCritged.sCode, out BRIDATOEnrCritged oCritged))
                        {

                            switch ((BRIDATOEnumCriteGedMode)oCritged.iMode)
                            {
                                // Assisted-entry criteria are kept only when their value appears
                                // in the list returned for that code with dossier 0.
                                case BRIDATOEnumCriteGedMode._MODE_SAISIE_ASSIST:
                                    BRIDATOEnrCritged_liste[] lstCritereValeur = tCritListe.getValeursCritereDossier(oCritged.sCode, 0);
                                    if (lstCritereValeur.Any(S => S.sValeur == critere.sValeur))
                                    {
                                        lstDaaCritere.Add(new BRIDATOEnrDoc_crit { oCritged = oCritged, sValeur = critere.sValeur, oDoc_arbo_adr = daa });
                                    }
                                    break;

                                // Dossier-mode criteria also write their value into the dossier's
                                // value list before being kept.
                                case BRIDATOEnumCriteGedMode._MODE_DOSSIER:
                                    tCritListe.setValeursCritereDossier(critere.sValeur, oDossier.idId, oCritged.sCode, oCritged.iOrdre, critere.idId);
                                    lstDaaCritere.Add(new BRIDATOEnrDoc_crit { oCritged = oCritged, sValeur = critere.sValeur, oDoc_arbo_adr = daa });
                                    break;

                                default:
                                    lstDaaCritere.Add(new BRIDATOEnrDoc_crit { oCritged = oCritged, sValeur = critere.sValeur, oDoc_arbo_adr = daa });
                                    break;
                            }
                        }
                    }

                    // The filtered list replaces daa.criteres before saving, so the caller sees
                    // only the criteria that were stored.
                    daa.criteres = lstDaaCritere.ToArray();
                    var tbComptable = new BRIDATOTableDoc_crit(cnx);
                    tbComptable.SauvegardeEnregistrements(daa.criteres);

                    //enlever les autres salariés
                    if (daa.criteres.Where(T => T.sCodeCritere == "EMPLOYE").Count() > 0)
                    {
                        // Only the first EMPLOYE value is passed to remplaceEmploye for the
                        // dossier.
                        string firstValue = daa.criteres.Where(T => T.sCodeCritere == "EMPLOYE").Select(T => T.sValeur).First();
                        tbComptable.remplaceEmploye(daa.idAdr, firstValue);
                    }
                }

                BRIDATOTableDoc_log tbDocLog = new BRIDATOTableDoc_log(cnx);
				
                // Logs the creation as EVE_CREATION, the log type that recupListeDocumentsRecents
                // reads as Cree.
                tbDocLog.Ajouter(daa.oDocument, BRIDATOEnumTypeLog.EVE_CREATION);

                return daa;
            }
            catch (Exception ex)
            {
                //rollback
                tDaa.DeleteEnregistrement(daa);
                tDocument.DeleteEnregistrement(daa.oDocument);
                // The ids are reset to 0 after both rows are deleted, so the caller's record no
                // longer points to removed rows.
                daa.idDocblob = 0;
                daa.idId = 0;
                daa.oDocument.idId = 0;

                // The new exception carries the original message and the inner exception's
                // message, but not the original exception object.
                StringBuilder message = new StringBuilder();
                message.AppendLine("Erreur lors de la création du document.");
                message.AppendLine(ex.Message);
                if (ex.InnerException != null)
                {
                    message.AppendLine(ex.InnerException.Message);
                }

                throw new BRIDATOException(message.ToString());
            }
        }
		
		/// <summary>
		/// Deletes one document row by DAA_ID, along with what depends on it. recupDocument throws
		/// when the row is missing or inaccessible, so nothing is deleted in that case. The method
		/// returns true or throws.
		/// </summary>
		public Boolean supprimeDocument(long daaid)
		{
            var filtreGed = new BRIDATOGedFiltre() { Criteres = true };
            BRIDATOEnrDoc_arbo_adr daa = recupDocument(daaid, filtreGed);
			
            //Récupère les critère associés
			if (daa.criteres!=null && daa.criteres .Length>0)
			{
				var tDocCrit=new BRIDATOTableDoc_crit(cnx);
				tDocCrit.DeleteEnregistrements(daa.criteres);
			}

            recupaznommage(daa);

            recupArrayVersion(daaid);

            BRIDATOTableEve_objet teveObj = new BRIDATOTableEve_objet(cnx);
            // Removes the events linked to this DAA_ID.
            teveObj.SupprimerObjetsLies(BRIDATOEnumTypeEvenementLie._OBJ_TYPE_DOCUMENT, daaid);

            string[] arg = new string[1] { "DOC_ARBO_ADR.DOC_ID" };
            if (daa.oDocument != null && daa.oDocument.idId > 0)
            {
                // The DOCUMENT row is shared through DOC_ID. It is deleted, together with its logs
                // and Factur-X data, only when the count grouped by DOC_ID for this DOC_ID is
                // below 2.
                var res = SQLCompte(arg, "DOC_ARBO_ADR.DOC_ID=" + daa.oDocument.idId.ToString());
                // The row being deleted is still present here, because it is removed only further
                // down, so a count of 1 means no other row uses this DOCUMENT.
                if (res.Keys.Count > 0 && res.Values.First() < 2)
                {
                    var tbd = new BRIDATOTableDocument(cnx);
                    var doc = tbd.SelectUnEnregistrement(daa.oDocument.idId);
                    if (tbd.DeleteEnregistrement(doc))
                    {
                        BRIDATOTableDoc_log tbdlog = new BRIDATOTableDoc_log(cnx);
                        tbdlog.Supprimer(daa.oDocument.idId);

                        //Supprimer les infos factures xfactures
                        BRIDATOTableDoc_facturex tbdFX = new BRIDATOTableDoc_facturex(cnx);

                        tbdFX.DeleteEnregistrements($"DOC_ID={daa.oDocument.idId}");

                    }
                }
            }

            // When the GED parameter ARBOGED_LETTRES_MISSIONS parses as a node id and this
            // document sits on that node, each dossier returned by the mission-letter filter for
            // this DAA_ID gets idDaaLmPrincipale reset to 0.
            if (Int64.TryParse(((IACDConnexionDia)cnx).parametres.getParam("GED", "ARBOGED_LETTRES_MISSIONS"), out long arbogedLettreEnMission))
            {
                if ( (daa?.idArboged == arbogedLettreEnMission))
                {
                    var TechAdr = new BRIDATOTableAdresse(cnx);
                    BRIDATODossierFiltre ldossierfiltrecourant = new BRIDATODossierFiltre() ;
                    ldossierfiltrecourant.DaaidLettredeMission = daa.idId;

                    var lTechAdr = TechAdr.getDossiers(ldossierfiltrecourant, true ).Select(T => { T.idDaaLmPrincipale = 0; return T; }).ToArray();

                    TechAdr.SauvegardeEnregistrements(lTechAdr);
                }
            }

            DeleteEnregistrement(daa);

            BRIDATOTableDocblob tDocblob = new BRIDATOTableDocblob(cnx);
            // Counted after the row is deleted. When no row of the dossier still points to the
            // same blob, a DOCSUPLOG entry records the dossier, node, blob and DAA ids with the
            // current date and time.
            var doccompte = (long)SQLCompte("DOC_ARBO_ADR.ADR_ID=" + daa.idAdr.ToString() + " AND DOC_ARBO_ADR.DOCBLOB_ID=" + daa.idDocblob.ToString());
            if (doccompte == 0)
            {
                BRIDATOEnrDocsuplog er = new BRIDATOEnrDocsuplog
                {
                    dDate = DateTime.Now.ToString("yyyyMMdd"),
                    hHeure = DateTime.Now.ToString("HHmm"),
                    idAdr = daa.idAdr,
                    idArboged = daa.idArboged,
                    idDocblob = daa.idDocblob,
                    idDaa = daa.idId
                };
                new BRIDATOTableDocsuplog(cnx).SauvegardeEnregistrement(er);
            }
            return true;
		}
		
		/// <summary>
		/// Sauvegarde le fichier daa.file comme document déjà existant.
		/// </summary>
		/// <param name="daa"></param>
        /// <param name="file"></param>
        /// <param name="liberation"></param>
        public void SauvegarderDocument(BRIDATOEnrDoc_arbo_adr daa, FileInfo file, bool liberation = true)
		{
			// Replaces the content of an existing document with a local file and updates its
			// DOCUMENT record. When liberation is on, a document reserved by another collaborator
			// is refused, and the reservation is cleared after saving.
			BRIDATOLog.Log(BRIDATOEnumLogMetier._DIA_METIER_DOSSIER, BRIDATOEnumLogClasse._DIA_LOG_CLASSE_2, "Stockage du fichier " + file?.FullName);
            // A null file shows up in the message as an empty name.
            if (file==null || !file.Exists) {
                throw new BRIDATOException(string.Format( "Le fichier {0} n'existe pas ou est inaccessible.", file ) );
            }

            // The check compares the stored reservation code with the current collaborator's code
            // and reports the reservation date parsed from dDateCnx.
            if (liberation && !string.IsNullOrEmpty( daa.oDocument.sColCodeCnx ) && daa.oDocument.sColCodeCnx != ((IACDConnexionDia)cnx).collabEnCours.sCode) {
                throw new BRIDATOExceptionGedDocumentReservé(string.Format( "Le document est reservé par {0} depuis le {1:dd/MM/yyyy}", daa.oDocument.sColCodeCnx, BRIDATODate.DateChaineVersDateTime( daa.oDocument.dDateCnx ) ));
            }

			BRIDATOTableDocblob tDocblob = new BRIDATOTableDocblob(cnx);
			tDocblob.ModifierDocumentGed(daa, file, true );
			
            // The old name and type become sNomficOrigine before they are replaced: a document
            // "report"/"pdf" saved from "report_v2.docx" ends with origin "report.pdf", name
            // "report_v2" and type "docx".
            daa.oDocument.sNomficOrigine = daa.oDocument.sNom + "." + daa.oDocument.sType;
            daa.oDocument.sNom = Path.GetFileNameWithoutExtension(file.Name);
			daa.oDocument.sType = Path.GetExtension(file.Name).Replace(".","");
			daa.oDocument.idTaille = file.Length ;
			
			// One DateTime value feeds both the date and the time, so the two fields agree.
			DateTime maintenat = DateTime.Now;
			daa.oDocument.dDateModif = maintenat.ToString("yyyyMMdd");
			daa.oDocument.hHeureModif = maintenat.ToString("HHmm");
			daa.oDocument.oCollabMODIF = ((IACDConnexionDia)cnx).collabEnCours;

            if (liberation)
            {
                daa.oDocument.dDateCnx = "";
                daa.oDocument.hHeureCnx = "";
                daa.oDocument.sColCodeCnx = "";
            }
			var tDocument=new BRIDATOTableDocument(cnx);
			tDocument.SauvegardeEnregistrement(daa.oDocument);

			return ;
		}

        /// <summary>
        /// S is the current row daaid, D is every row with the same DOC_ID, and A is each version
        /// of a D row. Only rows where D.DAA_ID equals daaid are kept. A current row with two
        /// versions gives {daaid, daaid}, one with no versions gives {daaid}, and a version row
        /// gives an empty array.
        /// </summary>
        private long[] recupArrayVersion(long daaid)
        {
            List<long> tIds = new List<long>();
            using (ACDSQL sql = new ACDSQL(cnx))
            {
                string txt = "select A.daa_id, D.DAA_iD, D.DOC_ID from doc_arbo_adr as S " +
                             "join DOC_ARBO_ADR as D on ( S.doc_id = d.doc_id  AND S.daa_id=" + daaid.ToString() + " AND S.daa_id_versionning=0 ) " +
                             "left Join doc_arbo_adr as A on (D.daa_id=A.daa_id_versionning )";

                if (sql.Exec(txt))
                {
                    while (sql.Suivant())
                    {
                        long idmem = Convert.ToInt64(sql.Col(1));
                        if (idmem>0 && idmem == daaid)
                        {
                            tIds.Add(idmem);
                        }
                    }
                }
            }

            return tIds.ToArray() ;

        }



		

        /// <summary>
        /// Runs an unsecured select by dossier and blob, which replaces enregistrements, and
        /// reports whether a first record exists.
        /// </summary>
        public Boolean isExist(long adrid, long blobid)
        {
            this.SQLSelectEnregistrements("DOC_ARBO_ADR.ADR_ID=" + adrid.ToString() + " AND DOC_ARBO_ADR.DOCBLOB_ID=" + blobid.ToString());

            return premierEnregistrementExist();
        }


        /// <summary>
        /// Récupère les logs utilisateur quand ils existent pour les documents spécifiés.
        /// </summary>
        /// <param name="docs"></param>
        /// <returns></returns>
        public BRIDATOEnrDoc_arbo_adr_Recent[] recupListeDocumentsRecents( BRIDATOEnrDoc_arbo_adr[] docs )
        {
            // The latest user logs for all documents are read in one call. Per document, Cree is
            // the first creation log found, and Modifie and Vu are the latest modification and
            // iGed-view logs by dDate; a missing log leaves the property null.
            var logUsers = new BRIDATOTableDoc_log( cnx ).RecupererDernierLogsConnecte( docs.Select(T=> T.oDocument ).ToArray() );

            var ret = new List<BRIDATOEnrDoc_arbo_adr_Recent>();
            foreach ( var doc in docs )
            {
                var dArboARecent = new BRIDATOEnrDoc_arbo_adr_Recent() ;
                dArboARecent.DocArboAdr = doc;
                
                var userLogs = logUsers.Where( T => T.idDoc == doc.oDocument.idId ).ToArray();

                dArboARecent.Cree = userLogs.Where( T => T.iType == (byte)BRIDATOEnumTypeLog.EVE_CREATION ).FirstOrDefault();
                dArboARecent.Modifie = userLogs.Where( T => T.iType == (byte)BRIDATOEnumTypeLog.EVE_MODIF ).OrderByDescending(T=> T.dDate).FirstOrDefault();
                dArboARecent.Vu = userLogs.Where(T => T.iType == (byte)BRIDATOEnumTypeLog.EVE_IGED).OrderByDescending(T => T.dDate).FirstOrDefault();

                ret.Add( dArboARecent );

            }

            return ret.ToArray();
        }

        /// <summary>
        /// Moves documents to another dossier one at a time. The content is copied to a local file,
        /// a new blob id is reserved in the destination, and the dossier, exercise, correspondent,
        /// node and criteria are adjusted. The content is then stored under the new blob and the
        /// row saved, and only after that is the old blob deleted. The same array is returned with
        /// its records updated.
        /// </summary>
        public BRIDATOEnrDoc_arbo_adr[] DeplacerDocumentsVersDossierDansBranche(BRIDATOEnrDoc_arbo_adr[] documents, BRIDATOEnrAdresse dossierDestination, BRIDATOEnrArboged arbogedDestination = null)
        {
            foreach (var documentLocal in documents)
            {
                FileInfo fileFromCatgedocbob = getDocument(documentLocal);
                long anciendocblobId = documentLocal.idDocblob;
                documentLocal.idDocblob = getAzUUID($"DOCBLOB_{dossierDestination.idId.ToString()}", 1);
                if (documentLocal.idDocblob == 0)
                {
                    throw new BRIDATOException("Erreur lors de la réservation du compteur DOCBLOB");
                }

                // Loaded before idAdr is overwritten, because its genre is compared below and the
                // old blob is deleted through its id at the end.
                BRIDATOEnrAdresse oldFolder = new BRIDATOTableAdresse(cnx).getDossier(documentLocal.idAdr , true);

                documentLocal.idAdr = dossierDestination.idId;
                // An exercise code unknown in the destination dossier is replaced by the
                // destination's current exercise code, or by null when there is none.
                if ( !string.IsNullOrEmpty(documentLocal.sExoCode) )
                {
                    BRIDATOTableExercice tableExercice = new BRIDATOTableExercice(cnx);
                    if ( tableExercice.getExcercice(documentLocal.idAdr, documentLocal.sExoCode) == null )
                    {
                        documentLocal.sExoCode = tableExercice.getExercicecourant(documentLocal.idAdr)?.sCode;
                    }
                }

                // A correspondent not linked to the destination dossier is cleared.
                if ( documentLocal.idCor > 0 )
                {
                    BRIDATOTableAdr_cor corresp = new BRIDATOTableAdr_cor(cnx);
                    if ( corresp.RecupererCorrespondantsAdresses(new BRIDATO.DiaClient.Gestion.Dossier.Filtre.BRIDATOFiltreAdrCor { IdCorrespondant = documentLocal.idCor , IdDossier = documentLocal.idAdr }).Length <= 0 )
                    {
                        documentLocal.idCor = 0;
                    }
                }

                var memoArbogedId = documentLocal.idArboged;

                // With an explicit destination node, the dossier's genre must be one of the node's
                // genre codes when any is set; a node with no genre code accepts every dossier.
                if (arbogedDestination != null)
                {
                    documentLocal.idArboged = arbogedDestination.idId;
                    var classeEnr = typeof(BRIDATOEnrArboged);
                    var genreCodesAutorises = new List<string>();
                    if ( !string.IsNullOrEmpty(arbogedDestination.sGenreCode) )
                    {
                        genreCodesAutorises.Add(arbogedDestination.sGenreCode);
                    }
                    // Reads sGenreCode2 through sGenreCode10 by reflection, nine properties in
                    // all. BRIDATOEnrArboged has to declare each of them, or GetProperty returns
                    // null and the GetValue call throws.
                    for ( int i = 2 ; i < 11 ; i++ )
                    {
                        string genreCode = (string)classeEnr.GetProperty("sGenreCode" + i.ToString()).GetValue(arbogedDestination);
                        if ( !string.IsNullOrEmpty(genreCode) )
                        {
                            genreCodesAutorises.Add(genreCode);
                        }
                    }

                    if ( genreCodesAutorises.Any() )
                    {
                        if ( !genreCodesAutorises.Contains(dossierDestination.oGenre.sCode) )
                        {
                            throw new Exception("La branche destination n'est pas autorisée pour ce dossier.");
                        }
                    }
                }
                else
                {
                    // Without a destination node, a change of genre keeps the current node only if
                    // it exists in the destination dossier's plan; otherwise the document falls
                    // back to the plan root.
                    if ( dossierDestination ?.oGenre?.sCode != oldFolder?.oGenre?.sCode )
                    {
                        BRIDATOTableArboged tableArboged = new BRIDATOTableArboged(cnx);
                        BRIDATOGedRacine gedRacine = (BRIDATOGedRacine)tableArboged.recupPlanDeClassementCompletDossier(dossierDestination);
                        if (BRIDATOTableArboged.trouveArbogedDansRacine(documentLocal.idArboged, gedRacine) is null )
                        {
                            documentLocal.idArboged = gedRacine.idId;
                        }
                    }
                }

                // Supprimer critères qui ne peuvent pas être reliés dans la branche destination
                if (documentLocal.criteres != null && documentLocal.idArboged != memoArbogedId)
                {
                    // Criteria tied to a genre are deleted and removed from the record when both
                    // the node and the genre change.
                    if (dossierDestination.oGenre.sCode != oldFolder?.oGenre?.sCode)
                    {
                        var criteresASuppr = new List<BRIDATOEnrDoc_crit>();
                        foreach (var crit in documentLocal.criteres)
                        {
                            if (!string.IsNullOrEmpty(crit.oCritged.sGenreCode))
                            {
                                new BRIDATOTableDoc_crit(cnx).DeleteEnregistrement(crit);
                                criteresASuppr.Add(crit);
                            }
                        }

                        List<BRIDATOEnrDoc_crit> crits = documentLocal.criteres.ToList();
                        documentLocal.criteres = crits.Except(criteresASuppr).ToArray();
                    }
                }
                BRIDATOTableDocblob tDocblob = new BRIDATOTableDocblob(cnx);
                tDocblob.AjouterDocumentGed(documentLocal, fileFromCatgedocbob);
                SauvegardeEnregistrement(documentLocal);
                // The old blob is deleted last, after the new blob is stored and the row is saved.
                tDocblob.SupprimerDocumentGed(oldFolder.idId, anciendocblobId);
            }
            return documents;
        }

        /// <summary>
        /// Thrown when a save is refused because another collaborator holds the document's
        /// reservation.
        /// </summary>
        public class BRIDATOExceptionGedDocumentReservé : BRIDATOException
        {
            public BRIDATOExceptionGedDocumentReservé(string psMessage) : base(psMessage)
            {
            }
        }
        /// <summary>
        /// Thrown when a document is missing, filtered out by security, or not diffusable to a
        /// client connection.
        /// </summary>
        public class BRIDATOExceptionGedDocumentInaccessible : BRIDATOException
        {
            public BRIDATOExceptionGedDocumentInaccessible(string psMessage) : base(psMessage)
            {
            }
        }
    }
}
