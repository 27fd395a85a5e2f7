using System;

namespace BRIDATO.DiaClient.Gestion.Avancement_production
{
    /// <summary>
    /// Représente une alerte qui documente le nombre de date prévue qui ont la valeur stocké dans il propriété <see cref="Valeur"/>.
    /// </summary>
    public class BRIDATOAlerteDatePrevue
    {
        /// <summary>
        /// Valeur (ex: Environ 10).
        /// </summary>
        public int Valeur { get; set; }
        /// <summary>
        /// Premiére date prévue.
        /// </summary>
        public DateTime DatePrevue { get; set; }
        /// <summary>
        /// Instancie un nouveau <see cref="BRIDATOAlerteDatePrevue"/>.
        /// </summary>
        /// <param name="valeur">Valeur de l'alerte.</param>
        /// <param name="datePrevue">Première date prévue.</param>
        public BRIDATOAlerteDatePrevue(int valeur, DateTime datePrevue)
        {
            // Value and date are stored as given, with no check.
            Valeur = valeur;
            DatePrevue = datePrevue;
        }
    }
}
