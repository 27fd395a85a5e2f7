/*
 * Parses a yearly recurrence configuration into an option code and a typed value map, writes it
 * back out as a space-separated number string, and expands a planning record into yearly copies.
 * The base constructor calls Actualiser, which picks the option from the first number and fills
 * Valeurs from the numbers after it. GenererTaches later reads Valeurs back through
 * RechercherValeur. Each generated copy is a clone of the source record whose start and end
 * strings are shifted but keep the source's duration, and which points back to the source through
 * idRegroupement.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace BRIDATO.DiaClient.Gestion.Planning.Modele.Periodicite
{
    public class BRIDATOModelePeriodiciteAnnuelle : BRIDATOModelePeriodiciteOptionBase
    {
        /// <summary>
        /// Set by Actualiser from the first number of the configuration; it stays null when that
        /// number is missing, and Valeurs is then never created.
        /// </summary>
        public BRIDATOEnumPeriodiciteAnnuelleChoix? Option { get; set; }

        /// <summary>
        /// Values keyed by their role: the day and the number of years are kept as raw strings,
        /// while the month, rank and weekday are kept as enum values; ExporterValeurs writes every
        /// kind back as a number.
        /// </summary>
        public Dictionary<BRIDATOEnumPeriodiciteAnnuelleValeur, Object> Valeurs { get; set; }

        public BRIDATOModelePeriodiciteAnnuelle()
        {
        }

        /// <summary>
        /// Hands the configuration to the base constructor, which parses it through Actualiser
        /// before this empty body runs.
        /// </summary>
        public BRIDATOModelePeriodiciteAnnuelle(string plaperMemo) : base(plaperMemo)
        {
        }

        protected override void Actualiser()
        {
            // The first number in the configuration is the option code; the numbers after it are
            // read by position by the option-specific readers below.
            var option = Matches[0]?.Groups[0]?.Value;
            if (!string.IsNullOrEmpty(option)) Option = RecupererOption<BRIDATOEnumPeriodiciteAnnuelleChoix>(option);
 
            // Without an option there is nothing to read, and Valeurs stays null, so
            // RechercherValeur returns null for every key.
            if (Option == null) return;
            // The map is created only once an option is known, so a configuration without an
            // option leaves no empty map behind.
            Valeurs = new Dictionary<BRIDATOEnumPeriodiciteAnnuelleValeur, object>(); 
            switch (Option) {
                case BRIDATOEnumPeriodiciteAnnuelleChoix.ChaqueXXMois:
                    RecupererValeursChaqueXXMois();
                    break;
                case BRIDATOEnumPeriodiciteAnnuelleChoix.LeXXJourDuMoisTousXXMois:
                    RecupererValeursLeXXJourDuMoisTousXXMois();
                    break;
                // This option produces no tasks in GenererTaches; its second number is stored as
                // text only so that ExporterConfiguration can write it back.
                case BRIDATOEnumPeriodiciteAnnuelleChoix.NouvelleTacheApresAchevement:
                    var Option = Matches[1]?.Groups[0]?.Value;
                    Valeurs.Add(BRIDATOEnumPeriodiciteAnnuelleValeur.OptionTroisNombreAnnees, Option);
                    break; 
            }
        }

        /// <summary>
        /// Writes the option code followed by a space, then the values. A day of 15 is written as
        /// "15 " and a month as its numeric value followed by a space. Option must be set, because
        /// casting a null nullable enum to Int32 throws.
        /// </summary>
        public override string ExporterConfiguration()
        {
            var sb = new StringBuilder();
            sb.AppendFormat("{0} ", (Int32)Option);

            var valeurs = this.ExporterValeurs(Valeurs);
            sb.Append(valeurs);
            return sb.ToString();
        }

        /// <summary>
        /// Reads the day from the second number and the month from the third number for
        /// ChaqueXXMois.
        /// </summary>
        private void RecupererValeursChaqueXXMois()
        {
            // The day is kept as text and is parsed into an integer only when tasks are generated.
            var jour = Matches[1]?.Groups[0]?.Value;
            Valeurs.Add(BRIDATOEnumPeriodiciteAnnuelleValeur.OptionUneJour, jour);

            var option = Matches[2]?.Groups[0]?.Value;
            // A number that is not a declared month value leaves the key absent, so
            // RechercherValeur later returns null for it.
            if (int.TryParse(option, out int mois) && Enum.IsDefined(typeof(BRIDATOEnumPeriodiciteMois), mois)) Valeurs.Add(BRIDATOEnumPeriodiciteAnnuelleValeur.OptionUneMois, (BRIDATOEnumPeriodiciteMois)mois); 
        }

        /// <summary>
        /// Reads, in order, the rank of the weekday in the month (second number), the weekday
        /// (third) and the month (fourth); each is stored only when it is a defined value of its
        /// enum, otherwise its key is absent.
        /// </summary>
        private void RecupererValeursLeXXJourDuMoisTousXXMois()
        {
            var option = Matches[1]?.Groups[0]?.Value;
            if (int.TryParse(option, out int recurrence) && Enum.IsDefined(typeof(BRIDATOEnumPeriodiciteRecurrence), recurrence)) Valeurs.Add(BRIDATOEnumPeriodiciteAnnuelleValeur.OptionDeuxRecurrence, (BRIDATOEnumPeriodiciteRecurrence)recurrence);

            option = Matches[2]?.Groups[0]?.Value;
            if (int.TryParse(option, out int jour) && Enum.IsDefined(typeof(BRIDATOEnumPeriodiciteJour), jour)) Valeurs.Add(BRIDATOEnumPeriodiciteAnnuelleValeur.OptionDeuxJour, (BRIDATOEnumPeriodiciteJour)jour);

            option = Matches[3]?.Groups[0]?.Value;
            if (int.TryParse(option, out int mois) && Enum.IsDefined(typeof(BRIDATOEnumPeriodiciteMois), mois)) Valeurs.Add(BRIDATOEnumPeriodiciteAnnuelleValeur.OptionDeuxMois, (BRIDATOEnumPeriodiciteMois)mois);
        }

        /// <summary>
        /// Shared lookup for the generators: it returns null both when nothing was parsed and when
        /// the key was not stored, so callers cannot tell these two cases apart.
        /// </summary>
        public Object RechercherValeur(BRIDATOEnumPeriodiciteAnnuelleValeur valeurRecherchee)
        {
            if (Valeurs == null) return null;

            if (Valeurs.TryGetValue(valeurRecherchee, out Object valeur)) return valeur;
            return null;
        }


        /// <summary>
        /// Only ChaqueXXMois and LeXXJourDuMoisTousXXMois produce tasks;
        /// NouvelleTacheApresAchevement, a null option and any other option return null rather than
        /// an empty list.
        /// </summary>
        public override List<BRIDATOEnrPlanning> GenererTaches(BRIDATOModelePeriodicite modele, BRIDATOEnrPlanning enrPlanning)
        {
            if (Option is BRIDATOEnumPeriodiciteAnnuelleChoix.ChaqueXXMois) return GenererTachesChaqueXXMois(modele, enrPlanning);
            if (Option is BRIDATOEnumPeriodiciteAnnuelleChoix.LeXXJourDuMoisTousXXMois) return GenererTachesLeXXJourDuMoisTousXXMois(modele, enrPlanning);

            return null;
        }

        /// <summary>
        /// Produces one copy per year on a fixed day of a fixed month, starting no earlier than
        /// modele.DateDebut; with a TypeFin other than Occurence or Date the list comes back empty.
        /// </summary>
        private List<BRIDATOEnrPlanning> GenererTachesChaqueXXMois(BRIDATOModelePeriodicite modele, BRIDATOEnrPlanning enrPlanning)
        {
            var enrs = new List<BRIDATOEnrPlanning>();

            // Int32.Parse throws if the day text is missing or not a number.
            var jour = Int32.Parse(RechercherValeur(BRIDATOEnumPeriodiciteAnnuelleValeur.OptionUneJour) as String);
            var mois = RechercherValeur(BRIDATOEnumPeriodiciteAnnuelleValeur.OptionUneMois) as BRIDATOEnumPeriodiciteMois?;

            var depart = BRIDATO.Util.BRIDATODate.DateChaineVersDateTime(enrPlanning.dDateDeb, BRIDATO.Util.BRIDATODate.Format.Chaine);
            var fin = BRIDATO.Util.BRIDATODate.DateChaineVersDateTime(enrPlanning.dDateFin, BRIDATO.Util.BRIDATODate.Format.Chaine);
            // Duration of the source record in days, possibly fractional; the end of every copy is
            // its start plus this span, so each copy keeps the source's length.
            var totalJours = ( fin - depart ).TotalDays;

            switch (modele.TypeFin)
            {
                case BRIDATOEnumPeriodiciteTypeFin.Occurence:
                    {
                        // The numeric value of the month enum is used directly as the calendar
                        // month; the DateTime constructor throws if the day does not exist in that
                        // month, such as day 31 with month 4.
                        var dateDebut = new DateTime(modele.DateDebut.Value.Year, (Int32)mois.Value, jour);
                        // If the day has already passed in the start year, the first copy moves to
                        // the next year. With a start in month 6 and day 15 of month 3, the first
                        // copy falls in the following year, while a day equal to the start is
                        // kept.
                        if (dateDebut < modele.DateDebut.Value) dateDebut = dateDebut.AddYears(1);
                        var dateFin = dateDebut.AddDays(totalJours);
                         
                        // Produces exactly Occurences copies, one per year; a count of zero or
                        // below yields an empty list.
                        for (var i = 0; i < modele.Occurences; i++)
                        {
                            var sDebut = BRIDATO.Util.BRIDATODate.DateTimeVersDateChaine(dateDebut, BRIDATO.Util.BRIDATODate.Format.Chaine);
                            var sFin = BRIDATO.Util.BRIDATODate.DateTimeVersDateChaine(dateFin, BRIDATO.Util.BRIDATODate.Format.Chaine);

                            BRIDATOEnrPlanning enr = enrPlanning.Clone();
                            enr.dDateDeb = sDebut;
                            enr.dDateFin = sFin;
                            // Ties every copy to the source record through the source's idId.
                            enr.idRegroupement = enrPlanning.idId;

                            // AddYears keeps the month and day, except that day 29 of month 2
                            // becomes day 28 in a non-leap year; later copies then stay on day 28.
                            dateDebut = dateDebut.AddYears(1);
                            dateFin = dateFin.AddYears(1);
                            enrs.Add(enr);
                        }
                        break;
                    }
                case BRIDATOEnumPeriodiciteTypeFin.Date:
                    {
                        var dateDebut = new DateTime(modele.DateDebut.Value.Year, (Int32)mois.Value, jour);
                        if (dateDebut < modele.DateDebut.Value) dateDebut = dateDebut.AddYears(1);
                        var dateFin = dateDebut.AddDays(totalJours);

                        // Inclusive bound: a copy starting exactly on DateFin is still produced,
                        // and only the start is compared with DateFin, never the end.
                        while (dateDebut <= modele.DateFin.Value)
                        {
                            var sDebut = BRIDATO.Util.BRIDATODate.DateTimeVersDateChaine(dateDebut, BRIDATO.Util.BRIDATODate.Format.Chaine);
                            var sFin = BRIDATO.Util.BRIDATODate.DateTimeVersDateChaine(dateFin, BRIDATO.Util.BRIDATODate.Format.Chaine);

                            BRIDATOEnrPlanning enr = enrPlanning.Clone();
                            enr.dDateDeb = sDebut;
                            enr.dDateFin = sFin;
                            enr.idRegroupement = enrPlanning.idId;

                            dateDebut = dateDebut.AddYears(1);
                            dateFin = dateFin.AddYears(1);
                            enrs.Add(enr);
                        }
                        break;
                    }
            }

            return enrs;
        }
         
        /// <summary>
        /// Produces one copy per year on the Nth (1 to 4) or the last given weekday of a fixed
        /// month; it returns an empty list when no rank was stored.
        /// </summary>
        private List<BRIDATOEnrPlanning> GenererTachesLeXXJourDuMoisTousXXMois(BRIDATOModelePeriodicite modele, BRIDATOEnrPlanning enrPlanning)
        {
            var enrs = new List<BRIDATOEnrPlanning>();

            var recurrence = RechercherValeur(BRIDATOEnumPeriodiciteAnnuelleValeur.OptionDeuxRecurrence) as BRIDATOEnumPeriodiciteRecurrence?;
            var jour = RechercherValeur(BRIDATOEnumPeriodiciteAnnuelleValeur.OptionDeuxJour) as BRIDATOEnumPeriodiciteJour?;
            var mois = RechercherValeur(BRIDATOEnumPeriodiciteAnnuelleValeur.OptionDeuxMois) as BRIDATOEnumPeriodiciteMois?;
            // Only the rank is checked here; jour and mois are read with .Value further down and
            // must be present as well.
            if (recurrence == null) return enrs;

            // Translates the configuration's weekday enum into System.DayOfWeek for the
            // BRIDATODate helpers.
            var dicoEnumJour = new Dictionary<BRIDATOEnumPeriodiciteJour, DayOfWeek>()
            {
                { BRIDATOEnumPeriodiciteJour.Lundi, DayOfWeek.Monday },
                { BRIDATOEnumPeriodiciteJour.Mardi, DayOfWeek.Tuesday },
                { BRIDATOEnumPeriodiciteJour.Mercredi, DayOfWeek.Wednesday },
                { BRIDATOEnumPeriodiciteJour.Jeudi, DayOfWeek.Thursday },
                { BRIDATOEnumPeriodiciteJour.Vendredi, DayOfWeek.Friday },
                { BRIDATOEnumPeriodiciteJour.Samedi, DayOfWeek.Saturday },
                { BRIDATOEnumPeriodiciteJour.Dimanche, DayOfWeek.Sunday },
            };

            string sDebut, sFin;
            DateTime dateDebut, dateFin; 

            var depart = BRIDATO.Util.BRIDATODate.DateChaineVersDateTime(enrPlanning.dDateDeb, BRIDATO.Util.BRIDATODate.Format.Chaine);
            var fin = BRIDATO.Util.BRIDATODate.DateChaineVersDateTime(enrPlanning.dDateFin, BRIDATO.Util.BRIDATODate.Format.Chaine);
            var totalJours = (fin - depart).TotalDays;

            switch (modele.TypeFin)
            {
                case BRIDATOEnumPeriodiciteTypeFin.Occurence:
                    {
                        // Starts on day 1 of the configured month in the start year; the helper
                        // calls below receive this first-of-month date.
                        dateDebut = new DateTime(modele.DateDebut.Value.Year, (Int32)mois.Value, 1);
                        var i = 0; 
                        // i counts only the copies actually emitted, so years whose computed day
                        // falls before DateDebut are skipped without using up an occurrence.
                        while (i < modele.Occurences)
                        {
                            // Placeholder; recurrence is known here, so the switch below always
                            // replaces it.
                            var resultat = DateTime.Now;

                            if(recurrence != null)
                            {                            
                                // Premier to Quatrieme pass the ranks 1 to 4 to
                                // RecupererNthOccurenceJourDansLeMois, while Dernier calls
                                // RecupererDerniereOccurenceJourDansLeMois instead.
                                switch (recurrence.Value)
                                {
                                    case BRIDATOEnumPeriodiciteRecurrence.Premier:
                                        dicoEnumJour.TryGetValue(jour.Value, out DayOfWeek dayOfWeek1);
                                        resultat = BRIDATO.Util.BRIDATODate.RecupererNthOccurenceJourDansLeMois(dateDebut, dayOfWeek1, 1);
                                        break;
                                    case BRIDATOEnumPeriodiciteRecurrence.Deuxieme:
                                        dicoEnumJour.TryGetValue(jour.Value, out DayOfWeek dayOfWeek2);
                                        resultat = BRIDATO.Util.BRIDATODate.RecupererNthOccurenceJourDansLeMois(dateDebut, dayOfWeek2, 2);
                                        break;
                                    case BRIDATOEnumPeriodiciteRecurrence.Troisieme:
                                        dicoEnumJour.TryGetValue(jour.Value, out DayOfWeek dayOfWeek3);
                                        resultat = BRIDATO.Util.BRIDATODate.RecupererNthOccurenceJourDansLeMois(dateDebut, dayOfWeek3, 3);
                                        break;
                                    case BRIDATOEnumPeriodiciteRecurrence.Quatrieme:
                                        dicoEnumJour.TryGetValue(jour.Value, out DayOfWeek dayOfWeek4);
                                        resultat = BRIDATO.Util.BRIDATODate.RecupererNthOccurenceJourDansLeMois(dateDebut, dayOfWeek4, 4);
                                        break;
                                    case BRIDATOEnumPeriodiciteRecurrence.Dernier:
                                        dicoEnumJour.TryGetValue(jour.Value, out DayOfWeek dayOfWeek5);
                                        resultat = BRIDATO.Util.BRIDATODate.RecupererDerniereOccurenceJourDansLeMois(dateDebut, dayOfWeek5);
                                        break;
                                }
                            }

                            // Drops a candidate that comes before DateDebut: when the start lies
                            // after the computed day in the first year, nothing is emitted for
                            // that year and the loop tries the next one.
                            if (resultat >= modele.DateDebut.Value) { 
                                dateDebut = resultat;
                                dateFin = dateDebut.AddDays(totalJours);
                                sDebut = BRIDATO.Util.BRIDATODate.DateTimeVersDateChaine(dateDebut, BRIDATO.Util.BRIDATODate.Format.Chaine);
                                sFin = BRIDATO.Util.BRIDATODate.DateTimeVersDateChaine(dateFin, BRIDATO.Util.BRIDATODate.Format.Chaine);

                                BRIDATOEnrPlanning enr = enrPlanning.Clone();
                                enr.dDateDeb = sDebut;
                                enr.dDateFin = sFin;
                                enr.idRegroupement = enrPlanning.idId;

                                enrs.Add(enr);
                                i++;
                            }
                             
                            // dateDebut may now hold the computed mid-month day, so it is reset to
                            // day 1 of the month before moving one year ahead; the next lookup
                            // then starts again from the first of the month.
                            dateDebut = new DateTime(dateDebut.Year, (Int32)mois.Value, 1);
                            dateDebut = dateDebut.AddYears(1);
                        }
                        break;
                    }
                case BRIDATOEnumPeriodiciteTypeFin.Date:
                    {
                        // Walks the years the same way as the Occurence case, but is bounded by a
                        // date instead of a count.
                        dateDebut = new DateTime(modele.DateDebut.Value.Year, (Int32)mois.Value, 1);
                        // The bound is strict and compares the first of the month: when DateFin is
                        // exactly day 1 of that month, that year is not visited.
                        while (dateDebut < modele.DateFin.Value)
                        {
                            var resultat = DateTime.Now;

                            if (recurrence != null)
                            {
                                switch (recurrence.Value)
                                {
                                    case BRIDATOEnumPeriodiciteRecurrence.Premier:
                                        dicoEnumJour.TryGetValue(jour.Value, out DayOfWeek dayOfWeek1);
                                        resultat = BRIDATO.Util.BRIDATODate.RecupererNthOccurenceJourDansLeMois(dateDebut, dayOfWeek1, 1);
                                        break;
                                    case BRIDATOEnumPeriodiciteRecurrence.Deuxieme:
                                        dicoEnumJour.TryGetValue(jour.Value, out DayOfWeek dayOfWeek2);
                                        resultat = BRIDATO.Util.BRIDATODate.RecupererNthOccurenceJourDansLeMois(dateDebut, dayOfWeek2, 2);
                                        break;
                                    case BRIDATOEnumPeriodiciteRecurrence.Troisieme:
                                        dicoEnumJour.TryGetValue(jour.Value, out DayOfWeek dayOfWeek3);
                                        resultat = BRIDATO.Util.BRIDATODate.RecupererNthOccurenceJourDansLeMois(dateDebut, dayOfWeek3, 3);
                                        break;
                                    case BRIDATOEnumPeriodiciteRecurrence.Quatrieme:
                                        dicoEnumJour.TryGetValue(jour.Value, out DayOfWeek dayOfWeek4);
                                        resultat = BRIDATO.Util.BRIDATODate.RecupererNthOccurenceJourDansLeMois(dateDebut, dayOfWeek4, 4);
                                        break;
                                    case BRIDATOEnumPeriodiciteRecurrence.Dernier:
                                        dicoEnumJour.TryGetValue(jour.Value, out DayOfWeek dayOfWeek5);
                                        resultat = BRIDATO.Util.BRIDATODate.RecupererDerniereOccurenceJourDansLeMois(dateDebut, dayOfWeek5);
                                        break;
                                }
                            }

                            if (resultat >= modele.DateDebut.Value)
                            {
                                dateDebut = resultat;
                                dateFin = dateDebut.AddDays(totalJours);
                                sDebut = BRIDATO.Util.BRIDATODate.DateTimeVersDateChaine(dateDebut, BRIDATO.Util.BRIDATODate.Format.Chaine);
                                sFin = BRIDATO.Util.BRIDATODate.DateTimeVersDateChaine(dateFin, BRIDATO.Util.BRIDATODate.Format.Chaine);

                                BRIDATOEnrPlanning enr = enrPlanning.Clone();
                                enr.dDateDeb = sDebut;
                                enr.dDateFin = sFin;
                                enr.idRegroupement = enrPlanning.idId;

                                enrs.Add(enr);
                            }

                            dateDebut = new DateTime(dateDebut.Year, (Int32)mois.Value, 1);
                            dateDebut = dateDebut.AddYears(1);
                        }
                        break;
                    }
            }

            return enrs;
        } 
    }
}
