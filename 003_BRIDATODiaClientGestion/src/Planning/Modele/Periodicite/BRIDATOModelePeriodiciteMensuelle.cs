/*
 * Parses, stores, exports and expands a monthly recurrence. Actualiser reads the option code from
 * the first entry of the inherited Matches and then fills Valeurs with that option's arguments
 * from the next entries. ExporterConfiguration writes the code back, followed by the exported
 * values. GenererTaches reads Valeurs through RechercherValeur and clones the reference planning
 * record once per occurrence, giving each clone new start and end dates and linking it to the
 * reference through idRegroupement. Two options produce tasks: a fixed day of the month every N
 * months, and the Nth (or last) weekday of the month every N months.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BRIDATO.DiaClient.Gestion.Planning.Modele.Periodicite
{
    /// <summary>
    /// Modèle périodicité mensuelle
    /// </summary>
    public class BRIDATOModelePeriodiciteMensuelle : BRIDATOModelePeriodiciteOptionBase
    {
        /// <summary>
        /// Stays null until Actualiser recognises an option code. While it is null, Valeurs is
        /// never created and GenererTaches returns null.
        /// </summary>
        public BRIDATOEnumPeriodiciteMensuelleChoix? Option { get; set; } = null;
        /// <summary>
        /// The value types depend on the option. The fixed-day option stores the day and the month
        /// interval as raw strings. The weekday option stores the recurrence and the day as enum
        /// values and the interval as a string. The completion option stores a month count as a
        /// string.
        /// </summary>
        public Dictionary<BRIDATOEnumPeriodiciteMensuelleValeur, object> Valeurs { get; set; } = null;

        /// <summary>
        /// Constructeur
        /// </summary>
        public BRIDATOModelePeriodiciteMensuelle() { }


        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="plaperMemo">P.work DianaPLAPER.Memo</param>
        public BRIDATOModelePeriodiciteMensuelle(string plaperMemo) : base(plaperMemo) { }

        #region Actualiser
        /// <summary>
        /// Actualiser les options de la périodicité à partir de la configuration interne
        /// </summary>
        protected override void Actualiser()
        {
            // Matches[0] carries the option code. Each option reads its arguments from Matches[1]
            // onward, in a fixed order.
            string optionChoisie = Matches[0]?.Groups[0]?.Value;
            if (!String.IsNullOrEmpty(optionChoisie))
            {
                Option = RecupererOption<BRIDATOEnumPeriodiciteMensuelleChoix>(optionChoisie);
            }

            // An unrecognised or empty option code ends parsing here, so Valeurs stays null and
            // every RechercherValeur call returns null.
            if(Option is null)
            {
                return;
            }

            // A fresh dictionary replaces any earlier values, so calling Actualiser again does not
            // hit duplicate-key errors from Add.
            Valeurs = new Dictionary<BRIDATOEnumPeriodiciteMensuelleValeur, object>();
            switch (Option)
            {
                case BRIDATOEnumPeriodiciteMensuelleChoix.LeXXTousLesXXMois:
                    RecupererValeursLeXXTousLesXXMois();
                    break;
                case BRIDATOEnumPeriodiciteMensuelleChoix.LeXXJourDuMoisTousXXMois:
                    RecupererValeursLeXXJourDuMoisTousXXMois();
                    break;
                case BRIDATOEnumPeriodiciteMensuelleChoix.NouvelleTacheApresAchevement:
                    // Stored but never expanded: GenererTaches has no case for this option.
                    string valeurTrois = Matches[1]?.Groups[0]?.Value;
                    Valeurs.Add(BRIDATOEnumPeriodiciteMensuelleValeur.OptionTroisNombreMois, valeurTrois);
                    break;
            }
        }
        #endregion Actualiser

        #region Exporter

        /// <summary>
        /// Exporter la configuration en tenant compte des valeurs
        /// </summary>
        /// <returns>Configuration pour la base de donnée</returns>
        public override string ExporterConfiguration()
        {
            StringBuilder builder = new StringBuilder();
            // The enum's integer code is written first and followed by a space; the values are
            // appended after it.
            builder.AppendFormat("{0} ", (int)Option.Value);

            string valeurs = ExporterValeurs<BRIDATOEnumPeriodiciteMensuelleValeur>(Valeurs);
            builder.Append(valeurs);

            return builder.ToString();
        }
        #endregion Exporter


        #region Récupérer les valeurs
        /// <summary>
        /// Reads the day of the month from Matches[1] and the interval in months from Matches[2],
        /// both as unparsed strings. GenererTachesLeXXTousLesXXMois later parses them with
        /// int.Parse.
        /// </summary>
        private void RecupererValeursLeXXTousLesXXMois()
        {
            string valeurUne = Matches[1]?.Groups[0]?.Value;
            Valeurs.Add(BRIDATOEnumPeriodiciteMensuelleValeur.OptionUneJour, valeurUne);

            string valeurlDeux = Matches[2]?.Groups[0]?.Value;
            Valeurs.Add(BRIDATOEnumPeriodiciteMensuelleValeur.OptionUneMois, valeurlDeux);
        }

        private void RecupererValeursLeXXJourDuMoisTousXXMois()
        {
            string valeurDeuxRecurrence = Matches[1]?.Groups[0]?.Value;
            // The recurrence and the day are stored only when the token is an integer that is a
            // defined enum member. Otherwise the key is absent, and the generator later sees null
            // for it.
            if (int.TryParse(valeurDeuxRecurrence, out int recurrence))
            {
                if (Enum.IsDefined(typeof(BRIDATOEnumPeriodiciteRecurrence), recurrence))
                {
                    Valeurs.Add(BRIDATOEnumPeriodiciteMensuelleValeur.OptionDeuxRecurrence, (BRIDATOEnumPeriodiciteRecurrence)recurrence);
                }
            }

            string valeurDeuxJour = Matches[2]?.Groups[0]?.Value;
            if (int.TryParse(valeurDeuxJour, out int jourChoisi))
            {
                if (Enum.IsDefined(typeof(BRIDATOEnumPeriodiciteJour), jourChoisi))
                {
                    Valeurs.Add(BRIDATOEnumPeriodiciteMensuelleValeur.OptionDeuxJour, (BRIDATOEnumPeriodiciteJour)jourChoisi);
                }
            }

            string valeurDeuxMois = Matches[3]?.Groups[0]?.Value;
            // The interval is added as a raw string whether or not it is numeric, and even when
            // the token is null.
            Valeurs.Add(BRIDATOEnumPeriodiciteMensuelleValeur.OptionDeuxMois, valeurDeuxMois);
        }

        /// <summary>
        /// Rechercher une valeur
        /// </summary>
        /// <param name="valeurRecherchee">Valeur rechercher</param>
        /// <returns>Valeur ou null</returns>
        public object RechercherValeur(BRIDATOEnumPeriodiciteMensuelleValeur valeurRecherchee)
        {
            // Null means either that no option was parsed or that the option did not store this
            // key.
            if(Valeurs is null)
            {
                return null;
            }

            if(Valeurs.TryGetValue(valeurRecherchee, out object valeur))
            {
                return valeur;
            }

            return null;
        }
        #endregion Récupérer les valeurs

        #region Générer les tâches

        /// <summary>
        /// Générer des tâches à partir de la périodicité mensuelle
        /// </summary>
        /// <param name="modele">Modèle</param>
        /// <param name="enrPlanning">Enregistrement de référence</param>
        /// <returns>Enregistrements générés ou null</returns>
        public override List<BRIDATOEnrPlanning> GenererTaches(BRIDATOModelePeriodicite modele, BRIDATOEnrPlanning enrPlanning)
        {
            // Only the two date-based options produce tasks. The completion-based option and a
            // null Option give null.
            switch (Option)
            {
                case BRIDATOEnumPeriodiciteMensuelleChoix.LeXXTousLesXXMois:
                    return GenererTachesLeXXTousLesXXMois(modele, enrPlanning);

                case BRIDATOEnumPeriodiciteMensuelleChoix.LeXXJourDuMoisTousXXMois:
                    return GenererTachesLeXXJourDuMoisTousXXMois(modele, enrPlanning);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Expands the fixed-day option. Each occurrence is a clone of the reference record that
        /// keeps the reference's length in days. The number of clones is set by Occurences or by
        /// the model's DateFin.
        /// </summary>
        private List<BRIDATOEnrPlanning> GenererTachesLeXXTousLesXXMois(BRIDATOModelePeriodicite modele, BRIDATOEnrPlanning enrPlanning)
        {
            var resultat = new List<BRIDATOEnrPlanning>();

            // The "as string" cast matches how RecupererValeursLeXXTousLesXXMois stores these
            // values, and int.Parse needs numeric text. A missing key gives null, and int.Parse
            // rejects it.
            var jour = int.Parse((RechercherValeur(BRIDATOEnumPeriodiciteMensuelleValeur.OptionUneJour)) as string);
            var mois = int.Parse((RechercherValeur(BRIDATOEnumPeriodiciteMensuelleValeur.OptionUneMois)) as string);

            var dateDebut = BRIDATO.Util.BRIDATODate.DateChaineVersDateTime(enrPlanning.dDateDeb, BRIDATO.Util.BRIDATODate.Format.YYYYMMJJ);
            var dateFin = BRIDATO.Util.BRIDATODate.DateChaineVersDateTime(enrPlanning.dDateFin, BRIDATO.Util.BRIDATODate.Format.YYYYMMJJ);

            // This is the length of the reference task, reused for every occurrence. For example,
            // a reference from the 10th to the 12th gives 2, so an occurrence starting on the 15th
            // ends on the 17th.
            double differenceJour = (dateFin - dateDebut).TotalDays;

            // Each occurrence is counted in intervals from the start month, its day capped at the
            // month's length: the 31st gives 31 January, 28 February, 31 March. If the chosen day
            // has already passed in the start month, the first occurrence moves on by one
            // interval. For example, a start on 20 March with day 15 every 2 months begins on
            // 15 May.
            var moisDebut = new DateTime(modele.DateDebut.Value.Year, modele.DateDebut.Value.Month, 1).AddMonths(modele.DateDebut.Value.Day > jour ? mois : 0);
            DateTime Occurrence(int rang)
            {
                var m = moisDebut.AddMonths(rang * mois);
                // Adding the capped day minus one to the 1st of month m gives that day. For
                // example, with jour = 31 and a 30-day month, min(31, 30) − 1 = 29 days after the
                // 1st, which is the 30th.
                return m.AddDays(Math.Min(jour, DateTime.DaysInMonth(m.Year, m.Month)) - 1);
            }

            // Any other end type matches no case and returns an empty list.
            switch (modele.TypeFin)
            {
                case BRIDATOEnumPeriodiciteTypeFin.Occurence:

                    var debutPas2 = Occurrence(0);
                    var finPas2 = debutPas2.AddDays(differenceJour);

                    // Exactly Occurences clones are made. Zero or a negative count gives an empty
                    // list.
                    for (int i = 0; i < modele.Occurences; i++)
                    {
                        var debut = BRIDATO.Util.BRIDATODate.DateTimeVersDateChaine(debutPas2, BRIDATO.Util.BRIDATODate.Format.YYYYMMJJ);
                        var fin = BRIDATO.Util.BRIDATODate.DateTimeVersDateChaine(finPas2, BRIDATO.Util.BRIDATODate.Format.YYYYMMJJ);

                        var nouveauEnr = enrPlanning.Clone();
                        nouveauEnr.dDateDeb = debut;
                        nouveauEnr.dDateFin = fin;
                        // Each clone points back to the reference record through idRegroupement,
                        // which groups the series.
                        nouveauEnr.idRegroupement = enrPlanning.idId;

                        // Every date is recomputed from moisDebut by rank, not from the previous
                        // date. A day capped in a short month therefore does not carry into the
                        // months after it.
                        debutPas2 = Occurrence(i + 1);
                        finPas2 = debutPas2.AddDays(differenceJour);

                        resultat.Add(nouveauEnr);
                    }
                    break;

                case BRIDATOEnumPeriodiciteTypeFin.Date:
                    int numero = 0;
                    var debutPas1 = Occurrence(numero);
                    var finPas1 = debutPas1.AddDays(differenceJour);

                    // The test is inclusive and checks start dates only, so the last clone can end
                    // after DateFin. The bound comes from the model, not from the reference
                    // record's dDateFin.
                    while (debutPas1 <= modele.DateFin.Value)
                    {
                        var debut = BRIDATO.Util.BRIDATODate.DateTimeVersDateChaine(debutPas1, BRIDATO.Util.BRIDATODate.Format.YYYYMMJJ);
                        var fin = BRIDATO.Util.BRIDATODate.DateTimeVersDateChaine(finPas1, BRIDATO.Util.BRIDATODate.Format.YYYYMMJJ);

                        var nouveauEnr = enrPlanning.Clone();
                        nouveauEnr.dDateDeb = debut;
                        nouveauEnr.dDateFin = fin;
                        nouveauEnr.idRegroupement = enrPlanning.idId;

                        debutPas1 = Occurrence(++numero);
                        finPas1 = debutPas1.AddDays(differenceJour);

                        resultat.Add(nouveauEnr);
                    }
                    break;
            }

            return resultat;
        }

        /// <summary>
        /// Expands the weekday option. The model's start date is the cursor. For each visited
        /// month, the BRIDATODate helpers give the chosen weekday's Nth or last occurrence, and a
        /// clone is added when that date is not before the cursor.
        /// </summary>
        private List<BRIDATOEnrPlanning> GenererTachesLeXXJourDuMoisTousXXMois(BRIDATOModelePeriodicite modele, BRIDATOEnrPlanning enrPlanning)
        {
            var resultat = new List<BRIDATOEnrPlanning>();
            // The "as T?" casts give null when the key is missing, which happens when
            // RecupererValeursLeXXJourDuMoisTousXXMois rejected the token. jourChoisie.Value is
            // read later, so the day must be present for any listed recurrence.
            BRIDATOEnumPeriodiciteRecurrence? recurrence = RechercherValeur(BRIDATOEnumPeriodiciteMensuelleValeur.OptionDeuxRecurrence) as BRIDATOEnumPeriodiciteRecurrence?;
            BRIDATOEnumPeriodiciteJour? jourChoisie = RechercherValeur(BRIDATOEnumPeriodiciteMensuelleValeur.OptionDeuxJour) as BRIDATOEnumPeriodiciteJour?;
            var mois = int.Parse((RechercherValeur(BRIDATOEnumPeriodiciteMensuelleValeur.OptionDeuxMois)) as string);

            // Converts the application's weekday enum to System.DayOfWeek, which the BRIDATODate
            // helpers take.
            Dictionary<BRIDATOEnumPeriodiciteJour, DayOfWeek> dictionnaireDayOfWeak = new Dictionary<BRIDATOEnumPeriodiciteJour, DayOfWeek>()
            {
                {BRIDATOEnumPeriodiciteJour.Lundi, System.DayOfWeek.Monday },
                {BRIDATOEnumPeriodiciteJour.Mardi, System.DayOfWeek.Tuesday },
                {BRIDATOEnumPeriodiciteJour.Mercredi, System.DayOfWeek.Wednesday },
                {BRIDATOEnumPeriodiciteJour.Jeudi, System.DayOfWeek.Thursday },
                {BRIDATOEnumPeriodiciteJour.Vendredi, System.DayOfWeek.Friday },
                {BRIDATOEnumPeriodiciteJour.Samedi, System.DayOfWeek.Saturday },
                {BRIDATOEnumPeriodiciteJour.Dimanche, System.DayOfWeek.Sunday },
            };

            var dateDebut = BRIDATO.Util.BRIDATODate.DateChaineVersDateTime(enrPlanning.dDateDeb, BRIDATO.Util.BRIDATODate.Format.YYYYMMJJ);
            var dateFin = BRIDATO.Util.BRIDATODate.DateChaineVersDateTime(enrPlanning.dDateFin, BRIDATO.Util.BRIDATODate.Format.YYYYMMJJ);

            double differenceJour = (dateFin - dateDebut).TotalDays;

            string debut, fin;
            DateTime resultatDate;

            switch (modele.TypeFin)
            {
                case BRIDATOEnumPeriodiciteTypeFin.Occurence:

                    // The cursor starts at the model's DateDebut; the reference record's dates
                    // serve only to measure the length.
                    resultatDate = modele.DateDebut.Value;

                    // i advances only when a clone is added. Months whose date falls before the
                    // cursor do not count, and the loop keeps moving forward until Occurences
                    // clones exist.
                    for (int i = 0; i < modele.Occurences;)
                    {
                        // When recurrence matches no case, date keeps the current time for the
                        // test below.
                        var date = DateTime.Now;

                        switch (recurrence)
                        {
                            case BRIDATOEnumPeriodiciteRecurrence.Premier:
                                dictionnaireDayOfWeak.TryGetValue(jourChoisie.Value, out DayOfWeek premierJour);
                                date = BRIDATO.Util.BRIDATODate.RecupererNthOccurenceJourDansLeMois(resultatDate, premierJour, 1);
                                break;

                            case BRIDATOEnumPeriodiciteRecurrence.Deuxieme:
                                dictionnaireDayOfWeak.TryGetValue(jourChoisie.Value, out DayOfWeek deuxiemeJour);
                                date = BRIDATO.Util.BRIDATODate.RecupererNthOccurenceJourDansLeMois(resultatDate, deuxiemeJour, 2);
                                break;

                            case BRIDATOEnumPeriodiciteRecurrence.Troisieme:
                                dictionnaireDayOfWeak.TryGetValue(jourChoisie.Value, out DayOfWeek troisiemeJour);
                                date = BRIDATO.Util.BRIDATODate.RecupererNthOccurenceJourDansLeMois(resultatDate, troisiemeJour, 3);
                                break;

                            case BRIDATOEnumPeriodiciteRecurrence.Quatrieme:
                                dictionnaireDayOfWeak.TryGetValue(jourChoisie.Value, out DayOfWeek quatriemeJour);
                                date = BRIDATO.Util.BRIDATODate.RecupererNthOccurenceJourDansLeMois(resultatDate, quatriemeJour, 4);
                                break;

                            case BRIDATOEnumPeriodiciteRecurrence.Dernier:
                                dictionnaireDayOfWeak.TryGetValue(jourChoisie.Value, out DayOfWeek dernierJour);
                                date = BRIDATO.Util.BRIDATODate.RecupererDerniereOccurenceJourDansLeMois(resultatDate, dernierJour);
                                break;
                        }

                        // This mostly filters the first month. Suppose the start is the 20th and
                        // the chosen weekday falls on the 4th of that month: the date is before
                        // the cursor, so that month is skipped. Later months start the cursor on
                        // the 1st.
                        if (date >= resultatDate)
                        {
                            resultatDate = date;

                            var dateFinTmp = resultatDate.AddDays(differenceJour);
                            debut = BRIDATO.Util.BRIDATODate.DateTimeVersDateChaine(resultatDate, BRIDATO.Util.BRIDATODate.Format.YYYYMMJJ);
                            fin = BRIDATO.Util.BRIDATODate.DateTimeVersDateChaine(dateFinTmp, BRIDATO.Util.BRIDATODate.Format.YYYYMMJJ);

                            var nouveauEnr = enrPlanning.Clone();
                            nouveauEnr.dDateDeb = debut;
                            nouveauEnr.dDateFin = fin;
                            nouveauEnr.idRegroupement = enrPlanning.idId;

                            resultat.Add(nouveauEnr);
                            i++;
                        }

                        // The cursor is reset to the 1st before adding the interval, so the next
                        // lookup covers the whole target month. For example, a hit on the 18th
                        // with mois = 3 moves the cursor to the 1st of the month three months
                        // later.
                        resultatDate = new DateTime(resultatDate.Year, resultatDate.Month, 1);
                        resultatDate = resultatDate.AddMonths(mois);
                    }
                    break;

                case BRIDATOEnumPeriodiciteTypeFin.Date:

                    resultatDate = modele.DateDebut.Value;

                    // The strict test uses the month cursor, not the computed date. A month whose
                    // cursor is before DateFin is still examined, and its date is added even if it
                    // falls after DateFin.
                    while (resultatDate < modele.DateFin.Value)
                    {
                        var date = DateTime.Now;

                        switch (recurrence)
                        {
                            case BRIDATOEnumPeriodiciteRecurrence.Premier:
                                dictionnaireDayOfWeak.TryGetValue(jourChoisie.Value, out DayOfWeek premierJour);
                                date = BRIDATO.Util.BRIDATODate.RecupererNthOccurenceJourDansLeMois(resultatDate, premierJour, 1);
                                break;

                            case BRIDATOEnumPeriodiciteRecurrence.Deuxieme:
                                dictionnaireDayOfWeak.TryGetValue(jourChoisie.Value, out DayOfWeek deuxiemeJour);
                                date = BRIDATO.Util.BRIDATODate.RecupererNthOccurenceJourDansLeMois(resultatDate, deuxiemeJour, 2);
                                break;

                            case BRIDATOEnumPeriodiciteRecurrence.Troisieme:
                                dictionnaireDayOfWeak.TryGetValue(jourChoisie.Value, out DayOfWeek troisiemeJour);
                                date = BRIDATO.Util.BRIDATODate.RecupererNthOccurenceJourDansLeMois(resultatDate, troisiemeJour, 3);
                                break;

                            case BRIDATOEnumPeriodiciteRecurrence.Quatrieme:
                                dictionnaireDayOfWeak.TryGetValue(jourChoisie.Value, out DayOfWeek quatriemeJour);
                                date = BRIDATO.Util.BRIDATODate.RecupererNthOccurenceJourDansLeMois(resultatDate, quatriemeJour, 4);
                                break;

                            case BRIDATOEnumPeriodiciteRecurrence.Dernier:
                                dictionnaireDayOfWeak.TryGetValue(jourChoisie.Value, out DayOfWeek dernierJour);
                                date = BRIDATO.Util.BRIDATODate.RecupererDerniereOccurenceJourDansLeMois(resultatDate, dernierJour);
                                break;
                        }

                        // The same filter as the occurrence branch, but no counter is needed: only
                        // the cursor test ends the loop.
                        if (date >= resultatDate)
                        {
                            resultatDate = date;

                            var dateFinTmp = resultatDate.AddDays(differenceJour);
                            debut = BRIDATO.Util.BRIDATODate.DateTimeVersDateChaine(resultatDate, BRIDATO.Util.BRIDATODate.Format.YYYYMMJJ);
                            fin = BRIDATO.Util.BRIDATODate.DateTimeVersDateChaine(dateFinTmp, BRIDATO.Util.BRIDATODate.Format.YYYYMMJJ);

                            var nouveauEnr = enrPlanning.Clone();
                            nouveauEnr.dDateDeb = debut;
                            nouveauEnr.dDateFin = fin;
                            nouveauEnr.idRegroupement = enrPlanning.idId;

                            resultat.Add(nouveauEnr);
                        }

                        // The cursor advances after every pass, whether or not a clone was added,
                        // so each iteration moves forward by mois months.
                        resultatDate = new DateTime(resultatDate.Year, resultatDate.Month, 1);
                        resultatDate = resultatDate.AddMonths(mois);
                    }
                    break;
            }

            // An end type other than Occurence or Date leaves this list empty.
            return resultat;
        }
        #endregion Générer les tâches
    }
}
