/*
 * Table access for web calendars. It loads the calendars visible to the current collaborator among
 * a given set of collaborators, and saves or deletes a single calendar through the base table
 * methods.
 */
using BRIDATO.SQL;
using System;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableWeb_calendriers : BRIDATOTable<BRIDATOEnrWeb_calendriers>
    {
        public BRIDATOEnrWeb_calendriers[] RecupererCalendriers(string[] codeCollaborateurs)
        {
            // The connection must implement IACDConnexionDia; any other type throws
            // InvalidCastException here.
            var cnx = (IACDConnexionDia)this.cnx;
            // Visible means public, or owned by the collaborator of the current connection.
            var filtre = $"(WCAL_PUBLIC = {1} OR COL_CODE = {outilSQL.Quote(cnx.collabEnCours.sCode)})";
            // Adds a restriction to the given collaborator codes, through ajouteCondition.
            filtre = outilSQL.ajouteCondition(filtre, this.outilSQL.construitConditionIn(codeCollaborateurs, "COL_CODE"));
            this.SQLSelectEnregistrements(filtre);
            return this.enregistrements;
        }
        public BRIDATOEnrWeb_calendriers SauvegarderCalendrierExterne(BRIDATOEnrWeb_calendriers calendrier)
        {
            // Thin wrapper that returns whatever the base save returns.
            return this.SauvegardeEnregistrement(calendrier);
        }

        public bool SupprimerCalendrierExterne(BRIDATOEnrWeb_calendriers calendrier)
        {
            // Thin wrapper that returns the result of the base delete.
            return this.DeleteEnregistrement(calendrier);
        }






        #region "Constructeurs/Destructeurs"
        public BRIDATOTableWeb_calendriers(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        }
        internal BRIDATOTableWeb_calendriers(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrWeb_calendriers);
        }
        #endregion
    }
}
