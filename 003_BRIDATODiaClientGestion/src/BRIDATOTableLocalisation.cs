/*
 * Reads localisation records by code or by archive flag, and passes folder and blob listings on to
 * a BRIDATOMoteurStockageGed built from the given localisation. isParentBlobExist asks three
 * tables in turn, the address tree, DOCSUPLOG and EMAIL_LOG, and stops at the first that knows the
 * address and blob pair. getLocalisation asks the document blob table for the code the blob is
 * stored under.
 */
#region Namespace
namespace BRIDATO.DiaClient.Gestion
{
    using System;
    using BRIDATO.SQL;
    using BRIDATO.Util;

    #endregion
    /// --------------------------------------------------------------------------
    /// <summary>
    /// Classe table Pour acceder à la base de donnée
    /// </summary>
    ///
    /// 

    internal class BRIDATOTableLocalisation : BRIDATOTable<BRIDATOEnrLocalisation>
    {
        /// --------------------------------------------------------------------------------- 

        public BRIDATOEnrLocalisation RecupererLocalisation(string sCode)
        {
            // The return value of SelectUnEnregistrement is not used; the result is read back
            // through PremierEnregistrementOuNull.
            SelectUnEnregistrement(sCode);
            return PremierEnregistrementOuNull();
        }


        /// --------------------------------------------------------------------------------- 

        public BRIDATOEnrLocalisation RecupererLocalisationArchive()
        {
            // No sort order is given, so if several rows have the archive flag, the one returned
            // is the first the select yields.
            SQLSelectEnregistrements("LOCALIS_B_ARCHIVE=1");
            return this.PremierEnregistrementOuNull();
        }


        /// --------------------------------------------------------------------------------- 
        public Int64[] getListeDossierDelocalisation(BRIDATOEnrLocalisation localisation)
        {
            // A new storage engine is built on each call, from the localisation passed in.
            BRIDATOMoteurStockageGed moteurGed = new BRIDATOMoteurStockageGed(localisation);

            return moteurGed.RecupererListeDossiers();
        }

        public Int64[] getListeDocumentDelocalisation(BRIDATOEnrLocalisation localisation, Int64 adrid)
        {
            BRIDATOMoteurStockageGed moteurGed = new BRIDATOMoteurStockageGed(localisation);
            return moteurGed.RecupererListeBlobs(adrid);
        }
        public BRIDATOEnrLocalisation[] getListeDelocalisation()
        {
            var tableLocalisation=new BRIDATOTableLocalisation(cnx);
            return tableLocalisation.enregistrements;
        }
        

        #region isParentBlobDocExists
        public bool isParentBlobExist(long adrid, long blobid)
        {

            #region Dans la table BRIDATOTableDoc_arbo_adr : DOC_ARBO_ADR
            // Checks run in a fixed order and return at the first hit, so the later tables are
            // queried only when the earlier ones find nothing.
            BRIDATOTableDoc_arbo_adr tableArborescenceCollab = new BRIDATOTableDoc_arbo_adr(cnx);
            if (tableArborescenceCollab.isExist(adrid, blobid)) return true;
            #endregion

            #region Dans la table BRIDATOTableDocsuplog : DOCSUPLOG
            BRIDATOTableDocsuplog tableDocSupLog = new BRIDATOTableDocsuplog(cnx);
            if (tableDocSupLog.isExist(adrid, blobid)) return true;
            #endregion

            #region Dans la table BRIDATOTableEmail_log : EMAIL_LOG
            BRIDATOTableEmail_log tableEmail_log = new BRIDATOTableEmail_log(cnx);
            if (tableEmail_log.isExist(adrid, blobid)) return true;
            #endregion

            // false only when none of the three tables has the pair.
            return false;
        }
        #endregion
        public string getLocalisation(long adrid, long blobid)
        {
            BRIDATOTableDocblob tableDocblob = new BRIDATOTableDocblob(cnx);
            // Lookup goes through the document blob table, which returns the code for this address
            // and blob.
            return tableDocblob.RecupererCodeDelocalisation(adrid, blobid);

        }
        
        /// --------------------------------------------------------------------------------- 
        ///
        public BRIDATOTableLocalisation(SQL.BRIDATOBddCnx bddcnx)
            : base(bddcnx)
        {
        }
        ///
        internal BRIDATOTableLocalisation(SQL.BRIDATOBddCnx bddcnx, Boolean barchive = false)
            : base(bddcnx, barchive)
        {
        }
        #region getTypeEnregistrement
        /// <summary>
        /// Tells the generic base table which record type to build for each row.
        /// </summary>
        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrLocalisation);
        }
        #endregion
    }
}
