/*
 * Reads day-by-day working hours from HORAIRE_JOUR, through SQLDistinct with columns from schedule
 * periods and collaborators, and groups rows into week objects of seven day slots.
 * RecupererPeriodesHoraires builds planning model objects grouped by period id, while
 * RecupererHoraires fills the nested horaire and journee classes grouped by schedule code and
 * start date. Both sort by schedule code, then period date descending, then day number, and turn
 * empty time strings into "0000" before parsing. Both also shift the stored day number down by one
 * to index the week array. RecupererNbHeuresJour returns the hours of a single day.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIDATO.SQL;
using BRIDATO.DiaClient.Gestion.Planning.Modele;
using BRIDATO.Util;
using System.Text;

namespace BRIDATO.DiaClient.Gestion
{
#pragma warning disable 1591

    [BRIDATOAttributTableBdd("HORAIRE_JOUR", false, false)]
    internal class BRIDATOTableHoraire_jour : BRIDATOTable<BRIDATOEnrHoraire_jour>
    {
        /// <summary>
        /// Récupère les périodes d'horaires affectées aux collabs indiqués
        /// </summary>
        public List<BRIDATOModelePlanningHoraire> RecupererPeriodesHoraires (BRIDATOEnrCollab[] enrCollaborateurs)
        {
            List<BRIDATOModelePlanningHoraire> horaires = new List<BRIDATOModelePlanningHoraire>();

            // Null or empty input returns null, not an empty list, so callers must test for null.
            if (enrCollaborateurs == null || !enrCollaborateurs.Any()) return null;

            string[] codesCollabs = enrCollaborateurs.Select(T => T.sCode).ToArray();

            // Static local helper: null, an empty string or any non-string value is parsed as
            // "0000" in HHmm format.
            static TimeSpan GenererPeriodeJournee(object resultat)
            {
                var chaine = resultat as string;
                if (string.IsNullOrEmpty(chaine))
                    chaine = "0000";
                return BRIDATOHeure.HeureToTimeSpan(chaine, BRIDATOHeure.Format.HHmm);                
            }

            // Rows are read by position, so this order fixes the indexes: ligne[0] is the schedule
            // code, ligne[1] the period date, ligne[3] to ligne[6] the four times, ligne[7] the
            // hours and ligne[8] the period id.
            string[] aChamps = new string[] {
                "HORAIRE_PERIODE.HOR_CODE",
                "HPER_DATE",
                "HJOU_I_JOUR",
                "HJOU_HEURE_AM_DEB",
                "HJOU_HEURE_AM_FIN",
                "HJOU_HEURE_PM_DEB",
                "HJOU_HEURE_PM_FIN",
                "HJOU_R_HEURES",
                "HORAIRE_JOUR.HPER_ID"
                };
            StringBuilder constrBooleen = new StringBuilder();
            // Only collaborators whose COLLAB.COL_CODE is in the list contribute rows.
            constrBooleen.AppendFormat("{0}", outilSQL.construitConditionIn(codesCollabs, "COLLAB.COL_CODE"));
            object[][] tResultats = SQLDistinct(aChamps, constrBooleen.ToString(),
                "HOR_CODE, HPER_DATE DESC, HJOU_I_JOUR", true);
            // HJOU_I_JOUR is 1-based; subtracting this turns day 1 into slot 0.
            int iIndexBase = 1;
            foreach (object[] ligne in tResultats)
            {
                int iIdPeriode = Convert.ToInt32(ligne[8]);
                // Groups by period id: the first row of a period creates the model and adds it to
                // the list, and later rows with the same id reuse it. The lookup is a linear scan
                // of the list built so far.
                if (!RecupererPeriodeParId(iIdPeriode, out BRIDATOModelePlanningHoraire horaire))
                {
                    string code = ligne[0] as string;
                    DateTime dateH = BRIDATODate.DateChaineVersDateTime(ligne[1] as string, BRIDATODate.Format.dateIso);
                    horaire = new BRIDATOModelePlanningHoraire
                    {
                        Code = code,
                        DateApplication = dateH,
                        Id = iIdPeriode
                    };
                    horaires.Add(horaire);
                }
                // A day number that does not parse still leaves the period in the list, with no
                // slot filled for that row.
                if (int.TryParse(Convert.ToString(ligne[2]), out int iJour))
                {
                    iJour -= iIndexBase;
                    // A later row with the same period and day overwrites the earlier slot.
                    horaire.Journees[iJour] = new BRIDATOModelePlanningJournee
                    {
                        HeureMatinDebut = GenererPeriodeJournee(ligne[3]),
                        HeureMatinFin = GenererPeriodeJournee(ligne[4]),
                        HeureApresMidiDebut = GenererPeriodeJournee(ligne[5]),
                        HeureApresMidiFin = GenererPeriodeJournee(ligne[6]),
                        Duree = System.Convert.ToDouble(ligne[7])
                    };
                }
            }

            return horaires;

            // Local function declared after the return; it reads the horaires list captured from
            // the enclosing method.
            bool RecupererPeriodeParId(long id, out BRIDATOModelePlanningHoraire horaire)
            {
                horaire = horaires.FirstOrDefault(s => s.Id == id);
                return horaire != null;
            }
        }

        /// <summary>
        /// Recupere
        /// </summary>
        /// <param name="fin">date limite (exclue) des périodes d'horaires</param>
        public BRIDATOTableHoraire_jour.horaire[] RecupererHoraires(DateTime fin, BRIDATOEnrCollab[] collabs)
        {
            List<horaire> horaires = new List<horaire>();
            string[] colonnes = new string[] {
                "HORAIRE_PERIODE.HOR_CODE",
                "HPER_DATE",
                "HJOU_I_JOUR",
                "HJOU_HEURE_AM_DEB",
                "HJOU_HEURE_AM_FIN",
                "HJOU_HEURE_PM_DEB",
                "HJOU_HEURE_PM_FIN",
                "HJOU_R_HEURES"};

            // The limit is compared as an ISO date string, and the strict less-than excludes
            // periods dated on fin itself.
            var finNumerique = BRIDATODate.DateTimeVersDateChaine(fin, BRIDATODate.Format.dateIso);

            // collabs is dereferenced without a null check, so it must be non-null.
            var compcollabs = collabs.Select(T => T.sCode).ToArray();
            var conditionsHoraires = outilSQL.construitConditionIn(compcollabs, "COLLAB.COL_CODE");
            var conditionsDateCode = "HPER_DATE < " + outilSQL.Quote(finNumerique);
            string clauses = conditionsDateCode + " AND " + conditionsHoraires;
            
            object[][] horairesJours = (object[][])SQLDistinct(colonnes, clauses,
               "HOR_CODE, HPER_DATE DESC, HJOU_I_JOUR", true);


            foreach (object[] ligne in horairesJours)
            {
                string sCodeHoraire = (string)ligne[0];
                DateTime DateHoraire = BRIDATODate.DateChaineVersDateTime((string)ligne[1], BRIDATODate.Format.dateIso);
                // Looks for an horaire of the same code whose date is not after the row's. Dates
                // descend within a code: for periods D2 later than D1, the D2 rows come first and
                // create an horaire. The first D1 row finds none, because D2 is after D1, and
                // creates a second one. Later D1 rows match only it, so each code and date pair
                // gets one horaire.
                BRIDATOTableHoraire_jour.horaire[] h = horaires.Where(T => T.sCode == sCodeHoraire &&
                       T.dateApplication <= DateHoraire).ToArray();
                horaire horaire;
                // ToArray always returns an array, so the Length test is what decides.
                if (h is not null && h.Length !=0)
                    horaire = h[0];
                else
                {
                    horaire = new();
                    horaire.sCode = sCodeHoraire;
                    horaire.dateApplication = DateHoraire;
                    horaires.Add(horaire);
                }
                // Valid only for stored days 1 to 7; 0 or 8 would index outside the seven-slot
                // journees array.
                int Jour = Convert.ToInt16(ligne[2]) - 1;
                // Each row replaces its day slot, so duplicate day rows keep the last one read.
                horaire.journees[Jour] = new();


                // The (string) casts require each time column value to be a string or null.
                horaire.journees[Jour].hheuredebutAM = BRIDATOHeure.HeureToTimeSpan(
                    string.IsNullOrEmpty((string)ligne[3]) ? "0000" : (string)ligne[3], BRIDATOHeure.Format.HHmm);
                horaire.journees[Jour].hheurefinAM = BRIDATOHeure.HeureToTimeSpan(
                    string.IsNullOrEmpty((string)ligne[4]) ? "0000" : (string)ligne[4], BRIDATOHeure.Format.HHmm);
                horaire.journees[Jour].hheuredebutPM = BRIDATOHeure.HeureToTimeSpan(
                    string.IsNullOrEmpty((string)ligne[5]) ? "0000" : (string)ligne[5], BRIDATOHeure.Format.HHmm);
                horaire.journees[Jour].hheurefinPM = BRIDATOHeure.HeureToTimeSpan(
                    string.IsNullOrEmpty((string)ligne[6]) ? "0000" : (string)ligne[6], BRIDATOHeure.Format.HHmm);
                horaire.journees[Jour].rduree = Convert.ToDouble(ligne[7]);
            }           
            return horaires.ToArray();
        }

        /// <summary>
        /// Returns the hours for the weekday of date under the collaborator's schedule code,
        /// collab.sHor. Sorting by HPER_DATE descending puts the latest period on or before date
        /// first, and only that row is read. With no row the result is 0.
        /// </summary>
        public double RecupererNbHeuresJour(BRIDATOEnrCollab collab, DateTime date)
        {
            StringBuilder constrBooleen = new StringBuilder();
            // The period filter uses the date argument, so the schedule in force on that date is
            // read.
            constrBooleen.Append("HPER_DATE <= " + outilSQL.Quote(BRIDATODate.DateTimeVersDateChaine(date, BRIDATODate.Format.dateIso)));
            constrBooleen.Append(" AND " + outilSQL.construitConditionEgal(collab.sHor, "COLLAB.HOR_CODE"));
            // DateversJour must use the same numbering as HJOU_I_JOUR for this equality to match.
            constrBooleen.Append(" AND " + outilSQL.construitConditionEgal(BRIDATODate.DateversJour(date), "HJOU_I_JOUR"));
            object[][] nbHeures = SQLDistinct(new string[] { "HJOU_R_HEURES" }, constrBooleen.ToString(), "HPER_DATE DESC", true);
            if (nbHeures.Length != 0)
                return System.Convert.ToDouble(nbHeures[0][0]);
            return 0;
        }

        /// <summary>
        /// A one-argument call binds to this public constructor, because C# prefers the overload
        /// that needs no default argument.
        /// </summary>
        public BRIDATOTableHoraire_jour(BRIDATOBddCnx bddcnx): base(bddcnx, false) {}
        internal BRIDATOTableHoraire_jour(BRIDATOBddCnx bddcnx, bool barchive = false): base(bddcnx, barchive) {}
        protected override Type getTypeEnregistrement() { return typeof(BRIDATOEnrHoraire_jour); }

        /// <summary>
        /// Reads the linked "horaire_periodes" collection from the base table; the cast throws if
        /// an item is of another type.
        /// </summary>
        public BRIDATOEnrHoraire_periode[] horaire_periodes { get { return getArrayTableLie("horaire_periodes").Cast<BRIDATOEnrHoraire_periode>().ToArray(); } }

        /// <summary>
        /// Each time starts as "0000" parsed in HHmm and the duration at 0.0, the same values
        /// RecupererHoraires uses for empty columns.
        /// </summary>
        public class journee
        {
            public TimeSpan hheuredebutAM = BRIDATOHeure.HeureToTimeSpan("0000", BRIDATOHeure.Format.HHmm);
            public TimeSpan hheurefinAM = BRIDATOHeure.HeureToTimeSpan("0000", BRIDATOHeure.Format.HHmm);
            public TimeSpan hheuredebutPM = BRIDATOHeure.HeureToTimeSpan("0000", BRIDATOHeure.Format.HHmm);
            public TimeSpan hheurefinPM = BRIDATOHeure.HeureToTimeSpan("0000", BRIDATOHeure.Format.HHmm);
            public double rduree = 0.0;
        }
        public class horaire
        {
            public string sCode;
            public DateTime dateApplication;
            /// <summary>
            /// Seven slots, indexed 0 to 6 from HJOU_I_JOUR minus one; days without a row stay
            /// null.
            /// </summary>
            public journee[] journees = new journee[7];
        }
    }
#pragma warning restore 1591
}
