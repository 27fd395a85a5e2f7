/*
 * Loads, checks, saves and deletes planning entries and builds the planning list views for the
 * connected collaborator. Reading starts with RecupererIdentifiantsPlanning, which turns a filter
 * into SQL and returns ids. The id-based RecupererPlannings then attaches collaborator links,
 * correspondents and linked time entries, and derives each entry's period from the theoretical
 * schedule. CreeModifEnregistrement checks the input and recomputes hours and worked duration
 * through ActualiserHoraires. It then applies TestValiditeTache, merges child rows on update,
 * saves the entry before its child rows and reads it back. Saves and deletes also shift the
 * planned duration of a linked load record, and the list methods turn stored JSON into list
 * configurations with parameter defaults.
 */
using BRIDATO.SQL;
using BRIDATO.DiaClient.Gestion.Planning.Liste;
using BRIDATO.DiaClient.Gestion.Planning.Filtre;
using BRIDATO.DiaClient.Gestion.Planning.Modele;
using BRIDATO.DiaClient.Gestion.Securite;
using BRIDATO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTablePlanning : BRIDATOTable<BRIDATOEnrPlanning>
    {
        /// <summary>
        /// Instance de <see cref="BRIDATOTablePlanning_collab"/>.
        /// </summary>
        private BRIDATOTablePlanning_collab _tablePlanningCollab;
        /// <summary>
        /// Table des planning_collab.
        /// </summary>
        private BRIDATOTablePlanning_collab TablePlanningCollab
        {
            // The null-coalescing assignment builds at most one collaborator-link table per
            // instance; every method here that touches links goes through this property.
            get { return _tablePlanningCollab ?? (_tablePlanningCollab = new BRIDATOTablePlanning_collab(cnx)); }
        }

        /// <summary>
        /// Retourne le planning correspondant à l'identifiant passé en paramètre.
        /// </summary>
        /// <param name="idPlanning">Identifiant de la tâche à récupérer.</param>
        /// <returns></returns>
        public BRIDATOEnrPlanning RecupererPlanning(long idPlanning)
        {
            // Uses the batch loader with a one-element array, so the entry comes back with its
            // links, correspondents and derived period; the result is null when no collaborator
            // link row exists for this id.
            var enrPlanning = RecupererPlannings(new[] { idPlanning }).FirstOrDefault();

            // A private entry may only be read by its creator, compared by collaborator code
            // against the current collaborator of the connection; a null result skips the check
            // through the null-conditional operator and is returned as null.
            if (enrPlanning?.bPrive == true && enrPlanning.oCollabCREATEUR.sCode != ((IACDConnexionDia)cnx).collabEnCours.sCode)
            {
                throw new BRIDATOException("Impossible d'accéder aux événements privés appartenant à un autre collaborateur.");
            }

            return enrPlanning;
        }

        /// <summary>
        /// Retourne un tableau de <see cref="BRIDATOEnrPlanning"/> correspondant au filtre passé en paramètre.
        /// </summary>
        /// <param name="filtre">Filtre de recherche.</param>
        /// <returns>Tableau de <see cref="BRIDATOEnrPlanning"/> correspondant au filtre demandé.</returns>
        public BRIDATOEnrPlanning[] RecupererPlannings(BRIDATOPlanningFiltre filtre)
        {
            // Two steps: the SQL filter yields distinct ids, then the id-based overload builds
            // complete records for them.
            return RecupererPlannings(RecupererIdentifiantsPlanning(filtre));
        }

        /// <summary>
        /// Méthode privée pour récupérer un tableau de <see cref="BRIDATOEnrPlanning"/> correspondant au filtre passé en paramètre.
        /// </summary>
        /// <param name="idsPlanning"></param>
        /// <returns>Tableau de <see cref="BRIDATOEnrPlanning"/> correspondant au filtre demandé.</returns>
        private BRIDATOEnrPlanning[] RecupererPlannings(long[] idsPlanning)
        {
            // Entries are found through their collaborator link rows, so an id without any
            // planning_collab row yields no entry; an entry with several links appears once per
            // link and Distinct keeps each planning object once according to its equality.
            var tabEnrPlanningCollab = TablePlanningCollab.RecupererPlanningCollaborateur(idsPlanning);
            var enrPlannings = tabEnrPlanningCollab.Select(T => T.oPlanning).Distinct().ToArray();

            // Leaving early on no entries also keeps Min and Max below from running on an empty
            // sequence, which would throw.
            if (!enrPlannings.Any())
            {
                return Array.Empty<BRIDATOEnrPlanning>();
            }

            var tabPlanningCorresp = new BRIDATOTablePlanning_corresp(cnx);
            // Correspondents and time entries are loaded once for all ids and then shared out per
            // entry in the loop, rather than queried entry by entry.
            var tabEnrPlanningCorresp = tabPlanningCorresp.RecupererPlanningCorresps(idsPlanning);

            var tableTemps = new BRIDATOTableTemps(cnx);
            var tabEnrTemps = tableTemps.RecupererTempsCollaborateur(new BRIDATOFiltreTemps() { PlanningIdentifiants = idsPlanning });
            // Groups time entries by planning id; when the loader returns null, dictTemps stays
            // null and every entry gets TempsLie false, because null == true is false.
            var dictTemps = tabEnrTemps?.GroupBy(Z => Z.idPla).ToDictionary(T => T.Key, S => S.ToList());
            var tabCollabs = new List<BRIDATOEnrCollab>();

            foreach (var enrPlanning in enrPlannings)
            {
                // TempsLie is true only when at least one time entry points at this planning id;
                // the out value is not used.
                enrPlanning.TempsLie = dictTemps?.TryGetValue(enrPlanning.idId, out var enrTempsLie) == true;
                enrPlanning.planning_collabs = tabEnrPlanningCollab.Where(T => T.oPlanning.idId == enrPlanning.idId).ToArray();
                enrPlanning.planning_corresps = tabEnrPlanningCorresp.Where(T => T.idPla == enrPlanning.idId).ToArray();

                if (enrPlanning.planning_collabs?.Any() == true)
                {
                    // Only the first linked collaborator of each entry is gathered, matching the
                    // schedule lookup below, which also uses the first link.
                    tabCollabs.Add(enrPlanning.planning_collabs[0].oCollab);
                }
            }

            // The range runs from the earliest start date to the latest end date of the whole
            // batch, so public holidays are loaded once for every entry.
            var dateDebut = enrPlannings.Min(T => T.dDateDeb.DateChaineVersDateTime());
            var dateFin = enrPlannings.Max(T => T.dDateFin.DateChaineVersDateTime());

            var tablePlanninTheorique = new BRIDATOTablePlan_theo(cnx);
            tablePlanninTheorique.InitialiserJoursFeries(dateDebut, dateFin);
            // Schedules are loaded for the distinct first collaborators at the batch end date;
            // both initialisations must run before any RecupererHeure call in the loop.
            tablePlanninTheorique.InitialiserHoraires(dateFin, tabCollabs.Distinct().ToArray());

            foreach (var enrPlanning in enrPlannings)
            {
                // An entry without a collaborator link has no schedule to compare against and
                // keeps its stored Periode.
                if (enrPlanning.planning_collabs.Length == 0)
                {
                    continue;
                }

                var heureDebut = enrPlanning.hHeureDeb.DureeToTimeSpan();
                var heureFin = enrPlanning.hHeureFin.DureeToTimeSpan();
                var codeHoraire = enrPlanning.planning_collabs[0].oCollab.sHor;
                var codeSociete = enrPlanning.planning_collabs[0].oCollab.oSociete.sCode;

                // Joins the date string, the hour string and "00" for seconds, read in format
                // BRIDATO6; hour "0830" gives 08:30:00 on that day. Reusing dateDebut and dateFin
                // is harmless because the batch range is no longer needed.
                dateDebut = (enrPlanning.dDateDeb + enrPlanning.hHeureDeb + "00").DateChaineVersDateTime(BRIDATODate.Format.BRIDATO6);
                dateFin = (enrPlanning.dDateFin + enrPlanning.hHeureFin + "00").DateChaineVersDateTime(BRIDATODate.Format.BRIDATO6);

                // Morning values are read on the start day and afternoon values on the end day, so
                // an entry over several days is compared with the first day's morning start and
                // the last day's afternoon end.
                var heureTheoriqueDebutAM = tablePlanninTheorique.RecupererHeure(BRIDATOEnumPlanningTypeHeure.DebutAM, codeHoraire, dateDebut, codeSociete);
                var heureTheoriqueFinAM = tablePlanninTheorique.RecupererHeure(BRIDATOEnumPlanningTypeHeure.FinAM, codeHoraire, dateDebut, codeSociete);
                var heureTheoriqueDebutPM = tablePlanninTheorique.RecupererHeure(BRIDATOEnumPlanningTypeHeure.DebutPM, codeHoraire, dateFin, codeSociete);
                var heureTheoriqueFinPM = tablePlanninTheorique.RecupererHeure(BRIDATOEnumPlanningTypeHeure.FinPM, codeHoraire, dateFin, codeSociete);

                // Cases are tried in order. With a schedule of 08:30–12:00 and 13:30–17:30, an
                // entry from 08:30 to 17:30 is a full day on one or several days, a same-day
                // 08:30–12:00 is Matin, 13:30–17:30 is ApresMidi, and 09:00–12:00 is Personnalise.
                // Only the full-day case sets bAllDay; the others leave it as loaded.
                if (TimeSpan.Equals(heureDebut, heureTheoriqueDebutAM) && TimeSpan.Equals(heureFin, heureTheoriqueFinPM))
                {
                    enrPlanning.bAllDay = true;
                    enrPlanning.Periode = BRIDATOEnumPlanningPeriode.JourneeEntiere;
                }
                else if (enrPlanning.dDateDeb == enrPlanning.dDateFin && dateDebut.TimeOfDay == heureTheoriqueDebutAM && dateFin.TimeOfDay == heureTheoriqueFinAM)
                {
                    enrPlanning.Periode = BRIDATOEnumPlanningPeriode.Matin;
                }
                else if (enrPlanning.dDateDeb == enrPlanning.dDateFin && dateDebut.TimeOfDay == heureTheoriqueDebutPM && dateFin.TimeOfDay == heureTheoriqueFinPM)
                {
                    enrPlanning.Periode = BRIDATOEnumPlanningPeriode.ApresMidi;
                }
                else
                {
                    enrPlanning.Periode = BRIDATOEnumPlanningPeriode.Personnalise;
                }
            }

            return enrPlannings;
        }

        /// <summary>
        /// Récupère un tableau des identifiants de <see cref="BRIDATOEnrPlanning"/> correspondant à <paramref name="filtre"/>.
        /// </summary>
        /// <param name="filtre">Filtre de recherche.</param>
        /// <returns>Un tableau des identifiants de <see cref="BRIDATOEnrPlanning"/> correspondant à <paramref name="filtre"/>.</returns>
        public long[] RecupererIdentifiantsPlanning(BRIDATOPlanningFiltre filtre)
        {
            // The query is built as text; joining planning_collab means an entry without a
            // collaborator link can never match.
            var sb = new StringBuilder();

            sb.Append(@"SELECT DISTINCT planning.PLA_ID
                FROM planning
                JOIN planning_collab ON planning_collab.PLA_ID = planning.PLA_ID");

            // The address join is added when any criterion needs address columns; it must come
            // before the society join, which reads adresse.SOC_CODE.
            if (filtre.CodesSocietes?.Length > 0 || !string.IsNullOrEmpty(filtre.CodeGenre) || !string.IsNullOrEmpty(filtre.CodeGroupe) || filtre.DateSortie.HasValue)
            {
                sb.Append(" JOIN adresse on adresse.ADR_ID = planning.ADR_ID");
            }

            if (filtre.CodesSocietes?.Length > 0)
            {
                sb.Append(" JOIN societe ON societe.SOC_CODE = adresse.SOC_CODE");
            }

            if (filtre.CodesMissions?.Length > 0)
            {
                // The temps join only appears with mission codes; it can repeat a planning row
                // once per time entry, which DISTINCT and the HashSet below absorb.
                sb.Append(" JOIN temps ON temps.PLA_ID = planning.PLA_ID");
            }

            sb.Append(" WHERE ");

            // Everything after WHERE comes from the filter's ToSql, which must give a valid
            // condition because " WHERE " is appended in every case.
            sb.Append(filtre.ToSql(cnx));

            // The set drops duplicate ids; the order of the returned array is not defined.
            var hashSet = new HashSet<long>();
            using (var sql = new ACDSQL(cnx))
            {
                sql.Exec(sb.ToString());

                while (sql.Suivant())
                {
                    hashSet.Add(sql.ColInt(0));
                }
            }

            return hashSet.ToArray();
        }

        /// <summary>
        /// Créer une tâche à partir de l'enregistrement passé en paramètre.
        /// </summary>
        /// <param name="enrPlanning"></param>
        /// <returns></returns>
        public BRIDATOEnrPlanning CreeModifEnregistrement(BRIDATOEnrPlanning enrPlanning)
        {
            // Single entry point for creation (idId is 0) and update (any other id). Input rules
            // are checked first, then the confirmation flag, hours and duration, the place,
            // permissions, child-row merging and alarms, then the save and a fresh read.
            var conn = (IACDConnexionDia)cnx;

            if (enrPlanning.planning_collabs == null || !enrPlanning.planning_collabs.Any())
            {
                throw new BRIDATOException("Un collaborateur est obligatoire.");
            }

            if (enrPlanning.oCollabCREATEUR == null)
            {
                // A missing creator becomes the current collaborator, so a new private entry then
                // passes the creator check that follows.
                enrPlanning.oCollabCREATEUR = conn.collabEnCours;
            }

            if (enrPlanning.bPrive && enrPlanning.oCollabCREATEUR.sCode != conn.collabEnCours.sCode)
            {
                throw new BRIDATOException("Une tâche privée ne peut être créée que par soi-même.");
            }

            // A private entry must have exactly one link, and that link must point at the current
            // collaborator; the earlier check already proved the array is not empty.
            if (enrPlanning.bPrive && (enrPlanning.planning_collabs.Length > 1 || enrPlanning.planning_collabs[0].oCollab.sCode != conn.collabEnCours.sCode))
            {
                throw new BRIDATOException("Une tâche privée ne peut être attribuée qu'à soi-même.");
            }

            // Hours are required only for entries that are not all day; all-day hours are filled
            // in from the schedule by ActualiserHoraires.
            if (!enrPlanning.bAllDay)
            {
                if (string.IsNullOrEmpty(enrPlanning.hHeureDeb) || !enrPlanning.hHeureDeb.HeureValide(BRIDATOHeure.Format.BRIDATO))
                {
                    throw new BRIDATOException("Veuillez saisir une heure de début valide.");
                }

                if (string.IsNullOrEmpty(enrPlanning.hHeureFin) || !enrPlanning.hHeureFin.HeureValide(BRIDATOHeure.Format.BRIDATO))
                {
                    throw new BRIDATOException("Veuillez saisir une heure de fin valide.");
                }
            }

            // An empty or invalid start or end date is replaced by today's date without raising an
            // error.
            if (string.IsNullOrEmpty(enrPlanning.dDateDeb) || !enrPlanning.dDateDeb.DateValide())
            {
                enrPlanning.dDateDeb = DateTime.Now.DateTimeVersDateChaine();
            }

            if (string.IsNullOrEmpty(enrPlanning.dDateFin) || !enrPlanning.dDateFin.DateValide())
            {
                enrPlanning.dDateFin = DateTime.Now.DateTimeVersDateChaine();
            }

            var dateDebut = enrPlanning.dDateDeb.DateChaineVersDateTime();
            var dateFin = enrPlanning.dDateFin.DateChaineVersDateTime();

            // The end-before-start rule covers only custom and full-day periods; morning and
            // afternoon entries get their end date set to the start date later by
            // ActualiserHoraires.
            var chekDate = enrPlanning.Periode == BRIDATOEnumPlanningPeriode.Personnalise || enrPlanning.Periode == BRIDATOEnumPlanningPeriode.JourneeEntiere;

            // The single & evaluates both sides, which gives the same result as && here.
            if (dateFin < dateDebut & chekDate)
            {
                throw new BRIDATOException("La date de fin doit être supérieure à la date de début.");
            }

            // Days are compared as yyyyMMdd strings, so the time part is ignored; on one day a
            // custom entry must end strictly after it starts, so 1400 to 1400 is refused.
            if (dateFin.ToString(@"yyyyMMdd") == dateDebut.ToString(@"yyyyMMdd") & enrPlanning.Periode == BRIDATOEnumPlanningPeriode.Personnalise)
            {
                var heureDebut = enrPlanning.hHeureDeb.HeureToTimeSpan();
                var heureFin = enrPlanning.hHeureFin.HeureToTimeSpan();

                if (heureFin <= heureDebut)
                {
                    throw new BRIDATOException("L'heure de fin doit être supérieure à l'heure de début.");
                }
            }

            if (enrPlanning.oTache == null)
            {
                throw new BRIDATOException("Une tâche valide doit etre renseignée.");
            }

            // The entry counts as confirmed only when every collaborator link and every
            // correspondent link is confirmed; the second Aggregate is seeded with the first
            // result, so an empty correspondent array leaves it unchanged.
            var isConfirme = enrPlanning.planning_collabs.Aggregate(true, (current, enrPlanningCollab) => current && enrPlanningCollab.bConfirme);

            if (enrPlanning.planning_corresps != null)
            {
                isConfirme = enrPlanning.planning_corresps.Aggregate(isConfirme, (current, enrPlanningCorresp) => current && enrPlanningCorresp.bConfirme);
            }

            enrPlanning.bConfirme = isConfirme;

            // Must come after the date defaults and before the save: it rewrites the hours from
            // the period and sets r, which SauvegardeEnregistrement uses to adjust the load
            // record.
            ActualiserHoraires(enrPlanning);

            var tableLieu = new BRIDATOTableLieu(cnx);
            tableLieu.AjouterLieuSiNecessaire(enrPlanning.sLieu);

            // A new entry gets creation stamps and the Ajout check before its id is drawn from
            // getAzUUID; because idId is still 0, the check skips its comparison with a stored
            // version.
            if (enrPlanning.idId == 0)
            {
                enrPlanning.dDateCreation = DateTime.Now.DateTimeVersDateChaine();
                // Time is kept as HHmm, so 14:05 becomes "1405".
                enrPlanning.hHeureCreation = DateTime.Now.ToString("HHmm");

                TestValiditeTache(enrPlanning, ActionPlanning.Ajout);

                enrPlanning.idId = getAzUUID("PLANNING", 1);
            }
            else
            {
                enrPlanning.dhDateheureModif = DateTime.Now.DateTimeVersDateChaine(BRIDATODate.Format.BRIDATO6);
                enrPlanning.sColModif = conn.collabEnCours.sCode;

                // Both the stored version and the incoming one must pass, so the current creator
                // and payroll state, and the new values, are checked.
                var enrPlanningDb = RecupererPlanning(enrPlanning.idId);
                TestValiditeTache(enrPlanningDb, ActionPlanning.Modification);
                TestValiditeTache(enrPlanning, ActionPlanning.Modification);
                // Merging deletes removed links and correspondents from the database at once,
                // before the main save runs.
                ActualiserPlanningCollabs(enrPlanningDb, enrPlanning.planning_collabs);
                ActualiserPlanningCorresps(enrPlanningDb, enrPlanning.planning_corresps);

                // The merged arrays hold the stored link objects with updated flags plus new ones,
                // so existing rows keep their identity when saved.
                enrPlanning.planning_corresps = enrPlanningDb.planning_corresps;
                enrPlanning.planning_collabs = enrPlanningDb.planning_collabs;
            }

            // The label is built once from the final hours and shared by every alarm of the entry.
            var libelleAlarme = GenererLibelleAlarme(enrPlanning);

            foreach (var enrPlanningCollab in enrPlanning.planning_collabs)
            {
                // Each link points back at this entry, which now carries its final id, before the
                // links are saved.
                enrPlanningCollab.oPlanning = enrPlanning;

                if (enrPlanningCollab.oAlarme == null)
                {
                    continue;
                }

                // An existing alarm only gets its label refreshed. A new one gets the current time
                // and date when empty, the link's collaborator code, the address id when there is
                // one, and state 2, origin 1 and version 1.
                if (enrPlanningCollab.oAlarme.idId != 0)
                {
                    enrPlanningCollab.oAlarme.s = libelleAlarme;
                }
                else
                {
                    if (string.IsNullOrEmpty(enrPlanningCollab.oAlarme.hHeure))
                    {
                        enrPlanningCollab.oAlarme.hHeure = DateTime.Now.ToString("HHmm");
                    }

                    if (string.IsNullOrEmpty(enrPlanningCollab.oAlarme.dDate))
                    {
                        enrPlanningCollab.oAlarme.dDate = DateTime.Now.ToString(@"yyyyMMdd");
                    }

                    enrPlanningCollab.oAlarme.sCol = enrPlanningCollab.oCollab.sCode;

                    if (enrPlanning.oAdresse != null)
                    {
                        enrPlanningCollab.oAlarme.idAdr = enrPlanning.oAdresse.idId;
                    }

                    enrPlanningCollab.oAlarme.iEtat = 2;
                    enrPlanningCollab.oAlarme.iOrigine = 1;
                    enrPlanningCollab.oAlarme.iVersion = 1;
                }
            }

            // The entry is saved before its links and correspondents so they reference a stored
            // entry id.
            SauvegardeEnregistrement(enrPlanning);
            TablePlanningCollab.SauvegardeEnregistrements(enrPlanning.planning_collabs);

            if (enrPlanning.planning_corresps?.Any() == true)
            {
                foreach (var enrPlanningCorresp in enrPlanning.planning_corresps)
                {
                    // Correspondents receive the entry id, which a new entry has only just been
                    // given.
                    enrPlanningCorresp.idPla = enrPlanning.idId;
                }

                new BRIDATOTablePlanning_corresp(cnx).SauvegardeEnregistrements(enrPlanning.planning_corresps);
            }

            // Returns a fresh read, which derives Periode again and applies the private-entry
            // rule.
            return RecupererPlanning(enrPlanning.idId);
        }

        /// <summary>
        /// Sauvegarde l'enregistrement passé en paramètre dans la base.
        /// </summary>
        /// <param name="enrPlanning"></param>
        /// <returns></returns>
        public override BRIDATOEnrPlanning SauvegardeEnregistrement(BRIDATOEnrPlanning enrPlanning)
        {
            // The previous duration is read from the database before it is overwritten, so the
            // load record can be shifted by the difference; it stays 0 for a new entry.
            var dureePlanning = .0d;
            var enrPlanningDb = SelectUnEnregistrement(enrPlanning.idId);

            if (enrPlanningDb != null)
            {
                dureePlanning = enrPlanningDb.r;
            }

            enrPlanning = base.SauvegardeEnregistrement(enrPlanning);

            if (enrPlanning.idLcharge != 0)
            {
                var tableLcharge = new BRIDATOTableLcharge(cnx);
                var enrLcharge = tableLcharge.SelectUnEnregistrement(enrPlanning.idLcharge);

                // The load moves by the change in duration: load 10, old entry 2, new entry 3
                // gives 10 + 3 − 2 = 11; a negative result is clamped to 0.
                var dureeLcharge = enrLcharge.rPlanifiee + enrPlanning.r - dureePlanning;

                if (dureeLcharge < 0)
                {
                    dureeLcharge = 0;
                }

                enrLcharge.rPlanifiee = dureeLcharge;

                var tableauEnrPlanningCollab = TablePlanningCollab.RecupererDepuisIdentifiantLCharge(enrPlanning.idLcharge);

                // The load's collaborator is reset only when exactly one link row refers to this
                // load id and has a collaborator.
                if (tableauEnrPlanningCollab.Length == 1 && tableauEnrPlanningCollab[0].oCollab != null)
                {
                    enrLcharge.sColCode = tableauEnrPlanningCollab[0].oCollab.sCode;
                }

                tableLcharge.SauvegardeEnregistrement(enrLcharge);
            }

            return enrPlanning;
        }

        /// <summary>
        /// Supprime la périodicité de l'événement passé en paramètre.
        /// </summary>
        /// <param name="enrPlanning"></param>
        /// <param name="suppressionModele"></param>
        public BRIDATOEnrPlanning SupprimerPeriodicite(BRIDATOEnrPlanning enrPlanning, bool suppressionModele = true)
        {
            // A null entry is returned as is.
            if (enrPlanning == null)
            {
                return enrPlanning;
            }

            // Only an entry that is both a model and periodic triggers removal; any other entry is
            // returned unchanged.
            if (enrPlanning.bModele && enrPlanning.bPeriodique)
            {
                // Selects every occurrence of the group by its grouping id; when the model is
                // kept, the row whose id equals the grouping id is left out.
                var sb = new StringBuilder($@"PLA_ID_REGROUPEMENT = {enrPlanning.idRegroupement}");

                if (!suppressionModele)
                {
                    // The interpolated string contains no braces, so AppendFormat appends it as
                    // is.
                    sb.AppendFormat($@" AND PLA_ID <> {enrPlanning.idRegroupement}");
                }

                var tabEnrPlannings = SelectEnregistrements(sb.ToString());

                if (tabEnrPlannings.Any())
                {
                    var tabIdsEnrPlanning = tabEnrPlannings.Select(S => S.idId).ToArray();

                    // Every occurrence must pass the deletion check before any row is deleted, so
                    // one refusal leaves the group intact.
                    foreach (var enrPlanningTest in tabEnrPlannings)
                    {
                        TestValiditeTache(enrPlanningTest, ActionPlanning.Suppression);
                    }
                    // Correspondents and collaborator links of all occurrences are deleted in bulk
                    // by id list; each occurrence then goes through DeleteEnregistrement, which
                    // also shifts its load record and removes linked objects.
                    new BRIDATOTablePlanning_corresp(cnx).DeleteEnregistrements($"{outilSQL.construitConditionIn(tabIdsEnrPlanning, "PLA_ID")}");
                    var tabEnrPlanningCollab = TablePlanningCollab.RecupererPlanningCollaborateur(tabIdsEnrPlanning); ;

                    TablePlanningCollab.DeleteEnregistrements(tabEnrPlanningCollab);

                    foreach (var enrPlanningSupp in tabEnrPlannings)
                    {
                        DeleteEnregistrement(enrPlanningSupp);
                    }

                    var tablePlanPeriodicite = new BRIDATOTablePlanning_periodicite(cnx);
                    // The periodicity record keyed by the grouping id is removed when it exists.
                    var enrPlanningPeriodicite = tablePlanPeriodicite.RecupererEnregistrementPeriodicite(enrPlanning.idRegroupement);

                    if (enrPlanningPeriodicite != null)
                    {
                        tablePlanPeriodicite.DeleteEnregistrement(enrPlanningPeriodicite);
                    }

                    // When the model is kept, it loses its grouping id and is saved again, and the
                    // saved entry is returned; otherwise null tells the caller the model was
                    // deleted too. If no occurrence matched, the entry and its periodicity record
                    // stay as they were.
                    if (!suppressionModele)
                    {
                        enrPlanning.idRegroupement = 0;

                        return SauvegardeEnregistrement(enrPlanning);
                    }

                    return null;
                }
            }

            return enrPlanning;
        }

        /// <summary>
        /// Supprime l'enregistrement passé en paramètre.
        /// </summary>
        /// <param name="enrPlanning"></param>
        public override bool DeleteEnregistrement(BRIDATOEnrPlanning enrPlanning)
        {
            // Permissions are checked first, so a refusal deletes nothing; then correspondents,
            // the load shift, linked objects, the entry and its collaborator links are removed in
            // that order.
            TestValiditeTache(enrPlanning, ActionPlanning.Suppression);

            if (enrPlanning.planning_corresps?.Any() == true)
            {
                new BRIDATOTablePlanning_corresp(cnx).DeleteEnregistrements(enrPlanning.planning_corresps);
            }

            if (enrPlanning.idLcharge != 0)
            {
                var tableLcharge = new BRIDATOTableLcharge(cnx);
                var enrLcharge = tableLcharge.SelectUnEnregistrement(enrPlanning.idLcharge);

                // The load loses this entry's duration and is clamped at 0: 1.5 − 2 gives 0, not
                // −0.5.
                var dureeLcharge = enrLcharge.rPlanifiee - enrPlanning.r;

                if (dureeLcharge < 0)
                {
                    dureeLcharge = 0;
                }

                enrLcharge.rPlanifiee = dureeLcharge;

                tableLcharge.SauvegardeEnregistrement(enrLcharge);
            }

            var tableEve_objet = new BRIDATOTableEve_objet(cnx);

            // Objects linked to this entry as a task are removed by type and id.
            tableEve_objet.SupprimerObjetsLies(BRIDATOEnumTypeEvenementLie._OBJ_TYPE_TACHE, enrPlanning.idId);

            base.DeleteEnregistrement(enrPlanning);
            TablePlanningCollab.DeleteEnregistrements(enrPlanning.planning_collabs);

            // Returns true whatever the base delete returned.
            return true;
        }

        /// <summary>
        /// Permet de mettre à jour le tableau des <see cref="BRIDATOEnrPlanning_collab"/> présent dans l'objet <see cref="BRIDATOEnrPlanning"/>.
        /// </summary>
        /// <param name="enrPlanning">Tâche</param>
        /// <param name="enrPlanningCollabs">Tableau des collaborateurs à jour.</param>
        public void ActualiserPlanningCollabs(BRIDATOEnrPlanning enrPlanning, BRIDATOEnrPlanning_collab[] enrPlanningCollabs)
        {
            // Merges the incoming links into the stored ones, keyed by collaborator code; a null
            // or empty incoming array only clears the entry's array and deletes no rows.
            if (enrPlanningCollabs == null || !enrPlanningCollabs.Any())
            {
                enrPlanning.planning_collabs = null;
                return;
            }

            if (enrPlanning.planning_collabs == null)
            {
                enrPlanning.planning_collabs = Array.Empty<BRIDATOEnrPlanning_collab>();
            }

            // This query is deferred, so each Contains below enumerates the incoming links again.
            var codesCollaborateurs = enrPlanningCollabs.Select(T => T.oCollab.sCode);

            // Stored links whose collaborator is absent from the incoming set are deleted from the
            // database at once.
            var collabToDelete = enrPlanning.planning_collabs.Where(T => !codesCollaborateurs.Contains(T.oCollab.sCode)).ToArray();

            if (collabToDelete.Any())
            {
                TablePlanningCollab.DeleteEnregistrements(collabToDelete);
            }

            enrPlanning.planning_collabs = enrPlanning.planning_collabs.Where(T => codesCollaborateurs.Contains(T.oCollab.sCode)).ToArray();
            // ToDictionary throws if two stored links share a collaborator code.
            var dictEnrPlanningCollabs = enrPlanning.planning_collabs.ToDictionary(T => T.oCollab.sCode, T => T);

            var tabSave = new List<BRIDATOEnrPlanning_collab>(enrPlanning.planning_collabs);

            foreach (var enrPlanningCollab in enrPlanningCollabs)
            {
                if (dictEnrPlanningCollabs.TryGetValue(enrPlanningCollab.oCollab.sCode, out var EnrPlanningCollabInDb))
                {
                    // When the incoming link drops its alarm, the stored alarm record is deleted;
                    // in every case the incoming alarm, confirmation and email flags replace the
                    // stored ones.
                    if (EnrPlanningCollabInDb.oAlarme != null && enrPlanningCollab.oAlarme == null)
                    {
                        new BRIDATOTableAlarme(cnx).DeleteEnregistrement(EnrPlanningCollabInDb.oAlarme);
                    }

                    EnrPlanningCollabInDb.oAlarme = enrPlanningCollab.oAlarme;
                    EnrPlanningCollabInDb.bConfirme = enrPlanningCollab.bConfirme;
                    EnrPlanningCollabInDb.bEmail = enrPlanningCollab.bEmail;
                }
                else
                {
                    // Links for collaborators not yet stored are taken as sent and inserted on
                    // save. With stored A, B and incoming B, C: A is deleted, B is updated and C
                    // is added, giving [B, C].
                    tabSave.Add(enrPlanningCollab);
                }
            }

            enrPlanning.planning_collabs = tabSave.ToArray();
        }

        /// <summary>
        /// Permet de mettre à jour le tableau des <see cref="BRIDATOEnrPlanning_corresp"/> présent dans l'objet <see cref="BRIDATOEnrPlanning"/>.
        /// </summary>
        /// <param name="enrPlanning">Tâche</param>
        /// <param name="enrPlanningCorresps">Tableau des correspondants à jour.</param>
        public void ActualiserPlanningCorresps(BRIDATOEnrPlanning enrPlanning, BRIDATOEnrPlanning_corresp[] enrPlanningCorresps)
        {
            // A null incoming array leaves correspondents untouched, while an empty one deletes
            // every stored correspondent, since none of them appear in it.
            if (enrPlanningCorresps == null)
            {
                return;
            }

            if (enrPlanning.planning_corresps == null)
            {
                enrPlanning.planning_corresps = Array.Empty<BRIDATOEnrPlanning_corresp>();
            }

            // Correspondents are matched by correspondent id, and this deferred query runs again
            // on each Contains.
            var idCorrespondants = enrPlanningCorresps.Select(T => T.oCorresp.idId);

            var tableListePlanningCorresp = new BRIDATOTablePlanning_corresp(cnx);

            var correspToDelete = enrPlanning.planning_corresps.Where(T => !idCorrespondants.Contains(T.oCorresp.idId)).ToArray();

            if (correspToDelete.Any())
            {
                tableListePlanningCorresp.DeleteEnregistrements(correspToDelete);
            }

            enrPlanning.planning_corresps = enrPlanning.planning_corresps.Where(T => idCorrespondants.Contains(T.oCorresp.idId)).ToArray();
            // ToDictionary throws if two stored rows point at the same correspondent id.
            var dictEnrPlanningCorresps = enrPlanning.planning_corresps.ToDictionary(T => T.oCorresp.idId, T => T);

            var tabSave = new List<BRIDATOEnrPlanning_corresp>(enrPlanning.planning_corresps);

            foreach (var enrPlanningCorresp in enrPlanningCorresps)
            {
                if (dictEnrPlanningCorresps.TryGetValue(enrPlanningCorresp.oCorresp.idId, out var EnrPlanningCorrespInDb))
                {
                    // Only the confirmation and email flags are carried over to a stored
                    // correspondent.
                    EnrPlanningCorrespInDb.bConfirme = enrPlanningCorresp.bConfirme;
                    EnrPlanningCorrespInDb.bEmail = enrPlanningCorresp.bEmail;
                }
                else
                {
                    tabSave.Add(enrPlanningCorresp);
                }
            }

            enrPlanning.planning_corresps = tabSave.ToArray();
        }

        /// <summary>
        /// Permet d'actualiser les horaires de la tâche en fonction de <see cref="BRIDATOEnrPlanning.Periode"/>.
        /// </summary>
        /// <param name="enrPlanning">Tâche.</param>
        public void ActualiserHoraires(BRIDATOEnrPlanning enrPlanning)
        {
            // The schedule comes from the first linked collaborator, so planning_collabs must hold
            // at least one link.
            var enrCollaborateur = enrPlanning.planning_collabs[0].oCollab;
            var codeHoraire = enrCollaborateur.sHor;
            var codeSociete = enrCollaborateur.oSociete.sCode;

            var dateDebut = enrPlanning.dDateDeb.DateChaineVersDateTime();
            var dateFin = enrPlanning.dDateFin.DateChaineVersDateTime();

            var tablePlanninTheorique = new BRIDATOTablePlan_theo(cnx);
            // The local function reads theoretical hours for the start day and formats them with
            // "hhmm", so 8 h 30 becomes "0830". It captures the dateDebut variable, and every call
            // comes before that variable is reassigned below.
            string RecupererHeureTheorique(BRIDATOEnumPlanningTypeHeure type) => tablePlanninTheorique.RecupererHeure(type, codeHoraire, dateDebut, codeSociete).ToString(@"hhmm");

            // Holidays and schedules must be loaded before the local function is called.
            tablePlanninTheorique.InitialiserJoursFeries(dateDebut, dateFin);
            tablePlanninTheorique.InitialiserHoraires(dateFin, new[] { enrCollaborateur });

            // Personnalise has no case and keeps the entered hours; Matin and ApresMidi also force
            // the end date to the start date.
            switch (enrPlanning.Periode)
            {
                case BRIDATOEnumPlanningPeriode.JourneeEntiere:

                    enrPlanning.hHeureDeb = RecupererHeureTheorique(BRIDATOEnumPlanningTypeHeure.DebutAM);
                    enrPlanning.hHeureFin = RecupererHeureTheorique(BRIDATOEnumPlanningTypeHeure.FinPM);

                    break;

                case BRIDATOEnumPlanningPeriode.Matin:

                    enrPlanning.hHeureDeb = RecupererHeureTheorique(BRIDATOEnumPlanningTypeHeure.DebutAM);
                    enrPlanning.hHeureFin = RecupererHeureTheorique(BRIDATOEnumPlanningTypeHeure.FinAM);
                    enrPlanning.dDateFin = enrPlanning.dDateDeb;

                    break;

                case BRIDATOEnumPlanningPeriode.ApresMidi:

                    enrPlanning.hHeureDeb = RecupererHeureTheorique(BRIDATOEnumPlanningTypeHeure.DebutPM);
                    enrPlanning.hHeureFin = RecupererHeureTheorique(BRIDATOEnumPlanningTypeHeure.FinPM);
                    enrPlanning.dDateFin = enrPlanning.dDateDeb;

                    break;
            }

            // bAllDay sets full-day hours whatever the period, but leaves both dates unchanged.
            if (enrPlanning.bAllDay)
            {
                enrPlanning.hHeureDeb = RecupererHeureTheorique(BRIDATOEnumPlanningTypeHeure.DebutAM);
                enrPlanning.hHeureFin = RecupererHeureTheorique(BRIDATOEnumPlanningTypeHeure.FinPM);
            }

            // The final timestamps are built as day string, hour string and "00", the same way the
            // loader builds them.
            dateDebut = (enrPlanning.dDateDeb + enrPlanning.hHeureDeb + "00").DateChaineVersDateTime(BRIDATODate.Format.BRIDATO6);
            dateFin = (enrPlanning.dDateFin + enrPlanning.hHeureFin + "00").DateChaineVersDateTime(BRIDATODate.Format.BRIDATO6);

            // r is the worked time between both timestamps according to the collaborator's
            // schedule and society; SauvegardeEnregistrement uses it to shift the load record.
            enrPlanning.r = tablePlanninTheorique.CalculerDureeTravaillee(codeHoraire, codeSociete, dateDebut, dateFin);
        }

        /// <summary>
        /// Permet de générer le libellé de l'alarme en fonction de <paramref name="enrPlanning"/>.
        /// </summary>
        /// <param name="enrPlanning">Tâche.</param>
        /// <returns>Le libellé généré</returns>
        private string GenererLibelleAlarme(BRIDATOEnrPlanning enrPlanning)
        {
            // The label holds the object, then the start as dd/MM/yyyy and HH:mm, then the file's
            // surname and first name when an address is set, and the description on a new line
            // when not empty; hours "0930" show as 09:30.
            var dateDebut = (enrPlanning.dDateDeb + enrPlanning.hHeureDeb + "00").DateChaineVersDateTime(BRIDATODate.Format.BRIDATO6);
            var alarme = $"{enrPlanning.sObjet} en date du {dateDebut:dd/MM/yyyy} à {dateDebut:HH:mm}";

            if (enrPlanning.oAdresse != null)
            {
                alarme += " pour le dossier " + enrPlanning.oAdresse.sNom + " " + enrPlanning.oAdresse.sPrenom;
            }

            if (!string.IsNullOrEmpty(enrPlanning.s))
            {
                alarme += "\r\nDescription : " + enrPlanning.s;
            }

            return alarme;
        }

        /// <summary>
        /// Contrôle l'action sur la tâche voulue.
        /// </summary>
        /// <param name="planning">Tâche</param>
        /// <param name="action">Action de la tâche</param>
        /// <param name="testDateDebut">Teste la date du début de la tâche lorsque <see langword="true"/> ou la date de fin lorsque <see langword="false"/></param>
        public void TestValiditeTache(BRIDATOEnrPlanning planning, ActionPlanning action, bool testDateDebut = true)
        {
            // Each failed rule throws BRIDATOException, so the first refusal ends the check;
            // isSecuriseTable and isSecurise returning true mean the action is restricted.
            var cnxDia = (IACDConnexionDia)cnx;

            switch (action)
            {
                case ActionPlanning.Ajout:
                    if (cnxDia.Securite.isSecuriseTable(BRIDATOEnumSecuriteTable.PLANNING, BRIDATOEnumSecuriteTableType.Ajout))
                    {
                        throw new BRIDATOException("Il est interdit de créer une tâche.");
                    }

                    break;

                case ActionPlanning.Modification:
                    if (cnxDia.Securite.isSecuriseTable(BRIDATOEnumSecuriteTable.PLANNING, BRIDATOEnumSecuriteTableType.Modification))
                    {
                        throw new BRIDATOException("Il est interdit de modifier une tâche.");
                    }

                    // With this restriction, only the creator may modify an entry; an entry
                    // without a creator passes.
                    if (cnxDia.Securite.isSecurise(BRIDATOEnumSecuriteFct.FCT_PLANNING_MODIF_TACHE_AUTRE_CREAT) && planning.oCollabCREATEUR != null && planning.oCollabCREATEUR.sCode != cnxDia.collabEnCours.sCode)
                    {
                        var terminologieCollab = cnxDia.RecupererTerminologie("COLLAB", false).ToLower();
                        throw new BRIDATOException("Il est interdit de modifier une tâche créée par un autre " + terminologieCollab);
                    }

                    break;

                case ActionPlanning.Suppression:
                    if (cnxDia.Securite.isSecuriseTable(BRIDATOEnumSecuriteTable.PLANNING, BRIDATOEnumSecuriteTableType.Modification))
                    {
                        throw new BRIDATOException("Il est interdit de supprimer une tâche.");
                    }

                    if (cnxDia.Securite.isSecurise(BRIDATOEnumSecuriteFct.FCT_PLANNING_SUP_TACHE_AUTRE_CREAT) && planning.oCollabCREATEUR != null && planning.oCollabCREATEUR.sCode != cnxDia.collabEnCours.sCode)
                    {
                        var terminologieCollab = cnxDia.RecupererTerminologie("COLLAB", false).ToLower();
                        throw new BRIDATOException("Il est interdit de supprimer une tâche créée par un autre " + terminologieCollab);
                    }

                    break;
            }

            // The four function restrictions are read once and used by the rules that follow.
            var ficheSecuPlanningModif = cnxDia.Securite.isSecurise(BRIDATOEnumSecuriteFct.FCT_PLANNING_MODIFTACHE);
            var ficheSecuPlanningEssentiel = cnxDia.Securite.isSecurise(BRIDATOEnumSecuriteFct.FCT_PLANNING_AUTRECOLLAB);
            var secuPaieModPlanning = cnxDia.Securite.isSecurise(BRIDATOEnumSecuriteFct.FCT_PLANNING_MODIF_TACHE_ENVOYE_PAIE);
            var sectaskPlanning = cnxDia.Securite.isSecurise(BRIDATOEnumSecuriteFct.FCT_PLANNING_CREATION_TACHE_PAIE);

            // With this restriction, an entry already sent to payroll cannot be modified or
            // deleted; adding is not affected.
            if (secuPaieModPlanning && planning.bEnvoyeDansPaie && action != ActionPlanning.Ajout)
            {
                switch (action)
                {
                    case ActionPlanning.Modification:
                        throw new BRIDATOException("Il est interdit de modifier une tâche envoyée dans la paie.");
                    case ActionPlanning.Suppression:
                        throw new BRIDATOException("Il est interdit de supprimer une tâche envoyée dans la paie.");
                }
            }

            if (sectaskPlanning)
            {
                var tableTache = new BRIDATOTableTache(cnx);

                // With the payroll restriction on, the task code must be found by getTache with
                // the true flag; a null result refuses the action.
                if (tableTache.getTache(planning.oTache.sCode, true) == null)
                {
                    switch (action)
                    {
                        case ActionPlanning.Ajout:
                            throw new BRIDATOException("Il est interdit de créer une tâche liée à la paie.");
                        case ActionPlanning.Modification:
                            throw new BRIDATOException("Il est interdit de modifier une tâche liée à la paie.");
                        case ActionPlanning.Suppression:
                            throw new BRIDATOException("Il est interdit de supprimer une tâche liée à la paie.");
                    }
                }

                // For a stored entry, switching away from a task code that getTache does not find
                // is also refused; the stored version is read through a new table instance, which
                // also applies the private-entry rule.
                if (planning.idId != 0)
                {
                    var tablePlanning = new BRIDATOTablePlanning(cnx);
                    var planningInDb = tablePlanning.RecupererPlanning(planning.idId);

                    if (planningInDb.oTache.sCode != planning.oTache.sCode && tableTache.getTache(planningInDb.oTache.sCode, true) == null)
                    {
                        switch (action)
                        {
                            case ActionPlanning.Ajout:
                                throw new BRIDATOException("Il est interdit de créer une tâche liée à la paie.");
                            case ActionPlanning.Modification:
                                throw new BRIDATOException("Il est interdit de modifier une tâche liée à la paie.");
                            case ActionPlanning.Suppression:
                                throw new BRIDATOException("Il est interdit de supprimer une tâche liée à la paie.");
                        }
                    }
                }
            }

            var dateMaintenant = cnx.getDateHeureServer();
            // testDateDebut picks the start timestamp, or the end one when false. Only the day is
            // compared with the server day, so an entry earlier the same day counts as current,
            // while one on any earlier day is past when the restriction is on.
            var date = (testDateDebut ? planning.dDateDeb + planning.hHeureDeb + "00" : planning.dDateFin + planning.hHeureFin + "00").DateChaineVersDateTime(BRIDATODate.Format.BRIDATO6);

            if (date.Date < dateMaintenant.Date && ficheSecuPlanningModif)
            {
                switch (action)
                {
                    case ActionPlanning.Ajout:
                        throw new BRIDATOException("Il est interdit de créer une tâche passée.");
                    case ActionPlanning.Modification:
                        throw new BRIDATOException("Il est interdit de modifier une tâche passée.");
                    case ActionPlanning.Suppression:
                        throw new BRIDATOException("Il est interdit de supprimer une tâche passée.");
                }
            }

            // With this restriction, the entry must have exactly one link, for the current
            // collaborator. A not-found First, the explicit throw for any other count and a null
            // array all land in the catch, which raises a single message.
            if (ficheSecuPlanningEssentiel)
            {
                try
                {
                    if (planning.planning_collabs.Count() == 1)
                    {
                        planning.planning_collabs.First(T => T.oCollab.sCode == cnxDia.collabEnCours.sCode);
                    }
                    else
                    {
                        throw new Exception();
                    }
                }
                catch
                {
                    throw new BRIDATOException("Il est interdit de créer ou de modifier une tâche sur un collaborateur différent de vous même.");
                }
            }

            // The entry's task code is refused if it is among the codes secured for creation or
            // modification; this rule runs for every action, deletion included.
            var codesTaches = new BRIDATOTableTache(cnx).RecupererCodesTachesSecuriseesPourCreationModification(new[] { planning.oTache.sCode });

            if (codesTaches.Contains(planning.oTache.sCode))
            {
                throw new BRIDATOException("Il est interdit de créer ou modifier une tâche de ce type.");
            }
        }

        /// <summary>
        /// Permet de récupérer un objet de type <see cref="BRIDATOListePlanning"/> en fonction de son identifiant passé en paramètre.
        /// </summary>
        /// <param name="listeId">Identifiant de la liste.</param>
        /// <returns>Un objet <see cref="BRIDATOListePlanning"/>.</returns>
        public BRIDATOListePlanning RecupererListe(long listeId)
        {
            // Returns null when the list does not exist or cannot be completed; otherwise
            // collaborators are resolved on the completed list.
            var tableListe = new BRIDATOTableListe(cnx);
            var enrListe = tableListe.RecupererListe(listeId);

            if (enrListe == null)
            {
                return null;
            }

            var retour = CompleterListe(new List<BRIDATOEnrListe>() { enrListe });
            var liste = retour?.FirstOrDefault();

            if (liste == null)
            {
                return null;
            }

            RecupererCollaborateursListe(liste);

            return liste;
        }

        /// <summary>
        /// Permet de récupérer la liste de type Planning correspondant au code collaborateur connecté.
        /// </summary>
        /// <returns>Une liste de type <see cref="BRIDATOListePlanning"/> correspondant aux listes standard de type Planning.</returns>
        public List<BRIDATOListePlanning> RecupererListes()
        {
            // Both the planning component type and the web collaborator planning type are
            // requested for the current collaborator.
            var tabTypesListes = new BRIDATOEnumListesComposant[] { BRIDATOEnumListesComposant._LST_CP_PLANNING, BRIDATOEnumListesComposant._LST_WEB_PLANNING_COLLAB };

            var tableListe = new BRIDATOTableListe(cnx);
            var tabEnrListes = tableListe.RecupererListes(((IACDConnexionDia)cnx).collabEnCours.sCode, tabTypesListes);

            // No matching list gives null, not an empty list.
            if (tabEnrListes == null || !tabEnrListes.Any())
            {
                return null;
            }

            var lstListe = CompleterListe(tabEnrListes.ToList());
            return lstListe;
        }

        /// <summary>
        /// Permet de récupérer les collaborateurs d'une liste de type Planning.
        /// </summary>
        /// <param name="liste">Liste</param>
        /// <returns>Une liste planning</returns>
        public BRIDATOListePlanning RecupererCollaborateursListe(BRIDATOListePlanning liste)
        {
            // A list without collaborator configuration gets an empty one and is returned without
            // any collaborator lookup.
            if (liste.ConfigurationCollaborateur == null)
            {
                liste.ConfigurationCollaborateur = new BRIDATOListeConfigurationCollaborateursPlanning();
            }

            if (liste?.ConfigurationCollaborateur?.CollaborateursConfiguration == null)
            {
                return liste;
            }

            if (liste?.ConfigurationCollaborateur?.Collaborateurs == null)
            {
                liste.ConfigurationCollaborateur.Collaborateurs = new List<BRIDATOListeCollaborateurPlanning>();
            }

            var tableService = new BRIDATOTableService(cnx);
            tableService.recupAll();
            var tabServices = tableService.enregistrements;

            var tabCollaborateurDyn = new List<BRIDATOEnrCollab>();
            var tabCollaborateurStat = new List<string>();

            var tableCollaborateur = new BRIDATOTableCollab(cnx);

            // Dynamic entries run their filter and add the codes not yet present, typed as dynamic
            // selection. Static entries add their code directly and are queued for one batch load
            // unless a dynamic filter has already loaded that collaborator.
            foreach (var listeCollaborateur in liste.ConfigurationCollaborateur.CollaborateursConfiguration)
            {
                if (listeCollaborateur.SelectionDynamique)
                {
                    var tabEnrCollaborateurs = tableCollaborateur.RecupererCollaborateurs(listeCollaborateur.GenererFiltreCollaborateur());

                    if (tabEnrCollaborateurs.Any())
                    {
                        tabCollaborateurDyn.AddRange(tabEnrCollaborateurs);

                        var collaborateursToSave = tabEnrCollaborateurs.Select(T => new BRIDATOListeCollaborateurPlanning()
                        {
                            CodeCollaborateur = T.sCode,
                            Type = BRIDATOEnumListePlanning.type._TYPE_SÉLECTION_DYNAMIQUE

                        }).Where(S => liste.ConfigurationCollaborateur.Collaborateurs.All(T => T.CodeCollaborateur != S.CodeCollaborateur));

                        liste.ConfigurationCollaborateur.Collaborateurs.AddRange(collaborateursToSave);
                    }

                    continue;
                }

                liste.ConfigurationCollaborateur.Collaborateurs.Add(new BRIDATOListeCollaborateurPlanning() { CodeCollaborateur = listeCollaborateur.CodeCollaborateur });

                if (tabCollaborateurDyn.All(T => T.sCode != listeCollaborateur.CodeCollaborateur))
                {
                    tabCollaborateurStat.Add(listeCollaborateur.CodeCollaborateur);
                }
            }

            var aPurger = new List<string>();

            // Entries flagged SelectionDynamique are removed when the same code also appears in an
            // entry that is not flagged, so the static entry wins.
            liste.ConfigurationCollaborateur.Collaborateurs.ForEach(T =>
            {
                var collabStat = liste.ConfigurationCollaborateur.Collaborateurs.Any(S => S.SelectionDynamique == false && S.CodeCollaborateur == T.CodeCollaborateur);

                if (T.SelectionDynamique && collabStat)
                {
                    aPurger.Add(T.CodeCollaborateur);
                }
            });

            if (aPurger.Any())
            {
                aPurger.ForEach(S => liste.ConfigurationCollaborateur.Collaborateurs.RemoveAll(R => R.SelectionDynamique && aPurger.Contains(R.CodeCollaborateur)));
            }

            var tabCollabCodes = tabCollaborateurStat.Distinct().ToArray();
            // Static codes are loaded in one call and merged with the dynamic records, so every
            // resolved collaborator ends up in tabCollaborateurDyn.
            var arrEnrCollaborateur = tableCollaborateur.RecupererCollaborateurs(tabCollabCodes);

            if (arrEnrCollaborateur != null)
            {
                tabCollaborateurDyn.AddRange(arrEnrCollaborateur);
            }

            if (tabCollaborateurDyn.Any())
            {
                var tableHoraireJour = new BRIDATOTableHoraire_jour(cnx);
                // Schedule periods are loaded once for all collaborators. Each list entry whose
                // code has a record then gets that record, its service and the periods of its
                // schedule code; unknown codes are skipped.
                var lstPeriodesHoraires = tableHoraireJour.RecupererPeriodesHoraires(tabCollaborateurDyn.ToArray());

                foreach (var listeCollaborateur in liste.ConfigurationCollaborateur.Collaborateurs)
                {
                    var enrCollaborateur = tabCollaborateurDyn.FirstOrDefault(T => T.sCode == listeCollaborateur.CodeCollaborateur);

                    if (enrCollaborateur == null)
                    {
                        continue;
                    }

                    var periodesHorairesCollab = lstPeriodesHoraires?.Where(s => s.Code == enrCollaborateur.sHor).ToList();
                    var enrService = tabServices?.FirstOrDefault(T => T.sCode == enrCollaborateur.sServCode);

                    listeCollaborateur.ActualiserCollaborateur(enrCollaborateur, enrService, periodesHorairesCollab);
                }
            }

            return liste;
        }

        /// <summary>
        /// Récupère l'id de la liste planning par défaut pour le paramètre.
        /// </summary>
        /// <returns>Identifiant de la liste planning par défaut depuis le paramètre.</returns>
        public long RecupererIdListeParDefautDepuisParametre()
        {
            var conn = (IACDConnexionDia)cnx;

            // The parameter is looked up by the component enum's name, then by key "4"; the result
            // is 0 when both are empty or not numeric.
            var valeurParametre = conn.parametres.getParamCollab("LISTE", BRIDATOEnumListesComposant._LST_WEB_PLANNING_COLLAB.ToString());

            if (string.IsNullOrEmpty(valeurParametre))
            {
                valeurParametre = conn.parametres.getParamCollab("LISTE", "4");
            }

            if (!string.IsNullOrEmpty(valeurParametre) && long.TryParse(valeurParametre, out var valeur))
            {
                return valeur;
            }

            return 0;
        }

        /// <summary>
        /// Méthode privée de récupèration des listes de type Planning.
        /// </summary>
        /// <param name="enrListes">Tableau des listes.</param>
        /// <returns>Retourne la liste des <see cref="BRIDATOListePlanning"/> complétée.</returns>
        private List<BRIDATOListePlanning> CompleterListe(List<BRIDATOEnrListe> enrListes)
        {
            if (enrListes == null || !enrListes.Any())
            {
                return null;
            }

            var lstListePlanning = new List<BRIDATOListePlanning>();
            var conn = (IACDConnexionDia)cnx;
            List<BRIDATOEnrTache> enrTaches = null;
            // Tasks are loaded on first use only, at most once per call, and only if a list needs
            // them.
            List<BRIDATOEnrTache> JeTache()
            {
                if (enrTaches == null)
                {
                    var tableTache = new BRIDATOTableTache(cnx);
                    enrTaches = tableTache.getTaches(true)?.ToList();
                }

                return enrTaches;
            }

            var idListeDefautParam = RecupererIdListeParDefautDepuisParametre();

            foreach (var enrListe in enrListes)
            {
                // A list without criteria gets one PLANNING_JSON criterion and component 11;
                // otherwise the first criterion with an empty value is renamed PLANNING_JSON.
                if (enrListe.champs == null)
                {
                    enrListe.iComposant = 11;
                    enrListe.champs = new[] { new BRIDATOEnrListe_crit() { sChamps = "PLANNING_JSON" } };
                }
                else
                {
                    var critJson = enrListe.champs.FirstOrDefault(T => string.IsNullOrEmpty(T.sValeur));

                    if (critJson != null)
                    {
                        enrListe.iComposant = 11;
                        critJson.sChamps = "PLANNING_JSON";
                    }
                }

                var jsonCrit = enrListe.champs?.FirstOrDefault(s => s.sChamps == "PLANNING_JSON");
                // A criterion with a value is read as JSON into the list configuration; without
                // one the configuration is built from the list record. JSON that deserialises to
                // null falls back the same way below.
                var listePlanning = jsonCrit?.sValeur != null ? JsonConvert.DeserializeObject<BRIDATOListePlanning>(jsonCrit.sValeur) : new BRIDATOListePlanning(enrListe);

                if (listePlanning == null)
                {
                    enrListe.iComposant = 11;
                    listePlanning = new BRIDATOListePlanning(enrListe);
                }

                if (listePlanning != null && listePlanning.Configuration == null)
                {
                    // The default configuration uses a viewing period of 4 and starts on the
                    // current day.
                    listePlanning.Configuration = new BRIDATOListeConfigurationPlanning() { PeriodeVisualisation = 4, PremierJour = BRIDATOEnumListePlanning.premierJour.DateduJour };
                }

                if (listePlanning.ConfigurationDossiers == null)
                {
                    listePlanning.ConfigurationDossiers = new BRIDATOListeConfigurationDossiersPlanning();
                }

                // Each missing colour for holidays, weekends and external calendars comes from the
                // PLANNING parameters, converted to hexadecimal; colours already stored in the
                // list win.
                listePlanning.Configuration.ParametrageJourFerie = listePlanning.Configuration.ParametrageJourFerie ?? new BRIDATOListeChampsConfigurationCouleurs();
                listePlanning.Configuration.ParametrageJourFerie.CouleurFond = listePlanning.Configuration.ParametrageJourFerie.CouleurFond ?? conn.parametres.getParam("PLANNING", "JOURFERIE_COULEURFOND").ConvertirCouleurWindevVersHexadecimal();
                listePlanning.Configuration.ParametrageJourFerie.CouleurPolice = listePlanning.Configuration.ParametrageJourFerie.CouleurPolice ?? conn.parametres.getParam("PLANNING", "JOURFERIE_COULEURPOLICE").ConvertirCouleurWindevVersHexadecimal();
                listePlanning.Configuration.ParametrageWeekEnd = listePlanning.Configuration.ParametrageWeekEnd ?? new BRIDATOListeChampsConfigurationCouleurs();
                listePlanning.Configuration.ParametrageWeekEnd.CouleurFond = listePlanning.Configuration.ParametrageWeekEnd.CouleurFond ?? conn.parametres.getParam("PLANNING", "WEEKEND_COULEURFOND").ConvertirCouleurWindevVersHexadecimal();
                listePlanning.Configuration.ParametrageWeekEnd.CouleurPolice = listePlanning.Configuration.ParametrageWeekEnd.CouleurPolice ?? conn.parametres.getParam("PLANNING", "WEEKEND_COULEURPOLICE").ConvertirCouleurWindevVersHexadecimal();
                listePlanning.Configuration.ParametrageCalendrierExterne = listePlanning.Configuration.ParametrageCalendrierExterne ?? new BRIDATOListeChampsConfigurationCouleurs();
                listePlanning.Configuration.ParametrageCalendrierExterne.CouleurFond = listePlanning.Configuration.ParametrageCalendrierExterne.CouleurFond ?? conn.parametres.getParam("PLANNING", "CALENDRIEREXTERNE_COULEURFOND").ConvertirCouleurWindevVersHexadecimal();
                listePlanning.Configuration.ParametrageCalendrierExterne.CouleurPolice = listePlanning.Configuration.ParametrageCalendrierExterne.CouleurPolice ?? conn.parametres.getParam("PLANNING", "CALENDRIEREXTERNE_COULEURPOLICE").ConvertirCouleurWindevVersHexadecimal();

                // A web collaborator list without task settings gets every task, all visible.
                if (listePlanning.TypeComposant == BRIDATOEnumListesComposant._LST_WEB_PLANNING_COLLAB && listePlanning.ConfigurationTaches.Taches == null && JeTache().Any())
                {
                    listePlanning.ConfigurationTaches.Taches = JeTache().Select(T => new BRIDATOListeTachePlanning()
                    {
                        Code = T.sCode,
                        Visible = true

                    }).ToList();
                }

                // The list whose id matches the parameter is marked as the default.
                if (listePlanning.Identifiant == idListeDefautParam)
                {
                    listePlanning.Defaut = true;
                }

                lstListePlanning.Add(listePlanning);
            }

            return lstListePlanning;
        }

        /// <summary>
        /// Constructeur (le même que celui de l'ancienne BDD)
        /// </summary>
        /// <param name="bddcnx">Connexion à la base</param>
        public BRIDATOTablePlanning(BRIDATOBddCnx bddcnx) : base(bddcnx, false) { }
        /// <summary>
        /// The archive flag goes straight to the base table; the public constructor always passes
        /// false.
        /// </summary>
        internal BRIDATOTablePlanning(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive) { }
        /// <summary>
        /// Tells the base table which record type to map rows to.
        /// </summary>
        protected override Type getTypeEnregistrement() => typeof(BRIDATOEnrPlanning);

        /// <summary>
        /// Each property asks the base table for the related records by name and casts them to the
        /// named type.
        /// </summary>
        public BRIDATOEnrTache[] taches => getArrayTableLie("taches").Cast<BRIDATOEnrTache>().ToArray();
        public BRIDATOEnrCategorie_tache[] categorie_taches => getArrayTableLie("categorie_taches").Cast<BRIDATOEnrCategorie_tache>().ToArray();
        public BRIDATOEnrCollab[] collabsCREATEUR => getArrayTableLie("collabsCREATEUR").Cast<BRIDATOEnrCollab>().ToArray();
        public BRIDATOEnrAdresse[] adresses => getArrayTableLie("adresses").Cast<BRIDATOEnrAdresse>().ToArray();

        /// <summary>
        /// Liste des types d'action
        /// </summary>
        public enum ActionPlanning
        {
            /// <summary>
            /// Actions have fixed values 1 to 3 and select the rules applied in TestValiditeTache.
            /// </summary>
            Ajout = 1,
            Modification = 2,
            Suppression = 3
        }
    }
}
