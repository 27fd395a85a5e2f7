/*
 * Runs ProxyGed end to end against a new client database, calling it as the host does. Most tests
 * seed the fixture through Ouvrir, choose record 10 through the same fields the host fills in,
 * load a tree and then check branch labels, counts, paths, types and current-item fields. When a
 * list is passed in, the tree callbacks are recorded as short strings, so a test can check which
 * branches were cleared, added, relabelled, removed or selected. G8/G9 work on views without
 * choosing a record, G14 uses only static helpers, and the last test only checks the error
 * reporting of the online sharing call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Gestion.GED.Filtre;
using ProxyWdl;
using ProxyWdl.ArbreWindev;
using Xunit;

namespace BRIDATO.Tests.Ged
{
    /// <summary>
    /// Jobs G1-G9 et G14 de ProxyGed, comme l'hôte les appelle, sur une base client fraîche.
    /// Dossier 10 (genre CLI) ; plans 1 Comptabilité > 2 Factures ; 3 Juridique (genre FOU) ; 4 propre au dossier 10.
    /// Documents du dossier 10 : 1 et 2 dans Factures, 3 dans Comptabilité, 4 dans Juridique (hors genre : perdu).
    /// </summary>
    public class ProxyGedTests
    {
        /// <summary>
        /// Overload for tests that never need the generated database name again.
        /// </summary>
        private static ProxyGed Ouvrir(string suffixe, List<string> evenements = null) => Ouvrir(suffixe, out _, evenements);

        /// <summary>
        /// Creates the database, inserts the fixture and returns a connected ProxyGed. The name
        /// comes back through nom so that a test such as G6 can add or change rows later.
        /// </summary>
        private static ProxyGed Ouvrir(string suffixe, out string nom, List<string> evenements = null)
        {
            // The name returned here is the one every later statement and the ProxyGed constructor
            // use, not the bare prefix.
            nom = Serveur.NouvelleBaseClient("bridato_test_pged_" + suffixe);
            // ARBOGED_ID_PARENT 0 marks a root plan (plan 2 has parent 1), and ADR_ID 0 marks a
            // plan shared by all records, while plan 4 carries ADR_ID 10. DOC_CRIT gives document
            // 1 the value ACHAT and document 2 the value VENTE; document 3 gets no criterion row.
            // Both AZ_SEQUENCE counters start at 4, the highest seeded id.
            Serveur.Executer(nom,
                "INSERT INTO GENRE (GENRE_CODE, GENRE_LIBELLE) VALUES ('CLI', 'Client'), ('FOU', 'Fournisseur')",
                "INSERT INTO COLLAB (COL_CODE, COL_NOM) VALUES ('ADMIN', 'Administrateur')",
                "INSERT INTO ADRESSE (ADR_ID, ADR_CODE, ADR_NOM, GENRE_CODE) VALUES (10, 'DUPONT', 'Dupont SARL', 'CLI')",
                "INSERT INTO ARBOGED (ARBOGED_ID, ARBOGED_ID_PARENT, ADR_ID, ARBOGED_LIBELLE, ARBOGED_B_DIFFUSABLE, GENRE_CODE, ARBOGED_I_SYSTEME, ARBOGED_I_SELEXERCICE) VALUES " +
                "(1, 0, 0, 'Comptabilité', 1, '', 0, 0), (2, 1, 0, 'Factures', 0, '', 0, 0), (3, 0, 0, 'Juridique', 0, 'FOU', 0, 0), (4, 0, 10, 'Notes du dossier', 0, '', 0, 0)",
                "INSERT INTO DOCUMENT (DOC_ID, DOC_NOM, DOC_TYPE, DOC_DATE_CREAT, DOC_B_DIFFUSABLE, COL_CODE) VALUES " +
                "(1, 'facture janvier', 'pdf', '202401150930', 1, 'ADMIN'), (2, 'facture fevrier', 'pdf', '202402100800', 0, 'ADMIN'), " +
                "(3, 'grand livre', 'xlsx', '202312311200', 1, 'ADMIN'), (4, 'statuts', 'pdf', '202201010000', 0, 'ADMIN')",
                "INSERT INTO DOC_ARBO_ADR (DAA_ID, ADR_ID, ARBOGED_ID, DOCBLOB_ID, EXO_CODE, DAA_ID_VERSIONNING, DOC_ID) VALUES " +
                "(1, 10, 2, 1, '2024', 0, 1), (2, 10, 2, 2, '2024', 0, 2), (3, 10, 1, 3, '2023', 0, 3), (4, 10, 3, 4, '', 0, 4)",
                "INSERT INTO CRITGED (CRITGED_CODE, CRITGED_LIBELLE, CRITGED_I_MODE) VALUES ('NATURE', 'Nature', 2)",
                "INSERT INTO DOC_CRIT (DAA_ID, CRITGED_CODE, DOC_CRIT_VALEUR) VALUES (1, 'NATURE', 'ACHAT'), (2, 'NATURE', 'VENTE')",
                "INSERT INTO AZ_SEQUENCE (SEQ_NOM, SEQ_VALEUR) VALUES ('DOC_ARBO_ADR', 4), ('DOCUMENT', 4)");
            // A bad login makes this constructor throw, which G1 checks.
            ProxyGed g = new ProxyGed(Serveur.User, Serveur.Pass, Serveur.Hote, nom);
            // Handlers are attached only when the test supplies a list, so the other tests run
            // with no subscribers.
            if (evenements != null)
            {
                // Encoding checked verbatim by the tests: "raz" for a full redraw, "+id:label" for
                // an added branch, "~id:label" for a relabelled one, "-id" for a removed one and
                // "*id" for a selection.
                g.arbreWindev.evtAfficheArbre += () => evenements.Add("raz");
                g.arbreWindev.evtAjouteBranche += b => evenements.Add("+" + b.id + ":" + b.sLibelle);
                g.arbreWindev.evtModifieBranche += (id, l) => evenements.Add("~" + id + ":" + l);
                g.arbreWindev.evtSupprimeBranche += id => evenements.Add("-" + id);
                g.arbreWindev.evtSelectBranche += id => evenements.Add("*" + id);
            }
            return g;
        }

        /// <summary>
        /// SetAdrid is called only after the id, name and genre of the current record are in place.
        /// </summary>
        private static void ChoisirDossier(ProxyGed g, long adrId)
        {
            // l'hôte pose l'enregistrement du dossier choisi
            g.adresseencours.idId = adrId;
            g.adresseencours.sNom = "Dupont SARL";
            // Genre CLI matters: plan 3 is restricted to FOU, so document 4, filed there, ends up
            // among the lost documents in G3.
            g.adresseencours.oGenre.sCode = "CLI";
            g.SetAdrid();
        }

        /// <summary>
        /// Single throws when no branch, or more than one, carries the label. Labels include the
        /// document count (for example "Factures (2)"), so callers must give that exact text.
        /// </summary>
        private static BRIDATOArbreWindev.BRIDATOBrancheArbre Branche(ProxyGed g, string libelle)
        {
            return g.arbreWindev.branches.Single(b => b.sLibelle == libelle);
        }

        [Fact]
        public void G1_session_GED_sur_un_dossier()
        {
            // Assert.Throws requires exactly Exception, not a subclass, for a bad password on a
            // database that does not exist.
            Assert.Throws<Exception>(() => new ProxyGed(Serveur.User, "mauvais", Serveur.Hote, "bridato_test_pged_absente"));
            ProxyGed g = Ouvrir("g1");
            // A freshly opened session already has a specific filter, and paramCrit refers to the
            // very same paramPDC instance.
            Assert.NotNull(g.paramPDC.filtreGed.filtreSpecifique);
            Assert.Same(g.paramPDC, g.paramCrit.paramGed);
            ChoisirDossier(g, 10);
            // The root label is the record name; Trim removes any padding around it.
            Assert.Equal("Dupont SARL", g.getListeDossier().sLibelle.Trim());
        }

        [Fact]
        public void G2_filtre_libelle_SQL_et_serialisation()
        {
            ProxyGed g = Ouvrir("g2");
            Assert.Equal("Aucun filtre", g.getLibelleFiltreDocument());
            // Each filter field that is set adds one "key=value," segment, so a single field
            // leaves a trailing comma.
            g.paramPDC.filtreGed.sExoCode = "2024";
            Assert.Equal("Exercice=2024,", g.getLibelleFiltreDocument());
            // The plan criterion filter must exist before its table is cleared and filled. Two
            // values of the same code are then joined with OU.
            g.paramPDC.filtreGed.filtrePlanDeClassement = new BRIDATOGedFiltreCriterePlanDeClassement();
            g.DeleteTableauArboCrit();
            g.AjouteArboCrit(new BRIDATOGedFiltreCriterePlanDeClassement.Critere { sCode = "NATURE", sValeur = "ACHAT" });
            g.AjouteArboCrit(new BRIDATOGedFiltreCriterePlanDeClassement.Critere { sCode = "NATURE", sValeur = "VENTE" });
            Assert.Equal("NATURE=ACHAT OU NATURE=VENTE", g.getLibelleFiltreArbo());
            // le plan 1 avec ses sous-plans : 1 et 2 lus en base
            BRIDATOGedFiltrePlanDeClassement pdc = new BRIDATOGedFiltrePlanDeClassement();
            pdc.ajouteArbogedId(1, true);
            string sql = g.getConditionSQLFiltreArbo(pdc);
            Assert.Contains("DOC_ARBO_ADR.ARBOGED_ID", sql);
            // These single-digit checks only hold because the generated fragment contains no other
            // 3.
            Assert.Contains("1", sql); Assert.Contains("2", sql); Assert.DoesNotContain("3", sql);
            // The document criterion filter is replaced and cleared before the single NATURE=ACHAT
            // condition is added.
            g.paramPDC.filtreGed.filtreAvance.filtreCritere = new BRIDATOGedFiltreCritere();
            g.DeleteTableauDocCrit();
            g.AjouteDocCrit(new BRIDATOGedFiltreCritere.BRIDATOGedConditionCritere("NATURE", new[] { "ACHAT" }));
            // A Serialize then DeSerialize round trip must keep both the exercise and the nested
            // criterion value.
            BRIDATOGedFiltre relu = ProxyGed.DeSerialize(ProxyGed.Serialize(g.paramPDC.filtreGed));
            Assert.Equal("2024", relu.sExoCode);
            Assert.Equal("ACHAT", Assert.Single(relu.filtreAvance.filtreCritere.criteres).valeurs.Single());
        }

        [Fact]
        public void G3_arbre_du_dossier_avec_documents_et_documents_perdus()
        {
            List<string> ev = new List<string>();
            ProxyGed g = Ouvrir("g3", ev);
            ChoisirDossier(g, 10);
            // Set before getListeDossier so that the documents are loaded as leaves under their
            // plans.
            g.paramPDC.bAvecDocuments = true;
            BRIDATOGedRacine racine = g.getListeDossier();
            // Loading starts with a full redraw before any branch is added.
            Assert.Equal("raz", ev[0]);
            // The root branch always has id "1" in this tree.
            Assert.Equal("1", g.arbreWindev.branches[0].id);
            BRIDATOArbreWindev.BRIDATOBrancheArbre factures = Branche(g, "Factures (2)");
            // Counts are per plan: Comptabilité shows (1) for its own document 3, while Factures
            // shows (2) for documents 1 and 2.
            Assert.EndsWith("\\Comptabilité (1)\\Factures (2)", factures.sCheminBranche);
            // Both sides are sorted because this test does not fix the load order.
            Assert.Equal(new[] { "facture fevrier", "facture janvier" }.OrderBy(x => x), g.arbreWindev.trouveBranchesFils(factures.id).Select(b => b.sLibelle).OrderBy(x => x));
            // statuts est rangé dans Juridique (genre FOU) : branche des documents perdus sous la racine
            Assert.Equal(1, racine.iNbDocumentsPerdus);
            // The lost-documents branch is found by its type rather than its label, and it hangs
            // from the root "1".
            BRIDATOArbreWindev.BRIDATOBrancheArbre perdus = g.arbreWindev.branches.Single(b => b.iType == ProxyGed._TYPE_DOCLOST);
            Assert.Equal("1", perdus.idParent);
            Assert.Equal("statuts", g.arbreWindev.trouveBranchesFils(perdus.id).Single().sLibelle);
            // 3 documents in the tree plus 1 lost document gives the 4 seeded documents.
            Assert.Equal(4, g.getNbdoc() + racine.iNbDocumentsPerdus);
            // After Trie, "facture janvier" comes before "facture fevrier", which is the reverse
            // of alphabetical order, so the sort key is not the label.
            g.Trie();
            Assert.Equal(new[] { "facture janvier", "facture fevrier" }, g.arbreWindev.trouveBranchesFils(Branche(g, "Factures (2)").id).Select(b => b.sLibelle));
        }

        [Fact]
        public void G3_arbre_par_critere_et_a_plat()
        {
            ProxyGed g = Ouvrir("g3c");
            ChoisirDossier(g, 10);
            g.paramPDC.bAvecDocuments = true;
            // In the flat listing, the three filed documents hang directly from the root with no
            // plan branches in between.
            g.getListeDossieraPlat();
            Assert.Equal(3, g.arbreWindev.branches.Count(b => b.iType == ProxyGed._TYPE_DOCARBO && b.idParent == "1"));
            // Only the requested DOC_ARBO_ADR ids come back; their order is not asserted.
            BRIDATOEnrDoc_arbo_adr[] docs = g.getListeVueEcriture(new long[] { 1, 3 }).documents;
            Assert.Equal(new long[] { 1, 3 }, docs.Select(d => d.idId).OrderBy(x => x));
            // The criterion tree replaces the plan tree, and its first branch has the
            // criterion-plan type.
            BRIDATOGedPlanDeClassementCritere crit = g.getListeDossierCrit();
            Assert.NotNull(crit);
            Assert.Equal(ProxyGed._TYPE_PDCCRITERE, g.arbreWindev.branches[0].iType);
        }

        [Fact]
        public void G4_plan_complet_par_genre()
        {
            ProxyGed g = Ouvrir("g4");
            // The FOU tree includes Juridique but not plan 4, which belongs to record 10.
            g.getListeDossierGenre("FOU");
            string[] libelles = g.arbreWindev.branches.Select(b => b.sLibelle).ToArray();
            Assert.Contains(libelles, l => l.StartsWith("Juridique"));
            Assert.DoesNotContain(libelles, l => l.StartsWith("Notes du dossier"));
            // For CLI, the plan restricted to FOU is left out.
            g.getListeDossierGenreSansDoc("CLI");
            Assert.DoesNotContain(g.arbreWindev.branches, b => b.sLibelle.StartsWith("Juridique"));
            // Loading plan 1 on its own returns that plan and leaves exactly two branches:
            // Comptabilité and Factures.
            BRIDATOEnrArboged sousArbre = g.getListeDossierComplet(1, "CLI");
            Assert.Equal("Comptabilité", sousArbre.sLibelle);
            Assert.Equal(2, g.arbreWindev.branches.Length);
            // This variant adds the plans that belong to individual records, so plan 4 appears.
            g.getListeDossierCompletavecPdcPropresAuxDossiers();
            Assert.Contains(g.arbreWindev.branches, b => b.sLibelle.StartsWith("Notes du dossier"));
            // un plan chargé sans ses documents n'en liste aucun
            g.paramPDC.bAvecDocuments = true;
            Assert.Empty(g.getListeDocuments());
        }

        [Fact]
        public void G5_documents_et_comptes_d_une_branche()
        {
            ProxyGed g = Ouvrir("g5");
            ChoisirDossier(g, 10);
            // The tree is built without document leaves; the counts below are read regardless.
            g.paramPDC.bAvecDocuments = false;
            g.getListeDossier();
            // getNbdocPDC counts sub-plans too: Factures gives 2, and Comptabilité gives 3 (its
            // own document 3 plus the 2 in Factures), although its label shows (1).
            Assert.Equal(2, g.getNbdocPDC((BRIDATOEnrArboged)Branche(g, "Factures (2)").data));
            Assert.Equal(3, g.getNbdocPDC((BRIDATOEnrArboged)Branche(g, "Comptabilité (1)").data));
            BRIDATOEnrDoc_arbo_adr[] factures = g.getListeDocumentsBranche(Branche(g, "Factures (2)").id);
            Assert.Equal(new long[] { 1, 2 }, factures.Select(d => d.idId).OrderBy(x => x));
            // Each returned document carries the plan it is filed in.
            Assert.All(factures, d => Assert.Equal("Factures", d.oArboged.sLibelle));
            // sans documents chargés dans l'arbre : tous les documents du dossier, perdus compris
            Assert.Equal(4, g.getListeDocuments().Length);
            BRIDATOEnrDoc_arbo_adr grandLivre = g.getListeDocuments().Single(d => d.idId == 3);
            // Document 3 has no DOC_CRIT row, yet getcriteres still returns an entry for it, with
            // the value fixed here.
            Assert.Equal("AZURNON", g.getcriteres(grandLivre)[0].sValeur);
            // limité aux n plus récents, dans l'ordre du filtre
            g.paramPDC.filtreGed.nbDoc = 1;
            Assert.Equal(2, Assert.Single(g.getListeDocuments()).idId);
        }

        [Fact]
        public void G6_arbre_tenu_a_jour_apres_ajout_et_suppression()
        {
            List<string> ev = new List<string>();
            // The database name is kept so that rows can be added after the tree is loaded.
            ProxyGed g = Ouvrir("g6", out string nom, ev);
            ChoisirDossier(g, 10);
            g.paramPDC.bAvecDocuments = true;
            g.getListeDossier();
            // un document arrive dans Comptabilité
            Serveur.Executer(nom, "INSERT INTO DOCUMENT (DOC_ID, DOC_NOM, DOC_TYPE, DOC_DATE_CREAT, COL_CODE) VALUES (9, 'note', 'txt', '202405010000', 'ADMIN')",
                "INSERT INTO DOC_ARBO_ADR (DAA_ID, ADR_ID, ARBOGED_ID, DOCBLOB_ID, DAA_ID_VERSIONNING, DOC_ID) VALUES (9, 10, 1, 9, 0, 9)");
            // Cleared so that only the events raised by AjouteDocument are checked.
            ev.Clear();
            // Returns true when the document's plan is in the tree, and doccree then holds the new
            // document.
            Assert.True(g.AjouteDocument(9));
            Assert.Equal(9, g.doccree.idId);
            // The plan label goes from (1) to (2). Both a relabel event for the plan and an add
            // event for the leaf are expected.
            BRIDATOArbreWindev.BRIDATOBrancheArbre compta = Branche(g, "Comptabilité (2)");
            BRIDATOArbreWindev.BRIDATOBrancheArbre note = g.arbreWindev.trouveBranchesFils(compta.id).Single(b => b.sLibelle == "note");
            Assert.Contains("~" + compta.id + ":Comptabilité (2)", ev);
            Assert.Contains("+" + note.id + ":note", ev);
            // un document rangé dans un plan absent de l'arbre n'y est pas ajouté
            Serveur.Executer(nom, "INSERT INTO DOCUMENT (DOC_ID, DOC_NOM, DOC_TYPE, DOC_DATE_CREAT, COL_CODE) VALUES (8, 'memo', 'txt', '202405010000', 'ADMIN')",
                "INSERT INTO DOC_ARBO_ADR (DAA_ID, ADR_ID, ARBOGED_ID, DOCBLOB_ID, DAA_ID_VERSIONNING, DOC_ID) VALUES (8, 10, 4, 8, 0, 8)");
            // Document 8 is filed in plan 4, and AjouteDocument reports false for it.
            Assert.False(g.AjouteDocument(8));
            // suppression : le document quitte l'arbre et le compte du plan baisse
            Serveur.Executer(nom, "DELETE FROM DOC_ARBO_ADR WHERE DAA_ID = 9");
            ev.Clear();
            g.SupprimeDocument(9);
            Assert.Null(g.arbreWindev.trouveBranche(note.id));
            Assert.Contains("-" + note.id, ev);
            Assert.Contains("~" + compta.id + ":Comptabilité (1)", ev);
            // renommage d'un document relu en base
            Serveur.Executer(nom, "UPDATE DOCUMENT SET DOC_NOM = 'facture janvier 2024' WHERE DOC_ID = 1");
            // RenommeDocument takes the new name from the database, so the UPDATE has to come
            // first.
            g.RenommeDocument(1);
            Assert.Contains(g.arbreWindev.branches, b => b.sLibelle == "facture janvier 2024");
        }

        [Fact]
        public void G7_navigation_et_selection()
        {
            List<string> ev = new List<string>();
            ProxyGed g = Ouvrir("g7", ev);
            ChoisirDossier(g, 10);
            g.paramPDC.bAvecDocuments = true;
            g.getListeDossier();
            BRIDATOArbreWindev.BRIDATOBrancheArbre factures = Branche(g, "Factures (2)");
            // getfromIndex returns the branch type and makes the branch current, so
            // getArbogedIndex then gives plan 2.
            Assert.Equal(ProxyGed._TYPE_ARBOGED, g.getfromIndex(factures.id));
            Assert.Equal(2, g.getArbogedIndex().idId);
            // Finds the leaf of DOC_ARBO_ADR 1 under Factures. Selecting that leaf sets the
            // current document and also the current plan to 2.
            string idDoc = g.recupIDfromdaaid(1, factures.id);
            Assert.Equal(ProxyGed._TYPE_DOCARBO, g.getfromIndex(idDoc));
            Assert.Equal(1, g.getDocumentIndex().idId);
            Assert.Equal(2, g.arbogedencours.idId);
            Assert.Equal(factures.id, g.GetParentfromfeuille(idDoc));
            ev.Clear();
            // Plan 2 with DOC_ARBO_ADR 1 must raise exactly one selection event, for that leaf,
            // and update brancheencours.
            g.SelectionneDocument(2, 1);
            Assert.Equal(new[] { "*" + idDoc }, ev);
            Assert.Equal(idDoc, g.brancheencours.id);
            Assert.EndsWith("Factures (2)\\facture janvier", g.GetCheminArbre(2, 1));
            // une branche parente d'un autre plan est écartée : la branche du plan demandé est rendue
            Assert.EndsWith("\\Factures (2)", g.GetCheminArbre(2, 0, Branche(g, "Comptabilité (1)").id));
            // The backslash path is resolved one segment at a time for record 10. The record's own
            // plan is found by name, and a missing segment gives 0.
            Assert.Equal(2, g.getArbogedIdFromLibelle("Comptabilité\\Factures", 10));
            Assert.Equal(4, g.getArbogedIdFromLibelle("Notes du dossier", 10));
            Assert.Equal(0, g.getArbogedIdFromLibelle("Comptabilité\\Absent", 10));
            // An unknown branch id is reported with false.
            Assert.False(g.SelectBranche("999"));
        }

        [Fact]
        public void G8_G9_vues_iGed()
        {
            ProxyGed g = Ouvrir("g89");
            // A new view gets a positive id, and each management call below reports success with
            // true.
            long vue = g.creerVue("Vue client");
            Assert.True(vue > 0);
            long compta = g.creePlanDeClassementiGed("Compta", vue);
            long autre = g.creePlanDeClassementiGed("Autre", vue);
            Assert.True(g.renommePlanDeClassementiGed(autre, "Divers"));
            Assert.True(g.affectePlanDeClassementiGed(vue, compta, 1, true));
            Assert.True(g.affecteGenresVue(vue, new[] { "CLI" }));
            // The view's plan lists both child plans. Its tree uses the view type, including the
            // root "1".
            BRIDATOGedRacine plan = g.getPlanDeClassementVueiGed(vue);
            Assert.Equal(new[] { "Compta", "Divers" }, plan.fils.Select(f => f.sLibelle).OrderBy(x => x));
            Assert.Equal(ProxyGed._TYPE_IGED, g.arbreWindev.branches[0].iType);
            Assert.Equal(ProxyGed._TYPE_IGED, g.getfromIndex("1"));
            BRIDATOGedRacine dossier = g.getPlanDeClassementDossieriGed(10);
            // Since vue is positive, record 10, whose genre CLI was assigned to the view, must get
            // the view's name as its label.
            Assert.Equal(vue > 0 ? "Vue client" : "", dossier.sLibelle);
            Assert.True(g.supprimerAffectationPlanDeClassementiGed(compta, 1));
            // Removing the same assignment a second time finds nothing and returns false.
            Assert.False(g.supprimerAffectationPlanDeClassementiGed(compta, 1));
            Assert.True(g.supprimePlanDeClassementiGed(autre));
            // After Divers is deleted, only Compta remains in the view.
            Assert.Single(g.getPlanDeClassementVueiGed(vue).fils);
            Assert.True(g.supprimeVue(vue));
            // A deleted view yields null.
            Assert.Null(g.getPlanDeClassementVueiGed(vue));
            // An automatic view built from genre CLI picks up the seeded plan Comptabilité.
            long auto = g.creerVueAutomatique("Auto", "CLI");
            Assert.Contains("Comptabilité", g.getPlanDeClassementVueiGed(auto).fils.Select(f => f.sLibelle));
        }

        [Fact]
        public void G14_chiffrer_puis_dechiffrer_un_blob()
        {
            // A unique folder per run keeps the three files of this test apart from other runs.
            string dossier = Path.Combine(Path.GetTempPath(), "pged_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dossier);
            string source = Path.Combine(dossier, "a.txt"), crypte = Path.Combine(dossier, "a.bin"), retour = Path.Combine(dossier, "b.txt");
            // The accented text checks that non-ASCII content survives encryption and decryption.
            File.WriteAllText(source, "contenu GED été");
            // An empty string means success; any other value is an error message.
            Assert.Equal("", ProxyGed.CrypterBlob(source, crypte));
            Assert.NotEqual(File.ReadAllBytes(source), File.ReadAllBytes(crypte));
            Assert.Equal("", ProxyGed.DecrypterBlob(crypte, retour));
            Assert.Equal("contenu GED été", File.ReadAllText(retour));
            // Decrypting a file that was never encrypted returns a non-empty message instead of
            // throwing.
            Assert.NotEqual("", ProxyGed.DecrypterBlob(source, Path.Combine(dossier, "c.txt")));
        }

        [Fact]
        public void SharePoint_non_branche_rendu_dans_le_message_d_erreur()
        {
            ProxyGed g = Ouvrir("sp");
            // The online sharing call is expected to return 0 and leave its reason in
            // errDernierMessageErreur instead of throwing.
            Assert.Equal(0, g.PartagerDocumentEnLigne(1));
            Assert.NotEqual("", g.errDernierMessageErreur);
        }
    }
}
