/// --------------------------------------------------------------------------
#region Namespace
namespace BRIDATO.DiaClient.Gestion
{
    using System.Linq;
    using System;
    using System.Collections.Generic;
    using BRIDATO.SQL;
    using BRIDATO.Util;
    using BRIDATO.DiaClient.Gestion.GED.Enum;

    #endregion
    /// --------------------------------------------------------------------------
    #region Class BRIDATOTableDoc_log
    internal class BRIDATOTableDoc_log : BRIDATOTable<BRIDATOEnrDoc_log>
    {
        /// --------------------------------------------------------------------------------- <summary>
        /// Récupérer la liste de logs d'un document.
        /// </summary>
        /// <param name="document"></param>
        /// <returns></returns>
        public BRIDATOEnrDoc_log[] Recuperer(BRIDATOEnrDocument document)
        {
            // A null document is refused before any query; this check does not depend on the
            // connection mode.
            if (document == null)
            {
                throw new BRIDATOException("Le document est inexistant ou inaccessible.");
            }
            // Every mode starts from the document filter, and the switch below then narrows it
            // further.
            string sCondition = String.Format("DOC_ID ={0}", document.idId);

            //en fonction du profil connecté (CLIENT, UTILISATEUR, COLLABORATEUR ou SYSTEME )
            //on ajoute a la requête des conditions sur le COL_CODE ou le WUSER_ID
            //de cette manière on n'affichera pas tous les logs à tout le monde...

            switch ( (cnx as IACDConnexionDia).Mode)
            {
                //si on est client, on envoi uniquement les logs dont le COL_CODE est vide
                case BRIDATOEnumTypeConnexion.Client:
                    sCondition += " AND DOC_LOG.COL_CODE = " + outilSQL.Quote("");
                    break;

                //si on est utilisateur, on envoi uniquement les logs des webusers
                case BRIDATOEnumTypeConnexion.Utilisateur:
                    sCondition += " AND DOC_LOG.WUSER_ID > 0";
                    break;

                //si on est en mode système, on ne change rien
                case BRIDATO.DiaClient.Gestion.BRIDATOEnumTypeConnexion.System:
                    break;

                // Collaborateur, like System, adds no filter; since there is no default branch,
                // any other mode value also gets every log of the document. The connection must
                // implement IACDConnexionDia, or the as-cast yields null and reading Mode throws.
                case BRIDATOEnumTypeConnexion.Collaborateur:
                    break;
            }
            // Newest first, sorted on date and then time; the array returned is the table's
            // enregistrements as this select leaves them.
            this.SQLSelectEnregistrements(sCondition, "DOCLOG_DATE DESC, DOCLOG_HEURE DESC");
            return this.enregistrements;
        }


        // --------------------------------------------------------------------------------- 
        // --------------------------------------------------------------------------------- 
        // --------------------------------------------------------------------------------- 
        /// <summary>
        /// get le dernier log de typeLog = typeLog
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="typelog"></param>
        /// <returns></returns>
        public BRIDATOEnrDoc_log RecupererDernierLog(BRIDATOEnrDocument doc, BRIDATOEnumTypeLog typelog)
        {
            if (doc == null)
            {
                throw new BRIDATOException("Le document est inexistant ou inaccessible.");
            }
            // The third argument "LIMIT 1" keeps only the newest log of the given type, and the
            // method returns the first record the select loaded.
            this.SQLSelectEnregistrements(String.Format("DOC_ID={0} AND DOCLOG_I_TYPE={1}", doc.idId, (int)typelog), "DOCLOG_DATE DESC, DOCLOG_HEURE DESC", "LIMIT 1");
            return this.PremierEnregistrementOuNull();
        }

        /// <summary>
        /// Récupère les derniers logs d'un tableau de documents en fonction d'une 
        /// connexion isuite (non archive).
        /// 
        /// </summary>
        /// <param name="documents">tableau de documents</param>
        /// <returns>les derniers logs</returns>
        public BRIDATOEnrDoc_log[] RecupererDernierLogsConnecte(BRIDATOEnrDocument[] documents)
        {
            // An empty array returns at once, so no IN condition is built from an empty list; a
            // null array throws here on Length.
            if (documents.Length == 0)
            {
                return new BRIDATOEnrDoc_log[0];
            }

            // The opening parenthesis is closed only after the mode filters are added, so the type
            // test and the user test stay grouped before the document list.
            string sCondition = "( DOCLOG_I_TYPE = 19 ";
            IACDConnexionDia connexIsuiteDia = cnx as IACDConnexionDia;
            // System mode adds no filter here, so the newest matching log of any user counts.
            switch (connexIsuiteDia.Mode)
            {
                case BRIDATOEnumTypeConnexion.Collaborateur:
                    sCondition += " AND DOC_LOG.COL_CODE = " + outilSQL.Quote(connexIsuiteDia.collabEnCours.sCode);
                    break;

                case BRIDATOEnumTypeConnexion.Utilisateur:
                    sCondition +=
                    " AND DOC_LOG.ADR_ID = " + connexIsuiteDia.adresseEnCours.idId
                  + " AND DOC_LOG.WUSER_ID=" + connexIsuiteDia.webuserEnCours.idId;
                    break;

                case BRIDATOEnumTypeConnexion.Client:
                    sCondition +=
                    " AND DOC_LOG.ADR_ID = " + connexIsuiteDia.adresseEnCours.idId;
                    break;
            }
            // For documents 5 and 8 in Client mode this gives "( DOCLOG_I_TYPE = 19  AND
            // DOC_LOG.ADR_ID = n) AND" followed by the IN-style condition outilSQL builds on
            // DOC_ID from 5 and 8.
            sCondition += ") AND " + outilSQL.construitConditionIn(documents.Select(T => T.idId).ToArray<long>(), "DOC_ID");

            List<BRIDATOEnrDoc_log> derniersLogs = new List<BRIDATOEnrDoc_log>();
            using (ACDSQL sql = new ACDSQL(this.cnx))
            {
                // The stored date and time strings are joined and parsed with the MySQL
                // STR_TO_DATE pattern '%Y%m%d%H%i', so MAX picks the latest minute; the query
                // yields one row per DOC_ID.
                string strSql = "SELECT DOC_ID"
                              + ", MAX(STR_TO_DATE(Concat(DOCLOG_DATE, DOCLOG_HEURE),'%Y%m%d%H%i'))"
                              + " FROM DOC_LOG WHERE " + sCondition
                              + " GROUP BY DOC_ID";

                // If the query fails, no row of this kind is added, but the creation and
                // modification entries below are still built.
                if (sql.Exec(strSql))
                {
                    while (sql.Suivant())
                    {
                        // A row whose conversion throws, for example a NULL maximum, is skipped
                        // silently and the remaining rows are still read.
                        try
                        {
                            // These logs are built in memory and not loaded: only the document id,
                            // the type and the date are taken from the row, and the user comes
                            // from the current connection, not from the stored log.
                            BRIDATOEnrDoc_log dernierLog = new BRIDATOEnrDoc_log();
                            dernierLog.gestionEnr.bFromBDD = true;
                            dernierLog.idDoc = Convert.ToInt64(sql.Col(0));
                            dernierLog.iType = (int)BRIDATOEnumTypeLog.EVE_IGED;
                            dernierLog.dateheure = Convert.ToDateTime(sql.Col(1));

                            switch (connexIsuiteDia.Mode)
                            {
                                case BRIDATOEnumTypeConnexion.Collaborateur:
                                    dernierLog.oCollab = connexIsuiteDia.collabEnCours;
                                    break;

                                case BRIDATOEnumTypeConnexion.Utilisateur:
                                    dernierLog.oWebuser_isuite = connexIsuiteDia.webuserEnCours;
                                    dernierLog.oAdresse = connexIsuiteDia.adresseEnCours;
                                    break;

                                case BRIDATOEnumTypeConnexion.Client:
                                    dernierLog.oAdresse = connexIsuiteDia.adresseEnCours;
                                    break;
                            }

                            derniersLogs.Add(dernierLog);
                        }
                        catch { }
                    }
                }
            }

            // on ajoute les logs de création et de modification issus 
            // des champs de doc_entete
            foreach (BRIDATOEnrDocument document in documents)
            {
                // création.
                try
                {
                    // Creation entry built from the document's dhDateCreat string parsed at minute
                    // precision; if the parse throws, only this entry is lost.
                    BRIDATOEnrDoc_log dernierLog = new BRIDATOEnrDoc_log();
                    dernierLog.gestionEnr.bFromBDD = true;
                    dernierLog.idDoc = document.idId;
                    dernierLog.iType = (int)BRIDATOEnumTypeLog.EVE_CREATION;
                    dernierLog.dateheure = BRIDATODate.DateChaineVersDateTime(document.dhDateCreat,
                                            BRIDATODate.Format.DATETIME_INTERCLASSABLE_MINUTE);
                    dernierLog.oCollab = document.oCollab;
                    derniersLogs.Add(dernierLog);
                }
                catch { }

                // modification.
                try
                {
                    // Date plus time must total 12 characters, 8 for yyyyMMdd and 4 for HHmm; a
                    // document with a date but a blank time gives 8 and gets no modification
                    // entry.
                    if ((document.dDateModif + document.hHeureModif).Length == 12)
                    {
                        BRIDATOEnrDoc_log dernierLog = new BRIDATOEnrDoc_log();
                        dernierLog.gestionEnr.bFromBDD = true;
                        dernierLog.idDoc = document.idId;
                        dernierLog.iType = (int)BRIDATOEnumTypeLog.EVE_MODIF;
                        dernierLog.dateheure = BRIDATODate.DateChaineVersDateTime(document.dDateModif + document.hHeureModif,
                                            BRIDATODate.Format.DATETIME_INTERCLASSABLE_MINUTE);
                        dernierLog.oCollab = document.oCollabMODIF;
                        derniersLogs.Add(dernierLog);
                    }
                }
                catch { }
            }

            // Up to three entries per document: the query row, creation and modification. They
            // come in that build order, not sorted by date.
            return derniersLogs.ToArray();
        }

        /// --------------------------------------------------------------------------------- <summary>
        /// Ajouter un log. L'utilisateur connecté sera dans le log, 
        /// et la date du document correspondant au type de log sera mise à jour.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="typelog"></param>

        public void Ajouter(BRIDATOEnrDocument document, BRIDATOEnumTypeLog typelog)
        {
            if (document == null)
            {
                throw new BRIDATOException("Le document est inexistant ou inaccessible.");
            }
            IACDConnexionDia connexIsuiteDia = cnx as IACDConnexionDia;
            BRIDATOEnrCollab collab = null;
            BRIDATOEnrWebuser_isuite webuser = null;
            // The address is taken in every mode; the collaborator is set only in Collaborateur
            // and System modes, and the web user only in Utilisateur mode.
            BRIDATOEnrAdresse adresse = connexIsuiteDia.adresseEnCours;

            switch (connexIsuiteDia.Mode)
            {
                case BRIDATOEnumTypeConnexion.Collaborateur:
                case BRIDATOEnumTypeConnexion.System:
                    collab = connexIsuiteDia.collabEnCours;
                    break;

                case BRIDATOEnumTypeConnexion.Utilisateur:
                    webuser = connexIsuiteDia.webuserEnCours;
                    break;
            }

            // Dates are stored as yyyyMMdd and times as HHmm strings, the same layout that the
            // 12-character check and the minute format read back.
            BRIDATOEnrDoc_log log = new BRIDATOEnrDoc_log()
            {
                idDoc = document.idId,
                iType = (int)typelog,
                oCollab = collab,
                oAdresse = adresse,
                oWebuser_isuite = webuser,
                hHeure = DateTime.Now.ToString("HHmm"),
                dDate = DateTime.Now.ToString("yyyyMMdd")
            };
            // The log is saved before the document fields are changed; this method makes no save
            // call for the document itself, so keeping those new dates is up to the caller.
            this.SauvegardeEnregistrement(log);

            switch (typelog)
            {
                case BRIDATOEnumTypeLog.EVE_ARCHIVE:
                    document.dDateArchive = DateTime.Now.ToString("yyyyMMdd");
                    break;
                // Only a modification also sets the time, which keeps dDateModif plus hHeureModif
                // at 12 characters for the rebuilt modification entry.
                case BRIDATOEnumTypeLog.EVE_MODIF:
                    document.dDateModif = DateTime.Now.ToString("yyyyMMdd");
                    document.hHeureModif = DateTime.Now.ToString("HHmm");
                    break;
                case BRIDATOEnumTypeLog.EVE_IMPRIME:
                    document.dDateImprime = DateTime.Now.ToString("yyyyMMdd");
                    break;
                case BRIDATOEnumTypeLog.EVE_FAX:
                    document.dDateFax = DateTime.Now.ToString("yyyyMMdd");
                    break;
                case BRIDATOEnumTypeLog.EVE_MAIL:
                    document.dDateMail = DateTime.Now.ToString("yyyyMMdd");
                    break;
                case BRIDATOEnumTypeLog.EVE_VALID:
                    document.dDateValid = DateTime.Now.ToString("yyyyMMdd");
                    break;
                // These types only write the log; a type not named in the switch has the same
                // effect, since there is no default branch.
                case BRIDATOEnumTypeLog.EVE_CREATION:
                case BRIDATOEnumTypeLog.EVE_RESTAURATION:
                case BRIDATOEnumTypeLog.EVE_PUBLIE:
                case BRIDATOEnumTypeLog.EVE_DIFUS:
                case BRIDATOEnumTypeLog.EVE_NOMAD:
                    break;
            }
        }
        public void Supprimer(long iddoc)
        {
            // Loads every log of the document, then deletes the loaded records; a document with no
            // logs deletes nothing.
            SQLSelectEnregistrements("DOC_ID=" + iddoc);
            DeleteEnregistrements(enregistrements);
        }

        /// --------------------------------------------------------------------------------- 

        public BRIDATOTableDoc_log(BRIDATOBddCnx bddcnx)
            : base(bddcnx)
        {
        }

        /// <summary>
        /// Passes the archive flag on to the base table, which uses it to choose the data source.
        /// </summary>
        internal BRIDATOTableDoc_log(BRIDATOBddCnx bddcnx, bool barchive = false)
            : base(bddcnx, barchive)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrDoc_log);
        }

        public BRIDATOEnrCollab[] collabs
        {
            get
            {
                // Cast throws InvalidCastException if the linked array holds anything other than
                // collaborator records; the same holds for the two properties below.
                return getArrayTableLie("collabs").Cast<BRIDATOEnrCollab>().ToArray<BRIDATOEnrCollab>();
            }
        }
        public BRIDATOEnrAdresse[] adresses
        {
            get
            {
                return getArrayTableLie("adresses").Cast<BRIDATOEnrAdresse>().ToArray<BRIDATOEnrAdresse>();
            }
        }
        public BRIDATOEnrWebuser_isuite[] webuser_isuites
        {
            get
            {
                return getArrayTableLie("webuser_isuites").Cast<BRIDATOEnrWebuser_isuite>().ToArray<BRIDATOEnrWebuser_isuite>();
            }
        }
    }
    #endregion
}
