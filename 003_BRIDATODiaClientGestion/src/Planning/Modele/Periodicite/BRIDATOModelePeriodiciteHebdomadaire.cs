/*
 * Parses a weekly recurrence configuration into an option code, a week interval and a seven-digit
 * day mask, writes it back as numbers, and expands a planning record into copies on the selected
 * weekdays. Actualiser, run from the base constructor, fills Valeurs, and GenererTaches reads them
 * back through RechercherValeur. The generator walks the calendar one day at a time from
 * modele.DateDebut and emits a clone with the source's duration on each active weekday. After each
 * Sunday it jumps over the weeks that lie between repetitions.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;

namespace BRIDATO.DiaClient.Gestion.Planning.Modele.Periodicite
{
    public class BRIDATOModelePeriodiciteHebdomadaire : BRIDATOModelePeriodiciteOptionBase
    {
        /// <summary>
        /// Set from the first number of the configuration; among the options, only
        /// ToutesLesXSemaines leads to generated tasks.
        /// </summary>
        public BRIDATOEnumPeriodiciteHebdomadaireChoix? Option { get; set; }

        /// <summary>
        /// Holds the week interval as text and the day mask as a map from each weekday to on or
        /// off.
        /// </summary>
        public Dictionary<BRIDATOEnumPeriodiciteHebdomadaireValeur, Object> Valeurs { get; set; }

        public BRIDATOModelePeriodiciteHebdomadaire()
        {
        }

        public BRIDATOModelePeriodiciteHebdomadaire(string plaperMemo) : base(plaperMemo)
        {
        }

        protected override void Actualiser()
        {
            var option = Matches[0]?.Groups[0]?.Value;
            if (!string.IsNullOrEmpty(option)) Option = RecupererOption<BRIDATOEnumPeriodiciteHebdomadaireChoix>(option);

            if (Option == null) return;
            Valeurs = new Dictionary<BRIDATOEnumPeriodiciteHebdomadaireValeur, object>();
            switch (Option)
            {
                case BRIDATOEnumPeriodiciteHebdomadaireChoix.ToutesLesXSemaines:
                    RecupererValeursToutesLesXSemaines();
                    break;
                case BRIDATOEnumPeriodiciteHebdomadaireChoix.NouvelleTacheApresAchevement:
                    // Stores the second number as text only so it can be exported again;
                    // GenererTaches produces nothing for this option.
                    var Option = Matches[1]?.Groups[0]?.Value;
                    Valeurs.Add(BRIDATOEnumPeriodiciteHebdomadaireValeur.OptionDeuxNombreSemaines, Option);
                    break;
            }
        }

        public override string ExporterConfiguration()
        {
            var sb = new StringBuilder();
            sb.AppendFormat("{0} ", (Int32)Option);

            var valeurs = this.ExporterValeurs(Valeurs);
            sb.Append(valeurs);
            return sb.ToString();
        }

        /// <summary>
        /// Reads the week interval from the second number and the day mask from the third number,
        /// which must be seven digits of 0 or 1.
        /// </summary>
        private void RecupererValeursToutesLesXSemaines()
        {
            var option = Matches[1]?.Groups[0]?.Value;
            Valeurs.Add(BRIDATOEnumPeriodiciteHebdomadaireValeur.OptionUneNombreSemaines, option);
             
            option = Matches[2]?.Groups[0]?.Value;
            // A mask of any other length leaves the day map unset, so the generator later receives
            // a null map.
            if (option?.Length != 7) return;
              
            var dico = new Dictionary<BRIDATOEnumPeriodiciteJour, Boolean>();
            // Splits the mask into single digits: "1010100" yields seven matches, namely 1, 0, 1,
            // 0, 1, 0 and 0.
            var regex = new Regex("0|1");
            var matches = regex.Matches(option); 
            foreach (BRIDATOEnumPeriodiciteJour jour in Enum.GetValues(typeof(BRIDATOEnumPeriodiciteJour))){
                // The day whose enum value is n takes the nth digit, so the order of the mask
                // follows the numeric order of the enum.
                var val = matches[(Int32)jour - 1]?.Value;
                dico.Add(jour, BRIDATO.Util.BRIDATOChaine.ConvertirEnBooleen(val)); 
            } 
            Valeurs.Add(BRIDATOEnumPeriodiciteHebdomadaireValeur.OptionUneJours, dico); 
        }

        public Object RechercherValeur(BRIDATOEnumPeriodiciteHebdomadaireValeur valeurRecherchee)
        {
            if (Valeurs == null) return null;

            if (Valeurs.TryGetValue(valeurRecherchee, out Object valeur)) return valeur;
            return null;
        }


        /// <summary>
        /// Only ToutesLesXSemaines produces tasks; any other option, or a null one, returns null.
        /// </summary>
        public override List<BRIDATOEnrPlanning> GenererTaches(BRIDATOModelePeriodicite modele, BRIDATOEnrPlanning enrPlanning)
        {
            if (Option is BRIDATOEnumPeriodiciteHebdomadaireChoix.ToutesLesXSemaines) return GenererTachesToutesLesXSemaines(modele, enrPlanning); 

            return null;
        }
 

        private List<BRIDATOEnrPlanning> GenererTachesToutesLesXSemaines(BRIDATOModelePeriodicite modele, BRIDATOEnrPlanning enrPlanning)
        {
            var enrs = new List<BRIDATOEnrPlanning>();

            // Int32.Parse throws when the interval text is missing or not numeric.
            var semaines = Int32.Parse(RechercherValeur(BRIDATOEnumPeriodiciteHebdomadaireValeur.OptionUneNombreSemaines) as String);
            var jours = RechercherValeur(BRIDATOEnumPeriodiciteHebdomadaireValeur.OptionUneJours) as Dictionary<BRIDATOEnumPeriodiciteJour, Boolean>;

            // Turns each calendar day back into the configuration's weekday enum so that it can be
            // looked up in the mask.
            var dicoDayOfWeek = new Dictionary<DayOfWeek, BRIDATOEnumPeriodiciteJour>() { 
                { DayOfWeek.Monday, BRIDATOEnumPeriodiciteJour.Lundi },
                { DayOfWeek.Tuesday, BRIDATOEnumPeriodiciteJour.Mardi },
                { DayOfWeek.Wednesday, BRIDATOEnumPeriodiciteJour.Mercredi },
                { DayOfWeek.Thursday, BRIDATOEnumPeriodiciteJour.Jeudi },
                { DayOfWeek.Friday, BRIDATOEnumPeriodiciteJour.Vendredi },
                { DayOfWeek.Saturday, BRIDATOEnumPeriodiciteJour.Samedi },
                { DayOfWeek.Sunday, BRIDATOEnumPeriodiciteJour.Dimanche }
            };

            string sDebut, sFin;
            DateTime debut, fin;

            var depart = BRIDATO.Util.BRIDATODate.DateChaineVersDateTime(enrPlanning.dDateDeb, BRIDATO.Util.BRIDATODate.Format.Chaine);
            var finPeriode = BRIDATO.Util.BRIDATODate.DateChaineVersDateTime(enrPlanning.dDateFin, BRIDATO.Util.BRIDATODate.Format.Chaine);
            // Duration of the source record in days; the end of each copy is kept this many days
            // after its start.
            var totalJours = (finPeriode - depart).TotalDays;

            switch (modele.TypeFin) {
                case BRIDATOEnumPeriodiciteTypeFin.Occurence:
                    { 
                        // The walk starts on DateDebut itself, whatever its weekday, so the first
                        // week may be partial.
                        debut = modele.DateDebut.Value; 
                        fin = debut.AddDays(totalJours);
                        var occurence = 0;
                        // occurence only grows on active days, so the loop stops when no day is
                        // active.
                        while(occurence < modele.Occurences)
                        { 
                            if (!jours.ContainsValue(true)) break;
                            dicoDayOfWeek.TryGetValue(debut.DayOfWeek, out BRIDATOEnumPeriodiciteJour periodiciteJour); 
                            if(!(jours.TryGetValue(periodiciteJour, out Boolean actif) && actif))
                            {
                                // DayOfWeek 0 is Sunday, the last day of a Monday-to-Sunday week.
                                // From there the step skips semaines - 1 whole weeks and lands on
                                // a Monday: with semaines 2 a Sunday moves 8 days ahead, while
                                // with semaines 1 it moves 1 day like any other day.
                                var nbJoursAAjouter = debut.DayOfWeek == 0 ? ((semaines * 7) - (7)) + 1 : 1;
                                debut = debut.AddDays(nbJoursAAjouter);
                                fin = fin.AddDays(nbJoursAAjouter);
                                continue;
                            }

                            sDebut = BRIDATO.Util.BRIDATODate.DateTimeVersDateChaine(debut, BRIDATO.Util.BRIDATODate.Format.Chaine);
                            sFin = BRIDATO.Util.BRIDATODate.DateTimeVersDateChaine(fin, BRIDATO.Util.BRIDATODate.Format.Chaine);

                            BRIDATOEnrPlanning enr = enrPlanning.Clone();
                            enr.dDateDeb = sDebut;
                            enr.dDateFin = sFin;
                            enr.idRegroupement = enrPlanning.idId;

                            // The same step is taken after an emitted copy, so an active Sunday
                            // also triggers the jump over the skipped weeks.
                            var semaineAvancer = debut.DayOfWeek == 0 ? ((semaines * 7) - (7)) + 1 : 1;
                            debut = debut.AddDays(semaineAvancer);
                            fin = fin.AddDays(semaineAvancer);

                            enrs.Add(enr);
                            occurence++;
                        } 
                        break;
                    }
                case BRIDATOEnumPeriodiciteTypeFin.Date:
                    {
                        debut = modele.DateDebut.Value;
                        fin = debut.AddDays(totalJours);
                         
                        // Inclusive bound: every day up to and including DateFin is examined,
                        // whether it is active or not.
                        while (debut <= modele.DateFin.Value)
                        {
                            dicoDayOfWeek.TryGetValue(debut.DayOfWeek, out BRIDATOEnumPeriodiciteJour periodiciteJour);
                            if (!(jours.TryGetValue(periodiciteJour, out Boolean actif) && actif))
                            {
                                
                                // The extra semaines > 1 test gives the same step as the Occurence
                                // branch, because semaines 1 yields a step of 1 either way.
                                var nbJoursAAjouter = debut.DayOfWeek == 0 && semaines > 1 ? (semaines * 7) - (7) + 1 : 1;

                                debut = debut.AddDays(nbJoursAAjouter);
                                fin = fin.AddDays(nbJoursAAjouter);
                                continue;
                            }

                            sDebut = BRIDATO.Util.BRIDATODate.DateTimeVersDateChaine(debut, BRIDATO.Util.BRIDATODate.Format.Chaine);
                            sFin = BRIDATO.Util.BRIDATODate.DateTimeVersDateChaine(fin, BRIDATO.Util.BRIDATODate.Format.Chaine);

                            BRIDATOEnrPlanning enr = enrPlanning.Clone();
                            enr.dDateDeb = sDebut;
                            enr.dDateFin = sFin;
                            enr.idRegroupement = enrPlanning.idId;  

                            var semaineAvancer = debut.DayOfWeek == 0 ? (semaines * 7) - (7) + 1 : 1;
                            debut = debut.AddDays(semaineAvancer);
                            fin = fin.AddDays(semaineAvancer);
                            enrs.Add(enr);
                        }
                        break;
                    }
            }
            return enrs; 
        }
    }
}
