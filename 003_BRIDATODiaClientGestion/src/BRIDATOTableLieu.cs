/*
 * Two table classes. LIEU stores place labels: a label is added only when no row with the same
 * label exists, and the list is returned sorted by label. OUTLOOKSUPLOG writes log rows for
 * collaborators set up for Outlook synchronisation. addLog reads that set of collaborators from
 * the SYNCHRO_OUTLOOK/CONFIG parameters on each call and saves the new rows together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIDATO.SQL;
using BRIDATO.Util;


namespace BRIDATO.DiaClient.Gestion
{
#pragma warning disable 1591
    [BRIDATOAttributTableBdd("LIEU", false, false)]
    internal class BRIDATOTableLieu : BRIDATOTable<BRIDATOEnrLieu>
    {
        public void AjouterLieuSiNecessaire(string lieu)
        {
            // Null or empty labels are ignored, so no blank place is created.
            if (string.IsNullOrEmpty(lieu))
                return;
            // Exact match on the quoted label; the result fills the inherited enregistrements
            // field.
            SQLSelectEnregistrements("LIEU_LIBELLE=" + outilSQL.Quote(lieu));
            if (enregistrements != null && enregistrements.Length > 0)
                return;

            BRIDATOEnrLieu newLieu = new BRIDATOEnrLieu()
            {
                sLibelle = lieu
            };
            // Only sLibelle is set; every other field keeps the record's default.
            SauvegardeEnregistrement(newLieu);
        }

        public BRIDATOEnrLieu[] RecupererLieux()
        {
            // An empty condition with LIEU_LIBELLE as the ordering.
            SQLSelectEnregistrements( string.Empty, "LIEU_LIBELLE");
            return enregistrements;
        }

        public BRIDATOTableLieu(BRIDATOBddCnx bddcnx): base(bddcnx, false) {}
        internal BRIDATOTableLieu(BRIDATOBddCnx bddcnx, bool barchive = false): base(bddcnx, barchive) {}
        protected override Type getTypeEnregistrement() { return typeof(BRIDATOEnrLieu); }
    }

    [BRIDATOAttributTableBdd("OUTLOOKSUPLOG", false, false)]
    internal class BRIDATOTableOutlooksuplog : BRIDATOTable<BRIDATOEnrOutlooksuplog>
    {
        public void addLog(BRIDATOEnumOutlookSupLog typeLog, long idObject, string slibelle, string colcode = "")
        {
            // This local list hides the inherited enregistrements field, which is left untouched.
            List<BRIDATOEnrOutlooksuplog> enregistrements = new List<BRIDATOEnrOutlooksuplog>();
            // The connection must implement IACDConnexionDia; otherwise cnxBdd is null and the
            // next line throws.
            var cnxBdd = cnx as IACDConnexionDia;
            // si le collaborateur n'est pas spécifié on récupère la liste de tous les collaborateurs configurés pour la synchronisation outlook
            var sColsConfigOutlook = cnxBdd.parametres.RecupererParametresEnBase("SYNCHRO_OUTLOOK", "CONFIG")
                .Select(T => T.sColCode);

            // si aucun collaborateur précisé, on crée un log pour chaque collaborateur précisé dans les paramètres
            if (string.IsNullOrEmpty(colcode))
            {
                // A collaborator listed twice in the parameters gets two log rows.
                foreach (var column in sColsConfigOutlook)
                {
                    // Codes are stored in uppercase, the same case the comparison in the other
                    // branch uses.
                    BRIDATOEnrOutlooksuplog log = new BRIDATOEnrOutlooksuplog()
                    {
                        idObjet = idObject,
                        idType = (int)typeLog,
                        sDescription = slibelle,
                        sCol = column.ToUpper()
                    };
                    enregistrements.Add(log);
                }
            }
            // si l'utilisateur est précisé, on vérifie que l'utilisateur est configuré pour la synchronisation outlook puis on crée le log
            else if (sColsConfigOutlook.Any(T => T.ToUpper() == colcode.ToUpper()))
            {
                // The check compares in uppercase, so "abc" matches a configured "ABC"; an
                // unconfigured collaborator gets no log.
                BRIDATOEnrOutlooksuplog log = new BRIDATOEnrOutlooksuplog()
                {
                    idObjet = idObject,
                    idType = (int)typeLog,
                    sDescription = slibelle,
                    sCol = colcode.ToUpper()
                };
                enregistrements.Add(log);
            }

            // Nothing is saved when no collaborator qualified, including when the parameters list
            // none.
            if (enregistrements.Count > 0)
                SauvegardeEnregistrements(enregistrements.ToArray());
        }

        public BRIDATOTableOutlooksuplog(BRIDATOBddCnx bddcnx): base(bddcnx, false) {}
        internal BRIDATOTableOutlooksuplog(BRIDATOBddCnx bddcnx, bool barchive = false): base(bddcnx, barchive) {}
        protected override Type getTypeEnregistrement() { return typeof(BRIDATOEnrOutlooksuplog); }
    }
#pragma warning restore 1591
}
