using System;
using System.Collections.Generic;
using System.Text;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion.Planning.Modele.Periodicite
{
    /// <summary>
    /// Daily repeat settings: every N days, every working day (Monday to Friday), or a new task N
    /// days after the previous one is completed. The setting string is "option [days]", e.g. "1 3",
    /// "2" or "3 5".
    /// </summary>
    public class BRIDATOModelePeriodiciteQuotidienne : BRIDATOModelePeriodiciteOptionBase
    {
        public BRIDATOEnumPeriodiciteQuotidienneChoix? Option { get; set; } = null;

        public Dictionary<BRIDATOEnumPeriodiciteQuotidienneValeur, object> Valeurs { get; set; } = null;

        public BRIDATOModelePeriodiciteQuotidienne() { }

        /// <param name="plaperMemo">Setting string of the PLANNING_PERIODICITE record.</param>
        public BRIDATOModelePeriodiciteQuotidienne(string plaperMemo) : base(plaperMemo) { }

        /// <summary>
        /// Match 0 is the option; TousLesXJours and NouvelleTacheApresAchevement read their number
        /// of days from match 1, TousLesJoursOuvrables needs none. An unknown option leaves Option
        /// and Valeurs null.
        /// </summary>
        protected override void Actualiser()
        {
            var option = Matches[0]?.Groups[0]?.Value;
            if (!string.IsNullOrEmpty(option)) Option = RecupererOption<BRIDATOEnumPeriodiciteQuotidienneChoix>(option);

            if (Option == null) return;
            Valeurs = new Dictionary<BRIDATOEnumPeriodiciteQuotidienneValeur, object>();
            switch (Option)
            {
                case BRIDATOEnumPeriodiciteQuotidienneChoix.TousLesXJours:
                    Valeurs.Add(BRIDATOEnumPeriodiciteQuotidienneValeur.OptionUneNombreJours, RecupererMatch(1));
                    break;
                case BRIDATOEnumPeriodiciteQuotidienneChoix.NouvelleTacheApresAchevement:
                    Valeurs.Add(BRIDATOEnumPeriodiciteQuotidienneValeur.OptionTroisNombreJours, RecupererMatch(1));
                    break;
            }
        }

        private string RecupererMatch(int index) => Matches.Count > index ? Matches[index].Groups[0].Value : null;

        /// <summary>
        /// Exports "option [days]", read back by Actualiser in the same order.
        /// </summary>
        public override string ExporterConfiguration()
        {
            var sb = new StringBuilder();
            sb.AppendFormat("{0} ", (int)Option.Value);
            sb.Append(ExporterValeurs(Valeurs ?? new Dictionary<BRIDATOEnumPeriodiciteQuotidienneValeur, object>()));
            return sb.ToString().Trim();
        }

        public object RechercherValeur(BRIDATOEnumPeriodiciteQuotidienneValeur valeurRecherchee)
        {
            if (Valeurs == null) return null;

            if (Valeurs.TryGetValue(valeurRecherchee, out object valeur)) return valeur;
            return null;
        }

        /// <summary>
        /// Copies of the reference task, each as long as it, every N days or every working day,
        /// from the periodicity's start date, until the number of occurrences or the end date
        /// (inclusive) is reached. The "after completion" option generates nothing (null).
        /// </summary>
        public override List<BRIDATOEnrPlanning> GenererTaches(BRIDATOModelePeriodicite modele, BRIDATOEnrPlanning enrPlanning)
        {
            switch (Option)
            {
                case BRIDATOEnumPeriodiciteQuotidienneChoix.TousLesXJours:
                    // Throws when the number of days is missing or not numeric.
                    var jours = int.Parse(RechercherValeur(BRIDATOEnumPeriodiciteQuotidienneValeur.OptionUneNombreJours) as string);
                    return GenererTachesJours(modele, enrPlanning, jours, false);

                case BRIDATOEnumPeriodiciteQuotidienneChoix.TousLesJoursOuvrables:
                    return GenererTachesJours(modele, enrPlanning, 1, true);

                default:
                    return null;
            }
        }

        private static List<BRIDATOEnrPlanning> GenererTachesJours(BRIDATOModelePeriodicite modele, BRIDATOEnrPlanning enrPlanning, int pas, bool joursOuvrablesSeulement)
        {
            var enrs = new List<BRIDATOEnrPlanning>();
            if (pas < 1) return enrs;

            var depart = BRIDATODate.DateChaineVersDateTime(enrPlanning.dDateDeb, BRIDATODate.Format.YYYYMMJJ);
            var finTache = BRIDATODate.DateChaineVersDateTime(enrPlanning.dDateFin, BRIDATODate.Format.YYYYMMJJ);
            var totalJours = (finTache - depart).TotalDays;

            var debut = modele.DateDebut.Value;
            var occurences = 0;
            while (modele.TypeFin == BRIDATOEnumPeriodiciteTypeFin.Occurence ? occurences < modele.Occurences : debut <= modele.DateFin.Value)
            {
                if (!joursOuvrablesSeulement || (debut.DayOfWeek != DayOfWeek.Saturday && debut.DayOfWeek != DayOfWeek.Sunday))
                {
                    BRIDATOEnrPlanning enr = enrPlanning.Clone();
                    enr.dDateDeb = BRIDATODate.DateTimeVersDateChaine(debut, BRIDATODate.Format.YYYYMMJJ);
                    enr.dDateFin = BRIDATODate.DateTimeVersDateChaine(debut.AddDays(totalJours), BRIDATODate.Format.YYYYMMJJ);
                    enr.idRegroupement = enrPlanning.idId;
                    enrs.Add(enr);
                    occurences++;
                }
                debut = debut.AddDays(pas);
            }
            return enrs;
        }
    }
}
