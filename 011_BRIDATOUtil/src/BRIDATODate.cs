using System;
using System.Globalization;

namespace BRIDATO.Util
{
    /// <summary>
    /// Outils de dates : chaînes de date (d = "AAAAMMJJ", dh = "AAAAMMJJHHMM[SS]", chaîne vide = pas de date)
    /// </summary>
    public static class BRIDATODate
    {
        /// <summary>
        /// Présentation d'une chaîne de date ; le motif indiqué sur chaque membre fait foi, pas son nom
        /// </summary>
        public enum Format
        {
            /// <summary>AAAAMMJJ (yyyyMMdd)</summary>
            AAAAMMJJ,
            /// <summary>AAAAMMJJ (yyyyMMdd)</summary>
            Date,
            /// <summary>AAAAMMJJ (yyyyMMdd)</summary>
            yyyyMMdd,
            /// <summary>AAAAMMJJ (yyyyMMdd)</summary>
            DATE,
            /// <summary>AAAAMMJJ (yyyyMMdd)</summary>
            DATE_8,
            /// <summary>AAAAMMJJ (yyyyMMdd)</summary>
            DATE_US,
            /// <summary>AAAAMMJJ (yyyyMMdd)</summary>
            Chaine,
            /// <summary>AAAAMMJJ (yyyyMMdd)</summary>
            YYYYMMJJ,
            /// <summary>AAAAMMJJ (yyyyMMdd)</summary>
            _YYYYMMDD,
            /// <summary>AAAAMMJJ (yyyyMMdd)</summary>
            ANNEE4MOISJOUR,
            /// <summary>AAAAMMJJ (yyyyMMdd)</summary>
            AAAAMM_JJ,
            /// <summary>AAAAMMJJ (yyyyMMdd) : dates des missions et de l'avancement, comme celles des exercices</summary>
            JJMMAAAA,
            /// <summary>AAAAMMJJ (yyyyMMdd) : colonnes de 8 caractères</summary>
            JJ_MM_AAAA,
            /// <summary>AAAAMMJJ (yyyyMMdd) : colonne de 8 caractères</summary>
            DDMMAAAA,
            /// <summary>AAAAMMJJ (yyyyMMdd)</summary>
            DateSansSlash,
            /// <summary>AAAAMMJJ (yyyyMMdd)</summary>
            ISO,
            /// <summary>AAAAMMJJ (yyyyMMdd)</summary>
            dateIso,
            /// <summary>AAAAMMJJ (yyyyMMdd)</summary>
            Ptet,
            /// <summary>AAAAMMJJ (yyyyMMdd) : date reçue du programme hôte</summary>
            AMJ_2Points,
            /// <summary>AAAAMMJJ (yyyyMMdd) : bornes comparées à une colonne date</summary>
            dateHeure,
            /// <summary>AAAAMMJJHHMMSS (yyyyMMddHHmmss)</summary>
            BRIDATO6,
            /// <summary>AAAAMMJJHHMMSS (yyyyMMddHHmmss)</summary>
            Fmt3,
            /// <summary>AAAAMMJJHHMMSS (yyyyMMddHHmmss)</summary>
            DATETIME,
            /// <summary>AAAAMMJJHHMMSS (yyyyMMddHHmmss)</summary>
            DateTime,
            /// <summary>AAAAMMJJHHMMSS (yyyyMMddHHmmss)</summary>
            DateTimeComplet,
            /// <summary>AAAAMMJJHHMMSS (yyyyMMddHHmmss)</summary>
            YYYYMMDDHHMMSS,
            /// <summary>AAAAMMJJHHMMSS (yyyyMMddHHmmss)</summary>
            yyyymmddhhmmss,
            /// <summary>AAAAMMJJHHMM (yyyyMMddHHmm)</summary>
            DateHeure,
            /// <summary>AAAAMMJJHHMM (yyyyMMddHHmm) : date et heure HHMM concaténées</summary>
            DATE_US_COMPLET,
            /// <summary>AAAAMMJJHHMM (yyyyMMddHHmm) : date et heure HHMM concaténées</summary>
            DATETIME_INTERCLASSABLE_MINUTE,
            /// <summary>AAAAMMJJHHMM (yyyyMMddHHmm) : date et heure HHMM concaténées</summary>
            AAAAMMJJHHMMSSWindows,
            /// <summary>AAAAMMJJHHMM (yyyyMMddHHmm) : date et heure HHMM concaténées</summary>
            _DATE_AAAAMMJJHHMM,
            /// <summary>AAAAMMJJHHMM (yyyyMMddHHmm) : date et heure HHMM concaténées</summary>
            YYYYMMDD_HHDDSS,
            /// <summary>AAAAMMJJHHMM (yyyyMMddHHmm) : date et heure HHMM concaténées</summary>
            SQL_DATEHHMMSS,
            /// <summary>HHMM (HHmm) : heure seule, colonnes de 4 caractères</summary>
            Heure,
            /// <summary>HHMM (HHmm) : heure seule, colonnes de 4 caractères</summary>
            HHMMSS,
            /// <summary>HHMM (HHmm) : heure seule, colonnes de 4 caractères</summary>
            Fmt4,
            /// <summary>AAAAMM (yyyyMM) : période mensuelle</summary>
            AAAAMM,
            /// <summary>AAAAMM (yyyyMM) : période mensuelle</summary>
            AnneeMoisTiret,
            /// <summary>AAAA (yyyy) : année seule</summary>
            AnneeTiret,
            /// <summary>AAAA-MM-JJ HH:MM:SS : littéral SQL d'une colonne horodatage</summary>
            bdd_310,
            /// <summary>AAAA-MM-JJ HH:MM:SS : littéral SQL d'une colonne horodatage</summary>
            DateHeureSimple
        }

        /// <summary>
        /// Motif .NET (culture invariante) d'un format
        /// </summary>
        private static string Motif(Format format)
        {
            switch (format)
            {
                case Format.BRIDATO6: case Format.Fmt3: case Format.DATETIME: case Format.DateTime:
                case Format.DateTimeComplet: case Format.YYYYMMDDHHMMSS: case Format.yyyymmddhhmmss:
                    return "yyyyMMddHHmmss";
                case Format.DateHeure: case Format.DATE_US_COMPLET: case Format.DATETIME_INTERCLASSABLE_MINUTE:
                case Format.AAAAMMJJHHMMSSWindows: case Format._DATE_AAAAMMJJHHMM: case Format.YYYYMMDD_HHDDSS: case Format.SQL_DATEHHMMSS:
                    return "yyyyMMddHHmm";
                case Format.Heure: case Format.HHMMSS: case Format.Fmt4:
                    return "HHmm";
                case Format.AAAAMM: case Format.AnneeMoisTiret:
                    return "yyyyMM";
                case Format.AnneeTiret:
                    return "yyyy";
                case Format.bdd_310: case Format.DateHeureSimple:
                    return "yyyy-MM-dd HH:mm:ss";
                default:
                    return "yyyyMMdd";
            }
        }

        /// <summary>
        /// Lecture d'une chaîne ; un format AAAAMMJJ... lit aussi AAAAMM, AAAAMMJJ, AAAAMMJJHHMM et AAAAMMJJHHMMSS
        /// </summary>
        private static bool Lire(string d, Format format, out DateTime date)
        {
            string motif = Motif(format);
            string[] motifs = motif.StartsWith("yyyyMMdd", StringComparison.Ordinal)
                ? new[] { motif, "yyyyMMdd", "yyyyMMddHHmmss", "yyyyMMddHHmm", "yyyyMM" }
                : new[] { motif };
            return System.DateTime.TryParseExact(d?.Trim(), motifs, CultureInfo.InvariantCulture, DateTimeStyles.None, out date);
        }

        /// <summary>
        /// DateTime vers chaîne au format donné (AAAAMMJJ par défaut)
        /// </summary>
        public static string DateTimeVersDateChaine(this DateTime date, Format format = Format.AAAAMMJJ)
        {
            return date.ToString(Motif(format), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Chaîne de date vers DateTime (AAAAMMJJ par défaut) ; FormatException si vide ou invalide
        /// </summary>
        public static DateTime DateChaineVersDateTime(this string d, Format format = Format.AAAAMMJJ)
        {
            if (Lire(d, format, out DateTime date))
                return date;
            throw new FormatException(string.Format("Date invalide : \"{0}\" (format attendu {1})", d, Motif(format)));
        }

        /// <summary>
        /// Chaîne de date vers DateTime, ou null si la chaîne est vide ou invalide
        /// </summary>
        public static DateTime? DateChaineVersDateTimeNullable(this string d, Format format = Format.AAAAMMJJ)
        {
            return Lire(d, format, out DateTime date) ? date : (DateTime?)null;
        }

        /// <summary>
        /// Vrai si la chaîne est une date existante exactement au format donné (AAAAMMJJ par défaut) ; faux si vide
        /// </summary>
        public static bool DateValide(this string d, Format format = Format.AAAAMMJJ)
        {
            return System.DateTime.TryParseExact(d, Motif(format), CultureInfo.InvariantCulture, DateTimeStyles.None, out _);
        }

        /// <summary>
        /// Comme DateValide, et rend la date lue (null si invalide)
        /// </summary>
        public static bool DateValide(this string d, out DateTime? date, Format format = Format.AAAAMMJJ)
        {
            date = System.DateTime.TryParseExact(d, Motif(format), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime lue) ? lue : (DateTime?)null;
            return date.HasValue;
        }

        /// <summary>
        /// Numéro du jour (nombre de jours depuis le 01/01/0001), l'heure est ignorée
        /// </summary>
        public static int DateVersEntier(DateTime date)
        {
            return (int)(date.Date.Ticks / TimeSpan.TicksPerDay);
        }

        /// <summary>
        /// Date (à minuit) d'un numéro de jour rendu par DateVersEntier
        /// </summary>
        public static DateTime EntierversDate(int jour)
        {
            return new DateTime(jour * TimeSpan.TicksPerDay);
        }

        /// <summary>
        /// Jour de la semaine : 1 = lundi ... 7 = dimanche
        /// </summary>
        public static int DateversJour(this DateTime date)
        {
            return ((int)date.DayOfWeek + 6) % 7 + 1;
        }

        /// <summary>
        /// N-ième jour donné (1 = premier) du mois de la date, à minuit
        /// </summary>
        public static DateTime RecupererNthOccurenceJourDansLeMois(DateTime date, DayOfWeek jour, int n)
        {
            DateTime premier = new DateTime(date.Year, date.Month, 1);
            return premier.AddDays(((int)jour - (int)premier.DayOfWeek + 7) % 7 + 7 * (n - 1));
        }

        /// <summary>
        /// Dernier jour donné du mois de la date, à minuit
        /// </summary>
        public static DateTime RecupererDerniereOccurenceJourDansLeMois(DateTime date, DayOfWeek jour)
        {
            DateTime dernier = new DateTime(date.Year, date.Month, System.DateTime.DaysInMonth(date.Year, date.Month));
            return dernier.AddDays(-(((int)dernier.DayOfWeek - (int)jour + 7) % 7));
        }
    }
}
