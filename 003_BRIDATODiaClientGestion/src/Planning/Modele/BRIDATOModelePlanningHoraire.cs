using System;

namespace BRIDATO.DiaClient.Gestion.Planning.Modele
{
    /// <summary>
    /// One period of a working-hours schedule (HORAIRE_PERIODE) with its days (HORAIRE_JOUR), as
    /// built by BRIDATOTableHoraire_jour.RecupererPeriodesHoraires.
    /// </summary>
    public class BRIDATOModelePlanningHoraire
    {
        /// <summary>
        /// Period identifier (HPER_ID).
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Schedule code (HOR_CODE).
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Date from which the period applies (HPER_DATE).
        /// </summary>
        public DateTime DateApplication { get; set; }

        /// <summary>
        /// Seven slots, one per weekday (HJOU_I_JOUR 1 to 7 at index 0 to 6); a slot stays null
        /// until a row fills it.
        /// </summary>
        public BRIDATOModelePlanningJournee[] Journees { get; set; } = new BRIDATOModelePlanningJournee[7];
    }
}
