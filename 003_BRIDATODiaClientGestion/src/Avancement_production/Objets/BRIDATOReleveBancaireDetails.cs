/*
 * Holds two counters and a date, all reset by the constructor.
 */
using System;

namespace BRIDATO.DiaClient.Gestion.Avancement_production.Objets
{
    public class BRIDATOReleveBancaireDetails
    {
        #region Propriétés
        public int NbRelevesBqeAttente { get; set; }
        public int NbLignesNonTraitees { get; set; }
        public DateTime DatePrev { get; set; }
        #endregion

        #region Constructeur
        public BRIDATOReleveBancaireDetails()
        {
            this.NbRelevesBqeAttente = 0;
            this.NbLignesNonTraitees = 0;
            // DatePrev starts at DateTime.MinValue and stays there until a caller assigns it, so
            // comparing with MinValue shows whether it was ever set.
            this.DatePrev = DateTime.MinValue;
        }
        #endregion
    }
}
