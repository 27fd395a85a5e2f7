/*
 * Handles alarm rows through the generic BRIDATOTable base. Deleting first writes an entry to the
 * Outlook log through BRIDATOTableOutlooksuplog, then removes the row. Both queries build SQL
 * restriction strings that leave out alarms in the Caduc state. The count compares the
 * concatenated date and time columns with the current moment, while the listing filters by date
 * only and returns the base class's enregistrements once SQLSelectEnregistrements has filled it.
 */
using System;
using System.Text;
using BRIDATO;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Gestion des alarmes Outlook
    /// </summary>
    internal class BRIDATOTableAlarme : BRIDATOTable<BRIDATOEnrAlarme>
    {
        public void DeleteEnregistrement(BRIDATOEnrAlarme alarme, BRIDATOEnrPlanning_collab pla_col = null)
        {
            //Enregistre l'alarme dans les logs
            BRIDATOTableOutlooksuplog tableLogsJMS = new BRIDATOTableOutlooksuplog(this.cnx);
            // With no row passed in, the planning-collaborator row is looked up by the alarm id;
            // if none is found, nothing is logged but the alarm is still deleted.
            if (pla_col == null)
                pla_col = new BRIDATOTablePlanning_collab(cnx).RecupererDepuisIdentifiantAlarme(alarme.idId);

            if (pla_col != null)
            {
                // The log title comes from the row's own oAlarme, not from the alarme argument:
                // its subject or "Sans sujet", a dash, then the date and time.
                string sIntitule = ((!string.IsNullOrEmpty(pla_col.oAlarme.s)) ? pla_col.oAlarme.s : "Sans sujet") + " - ";
                try
                {
                    sIntitule += BRIDATODate.DateChaineVersDateTime(pla_col.oAlarme.dDate, BRIDATODate.Format.DATE_US).ToShortDateString() + " ";
                    sIntitule += BRIDATOHeure.HeureToTimeSpan(pla_col.oAlarme.hHeure).ToString();
                }
                catch (Exception)
                {
                    // When the date or time cannot be parsed, the raw strings are logged instead,
                    // so a bad value does not stop the delete.
                    sIntitule += pla_col.oAlarme.dDate + " ";
                    sIntitule += pla_col.oAlarme.hHeure;
                }

                tableLogsJMS.addLog(BRIDATOEnumOutlookSupLog._TYPE_ALARME, pla_col.oAlarme.idId, sIntitule, pla_col.oCollab.sCode);
            }
            
            base.DeleteEnregistrement(alarme);
        }
        
        public void DeleteEnregistrements(BRIDATOEnrAlarme[] alarmes)
        {
            foreach (BRIDATOEnrAlarme alarm in alarmes)
            {
                // Passing null makes each deletion do its own row lookup.
                DeleteEnregistrement(alarm, null);
            }
        }

        public int RecupererNombreAlarmes(BRIDATOEnrCollab enrCollaborateur)
        {
            // The current moment is formatted as a full date and time so SQL can compare it, as a
            // string, with ALARME_DATE and ALARME_HEURE joined together.
            string sDateHeureCourante = BRIDATODate.DateTimeVersDateChaine(DateTime.Now, BRIDATODate.Format.DATE_US_COMPLET);

            string sRestriction = string.Format("ALARME.COL_CODE = {0} AND concat(ALARME_DATE,ALARME_HEURE) <= {1} AND ALARME.ALARME_I_ETAT <> {2}", 
                                                this.outilSQL.Quote(enrCollaborateur.sCode),
                                                this.outilSQL.Quote(sDateHeureCourante),
                                                (int)BRIDATOEnumEtatAlarme._etatAlarme_Caduc);

            // Counts the alarms that are due, those whose date and time are at or before now.
            return base.SQLCompte(sRestriction);
        }

        public BRIDATOEnrAlarme[] RecupererAlarmes(string codeCollaborateur, DateTime? dateDebut = null, DateTime? dateFin = null, long limite = 0)
        {
            StringBuilder sbFiltre = new StringBuilder();
            sbFiltre.AppendFormat("ALARME.COL_CODE = " + this.outilSQL.Quote(codeCollaborateur) + " ");
            sbFiltre.AppendFormat($"AND ALARME.ALARME_I_ETAT <> {((int)BRIDATOEnumEtatAlarme._etatAlarme_Caduc)} ");
            // Both bounds are optional and inclusive, and they compare ALARME_DATE only, whatever
            // the time.
            if (dateDebut != null)
            {
                sbFiltre.AppendFormat("AND ALARME.ALARME_DATE >= " + this.outilSQL.Quote(BRIDATODate.DateTimeVersDateChaine((DateTime)dateDebut, BRIDATODate.Format.DATE_US)) + " ");
            }
            if (dateFin != null)
            {
                sbFiltre.AppendFormat("AND ALARME.ALARME_DATE <= " + this.outilSQL.Quote(BRIDATODate.DateTimeVersDateChaine((DateTime)dateFin, BRIDATODate.Format.DATE_US)) + " ");
            }

            string limitTerm = string.Empty;
            // A limite of 0 means no LIMIT clause, so every matching alarm is returned.
            if (limite != 0)
            {
                limitTerm = string.Format($"LIMIT {limite}");
            }
            // Results are sorted by ALARME_DATE and come back through the inherited
            // enregistrements field.
            SQLSelectEnregistrements(sbFiltre.ToString(), "ALARME_DATE", limitTerm);

            return enregistrements;
        }

        /// <summary>
        /// The public constructor always passes false for barchive.
        /// </summary>
        public BRIDATOTableAlarme(BRIDATOBddCnx bddcnx) : base(bddcnx, false) { ; }
        internal BRIDATOTableAlarme(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive) { ; }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrAlarme);
        }
    }
}
