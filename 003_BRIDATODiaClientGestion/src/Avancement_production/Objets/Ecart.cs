using System;


namespace BRIDATO.DiaClient.Gestion.Avancement_production.Objets
{
    /// <summary>
    /// Représente un écart comme 20 €, ou 20% (entre 2 groupes par exemple).
    /// </summary>
    public class Ecart
    {
        /// <summary>
        /// Valeur de l'écart en Euros.
        /// </summary>
        public float EnEuros { get; }

        /// <summary>
        /// Valeur de l'écart en pourcentage.
        /// </summary>
        public float EnPourcentage { get; }

        /// <summary>
        /// Instancie une nouvelle instance d'<see cref="Ecart"/>.
        /// </summary>
        /// <param name="valeurN">Valeur de l'année en cours.</param>
        /// <param name="valeurNM1">Valeur de l'année précédente.</param>
        public Ecart(float valeurN, float valeurNM1)
        {
            EnEuros = valeurN - valeurNM1;
            // Divides by the absolute value of the previous year's value, so the sign follows the
            // difference. Example: N=80 and NM1=-100 give +180 €, +180%. A zero previous-year
            // value gives 0%.
            EnPourcentage = valeurNM1 == 0 ? 0 : (float)Math.Round(EnEuros / Math.Abs(valeurNM1) * 100, MidpointRounding.AwayFromZero);
        }
    }
}
