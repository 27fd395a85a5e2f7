using System;
using System.Globalization;

namespace BRIDATO.Util
{
    /// <summary>
    /// Outils d'heures : chaînes d'heure (h = "HHMM", 4 caractères en base, chaîne vide = pas d'heure) et durées
    /// </summary>
    public static class BRIDATOHeure
    {
        /// <summary>
        /// Présentation d'une chaîne d'heure ; toutes les heures de la base s'écrivent HHMM (HHmm)
        /// </summary>
        public enum Format
        {
            /// <summary>HHMM (HHmm)</summary>
            HHmm,
            /// <summary>HHMM (HHmm)</summary>
            HHMM,
            /// <summary>HHMM (HHmm)</summary>
            HH_mm,
            /// <summary>HHMM (HHmm) : heures du planning</summary>
            HHMMSS,
            /// <summary>HHMM (HHmm)</summary>
            Court,
            /// <summary>HHMM (HHmm)</summary>
            COURT,
            /// <summary>HHMM (HHmm)</summary>
            SansSeparateur,
            /// <summary>HHMM (HHmm) : heures du planning</summary>
            BRIDATO,
            /// <summary>HHMM (HHmm) : heures du planning</summary>
            HEURE_NORMALE
        }

        /// <summary>
        /// Unité d'un réel converti en durée par ReelToTimeSpan
        /// </summary>
        public enum FormatDuree
        {
            /// <summary>Heures décimales : 8.5 = 8 h 30</summary>
            Heure,
            /// <summary>Heures.minutes : 8.30 = 8 h 30</summary>
            _heureminute
        }

        private const string MOTIF = "HHmm";

        /// <summary>
        /// Vrai si la chaîne est une heure HHMM existante (0000 à 2359) ; faux si vide
        /// </summary>
        public static bool HeureValide(this string h, Format format = Format.HHmm)
        {
            return DateTime.TryParseExact(h, MOTIF, CultureInfo.InvariantCulture, DateTimeStyles.None, out _);
        }

        /// <summary>
        /// Chaîne d'heure HHMM (ou HHMMSS) vers durée depuis minuit ; FormatException si vide ou invalide
        /// </summary>
        public static TimeSpan HeureToTimeSpan(this string h, Format format = Format.HHmm)
        {
            if (DateTime.TryParseExact(h?.Trim(), new[] { MOTIF, "HHmmss" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime heure))
                return heure.TimeOfDay;
            throw new FormatException(string.Format("Heure invalide : \"{0}\" (format attendu HHMM)", h));
        }

        /// <summary>
        /// Durée HHMM (heures puis deux chiffres de minutes, sans limite de 24 h : "0830" = 8 h 30)
        /// vers TimeSpan ; chaîne vide = durée nulle ; FormatException si non numérique
        /// </summary>
        public static TimeSpan DureeToTimeSpan(this string h)
        {
            string s = (h ?? "").Trim();
            if (s.Length == 0)
                return TimeSpan.Zero;
            if (!int.TryParse(s, NumberStyles.None, CultureInfo.InvariantCulture, out int valeur))
                throw new FormatException(string.Format("Durée invalide : \"{0}\" (format attendu HHMM)", h));
            return new TimeSpan(valeur / 100, valeur % 100, 0);
        }

        /// <summary>
        /// Heure d'un DateTime en chaîne HHMM
        /// </summary>
        public static string DateTimeToHeure(DateTime date, Format format)
        {
            return date.ToString(MOTIF, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Réel vers durée, lu en heures décimales ou en heures.minutes
        /// </summary>
        public static TimeSpan ReelToTimeSpan(double valeur, FormatDuree format)
        {
            if (format == FormatDuree.Heure)
                return TimeSpan.FromHours(valeur);
            int heures = (int)Math.Truncate(valeur);
            return new TimeSpan(heures, (int)Math.Round((valeur - heures) * 100), 0);
        }
    }
}
