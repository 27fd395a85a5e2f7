/*
 * Covers planning lists, periodic tasks, creating and checking planning entries, schedules and
 * public holidays, counters and masks, sequences and named locks, plus small model calculations.
 * Ouvrir builds a fresh database with the shared company, schedule, collaborators, tasks and
 * holidays, then runs any extra inserts a test passes. Tache builds an unsaved planning record for
 * the RDV task, and Ids runs a SELECT of planning ids with a caller-supplied WHERE clause to check
 * stored rows or a generated condition. Most tests open a connection this way and close it with
 * p.Quit. The periodicity and J13 tests work only on objects in memory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Gestion.Avancement_production.Objets;
using BRIDATO.DiaClient.Gestion.Planning;
using BRIDATO.DiaClient.Gestion.Planning.Modele.Periodicite;
using BRIDATO.SQL;
using ProxyWdl;
using Xunit;
using ListeWeb = BRIDATO.DiaClient.Gestion.Planning.Liste;

namespace BRIDATO.Tests.Gestion
{
    /// <summary>
    /// Listes planning (J9), tâches périodiques (J10), planning, horaires et jours fériés, compteurs, masques et verrous,
    /// petits calculs des modèles (J13)
    /// </summary>
    public class PlanningCompteursTests
    {
        /// <summary>
        /// Cabinet CAB ; horaire H35 depuis 2020 : lundi à vendredi 9h-12h / 14h-18h (7 h), samedi et dimanche vides ;
        /// collaborateurs ADMIN et DUP (service COMPTA), MAR (service SOCIAL), OLD (COMPTA, sorti) ; tâches RDV et CONGE ;
        /// 1er mai 2030 férié pour tous, 8 mai 2030 férié du seul cabinet AUTRE.
        /// </summary>
        private static ProxyCnx Ouvrir(string suffixe, params string[] requetes)
        {
            // The suffix gives each test its own database, so tests never see each other's rows.
            string nom = Serveur.NouvelleBaseClient("bridato_test_planning_" + suffixe);
            // Schedule H35 has rows for days 1 to 7; days 1 to 5 have 7 hours and times 9:00-12:00
            // / 14:00-18:00, days 6 and 7 have 0 hours and empty times. OLD's COL_DATE_SORTIE
            // marks them as gone. The holiday row with an empty SOC_CODE applies to every company,
            // the other only to AUTRE.
            Serveur.Executer(nom,
                "INSERT INTO SOCIETE (SOC_CODE, SOC_NOM) VALUES ('CAB', 'Cabinet'), ('AUTRE', 'Autre')",
                "INSERT INTO SERVICE (SERV_CODE, SERV_LIBELLE) VALUES ('COMPTA', 'Comptabilité'), ('SOCIAL', 'Social')",
                "INSERT INTO HORAIRE (HOR_CODE, HOR_LIBELLE) VALUES ('H35', '35 heures')",
                "INSERT INTO HORAIRE_PERIODE (HPER_ID, HOR_CODE, HPER_DATE) VALUES (1, 'H35', '20200101')",
                "INSERT INTO HORAIRE_JOUR (HPER_ID, HJOU_I_JOUR, HJOU_R_HEURES, HJOU_HEURE_AM_DEB, HJOU_HEURE_AM_FIN, HJOU_HEURE_PM_DEB, HJOU_HEURE_PM_FIN) VALUES " +
                "(1, 1, 7, '0900', '1200', '1400', '1800'), (1, 2, 7, '0900', '1200', '1400', '1800'), (1, 3, 7, '0900', '1200', '1400', '1800'), " +
                "(1, 4, 7, '0900', '1200', '1400', '1800'), (1, 5, 7, '0900', '1200', '1400', '1800'), (1, 6, 0, '', '', '', ''), (1, 7, 0, '', '', '', '')",
                "INSERT INTO COLLAB (COL_CODE, COL_NOM, COL_PRENOM, SERV_CODE, SOC_CODE, HOR_CODE, COL_DATE_SORTIE) VALUES " +
                "('ADMIN', 'Administrateur', 'Alain', 'COMPTA', 'CAB', 'H35', ''), ('DUP', 'Dupond', 'Denis', 'COMPTA', 'CAB', 'H35', ''), " +
                "('MAR', 'Martin', 'Marie', 'SOCIAL', 'CAB', 'H35', ''), ('OLD', 'Ancien', 'Octave', 'COMPTA', 'CAB', 'H35', '20200101')",
                "INSERT INTO TACHE (TACHE_CODE, TACHE_LIBELLE) VALUES ('RDV', 'Rendez-vous'), ('CONGE', 'Congés')",
                "INSERT INTO JOURS_FERIES (JOURF_DATE, JOURF_LIBELLE, SOC_CODE) VALUES ('20300501', 'Fête du travail', ''), ('20300508', 'Victoire', 'AUTRE')");
            // With no extra inserts, params gives an empty array and the second call is skipped.
            if (requetes.Length > 0)
                Serveur.Executer(nom, requetes);
            ProxyCnx p = new ProxyCnx();
            // The last error message is passed as the assertion message if the connection fails.
            Assert.True(p.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, nom), p.errDernierMessageErreur);
            return p;
        }

        /// <summary>
        /// Dates are yyyyMMdd strings and hours HHmm strings. Every listed collaborator is attached
        /// as confirmed; with no collaborators the array is empty, which the save rules reject.
        /// </summary>
        private static BRIDATOEnrPlanning Tache(ProxyCnx p, string debut, string heureDeb, string fin, string heureFin, BRIDATOEnumPlanningPeriode periode, params string[] collabs)
        {
            BRIDATOTableCollab tableCollab = new BRIDATOTableCollab(p.Cnx);
            return new BRIDATOEnrPlanning
            {
                sObjet = "Révision",
                dDateDeb = debut, hHeureDeb = heureDeb, dDateFin = fin, hHeureFin = heureFin,
                Periode = periode,
                oTache = new BRIDATOTableTache(p.Cnx).getTache("RDV", false),
                planning_collabs = collabs.Select(c => new BRIDATOEnrPlanning_collab { oCollab = tableCollab.RecupererCollaborateur(c), bConfirme = true }).ToArray()
            };
        }

        /// <summary>
        /// The LEFT JOIN keeps tasks without collaborators, so the condition may test
        /// PLANNING_COLLAB columns. DISTINCT removes the duplicate rows a task with several
        /// collaborators would give, and ORDER BY 1 keeps the ids ascending so they compare
        /// directly with an expected array. Passing "1" as the condition lists every planning row.
        /// </summary>
        private static long[] Ids(ProxyCnx p, string sql)
        {
            List<long> ids = new List<long>();
            using (ACDSQL requete = new ACDSQL(p.Cnx))
            {
                Assert.True(requete.Exec("SELECT DISTINCT PLANNING.PLA_ID FROM PLANNING LEFT JOIN PLANNING_COLLAB ON PLANNING_COLLAB.PLA_ID = PLANNING.PLA_ID WHERE " + sql + " ORDER BY 1"));
                while (requete.Suivant())
                    ids.Add(requete.ColInt(0));
            }
            return ids.ToArray();
        }

        // ---------------------------------------------------------------- J9 listes planning

        [Fact]
        public void J9_liste_planning_XML_en_condition_SQL_sur_les_taches()
        {
            // Five same-day tasks: 1 DUP RDV confirmed, 2 DUP CONGE, 3 ADMIN RDV not confirmed, 4
            // MAR RDV, 5 OLD RDV.
            ProxyCnx p = Ouvrir("listexml",
                "INSERT INTO PLANNING (PLA_ID, PLA_DATE_DEB, PLA_DATE_FIN, TACHE_CODE, PLA_B_CONFIRME) VALUES " +
                "(1, '20300304', '20300304', 'RDV', 1), (2, '20300304', '20300304', 'CONGE', 1), (3, '20300304', '20300304', 'RDV', 0), (4, '20300304', '20300304', 'RDV', 1), (5, '20300304', '20300304', 'RDV', 1)",
                "INSERT INTO PLANNING_COLLAB (PLA_ID, COL_CODE) VALUES (1, 'DUP'), (2, 'DUP'), (3, 'ADMIN'), (4, 'MAR'), (5, 'OLD')");
            // sélection dynamique : le service COMPTA, présents ; plus MAR nommément
            string dynamique = "<DOCUMENT>" +
                "<clstCollaborateurSélectionné><sCode>1</sCode><sCodeCollaborateur></sCodeCollaborateur><sCodeFonction></sCodeFonction><sCodeService>COMPTA</sCodeService>" +
                "<sCodeSociété></sCodeSociété><iType>2</iType><iTypePrésence>2</iTypePrésence><sCritèreDeTri></sCritèreDeTri></clstCollaborateurSélectionné>" +
                "<clstCollaborateurSélectionné><sCode>2</sCode><sCodeCollaborateur>mar</sCodeCollaborateur><sCodeFonction></sCodeFonction><sCodeService></sCodeService>" +
                "<sCodeSociété></sCodeSociété><iType>1</iType><iTypePrésence>1</iTypePrésence><sCritèreDeTri></sCritèreDeTri></clstCollaborateurSélectionné></DOCUMENT>";
            // The collaborator selection is itself an XML document, so it is escaped before being
            // placed as text inside LISTE_CODE. RDV is checked in the task table and CONGE is not.
            string xml = "<RACINE><LISTE_CODE>" + System.Security.SecurityElement.Escape(dynamique) + "</LISTE_CODE>" +
                "<COMBO_ETAT>2</COMBO_ETAT><TXT_PERIODE>3</TXT_PERIODE><SEL_DATE>3</SEL_DATE><TXT_HEURE_DEB>8.3</TXT_HEURE_DEB><TXT_HEURE_FIN>18</TXT_HEURE_FIN>" +
                "<TBL_TACHE><COL_CODE>RDV</COL_CODE><COL_COCHE>1</COL_COCHE></TBL_TACHE><TBL_TACHE><COL_CODE>CONGE</COL_CODE><COL_COCHE>0</COL_COCHE></TBL_TACHE></RACINE>";

            BRIDATOListePlanning liste = new BRIDATOListePlanning(p.Cnx);
            liste.chargeListe(xml);

            // COMPTA with presence gives ADMIN and DUP but not OLD, who has left; "mar" in lower
            // case still matches MAR.
            Assert.Equal(new[] { "ADMIN", "DUP", "MAR" }, liste.getCollabs().OrderBy(c => c));
            // tâches RDV confirmées des collaborateurs retenus : ni la tâche CONGE (2), ni la non confirmée (3), ni le sorti (5)
            Assert.Equal(new long[] { 1, 4 }, Ids(p, liste.getConditionSQL()));
            // TXT_PERIODE 3 becomes PeriodeaVisualiser 3 and SEL_DATE 3 becomes DebutDeSemaine.
            Assert.Equal(3, liste.configuration.PeriodeaVisualiser);
            Assert.Equal(BRIDATOEnumListePlanning.premierJour.DebutDeSemaine, liste.configuration.PremierJour);
            // TXT_HEURE_DEB 8.3 is read as 8 hours 30 minutes, so the digits after the point are
            // minutes rather than a fraction of an hour (0.3 h would be 18 minutes).
            Assert.Equal(new TimeSpan(8, 30, 0), liste.configuration.HeureDebut);
            p.Quit();
        }

        [Fact]
        public void J9_liste_planning_web_collaborateurs_statiques_et_dynamiques()
        {
            // One static entry for DUP and one dynamic entry for the COMPTA service with presence
            // type 2.
            string json = "{\"Nom\":\"Equipe\",\"TypeComposant\":11,\"ConfigurationCollaborateur\":{\"CollaborateursConfiguration\":[" +
                "{\"CodeCollaborateur\":\"DUP\"}," +
                "{\"Type\":2,\"CodeService\":\"COMPTA\",\"TypePresence\":2}]}}";
            ProxyCnx p = Ouvrir("listeweb",
                "INSERT INTO LISTE (LST_ID, LST_NOM, COL_CODE, LST_I_TYPE, LST_I_COMPOSANT) VALUES (5, 'Equipe', 'ADMIN', 0, 11)",
                "INSERT INTO LISTE_CRIT (LST_ID, LSTCRIT_CHAMPS, LSTCRIT_MEMO_VALEUR) VALUES (5, 'PLANNING_JSON', '" + json.Replace("\\", "\\\\") + "')");
            BRIDATOTablePlanning table = new BRIDATOTablePlanning(p.Cnx);

            // Builds the web list model from the LISTE row and its PLANNING_JSON criterion.
            ListeWeb.BRIDATOListePlanning liste = table.RecupererListe(5);

            Assert.Equal("Equipe", liste.Nom);
            // DUP reste statique, la sélection COMPTA présente ajoute ADMIN (OLD est sorti)
            var collabs = liste.ConfigurationCollaborateur.Collaborateurs;
            // DUP matches both the static entry and the COMPTA selection but appears once, still
            // marked static.
            Assert.Equal(new[] { "ADMIN", "DUP" }, collabs.Select(c => c.CodeCollaborateur).OrderBy(c => c));
            Assert.False(collabs.Single(c => c.CodeCollaborateur == "DUP").SelectionDynamique);
            var admin = collabs.Single(c => c.CodeCollaborateur == "ADMIN");
            Assert.True(admin.SelectionDynamique);
            // NomPrenom joins COL_NOM and COL_PRENOM with a space.
            Assert.Equal("Administrateur Alain", admin.NomPrenom);
            Assert.Equal("Comptabilité", admin.LibelleService);
            // Each collaborator comes with their schedule periods, here the single H35 period,
            // whose first day has an afternoon start of 14:00.
            Assert.Equal("H35", admin.PeriodesHoraires.Single().Code);
            Assert.Equal(new TimeSpan(14, 0, 0), admin.PeriodesHoraires.Single().Journees[0].HeureApresMidiDebut);
            // une liste web sans tâches configurées montre toutes les tâches
            Assert.Equal(new[] { "CONGE", "RDV" }, liste.ConfigurationTaches.Taches.Select(t => t.Code).OrderBy(c => c));
            // The JSON sets no viewing period, yet the list reports 4.
            Assert.Equal(4, liste.Configuration.PeriodeVisualisation);
            p.Quit();
        }

        // ---------------------------------------------------------------- J10 tâches périodiques

        private static BRIDATOModelePeriodicite Periodicite(BRIDATOEnumPeriodicitePeriode periode, string memo, DateTime debut, int occurences, DateTime? fin = null)
        {
            // With no end date the end type is by occurrence count and DateFin repeats the start;
            // with an end date the type is by date. The occurrence count is passed through
            // unchanged, which is 0 in the date-ended cases.
            return new BRIDATOModelePeriodicite(new BRIDATOEnrPlanning_periodicite
            {
                iPeriode = (int)periode, s = memo, iNboccurrence = occurences,
                iTypefin = (int)(fin == null ? BRIDATOEnumPeriodiciteTypeFin.Occurence : BRIDATOEnumPeriodiciteTypeFin.Date),
                dDateDeb = debut.ToString("yyyyMMdd"), dDateFin = (fin ?? debut).ToString("yyyyMMdd")
            });
        }

        /// <summary>
        /// Start dates of the generated tasks, in the order produced, for direct comparison.
        /// </summary>
        private static string[] Debuts(List<BRIDATOEnrPlanning> taches)
        {
            return taches.Select(t => t.dDateDeb).ToArray();
        }

        [Fact]
        public void J10_tache_periodique_enregistree_avec_ses_occurrences_puis_detachee()
        {
            ProxyCnx p = Ouvrir("periodique");
            BRIDATOTablePlanning table = new BRIDATOTablePlanning(p.Cnx);
            // Saving returns the stored record with its new idId. The template runs from Monday
            // 9:00 to Tuesday 10:00.
            BRIDATOEnrPlanning modele = table.CreeModifEnregistrement(Tache(p, "20300304", "0900", "20300305", "1000", BRIDATOEnumPlanningPeriode.Personnalise, "ADMIN"));
            // toutes les 2 semaines, lundi et mercredi, 4 fois
            BRIDATOModelePeriodicite periodicite = Periodicite(BRIDATOEnumPeriodicitePeriode.Hebdomadaire, "1 2 1010000", new DateTime(2030, 3, 4), 4);
            // The grouping id ties the periodicity to the template task. ActualiserEnr copies the
            // model into a new record, which is then saved.
            periodicite.IdentifiantRegroupement = modele.idId;
            BRIDATOEnrPlanning_periodicite enr = new BRIDATOEnrPlanning_periodicite();
            periodicite.ActualiserEnr(enr);
            new BRIDATOTablePlanning_periodicite(p.Cnx).SauvegardeEnregistrement(enr);

            // The periodicity is read back by the template id and used to generate the
            // occurrences.
            List<BRIDATOEnrPlanning> occurrences = new BRIDATOTablePlanning_periodicite(p.Cnx).RecupererPeriodicite(modele.idId).GenererTachesSelonPeriodicite(modele);
            // Monday 4th and Wednesday 6th, then the next week is skipped and the 18th and 20th
            // follow, making 4 occurrences.
            Assert.Equal(new[] { "20300304", "20300306", "20300318", "20300320" }, Debuts(occurrences));
            // chaque occurrence dure autant que le modèle et garde ses collaborateurs
            Assert.Equal(new[] { "20300305", "20300307", "20300319", "20300321" }, occurrences.Select(t => t.dDateFin));
            // Each occurrence starts one day before it ends, like the template, and carries the
            // template's id as grouping id.
            Assert.All(occurrences, t => Assert.Equal(modele.idId, t.idRegroupement));
            // Comparer returns true when two configurations differ, so false here shows the
            // periodicity survived the save and reload unchanged.
            Assert.False(periodicite.Comparer(new BRIDATOTablePlanning_periodicite(p.Cnx).RecupererPeriodicite(modele.idId)));

            // le modèle est la tâche dont le regroupement est son propre identifiant
            modele.idRegroupement = modele.idId;
            // The template is saved with its own id as grouping id.
            table.SauvegardeEnregistrement(modele);
            // The first occurrence has the same start as the template, so only the other three are
            // created, and the grouping count is 1 + 3 = 4.
            foreach (BRIDATOEnrPlanning occurrence in occurrences.Skip(1))
                table.CreeModifEnregistrement(occurrence);
            Assert.Equal(4, Ids(p, "PLANNING.PLA_ID_REGROUPEMENT = " + modele.idId).Length);

            // on garde le modèle seul : les occurrences et la périodicité disparaissent
            BRIDATOEnrPlanning garde = table.SupprimerPeriodicite(table.RecupererPlanning(modele.idId), false);
            Assert.Equal(0, garde.idRegroupement);
            Assert.Equal(new[] { modele.idId }, Ids(p, "1"));
            Assert.Null(new BRIDATOTablePlanning_periodicite(p.Cnx).RecupererPeriodicite(modele.idId));
            p.Quit();
        }

        [Fact]
        public void Periodicites_quotidienne_mensuelle_et_annuelle()
        {
            // An unsaved one-hour template. The generated starts below come from the periodicity's
            // own dates, not from the template's date.
            BRIDATOEnrPlanning modele = new BRIDATOEnrPlanning { idId = 9, dDateDeb = "20300304", dDateFin = "20300304", hHeureDeb = "0900", hHeureFin = "1000" };

            // jours ouvrables jusqu'au lundi suivant inclus
            var ouvrables = Periodicite(BRIDATOEnumPeriodicitePeriode.Quotidienne, "2", new DateTime(2030, 3, 7), 0, new DateTime(2030, 3, 11));
            Assert.Equal(new[] { "20300307", "20300308", "20300311" }, Debuts(ouvrables.GenererTachesSelonPeriodicite(modele)));
            // Every third day from the 4th, three times: 4th, 7th, 10th.
            Assert.Equal(new[] { "20300304", "20300307", "20300310" },
                Debuts(Periodicite(BRIDATOEnumPeriodicitePeriode.Quotidienne, "1 3", new DateTime(2030, 3, 4), 3).GenererTachesSelonPeriodicite(modele)));

            // le 15 tous les 2 mois, à partir du 20 mars : le 15 mars est passé
            Assert.Equal(new[] { "20300515", "20300715" },
                Debuts(Periodicite(BRIDATOEnumPeriodicitePeriode.Mensuelle, "1 15 2", new DateTime(2030, 3, 20), 2).GenererTachesSelonPeriodicite(modele)));
            // le 2e mardi de chaque mois ; le dernier vendredi jusqu'à fin mai
            Assert.Equal(new[] { "20300312", "20300409", "20300514" },
                Debuts(Periodicite(BRIDATOEnumPeriodicitePeriode.Mensuelle, "2 2 2 1", new DateTime(2030, 3, 1), 3).GenererTachesSelonPeriodicite(modele)));
            // The last Friday of each month up to the end date, which is itself a last Friday and
            // is included.
            Assert.Equal(new[] { "20300329", "20300426", "20300531" },
                Debuts(Periodicite(BRIDATOEnumPeriodicitePeriode.Mensuelle, "2 5 5 1", new DateTime(2030, 3, 1), 0, new DateTime(2030, 5, 31)).GenererTachesSelonPeriodicite(modele)));
            // le 31 de chaque mois : le jour est ramené à la fin des mois plus courts, sans dériver ; départ en avril
            Assert.Equal(new[] { "20300131", "20300228", "20300331", "20300430" },
                Debuts(Periodicite(BRIDATOEnumPeriodicitePeriode.Mensuelle, "1 31 1", new DateTime(2030, 1, 1), 4).GenererTachesSelonPeriodicite(modele)));
            // Starting in a 30-day month gives the 30th, then May returns to the 31st: the day is
            // clamped only in the short month and never carried over.
            Assert.Equal(new[] { "20300430", "20300531", "20300630" },
                Debuts(Periodicite(BRIDATOEnumPeriodicitePeriode.Mensuelle, "1 31 1", new DateTime(2030, 4, 1), 0, new DateTime(2030, 6, 30)).GenererTachesSelonPeriodicite(modele)));

            // chaque 14 juillet ; le 1er lundi de septembre
            Assert.Equal(new[] { "20300714", "20310714" },
                Debuts(Periodicite(BRIDATOEnumPeriodicitePeriode.Annuelle, "1 14 7", new DateTime(2030, 3, 4), 2).GenererTachesSelonPeriodicite(modele)));
            // The first Monday of September falls on the 2nd in one year and the 1st in the next.
            Assert.Equal(new[] { "20300902", "20310901" },
                Debuts(Periodicite(BRIDATOEnumPeriodicitePeriode.Annuelle, "2 1 1 9", new DateTime(2030, 3, 4), 2).GenererTachesSelonPeriodicite(modele)));

            // la configuration relue se réexporte telle quelle ; une autre configuration diffère
            var hebdo = Periodicite(BRIDATOEnumPeriodicitePeriode.Hebdomadaire, "1 1 0100100", new DateTime(2030, 3, 4), 2);
            // Exporting the parsed weekly rule gives back the same text it was built from.
            Assert.Equal("1 1 0100100", hebdo.Hebdomadaire.ExporterConfiguration());
            // Only the weekday part differs, and Comparer reports a difference.
            Assert.True(hebdo.Comparer(Periodicite(BRIDATOEnumPeriodicitePeriode.Hebdomadaire, "1 1 0100101", new DateTime(2030, 3, 4), 2)));
            // Two occurrences from Monday 4th land on Tuesday 5th and Friday 8th, so the start day
            // itself is not an occurrence when its weekday is not selected.
            Assert.Equal(new[] { "20300305", "20300308" }, Debuts(hebdo.GenererTachesSelonPeriodicite(modele)));
        }

        // ---------------------------------------------------------------- planning, horaires, jours fériés

        [Fact]
        public void Planning_creation_lecture_modification_et_suppression_avec_charge()
        {
            ProxyCnx p = Ouvrir("crud", "INSERT INTO LCHARGE (LCHARGE_ID, LCHARGE_M_PLANIFIEE, COL_CODE) VALUES (3, 10, '')");
            BRIDATOTablePlanning table = new BRIDATOTablePlanning(p.Cnx);
            // journée entière du lundi 4 au mardi 5 mars 2030 : heures prises dans l'horaire, 14 h travaillées
            BRIDATOEnrPlanning tache = Tache(p, "20300304", "", "20300305", "", BRIDATOEnumPlanningPeriode.JourneeEntiere, "ADMIN", "DUP");
            tache.bAllDay = true;
            tache.idLcharge = 3;
            // DUP is left unconfirmed, so the saved task as a whole is unconfirmed.
            tache.planning_collabs[1].bConfirme = false;

            BRIDATOEnrPlanning lue = table.CreeModifEnregistrement(tache);

            Assert.NotEqual(0, lue.idId);
            Assert.Equal("0900", lue.hHeureDeb);
            Assert.Equal("1800", lue.hHeureFin);
            // Two full H35 days give 14 hours, 7 hours for each day.
            Assert.Equal(14, lue.r, 3);
            Assert.Equal(BRIDATOEnumPlanningPeriode.JourneeEntiere, lue.Periode);
            Assert.False(lue.bConfirme);
            Assert.Equal(new[] { "ADMIN", "DUP" }, lue.planning_collabs.Select(c => c.oCollab.sCode).OrderBy(c => c));
            // The saved task records ADMIN as its creator.
            Assert.Equal("ADMIN", lue.oCollabCREATEUR.sCode);
            // The task's 14 hours are added to the line's 10, giving 24.
            Assert.Equal(24, new BRIDATOTableLcharge(p.Cnx).SelectUnEnregistrement(3L).rPlanifiee, 3);

            // l'après-midi du mardi seulement, DUP retiré
            lue.Periode = BRIDATOEnumPlanningPeriode.ApresMidi;
            lue.bAllDay = false;
            lue.planning_collabs = lue.planning_collabs.Where(c => c.oCollab.sCode == "ADMIN").ToArray();
            lue.dDateDeb = "20300305";
            BRIDATOEnrPlanning modifiee = table.CreeModifEnregistrement(lue);
            Assert.Equal(BRIDATOEnumPlanningPeriode.ApresMidi, modifiee.Periode);
            // The afternoon of that day is 14:00 to 18:00, that is 4 hours.
            Assert.Equal(("20300305", "1400", "1800"), (modifiee.dDateFin, modifiee.hHeureDeb, modifiee.hHeureFin));
            Assert.Equal(4, modifiee.r, 3);
            Assert.Equal("ADMIN", modifiee.planning_collabs.Single().oCollab.sCode);
            // The line now holds 10 + 4 = 14, since the earlier 14 hours were taken off before
            // adding the new 4.
            Assert.Equal(14, new BRIDATOTableLcharge(p.Cnx).SelectUnEnregistrement(3L).rPlanifiee, 3);

            // Deleting the task takes its hours off the line again, back to the original 10.
            Assert.True(table.DeleteEnregistrement(modifiee));
            Assert.Empty(Ids(p, "1"));
            Assert.Equal(10, new BRIDATOTableLcharge(p.Cnx).SelectUnEnregistrement(3L).rPlanifiee, 3);
            p.Quit();
        }

        [Fact]
        public void Planning_regles_de_saisie()
        {
            ProxyCnx p = Ouvrir("regles");
            BRIDATOTablePlanning table = new BRIDATOTablePlanning(p.Cnx);
            // Saves the record, expects an exception and returns its message.
            string Refus(BRIDATOEnrPlanning t) => Assert.ThrowsAny<Exception>(() => table.CreeModifEnregistrement(t)).Message;

            // Each refused record breaks one rule, and the exact message is checked.
            Assert.Equal("Un collaborateur est obligatoire.", Refus(Tache(p, "20300304", "0900", "20300304", "1000", BRIDATOEnumPlanningPeriode.Personnalise)));
            var privee = Tache(p, "20300304", "0900", "20300304", "1000", BRIDATOEnumPlanningPeriode.Personnalise, "DUP");
            privee.bPrive = true;
            Assert.Equal("Une tâche privée ne peut être attribuée qu'à soi-même.", Refus(privee));
            Assert.Equal("Veuillez saisir une heure de début valide.", Refus(Tache(p, "20300304", "", "20300304", "1000", BRIDATOEnumPlanningPeriode.Personnalise, "ADMIN")));
            Assert.Equal("La date de fin doit être supérieure à la date de début.", Refus(Tache(p, "20300305", "0900", "20300304", "1000", BRIDATOEnumPlanningPeriode.Personnalise, "ADMIN")));
            Assert.Equal("L'heure de fin doit être supérieure à l'heure de début.", Refus(Tache(p, "20300304", "1400", "20300304", "0900", BRIDATOEnumPlanningPeriode.Personnalise, "ADMIN")));
            var sansTache = Tache(p, "20300304", "0900", "20300304", "1000", BRIDATOEnumPlanningPeriode.Personnalise, "ADMIN");
            sansTache.oTache = null;
            Assert.Equal("Une tâche valide doit etre renseignée.", Refus(sansTache));
            // None of the refused records reached the table.
            Assert.Empty(Ids(p, "1"));

            // une tâche privée d'un autre créateur ne se lit pas
            Serveur.Executer(p.Cnx.database,
                "INSERT INTO PLANNING (PLA_ID, PLA_DATE_DEB, PLA_HEURE_DEB, PLA_DATE_FIN, PLA_HEURE_FIN, TACHE_CODE, COL_CODE_CREATEUR, PLA_B_PRIVE, PLA_OBJET) VALUES (50, '20300304', '1000', '20300304', '1100', 'RDV', 'DUP', 1, 'Médecin')",
                "INSERT INTO PLANNING_COLLAB (PLA_ID, COL_CODE) VALUES (50, 'DUP')");
            Assert.Equal("Impossible d'accéder aux événements privés appartenant à un autre collaborateur.",
                Assert.ThrowsAny<Exception>(() => table.RecupererPlanning(50)).Message);

            // chevauchement : la tâche de DUP de 10h à 11h recouvre 9h-10h30, pas 11h-12h
            var chevauche = Tache(p, "20300304", "0900", "20300304", "1030", BRIDATOEnumPlanningPeriode.Personnalise, "DUP");
            string conflit = new BRIDATOTablePlanning_collab(p.Cnx).VerifierChevauchementTache(chevauche);
            Assert.Contains("Tâche privée, du collaborateur Dupond Denis du 04/03/2030 10:00 au 04/03/2030 11:00", conflit);
            // 11:00-12:00 only touches the end of the 10:00-11:00 task, so it is not counted as an
            // overlap.
            Assert.Equal("", new BRIDATOTablePlanning_collab(p.Cnx).VerifierChevauchementTache(Tache(p, "20300304", "1100", "20300304", "1200", BRIDATOEnumPlanningPeriode.Personnalise, "DUP")));
            p.Quit();
        }

        [Fact]
        public void Horaires_jours_feries_et_duree_travaillee()
        {
            ProxyCnx p = Ouvrir("horaires");
            BRIDATOEnrCollab admin = new BRIDATOTableCollab(p.Cnx).RecupererCollaborateur("ADMIN");

            BRIDATOTableJours_feries feries = new BRIDATOTableJours_feries(p.Cnx);
            // The holiday with an empty company code applies to CAB, and the one coded AUTRE
            // applies only to AUTRE.
            Assert.True(feries.EstUnJourFerie(new DateTime(2030, 5, 1), "CAB"));
            Assert.False(feries.EstUnJourFerie(new DateTime(2030, 5, 8), "CAB"));
            Assert.True(feries.EstUnJourFerie(new DateTime(2030, 5, 8), "AUTRE"));
            // The one-week range holds only the holiday on the 1st, since the other falls on the
            // 8th.
            Assert.Single(feries.RecupererJoursFeries(new DateTime(2030, 5, 1), new DateTime(2030, 5, 7)));

            BRIDATOTableHoraire_jour horaires = new BRIDATOTableHoraire_jour(p.Cnx);
            // A Monday gives H35's 7 hours and a Saturday gives 0.
            Assert.Equal(7, horaires.RecupererNbHeuresJour(admin, new DateTime(2030, 3, 4)));
            Assert.Equal(0, horaires.RecupererNbHeuresJour(admin, new DateTime(2030, 3, 9)));
            var periode = horaires.RecupererPeriodesHoraires(new[] { admin }).Single();
            Assert.Equal(new DateTime(2020, 1, 1), periode.DateApplication);
            // Journees is indexed by weekday; entry 4 ends its morning at 12:00.
            Assert.Equal(new TimeSpan(12, 0, 0), periode.Journees[4].HeureMatinFin);

            // du mardi 30 avril 10h au jeudi 2 mai 11h : 6 h le 30, le 1er mai férié, 2 h le 2
            BRIDATOTablePlan_theo theo = new BRIDATOTablePlan_theo(p.Cnx);
            // The holidays and schedules for the range are loaded before the duration is computed.
            theo.InitialiserJoursFeries(new DateTime(2030, 4, 30), new DateTime(2030, 5, 2));
            theo.InitialiserHoraires(new DateTime(2030, 5, 2), new[] { admin });
            // The 30th from 10:00 counts 10:00-12:00 and 14:00-18:00, which is 6 hours; the 1st
            // counts 0 as a holiday; the 2nd from 9:00 to 11:00 counts 2 hours; so 8 in all.
            Assert.Equal(8, theo.CalculerDureeTravaillee("H35", "CAB", new DateTime(2030, 4, 30, 10, 0, 0), new DateTime(2030, 5, 2, 11, 0, 0)), 3);
            Assert.Equal("Fête du travail", theo.RecupererLibelleJourFerie(new DateTime(2030, 5, 1), "CAB"));
            // On a holiday the morning start time is zero.
            Assert.Equal(TimeSpan.Zero, theo.RecupererHeure(BRIDATOEnumPlanningTypeHeure.DebutAM, "H35", new DateTime(2030, 5, 1), "CAB"));
            Assert.Equal(new TimeSpan(14, 0, 0), theo.RecupererHeure(BRIDATOEnumPlanningTypeHeure.DebutPM, "H35", new DateTime(2030, 5, 2), "CAB"));
            // sans horaire : 8h-12h / 14h-18h
            Assert.Equal(new TimeSpan(8, 0, 0), theo.RecupererHeure(BRIDATOEnumPlanningTypeHeure.DebutAM, "AUCUN", new DateTime(2030, 5, 2), "CAB"));
            p.Quit();
        }

        // ---------------------------------------------------------------- compteurs, masques, verrous

        [Fact]
        public void Masques_compteurs_par_cle_et_chrono_GED()
        {
            ProxyCnx p = Ouvrir("masques");
            // In the mask, quoted text is copied as is, AA/MM/CC give year, month and
            // collaborator, and the run of 9s sets the zero-padded width of the number.
            BRIDATOTableMasque masques = new BRIDATOTableMasque(p.Cnx);
            // compteur par mois et par collaborateur : "F" AAMM - CC - 9999
            long id = masques.CreerMasque("\"F\"@AAMMCC@-9999");
            DateTime mars = new DateTime(2030, 3, 4), avril = new DateTime(2030, 4, 1);

            // Each counter is kept per key, built from the date and collaborator parts: March for
            // ADMIN goes 0001, then 0002; April starts again at 0001; DUP has its own counter.
            Assert.Equal("F3003ADMIN-0001", masques.RecupererMasqueSuivant(id, mars, "ADMIN"));
            Assert.Equal("F3003ADMIN-0002", masques.RecupererMasqueSuivant(id, mars, "ADMIN"));
            Assert.Equal("F3004ADMIN-0001", masques.RecupererMasqueSuivant(id, avril, "ADMIN"));
            Assert.Equal("F3003DUP-0001", masques.RecupererMasqueSuivant(id, mars, "DUP"));
            // An unknown mask id returns an empty string instead of throwing.
            Assert.Equal("", masques.RecupererMasqueSuivant(id + 100, mars, "ADMIN"));

            // on ne rend que le dernier numéro donné
            Assert.False(masques.LibererMasque(id, mars, "ADMIN", 1));
            Assert.True(masques.LibererMasque(id, mars, "ADMIN", 2));
            // Releasing number 2 moves the counter for key "3003ADMIN" back to 1.
            Assert.Equal(1, new BRIDATOTableCompteur_masque(p.Cnx).RecupererCompteurEnCours(id, "3003ADMIN"));
            // ResoudreMasque only formats the given number, 42 padded to five digits, and leaves
            // the stored counters alone.
            Assert.Equal("2030-03/ADMIN 00042", masques.ResoudreMasque("AAAA-MM/CC 99999", mars, "ADMIN", 42));

            // le chrono GED saute les numéros déjà portés par un document
            long chrono = masques.CreerMasque("@AAAA@9");
            // Two documents already carry the chrono texts for year 2030 numbers 1 and 2.
            Serveur.Executer(p.Cnx.database, $"INSERT INTO CHRONO_GED (CHRONOGED_CODE, MSK_ID, CHRONOGED_LIBELLE) VALUES ('FACT', {chrono}, 'Factures')",
                "INSERT INTO DOCUMENT (DOC_ID, DOC_NOM, CHRONOGED_CODE, DOC_CHRONO) VALUES (1, 'a', 'FACT', '20301'), (2, 'b', 'FACT', '20302')");
            BRIDATOTableChrono_ged chronos = new BRIDATOTableChrono_ged(p.Cnx);
            // Incrementing skips the numbers 1 and 2 already in use, so the counter for key "2030"
            // ends at 3.
            Assert.True(chronos.IncrementerCompteur("FACT", mars, "ADMIN"));
            Assert.Equal(3, new BRIDATOTableCompteur_masque(p.Cnx).RecupererCompteurEnCours(chrono, "2030"));
            // 3 is the last number given, so it can be released.
            Assert.True(chronos.LibererCompteur("FACT", mars, "ADMIN", 3));
            // An unknown chrono code returns false.
            Assert.False(chronos.IncrementerCompteur("INCONNU", mars, "ADMIN"));
            p.Quit();
        }

        [Fact]
        public void Sequences_getAzUUID_et_verrou_nomme_des_licences()
        {
            // A single licence row with key 40.
            ProxyCnx p = Ouvrir("verrous", "INSERT INTO LICENCE_AFFECTATION (LICAFF_ID, ADR_ID, LICAFF_I_OPTION) VALUES (40, 1, 1)");
            BRIDATOTableLicence_affectation licences = new BRIDATOTableLicence_affectation(p.Cnx);
            // la séquence de la table part de sa plus grande clé ; une séquence nommée est propre
            long premier = licences.getAzUUID();
            // The highest key is 40, so the first value is 41.
            Assert.Equal(41, premier);
            // Asking for 2 values moves the sequence on by two, to 42 and 43, and returns 43.
            Assert.Equal(43, licences.getAzUUID(null, 2));
            Assert.Equal(1, licences.getAzUUID("MA_SEQUENCE"));
            // A named sequence starts at 1 and is shared between tables; the name matches
            // regardless of case, so the second call returns 2.
            Assert.Equal(2, new BRIDATOTablePlanning(p.Cnx).getAzUUID("ma_sequence"));

            // A second connection to the same database gives a second session, which competes for
            // the same named lock.
            ProxyCnx autre = new ProxyCnx();
            Assert.True(autre.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, p.Cnx.database), autre.errDernierMessageErreur);
            BRIDATOTableLicence_affectation licencesAutre = new BRIDATOTableLicence_affectation(autre.Cnx);

            // While nobody holds the lock, checking it returns true.
            Assert.True(licences.VerifierLockBlocageJeton());
            Assert.True(licences.RecupererLockBlocageJeton());
            // pris par la première session : l'autre ne l'obtient pas
            Assert.False(licencesAutre.VerifierLockBlocageJeton());
            Assert.False(licencesAutre.RecupererLockBlocageJeton());
            // A session that does not hold the lock cannot release it.
            Assert.False(licencesAutre.LibererLockBlocageJeton());
            Assert.True(licences.LibererLockBlocageJeton());
            // Once the first session releases it, the other session can take it.
            Assert.True(licencesAutre.RecupererLockBlocageJeton());
            Assert.True(licencesAutre.LibererLockBlocageJeton());
            // libérer un verrou qui n'existe pas rend false
            Assert.False(licences.LibererLockBlocageJeton());
            autre.Quit();
            p.Quit();
        }

        // ---------------------------------------------------------------- J13 petits calculs des modèles

        [Fact]
        public void J13_correspondants_groupes_et_chiffres_cles()
        {
            BRIDATOEnrCorresp dupont = new BRIDATOEnrCorresp { idId = 1 };
            BRIDATOEnrAdresse dossier = new BRIDATOEnrAdresse { idId = 10, sCode = "D10", sNom = "Dossier dix" };
            BRIDATOEnrFonction gerant = new BRIDATOEnrFonction { sCode = "GER", sLibelle = "Gérant" };
            BRIDATOEnrAdr_cor[] liens =
            {
                new BRIDATOEnrAdr_cor { oCorresp = dupont, oAdresse = dossier, iType = 1, oFonction = gerant },
                new BRIDATOEnrAdr_cor { oCorresp = dupont, oAdresse = dossier, iType = 0, sCol = "ADMIN", sAdrCorFoncLibelle = "Associé" },
                new BRIDATOEnrAdr_cor { oCorresp = dupont, oAdresse = dossier, iType = 0, sCol = "DUP" },
                new BRIDATOEnrAdr_cor { oCorresp = dupont, oAdresse = new BRIDATOEnrAdresse { idId = 11 }, iType = 2 },
                new BRIDATOEnrAdr_cor { oCorresp = null, oAdresse = dossier, iType = 1 },
            };

            // The links are grouped for collaborator ADMIN; the result has one group for dossier
            // 10 and one other group.
            BRIDATOModeleCorrespondant[] groupes = BRIDATOModeleCorrespondant.RecupererCorrespondants(liens, "ADMIN");

            Assert.Equal(2, groupes.Length);
            BRIDATOModeleCorrespondant d10 = groupes.Single(g => g.IdDossier == 10);
            // The function code comes from the type-1 link, while the label comes from ADMIN's
            // type-0 link; DUP's link does not supply it.
            Assert.Equal(("GER", "Associé"), d10.Fonction);
            // The role list holds 1 then 0, each once, although two links have type 0.
            Assert.Equal(new[] { 1, 0 }, d10.Roles.Select(r => (int)r));
            Assert.Equal("D10", d10.CodeDossier);

            BRIDATOChiffreAffairesDetails ca = new BRIDATOChiffreAffairesDetails { ChiffreAffairesN = 3600, ChiffreAffairesNM1 = 0 };
            // 900 of 3600 is 25 %; expressed in days the result is 90.
            Assert.Equal(25, ca.GetPartDansCA(900, true));
            Assert.Equal(90, ca.GetPartDansCAEnJour(900, true));
            // With false the result is 0, where the previous-year figure is 0.
            Assert.Equal(0, ca.GetPartDansCA(900, false));
            Ecart ecart = new Ecart(80, -100);
            // With 80 and -100 both fields are 180, which is 80 - (-100).
            Assert.Equal((180f, 180f), (ecart.EnEuros, ecart.EnPourcentage));
        }
    }
}
