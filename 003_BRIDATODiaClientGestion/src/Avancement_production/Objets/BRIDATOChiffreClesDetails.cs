/*
 * Holds key figures as pairs of float values suffixed N and NM1. For each pair it exposes an Ecart
 * built from the two values. Turnover lives in a nested BRIDATOChiffreAffairesDetails, while the
 * six other indicators are stored as pairs directly in this class.
 */
namespace BRIDATO.DiaClient.Gestion.Avancement_production.Objets
{
    public class BRIDATOChiffreClesDetails
    {

        #region Propriétés
        public BRIDATOChiffreAffairesDetails ChiffreAffaires { get; set; }

        /// <summary>
        /// Reads through ChiffreAffaires, so that property must not be null. The constructor
        /// creates it, but assigning null later makes this getter throw a NullReferenceException.
        /// </summary>
        public Ecart ChiffreAffairesEcart
        {
            get
            {
                return new Ecart(this.ChiffreAffaires.ChiffreAffairesN, this.ChiffreAffaires.ChiffreAffairesNM1);
            }
        }

        public float MargeBruteN { get; set; }

        public float MargeBruteNM1 { get; set; }
        /// <summary>
        /// Like every Ecart getter here, it builds a new Ecart on each read from the current
        /// values, passing N first and NM1 second. Results therefore follow later property changes
        /// and are never cached.
        /// </summary>
        public Ecart MargeBruteEcart
        {
            get
            {
                return new Ecart(this.MargeBruteN, this.MargeBruteNM1);
            }
        }

        public float ValeurAjouteeN { get; set; }

        public float ValeurAjouteeNM1 { get; set; }
        public Ecart ValeurAjouteeEcart
        {
            get
            {
                return new Ecart(this.ValeurAjouteeN, this.ValeurAjouteeNM1);
            }
        }

        public float ExcedentBrutN { get; set; }

        public float ExcedentBrutNM1 { get; set; }
        public Ecart ExcedentBrutEcart
        {
            get
            {
                return new Ecart(this.ExcedentBrutN, this.ExcedentBrutNM1);
            }
        }

        public float ResultatNetN { get; set; }

        public float ResultatNetNM1 { get; set; }
        public Ecart ResultatNetEcart
        {
            get
            {
                return new Ecart(this.ResultatNetN, this.ResultatNetNM1);
            }
        }

        public float CapaciteAutoFinancementN { get; set; }

        public float CapaciteAutoFinancementNM1 { get; set; }
        public Ecart CapaciteAutoFinancementEcart
        {
            get
            {
                return new Ecart(this.CapaciteAutoFinancementN, this.CapaciteAutoFinancementNM1);
            }
        }

        public float BesoinFondRoulementN { get; set; }

        public float BesoinFondRoulementNM1 { get; set; }
        public Ecart BesoinFondRoulementEcart
        {
            get
            {
                return new Ecart(this.BesoinFondRoulementN, this.BesoinFondRoulementNM1);
            }
        }
        #endregion

        #region Constructeur
        /// <summary>
        /// Creating ChiffreAffaires here lets ChiffreAffairesEcart be read on a fresh instance
        /// without any prior assignment.
        /// </summary>
        public BRIDATOChiffreClesDetails()
        {
            this.ChiffreAffaires = new BRIDATOChiffreAffairesDetails();
        }
        #endregion
    }
}
