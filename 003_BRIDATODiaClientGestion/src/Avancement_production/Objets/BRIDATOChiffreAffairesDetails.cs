using System;

using System.Collections.Generic;

namespace BRIDATO.DiaClient.Gestion.Avancement_production.Objets
{
    /// <summary>
    /// Contient le CA total, le détail des CA par mois, cumulé et par vacation.
    /// </summary>
    public class BRIDATOChiffreAffairesDetails
    {
        /// <summary>
        /// Chiffre d'affaires total de l'année en cours.
        /// </summary>
        public float ChiffreAffairesN { get; set; }
        /// <summary>
        /// Chiffre d'affaires total de l'année précédente.
        /// </summary>
        public float ChiffreAffairesNM1 { get; set; }
        /// <summary>
        /// Courbe des chiffres d'affaires par mois de l'année en cours.
        /// </summary>
        public SortedDictionary<DateTime, float> ChiffreAffaireNParMois { get; set; }
        /// <summary>
        /// Courbe des chiffres d'affaires par mois de l'année précédente.
        /// </summary>
        public SortedDictionary<DateTime, float> ChiffreAffaireNM1ParMois { get; set; }

        /// <summary>
        /// Instancie une nouvelle instance d'<see cref="BRIDATOChiffreAffairesDetails"/>.
        /// </summary>
        public BRIDATOChiffreAffairesDetails()
        {
            ChiffreAffaireNParMois = new SortedDictionary<DateTime, float>();
            ChiffreAffaireNM1ParMois = new SortedDictionary<DateTime, float>();
            ChiffreAffairesN = 0.0F;
            ChiffreAffairesNM1 = 0.0F;
        }

        /// <summary>
        /// Calcule la part d'une valeur dans le chiffre d'affaires, en pourcentage arrondi.
        /// </summary>
        /// <param name="valeur">Valeur à comparer au chiffre d'affaires.</param>
        /// <param name="isN">Vrai pour l'année en cours, faux pour l'année précédente.</param>
        public float GetPartDansCA(float valeur, bool isN)
        {
            // A zero total gives 0 instead of a division by zero.
            float total = isN ? ChiffreAffairesN : ChiffreAffairesNM1;
            if (total == 0.0F)
            {
                return 0.0F;
            }
            // Percentage rounded to a whole number, half away from zero. Example: 250 of 1000
            // gives 25.
            return (float)Math.Round(valeur / total * 100, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Calcule la part d'une valeur dans le chiffre d'affaires, exprimée en jours sur une année de 360 jours.
        /// </summary>
        /// <param name="valeur">Valeur à comparer au chiffre d'affaires.</param>
        /// <param name="isN">Vrai pour l'année en cours, faux pour l'année précédente.</param>
        public float GetPartDansCAEnJour(float valeur, bool isN)
        {
            float total = isN ? ChiffreAffairesN : ChiffreAffairesNM1;
            if (total == 0.0F)
            {
                return 0.0F;
            }
            // Uses a 360-day year; the *100/100 does not change the value. Example: 100 out of
            // 3600 gives 10.0 days.
            return (float)Math.Round(valeur / total * 30 * 12 * 100 / 100, 1);
        }
    }
}
