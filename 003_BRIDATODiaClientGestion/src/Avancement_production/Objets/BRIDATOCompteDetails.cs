/*
 * Carries a count and three Single amounts, all starting at zero.
 */
using System;

namespace BRIDATO.DiaClient.Gestion.Avancement_production.Objets
{
    public class BRIDATOCompteDetails
    {

        public int Nombres { get; set; }
        public Single MontantSDE46 { get; set; }
        public Single MontantSDE47 { get; set; }
        public Single MontantSDE8 { get; set; }

        /// <summary>
        /// Zero is already the default for int and Single, so the constructor only makes the
        /// starting values explicit.
        /// </summary>
        public BRIDATOCompteDetails()
        {
            this.Nombres = 0;
            this.MontantSDE46 = 0;
            this.MontantSDE47 = 0;
            this.MontantSDE8 = 0;
        }
    }
}
