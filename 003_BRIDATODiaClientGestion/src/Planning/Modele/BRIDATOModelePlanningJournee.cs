using System;

namespace BRIDATO.DiaClient.Gestion.Planning.Modele
{
    /// <summary>
    /// Working hours of one day of a schedule period (one HORAIRE_JOUR row).
    /// </summary>
    public class BRIDATOModelePlanningJournee
    {
        /// <summary>
        /// Morning start (HJOU_HEURE_AM_DEB).
        /// </summary>
        public TimeSpan HeureMatinDebut { get; set; }

        /// <summary>
        /// Morning end (HJOU_HEURE_AM_FIN).
        /// </summary>
        public TimeSpan HeureMatinFin { get; set; }

        /// <summary>
        /// Afternoon start (HJOU_HEURE_PM_DEB).
        /// </summary>
        public TimeSpan HeureApresMidiDebut { get; set; }

        /// <summary>
        /// Afternoon end (HJOU_HEURE_PM_FIN).
        /// </summary>
        public TimeSpan HeureApresMidiFin { get; set; }

        /// <summary>
        /// Hours worked that day (HJOU_R_HEURES).
        /// </summary>
        public double Duree { get; set; }
    }
}
