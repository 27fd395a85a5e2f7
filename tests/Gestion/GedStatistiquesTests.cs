/*
 * Runs the document-management layer against a database that Ouvrir builds and seeds for each
 * test. The tests cover the classification tree and its per-plan counts, adding, listing and
 * deleting documents with their criteria, public share links, filter conditions and their labels,
 * dashboard counts, per-dossier blob storage and collaborator photos. Documents applies a filter
 * to dossier 10 and returns sorted entry ids. NouveauDocument builds a minimal entry, and Fils
 * walks the tree by label. A test that needs extra rows inserts them with Serveur.Executer after
 * Ouvrir, using the same base name that Ouvrir built from its suffix.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Gestion.GED.Enum;
using BRIDATO.DiaClient.Gestion.GED.Filtre;
using BRIDATO.DiaClient.Gestion.GED.Modele;
using BRIDATO.SQL;
using BRIDATO.Util;
using ProxyWdl;
using Xunit;

namespace BRIDATO.Tests.Gestion
{
    /// <summary>
    /// Arbre et documents de la GED, liens publics (J5), condition du filtre GED (J6), tableaux de bord et blobs
    /// </summary>
    public class GedStatistiquesTests
    {
        /// <summary>
        /// Deux dossiers de genre CLI ; plans 1 Comptabilité (diffusable) > 2 Factures, 7 Bilans (exercice
        /// obligatoire) ; 3 Juridique (genre FOU), 4 propre au dossier 10, 5 propre au dossier 11, 6 système.
        /// Documents du dossier 10 : 1 et 2 dans Factures, 3 dans Comptabilité, 4 dans Juridique, 5 ancienne version.
        /// </summary>
        private static ProxyCnx Ouvrir(string suffixe)
        {
            // The base name is the fixed prefix plus the caller's suffix. Tests that later run
            // Serveur.Executer must repeat that full name. The statements run in the given order,
            // so parent rows (genres, collaborators, dossiers, plans, exercises, documents) are
            // inserted before the DOC_ARBO_ADR and DOC_CRIT rows that point to them.
            string nom = Serveur.NouvelleBaseClient("bridato_test_ged_" + suffixe);
            // The seeded data drives every expected value below. Entry 5 carries
            // DAA_ID_VERSIONNING 1, which makes it an older version. Entry 4 sits in plan 3, whose
            // genre differs from the dossier's. Entry 6 belongs to dossier 11. Document 4 is the
            // only row with an empty exercise code, and only entries 1 to 3 carry criteria. The
            // sequence counters equal the highest ids already used, so new rows receive ids above
            // 6, and new blobs receive ids above 5 in dossier 10.
            Serveur.Executer(nom,
                "INSERT INTO GENRE (GENRE_CODE, GENRE_LIBELLE) VALUES ('CLI', 'Client'), ('FOU', 'Fournisseur')",
                "INSERT INTO COLLAB (COL_CODE, COL_NOM) VALUES ('ADMIN', 'Administrateur'), ('DUP', 'Dupond')",
                "INSERT INTO ADRESSE (ADR_ID, ADR_CODE, ADR_NOM, GENRE_CODE) VALUES (10, 'DUPONT', 'Dupont SARL', 'CLI'), (11, 'MARTIN', 'Martin SA', 'CLI')",
                "INSERT INTO ARBOGED (ARBOGED_ID, ARBOGED_ID_PARENT, ADR_ID, ARBOGED_LIBELLE, ARBOGED_B_DIFFUSABLE, GENRE_CODE, ARBOGED_I_SYSTEME, ARBOGED_I_SELEXERCICE) VALUES " +
                "(1, 0, 0, 'Comptabilité', 1, '', 0, 0), (2, 1, 0, 'Factures', 0, '', 0, 0), (3, 0, 0, 'Juridique', 0, 'FOU', 0, 0), " +
                "(4, 0, 10, 'Notes du dossier', 0, '', 0, 0), (5, 0, 11, 'Autre dossier', 0, '', 0, 0), (6, 0, 0, 'Système', 0, '', 1, 0), (7, 1, 0, 'Bilans', 0, '', 0, 1)",
                "INSERT INTO EXERCICE (ADR_ID, EXO_CODE, EXO_CODE_PRECEDENT, EXO_B_COURANT) VALUES (10, '2022', '', 0), (10, '2023', '2022', 0), (10, '2024', '2023', 1)",
                "INSERT INTO DOCUMENT (DOC_ID, DOC_NOM, DOC_TYPE, DOC_DATE_CREAT, DOC_B_DIFFUSABLE, COL_CODE) VALUES " +
                "(1, 'facture janvier', 'pdf', '202401150930', 1, 'ADMIN'), (2, 'facture fevrier', 'pdf', '202402100800', 0, 'DUP'), " +
                "(3, 'grand livre', 'xlsx', '202312311200', 1, 'ADMIN'), (4, 'statuts', 'pdf', '202201010000', 0, 'ADMIN'), " +
                "(5, 'facture janvier v1', 'pdf', '202401010000', 1, 'ADMIN'), (6, 'facture martin', 'pdf', '202401200000', 1, 'ADMIN')",
                "INSERT INTO DOC_ARBO_ADR (DAA_ID, ADR_ID, ARBOGED_ID, DOCBLOB_ID, EXO_CODE, DAA_ID_VERSIONNING, DOC_ID) VALUES " +
                "(1, 10, 2, 1, '2024', 0, 1), (2, 10, 2, 2, '2024', 0, 2), (3, 10, 1, 3, '2023', 0, 3), (4, 10, 3, 4, '', 0, 4), (5, 10, 2, 5, '2024', 1, 5), (6, 11, 2, 1, '', 0, 6)",
                "INSERT INTO CRITGED (CRITGED_CODE, CRITGED_LIBELLE, CRITGED_I_MODE) VALUES ('ANNEE', 'Année', 2), ('NATURE', 'Nature', 2)",
                "INSERT INTO DOC_CRIT (DAA_ID, CRITGED_CODE, DOC_CRIT_VALEUR) VALUES (1, 'ANNEE', '2024'), (1, 'NATURE', 'ACHAT'), (2, 'ANNEE', '2024'), (2, 'NATURE', 'VENTE'), (3, 'ANNEE', '2023')",
                // les compteurs de la base suivent les lignes déjà créées
                "INSERT INTO AZ_SEQUENCE (SEQ_NOM, SEQ_VALEUR) VALUES ('DOC_ARBO_ADR', 6), ('DOCUMENT', 6), ('DOCBLOB_10', 5), ('DOCBLOB_11', 1)");
            // The connection is opened on the new base. A failed connect stops the test and
            // reports the proxy's last error message.
            ProxyCnx p = new ProxyCnx();
            Assert.True(p.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, nom), p.errDernierMessageErreur);
            return p;
        }

        /// <summary>
        /// The null-conditional returns null when the parent has no child list. SingleOrDefault
        /// returns null when no child has that label and throws when two children share it, so tree
        /// labels must be unique among siblings.
        /// </summary>
        private static BRIDATOEnrArboged Fils(BRIDATOEnrArboged parent, string libelle)
        {
            return parent.fils?.SingleOrDefault(f => f.sLibelle == libelle);
        }

        /// <summary>
        /// The dossier is always 10. Sorting the ids lets each assertion compare against a fixed
        /// array, whatever order the query returns rows in.
        /// </summary>
        private static long[] Documents(ProxyCnx p, BRIDATOGedFiltre filtre)
        {
            return new BRIDATOTableDoc_arbo_adr(p.Cnx).recupListeDocuments(10, filtre).Select(d => d.idId).OrderBy(i => i).ToArray();
        }

        /// <summary>
        /// The entry targets dossier 10 with a small PDF document record. The exercise code stays
        /// at its default unless one is given, which lets the add logic choose the dossier's
        /// current exercise.
        /// </summary>
        private static BRIDATOEnrDoc_arbo_adr NouveauDocument(long arboged, string sExoCode = null)
        {
            BRIDATOEnrDoc_arbo_adr daa = new BRIDATOEnrDoc_arbo_adr { idAdr = 10, idArboged = arboged, oDocument = new BRIDATOEnrDocument { sNom = "releve", sType = "pdf" } };
            if (sExoCode != null)
                daa.sExoCode = sExoCode;
            return daa;
        }

        [Fact]
        public void Plan_de_classement_du_dossier_arbre_et_nombres_de_documents()
        {
            ProxyCnx p = Ouvrir("arbre");
            // bAffichePlanDeClassementVide keeps plans that hold no documents, such as the
            // dossier's own notes plan. Without it, that plan disappears, as the second call below
            // shows.
            BRIDATOGedRacine racine = new BRIDATOTableArboged(p.Cnx).RecupererPlanDeClassementDossier(10, new BRIDATOGedParamPlanDeClassement { bAffichePlanDeClassementVide = true });

            // hors genre, propre à un autre dossier et système : absents ; les documents du plan hors genre sont non classés
            Assert.Equal(new[] { "Comptabilité", "Notes du dossier", "Documents non classés sur le genre cli" }, racine.fils.Select(f => f.sLibelle).ToArray());
            // Factures is reached through its parent, and the test checks that its parent link
            // points back to that same node object.
            BRIDATOEnrArboged compta = Fils(racine, "Comptabilité"), factures = Fils(compta, "Factures");
            Assert.Equal(new[] { "Bilans", "Factures" }, compta.fils.Select(f => f.sLibelle).ToArray());
            Assert.Same(compta, factures.parent);
            Assert.Equal("Comptabilité/Factures", factures.sLibelleComplet);
            // les anciennes versions et les documents de l'autre dossier ne comptent pas
            Assert.Equal(2, factures.iNbDoc);
            // Factures counts 2 (entries 1 and 2). Entry 5 is an older version and entry 6 belongs
            // to dossier 11, so neither is counted. Comptabilité counts only its own entry 3 and
            // does not add its children. The unclassified node holds entry 4, whose plan has the
            // other genre.
            Assert.Equal(1, compta.iNbDoc);
            Assert.Equal(0, Fils(racine, "Notes du dossier").iNbDoc);
            Assert.Equal(1, racine.fils.OfType<BRIDATOGedRacineDocumentsPerdus>().Single().iNbDoc);

            // avec les documents et sans les plans vides : les documents sont rangés dans leur plan
            racine = new BRIDATOTableArboged(p.Cnx).RecupererPlanDeClassementDossier(10, new BRIDATOGedParamPlanDeClassement { bAvecDocuments = true });
            // This call loads documents but omits empty plans. The notes plan and Bilans hold
            // nothing, so both are dropped and Factures is Comptabilité's only remaining child.
            compta = Fils(racine, "Comptabilité");
            Assert.Null(Fils(racine, "Notes du dossier"));
            Assert.Equal(new[] { "Factures" }, compta.fils.Select(f => f.sLibelle).ToArray());
            Assert.Equal(new long[] { 1, 2 }, Fils(compta, "Factures").documents.Select(d => d.idId).OrderBy(i => i).ToArray());
            Assert.Equal(new long[] { 4 }, racine.fils.OfType<BRIDATOGedRacineDocumentsPerdus>().Single().documents.Select(d => d.idId).ToArray());
            // recupeDocumentsFromPlanDeClassement collects entries from a node and its whole
            // subtree: 1 and 2 from Factures, 3 from Comptabilité. Adding the unclassified node's
            // entry 4 yields every current entry of dossier 10.
            Assert.Equal(new long[] { 1, 2, 3, 4 }, BRIDATOTableArboged.recupeDocumentsFromPlanDeClassement(compta).Concat(racine.fils.OfType<BRIDATOGedRacineDocumentsPerdus>().Single().documents).Select(d => d.idId).OrderBy(i => i).ToArray());
            p.Quit();
        }

        [Fact]
        public void Plan_de_classement_complet_par_genre_avec_les_archives()
        {
            ProxyCnx p = Ouvrir("complet");
            // The archive rows go into the base that Ouvrir created from the prefix plus
            // "complet". The archived entry belongs to dossier 11 and sits in plan 2.
            Serveur.Executer("bridato_test_ged_complet",
                "INSERT INTO DOCUMENT_ARCHIVE (DOC_ID, DOC_NOM, DOC_TYPE) VALUES (50, 'facture 2019', 'pdf')",
                "INSERT INTO DOC_ARBO_ADR_ARCHIVE (DAA_ID, ADR_ID, ARBOGED_ID, DOCBLOB_ID, DAA_ID_VERSIONNING, DOC_ID) VALUES (50, 11, 2, 9, 0, 50)");
            BRIDATOEnrArboged racine = new BRIDATOTableArboged(p.Cnx).recupPlanDeClassementComplet("CLI");
            // plans généraux seulement, sans le genre FOU ; Factures : documents de tous les dossiers et archive
            Assert.Equal(new[] { "Comptabilité" }, racine.fils.Where(f => f.idId > 0).Select(f => f.sLibelle).ToArray());
            // Factures counts 4 across all dossiers: entries 1, 2 and 6, plus archived entry 50.
            // Older-version entry 5 is left out.
            Assert.Equal(4, Fils(Fils(racine, "Comptabilité"), "Factures").iNbDoc);
            // With an empty genre, the genre-FOU plan Juridique appears among the root's children.
            Assert.Contains(new BRIDATOTableArboged(p.Cnx).recupPlanDeClassementComplet("").fils, f => f.sLibelle == "Juridique");
            p.Quit();
        }

        [Fact]
        public void Ajout_document_dans_un_plan_avec_criteres_puis_liste_et_comptage()
        {
            ProxyCnx p = Ouvrir("ajout");
            byte[] contenu = System.Text.Encoding.UTF8.GetBytes("%PDF-1.4 relevé de banque");
            BRIDATOEnrDoc_arbo_adr daa = NouveauDocument(2);
            // One criterion code exists in CRITGED and one does not. The unknown one must be
            // dropped when the entry is stored.
            daa.criteres = new[] {
                new BRIDATOEnrDoc_crit { oCritged = new BRIDATOEnrCritged { sCode = "ANNEE" }, sValeur = "2025" },
                new BRIDATOEnrDoc_crit { oCritged = new BRIDATOEnrCritged { sCode = "INCONNU" }, sValeur = "X" } };
            BRIDATOTableDoc_arbo_adr table = new BRIDATOTableDoc_arbo_adr(p.Cnx);
            // AjouterDocument fills ids, blob id and exercise code directly on the entry passed
            // in, which is why the assertions read them from daa.
            table.AjouterDocument(daa, new MemoryStream(contenu));

            // The ids must exceed 6 because the seeded counters start at the last used id.
            Assert.True(daa.idId > 6 && daa.oDocument.idId > 6 && daa.idDocblob > 0);
            // exercice courant du dossier, taille du flux, diffusabilité du plan (Factures : non diffusable)
            Assert.Equal("2024", daa.sExoCode);
            // Criteres = true is needed for the listed entries to carry their criteria. The new
            // entry's size equals the stream length, and it takes its diffusable flag from plan 2,
            // which is not diffusable.
            BRIDATOEnrDoc_arbo_adr lu = table.recupListeDocuments(10, new BRIDATOGedFiltre { Criteres = true }).Single(d => d.idId == daa.idId);
            Assert.Equal(contenu.Length, lu.oDocument.idTaille);
            Assert.False(lu.oDocument.bDiffusable);
            Assert.Equal("ADMIN", lu.oDocument.oCollab.sCode);
            // le critère inconnu est écarté
            Assert.Equal(new[] { "ANNEE=2025" }, lu.criteres.Select(c => c.oCritged.sCode + "=" + c.sValeur).ToArray());
            // Five entries now remain: the four current seeded entries plus the new one. Plan 2
            // holds entries 1, 2 and the new one, which gives 3.
            Assert.Equal(5, table.recupNbDoc(10));
            Assert.Equal(3, table.recupNbDocParPlanDeClassement(10)[2]);
            // Exactly one distinct log type is recorded for the new document: creation.
            Assert.Equal(new[] { (int)BRIDATOEnumTypeLog.EVE_CREATION }, new BRIDATOTableDoc_log(p.Cnx).SQLDistinct(new[] { "DOCLOG_I_TYPE" }, "DOC_ID=" + daa.oDocument.idId).Select(l => Convert.ToInt32(l[0])).ToArray());

            // le blob est dans docblob_10, crypté, et se relit en clair
            FileInfo relu = new FileInfo(Path.GetTempFileName());
            // Reading back through the entry decrypts the stored blob into the temporary file. The
            // result must match the original bytes exactly.
            new BRIDATOTableDocblob(p.Cnx).RecupererDocumentGed(daa, relu);
            Assert.Equal(contenu, File.ReadAllBytes(relu.FullName));
            // nom de sortie donné par la fonction de la base : nom du document et extension de son type
            Assert.Equal(lu.oDocument.sNom + ".pdf", table.recupaznommage(lu));
            // un plan diffusable rend le document diffusable
            BRIDATOEnrDoc_arbo_adr diffusable = NouveauDocument(1);
            // Plan 1 is diffusable, so the document added there becomes diffusable even though its
            // record did not set the flag.
            table.AjouterDocument(diffusable, new MemoryStream(contenu));
            Assert.True(diffusable.oDocument.bDiffusable);
            // un critère de mode dossier repris d'un autre document ajoute sa valeur à la liste du dossier
            Serveur.Executer("bridato_test_ged_ajout", "INSERT INTO CRITGED (CRITGED_CODE, CRITGED_LIBELLE, CRITGED_I_MODE) VALUES ('MISSION', 'Mission', 4)",
                "INSERT INTO CRITGED_LISTE (CRITGEDL_ID, CRITGED_CODE, CRITGEDL_VALEUR, ADR_ID) VALUES (1, 'MISSION', 'AUDIT', 11)");
            // MISSION is inserted with mode 4, and its list holds one value that belongs to
            // dossier 11.
            BRIDATOEnrDoc_arbo_adr mission = NouveauDocument(2);
            // The criterion carries id 1, the id of dossier 11's list entry, but a different
            // value.
            mission.criteres = new[] { new BRIDATOEnrDoc_crit { idId = 1, oCritged = new BRIDATOEnrCritged { sCode = "MISSION" }, sValeur = "REVISION" } };
            table.AjouterDocument(mission, new MemoryStream(contenu));
            // After the add, the list keeps dossier 11's value and gains a new row for dossier 10
            // with the new value. Ordering by id puts the older row first.
            Assert.Equal(new[] { "11=AUDIT", "10=REVISION" }, new BRIDATOTableCritged_liste(p.Cnx).recupererCritereListeAvecAdrid(10, 11).OrderBy(l => l.idId).Select(l => l.idAdr + "=" + l.sValeur).ToArray());
            p.Quit();
        }

        [Fact]
        public void Suppression_d_une_entree_dont_le_document_est_partage()
        {
            ProxyCnx p = Ouvrir("suppression");
            // Entry 7 points to the same document 1 as entry 1, so two entries now share one
            // DOCUMENT row.
            Serveur.Executer("bridato_test_ged_suppression", "INSERT INTO DOC_ARBO_ADR (DAA_ID, ADR_ID, ARBOGED_ID, DOCBLOB_ID, EXO_CODE, DAA_ID_VERSIONNING, DOC_ID) VALUES (7, 10, 1, 1, '2024', 0, 1)");
            BRIDATOTableDoc_arbo_adr table = new BRIDATOTableDoc_arbo_adr(p.Cnx);
            // la fiche DOCUMENT reste tant qu'une autre entrée la porte, puis part avec la dernière
            Assert.True(table.supprimeDocument(7));
            // Document 1 survives the deletion of entry 7 because entry 1 still refers to it.
            Assert.NotNull(new BRIDATOTableDocument(p.Cnx).SelectUnEnregistrement(1L));
            // Deleting entry 1, the last reference, also removes the DOCUMENT row.
            Assert.True(table.supprimeDocument(1));
            Assert.Null(new BRIDATOTableDocument(p.Cnx).SelectUnEnregistrement(1L));
            p.Quit();
        }

        [Fact]
        public void Ajout_document_refuse_flux_vide_plan_hors_genre_et_exercice()
        {
            ProxyCnx p = Ouvrir("regles");
            BRIDATOTableDoc_arbo_adr table = new BRIDATOTableDoc_arbo_adr(p.Cnx);
            // The helper always passes a three-byte stream, so only the plan or exercise rules can
            // reject the entry. It returns the exception message.
            Func<BRIDATOEnrDoc_arbo_adr, string> erreur = daa => Assert.ThrowsAny<BRIDATOException>(() => table.AjouterDocument(daa, new MemoryStream(new byte[] { 1, 2, 3 }))).Message;

            // An empty stream is rejected before any plan check, with the exact message shown.
            Assert.Equal("Le flux du document est invalide ou vide.", Assert.ThrowsAny<BRIDATOException>(() => table.AjouterDocument(NouveauDocument(2), new MemoryStream())).Message);
            // Plan 3 has genre FOU while dossier 10 is CLI, so it is treated as not found. Plan 5
            // below is owned by dossier 11 and fails the same way.
            Assert.StartsWith("Plan de classement 3 introuvable", erreur(NouveauDocument(3)));
            Assert.StartsWith("Plan de classement 5 introuvable", erreur(NouveauDocument(5)));
            // Dossier 10 has no exercise with code 1999.
            Assert.StartsWith("L'exercice demandé (1999) n'existe pas", erreur(NouveauDocument(2, "1999")));
            // le dossier 11 n'a pas d'exercice courant : le plan Bilans exige un exercice
            BRIDATOEnrDoc_arbo_adr sansExercice = NouveauDocument(7);
            // The entry is moved to dossier 11, which has no EXERCICE rows. Plan 7 requires an
            // exercise, so there is nothing to fill one in from. The message names the plan by its
            // full path.
            sansExercice.idAdr = 11;
            Assert.Equal("Le plan de classement Comptabilité/Bilans requiert un code exercice.", erreur(sansExercice));
            // aucun document ni rangement n'est resté
            Assert.Equal(6, table.SQLCompte());
            // Both counts stay at their seeded 6, so none of the rejected adds left a partial row
            // behind.
            Assert.Equal(6, new BRIDATOTableDocument(p.Cnx).SQLCompte());
            p.Quit();
        }

        [Fact]
        public void J5_liens_publics_de_partage_des_documents()
        {
            ProxyCnx p = Ouvrir("liens");
            BRIDATOTableDoc_web table = new BRIDATOTableDoc_web(p.Cnx);
            // The entries carry only their id, which is all the link methods below use.
            BRIDATOEnrDoc_arbo_adr d1 = new BRIDATOEnrDoc_arbo_adr { idId = 1 }, d2 = new BRIDATOEnrDoc_arbo_adr { idId = 2 };

            // Each shared entry gets one link whose key is 32 lowercase hex characters.
            string cle = table.AjouterLiensPublication(new[] { d1 }, BRIDATOEnumTypePublication.LIEN_PUBLIC).Single().sPkey;
            Assert.Matches("^[0-9a-f]{32}$", cle);
            // la clé collée avec des espaces est retrouvée
            Assert.Equal(1, table.RecupererLienPublication(cle.Substring(0, 10) + " " + cle.Substring(10)).idDaaId);
            // An unknown key returns null rather than throwing.
            Assert.Null(table.RecupererLienPublication("inconnue"));

            // un document déjà partagé garde sa clé, avec le nouveau type et la limite
            BRIDATOEnrDoc_web[] liens = table.AjouterLiensPublication(new[] { d1, d2 }, BRIDATOEnumTypePublication.LIEN_PUBLIC_LIMITE, new DateTime(2030, 6, 1, 12, 0, 0));
            // Sharing entry 1 again updates its existing row instead of inserting one, so the
            // table holds two rows after two entries are shared. Entry 1 keeps its first key and
            // takes the new type and limit.
            Assert.Equal(2, table.SQLCompte());
            BRIDATOEnrDoc_web lien1 = table.RecupererLienPublication(cle);
            Assert.Equal((int)BRIDATOEnumTypePublication.LIEN_PUBLIC_LIMITE, lien1.iTypePartage);
            // The validity is stored as text that begins with the limit's year, month and day
            // digits.
            Assert.StartsWith("20300601", lien1.dhValidite);
            // Entry 2 was not shared before, so it gets a new key distinct from entry 1's.
            Assert.NotEqual(cle, liens.Single(l => l.idDaaId == 2).sPkey);
            Assert.Equal(new long?[] { 1, 2 }, table.RecupererLiensPublication(new[] { d1, d2 }).Select(l => l.idDaaId).OrderBy(i => i).ToArray());

            Assert.True(table.SupprimerLiensPublication(new[] { d1 }));
            // Removing entry 1's link leaves entry 2's untouched.
            Assert.Equal(new long?[] { 2 }, table.RecupererLiensPublication(new[] { d1, d2 }).Select(l => l.idDaaId).ToArray());
            p.Quit();
        }

        [Fact]
        public void J6_condition_du_filtre_GED_sur_les_documents()
        {
            ProxyCnx p = Ouvrir("filtre");
            // The DOC_WEB row makes entry 3 the only shared entry, which the iPartage checks below
            // rely on.
            Serveur.Executer("bridato_test_ged_filtre", "INSERT INTO DOC_WEB (DAA_ID, DOCW_PKEY) VALUES (3, 'abc')");
            // The helper wraps an advanced filter in an otherwise empty filter on dossier 10.
            Func<BRIDATOGedFiltreAvance, long[]> avance = f => Documents(p, new BRIDATOGedFiltre { filtreAvance = f });

            // An empty filter returns the four current entries of dossier 10. Older-version entry
            // 5 and dossier 11's entry 6 are excluded.
            Assert.Equal(new long[] { 1, 2, 3, 4 }, Documents(p, new BRIDATOGedFiltre()));
            Assert.Equal(new long[] { 1, 2 }, Documents(p, new BRIDATOGedFiltre { sExoCode = "2024" }));
            // Each creation-date bound is compared on the day, so a start and end on the same day
            // match an entry created at any hour of it, as the next check shows.
            Assert.Equal(new long[] { 1 }, avance(new BRIDATOGedFiltreAvance { sDateDeb = "20240101", sDateFin = "20240131" }));
            Assert.Equal(new long[] { 2 }, avance(new BRIDATOGedFiltreAvance { sDateDeb = "20240210", sDateFin = "20240210" }));
            // With only an end bound, entries 3 and 4 qualify, being the two entries created
            // before the 2024 exercise.
            Assert.Equal(new long[] { 3, 4 }, avance(new BRIDATOGedFiltreAvance { sDateFin = "20231231" }));
            Assert.Equal(new long[] { 3 }, avance(new BRIDATOGedFiltreAvance { sTypeDocs = new[] { "xlsx" } }));
            Assert.Equal(new long[] { 1, 2 }, avance(new BRIDATOGedFiltreAvance { sNomDocument = "facture" }));
            // iDiffusabilite 2 selects the non-diffusable documents 2 and 4. Value 1 selects
            // diffusable ones, as the label test below shows.
            Assert.Equal(new long[] { 2, 4 }, avance(new BRIDATOGedFiltreAvance { iDiffusabilite = 2 }));
            Assert.Equal(new long[] { 2 }, avance(new BRIDATOGedFiltreAvance { sCodeCollabAuteur = "DUP" }));
            // iPartage 1 keeps entries with a DOC_WEB row, here only 3. Value 2 keeps the rest.
            Assert.Equal(new long[] { 3 }, avance(new BRIDATOGedFiltreAvance { iPartage = 1 }));
            Assert.Equal(new long[] { 1, 2, 4 }, avance(new BRIDATOGedFiltreAvance { iPartage = 2 }));
            // A specific filter restricts the result to the listed entry ids.
            Assert.Equal(new long[] { 4 }, Documents(p, new BRIDATOGedFiltre { filtreSpecifique = new BRIDATOGedFiltreSpecifique { DaaIds = new long[] { 4 } } }));
            // nbDoc caps the number of returned entries at 1.
            Assert.Single(Documents(p, new BRIDATOGedFiltre { nbDoc = 1 }));

            // The label lists the active parts in a fixed order, each followed by a comma. A
            // filter with nothing set reads "Aucun filtre".
            Assert.Equal("Exercice=2024, Diffusable, Auteur=DUP, Type=pdf,", new BRIDATOGedFiltre { sExoCode = "2024", filtreAvance = new BRIDATOGedFiltreAvance { iDiffusabilite = 1, sCodeCollabAuteur = "DUP", sTypeDoc = "pdf" } }.calculLibelle());
            Assert.Equal("Aucun filtre", new BRIDATOGedFiltre().calculLibelle());
            // The property setter itself rejects 99, so the object initializer throws.
            Assert.Throws<BRIDATOException>(() => new BRIDATOGedFiltreAvance { iSignature = 99 });
            p.Quit();
        }

        [Fact]
        public void J6_filtre_exercices_plans_de_classement_et_criteres()
        {
            ProxyCnx p = Ouvrir("filtre2");
            // The helper sends only an exercise condition through the advanced filter.
            Func<BRIDATOGedFiltreExercice, long[]> exercice = f => Documents(p, new BRIDATOGedFiltre { filtreAvance = new BRIDATOGedFiltreAvance { filtreExercice = f } });
            // N-1 follows EXO_CODE_PRECEDENT from the given exercise to its predecessor, which
            // holds only entry 3. N-2 reaches the oldest exercise, which holds no entries.
            Assert.Equal(new long[] { 3 }, exercice(new BRIDATOGedFiltreExercice(10, "2024") { bExerciceN_Moins1 = true }));
            // bSansExercice adds entries with an empty exercise code (entry 4) to those of the
            // current exercise (1 and 2).
            Assert.Equal(new long[] { 1, 2, 4 }, exercice(new BRIDATOGedFiltreExercice(10, "2024") { bExerciceN = true, bSansExercice = true }));
            Assert.Empty(exercice(new BRIDATOGedFiltreExercice(10, "2024") { bExerciceN_Moins2 = true }));
            // An explicit code list matches only existing codes. The unknown code adds nothing.
            Assert.Equal(new long[] { 3 }, exercice(new BRIDATOGedFiltreExercice(10, new[] { "2023", "1999" })));
            Assert.Equal(new long[] { 1, 2, 3, 4 }, exercice(new BRIDATOGedFiltreExercice(10, "2024") { bExerciceTous = true }));

            BRIDATOGedFiltrePlanDeClassement avecSousPlans = new BRIDATOGedFiltrePlanDeClassement(), seul = new BRIDATOGedFiltrePlanDeClassement();
            // The boolean controls whether sub-plans are included. With it, plan 1 covers
            // Factures' entries 1 and 2 as well as its own entry 3.
            avecSousPlans.ajouteArbogedId(1, true);
            seul.ajouteArbogedId(1, false);
            Assert.Equal(new long[] { 1, 2, 3 }, Documents(p, new BRIDATOGedFiltre { filtrePDC = avecSousPlans }));
            Assert.Equal(new long[] { 3 }, Documents(p, new BRIDATOGedFiltre { filtrePDC = seul }));
            Assert.Equal(" Plan de classement=1 (et sous-plans),", avecSousPlans.calculLibelle());

            // un critère : conditions sur DOC_CRIT ; plusieurs : documents qui les portent tous
            Func<BRIDATOGedFiltreCritere.BRIDATOGedConditionCritere[], long[]> criteres = c => Documents(p, new BRIDATOGedFiltre { filtreAvance = new BRIDATOGedFiltreAvance { filtreCritere = new BRIDATOGedFiltreCritere { AdrId = 10, criteres = c } } });
            // One condition matches entries whose criterion has one of the given values: 1 and 2.
            Assert.Equal(new long[] { 1, 2 }, criteres(new[] { new BRIDATOGedFiltreCritere.BRIDATOGedConditionCritere("ANNEE", new[] { "2024" }) }));
            // Several conditions must all hold. An ANNEE condition with an empty value list still
            // leaves entry 1, the only entry with NATURE ACHAT.
            Assert.Equal(new long[] { 1 }, criteres(new[] { new BRIDATOGedFiltreCritere.BRIDATOGedConditionCritere("NATURE", new[] { "ACHAT" }), new BRIDATOGedFiltreCritere.BRIDATOGedConditionCritere("ANNEE", new string[0]) }));
            // Values inside one condition are alternatives and conditions combine with AND, so
            // entry 2 is selected by the year and by VENTE.
            Assert.Equal(new long[] { 2 }, criteres(new[] { new BRIDATOGedFiltreCritere.BRIDATOGedConditionCritere("ANNEE", new[] { "2024" }), new BRIDATOGedFiltreCritere.BRIDATOGedConditionCritere("NATURE", new[] { "VENTE", "AUTRE" }) }));
            // The counting call takes the dossier as its own argument, so the criterion filter
            // works here without AdrId.
            Assert.Equal(2, new BRIDATOTableDoc_arbo_adr(p.Cnx).recupNbDoc(10, new BRIDATOGedFiltre { filtreAvance = new BRIDATOGedFiltreAvance { filtreCritere = new BRIDATOGedFiltreCritere { criteres = new[] { new BRIDATOGedFiltreCritere.BRIDATOGedConditionCritere("ANNEE", new[] { "2024" }) } } } }));
            p.Quit();
        }

        [Fact]
        public void J6_recherche_plein_texte_dans_les_documents_et_leur_texte()
        {
            ProxyCnx p = Ouvrir("pleintexte");
            // The memo text belongs to document 3 and is searched along with document names.
            Serveur.Executer("bridato_test_ged_pleintexte", "INSERT INTO DOC_MEMO (DOC_ID, DOC_MEMO_TEXT) VALUES (3, 'bilan annuel de la société')");
            // Only entry 1 matches: entry 2's name lacks the second word, and older-version entry
            // 5 is excluded like everywhere else.
            Assert.Equal(new long[] { 1 }, Documents(p, new BRIDATOGedFiltre { sRechercheFullText = "facture janvier" }));
            // This word appears only in document 3's memo, not in any document name.
            Assert.Equal(new long[] { 3 }, Documents(p, new BRIDATOGedFiltre { sRechercheFullText = "annuel" }));
            Assert.Equal(2, new BRIDATOTableDoc_arbo_adr(p.Cnx).recupNbDoc(10, new BRIDATOGedFiltre { sRechercheFullText = "facture" }));
            p.Quit();
        }

        [Fact]
        public void Tableaux_de_bord_paie_et_comptages_par_dossier()
        {
            ProxyCnx p = Ouvrir("tbord");
            // Rows 1 and 2 have origin 3. The three log rows give documents 1, 2 and 3 one event
            // each, at increasing moments.
            Serveur.Executer("bridato_test_ged_tbord",
                "INSERT INTO PP_TBORD (PPT_ID, ADR_ID, PPT_AAAAMM_PAIE, COL_CODE, PPT_I_ORIGINE, PPT_I_NEW_EMPLOYE, PPT_I_MODIF_EMPLOYE, PPT_I_SORTIE_EMPLOYE) VALUES " +
                "(1, 10, '202401', 'ADMIN', 3, 1, 2, 0), (2, 11, '202401', 'DUP', 3, 0, 0, 4), (3, 11, '202312', 'DUP', 1, 0, 0, 0)",
                "INSERT INTO DOC_LOG (DOC_ID, DOCLOG_DATE, DOCLOG_HEURE, DOCLOG_I_TYPE) VALUES (1, '20240105', '1000', 6), (2, '20240115', '1000', 6), (3, '20240125', '1000', 6)");
            BRIDATOTablePp_tbord tbord = new BRIDATOTablePp_tbord(p.Cnx);
            // sélection par l'exemple, collaborateur joint à chaque ligne
            BRIDATOEnrPp_tbord[] lignes = tbord.getPp_tbord(new[] { new BRIDATOEnrPp_tbord { idAdr = 10, iOrigine = 3 } });
            Assert.Equal("1:ADMIN", string.Join(",", lignes.Select(l => l.idId + ":" + l.oCollab.sCode)));
            // Without a dossier, both origin-3 rows match.
            Assert.Equal(new long[] { 1, 2 }, tbord.getPp_tbord(new[] { new BRIDATOEnrPp_tbord { iOrigine = 3 } }).Select(l => l.idId).OrderBy(i => i).ToArray());
            // These totals read dossier 10's row (2 modified, 1 new). A dossier with no rows gives
            // 0.
            Assert.Equal(2, tbord.recupNbEmployesModif(10));
            Assert.Equal(1, tbord.recupNbNewEntrees(10));
            Assert.Equal(0, tbord.recupNbEntreesSorties(99));
            // Row 3 is deleted, leaving two rows.
            Assert.True(tbord.supprime(3));
            Assert.Equal(2, tbord.SQLCompte());

            BRIDATOTableDoc_arbo_adr documents = new BRIDATOTableDoc_arbo_adr(p.Cnx);
            // Keys are dossier ids as strings. Dossier 10 has four current entries, and dossier 11
            // has entry 6.
            Dictionary<string, int> parDossier = documents.RecupererNombreDocumentsParDossier(new long[] { 10, 11 });
            Assert.Equal("10=4,11=1", string.Join(",", parDossier.OrderBy(k => k.Key).Select(k => k.Key + "=" + k.Value)));
            // With the exercise filter, dossier 11's entry (empty exercise) no longer matches and
            // its key is absent instead of holding 0.
            Assert.Equal("10=2", string.Join(",", documents.RecupererNombreDocumentsParDossier(new long[] { 10, 11 }, new BRIDATOGedFiltre { sExoCode = "2024" }).Select(k => k.Key + "=" + k.Value)));
            // en attente : avertissement après la date critique, critique jusqu'à elle
            Assert.Equal((1, 1), documents.CompterDocumentsEnAttenteScellementSignature(new long[] { 10 }, null, null, new DateTime(2024, 1, 20), new DateTime(2024, 1, 10)));
            // The per-dossier variant filters on the creation log type and returns one dictionary
            // per level. Dossier 11 has no logs, so it has no key.
            var (avertis, critiques) = documents.RecupererNombreDocumentsEnAttenteScellementSignatureParDossier(new long[] { 10, 11 }, null, new[] { BRIDATOEnumTypeLog.EVE_CREATION }, new DateTime(2024, 1, 20), new DateTime(2024, 1, 10));
            Assert.Equal(1, avertis[10]);
            Assert.Equal(1, critiques[10]);
            Assert.False(avertis.ContainsKey(11));
            p.Quit();
        }

        [Fact]
        public void Blobs_docblob_du_dossier_ajout_lecture_modification_suppression()
        {
            ProxyCnx p = Ouvrir("blob");
            BRIDATOTableDocblob blobs = new BRIDATOTableDocblob(p.Cnx);
            byte[] contenu = System.Text.Encoding.UTF8.GetBytes("contenu du document GED"), autre = System.Text.Encoding.UTF8.GetBytes("version modifiée");
            FileInfo relu = new FileInfo(Path.GetTempFileName());

            // The blob is stored for dossier 20 under id 5, in the table named after the dossier,
            // docblob_20.
            blobs.AjouterDocumentGed(20, 5, new MemoryStream(contenu));
            // The schema keeps the generic table name. The dossier table is selected with
            // prepareblob before raw reads.
            Assert.Equal("docblob", blobs.shema._sNomTable);
            // stocké crypté et compressé dans la table du dossier, relu en clair
            blobs.prepareblob("docblob_20");
            // The raw stored bytes differ from the content because the default write encrypts and
            // compresses it.
            Assert.NotEqual(contenu, blobs.getBlob(5, "DOCBLOB_BLOB"));
            // The delocalisation code is empty for a blob stored in the table itself.
            Assert.Equal("", blobs.getCodeDeloc(5, "DOCBLOB_BLOB"));
            // Reading with the default flag decrypts back to the exact original bytes.
            blobs.RecupererDocumentGed(20, 5, relu);
            Assert.Equal(contenu, File.ReadAllBytes(relu.FullName));

            // sans cryptage : le blob est le contenu même
            blobs.AjouterDocumentGed(20, 6, new MemoryStream(contenu), "", false);
            // A blob written without encryption must be read with the same false flag to come back
            // unchanged.
            blobs.RecupererDocumentGed(20, 6, relu, false);
            Assert.Equal(contenu, File.ReadAllBytes(relu.FullName));

            // After deletion, the table must be selected again before the raw read. The raw read
            // returns null, and only blob 6 remains.
            Assert.True(blobs.SupprimerDocumentGed(20, 5));
            blobs.prepareblob("docblob_20");
            Assert.Null(blobs.getBlob(5, "DOCBLOB_BLOB"));
            Assert.Equal(1, blobs.SQLCompte());

            // Modification replaces blob 6 with newly encrypted content, so a default read returns
            // the new bytes.
            blobs.ModifierDocumentGed(20, 6, new MemoryStream(autre));
            blobs.RecupererDocumentGed(20, 6, relu);
            Assert.Equal(autre, File.ReadAllBytes(relu.FullName));
            p.Quit();
        }

        [Fact]
        public void Photo_du_collaborateur_cryptee_et_relue()
        {
            ProxyCnx p = Ouvrir("photo");
            // The output file gets a unique name in the temporary folder and a png extension.
            FileInfo image = new FileInfo(Path.GetTempFileName()), sortie = new FileInfo(Path.Combine(Path.GetTempPath(), "photo_" + Guid.NewGuid().ToString("N") + ".png"));
            // A solid 400 by 300 PNG is large enough for the stored photo to be reduced.
            using (Bitmap b = new Bitmap(400, 300))
            {
                using (Graphics g = Graphics.FromImage(b))
                    g.Clear(Color.Red);
                b.Save(image.FullName, ImageFormat.Png);
            }
            BRIDATOTableCollab collabs = new BRIDATOTableCollab(p.Cnx);
            BRIDATOEnrCollab admin = collabs.SelectUnEnregistrement("ADMIN");

            collabs.ModifierPhoto(admin, image);
            // ModifierPhoto must replace the given file with the reduced image. The read-back
            // equals that file, and its width is below the original 400.
            Assert.True(collabs.RecupererPhoto(admin, sortie));
            // la photo stockée est la miniature écrite dans le fichier donné
            Assert.Equal(File.ReadAllBytes(image.FullName), File.ReadAllBytes(sortie.FullName));
            using (Image lue = Image.FromFile(sortie.FullName))
                Assert.True(lue.Width < 400);
            // Only collaborators who have a stored photo appear in the returned keys.
            Assert.Equal(new[] { "ADMIN" }, collabs.RecupererPhotos(new Dictionary<string, FileInfo> { { "ADMIN", new FileInfo(sortie.FullName + ".2") }, { "DUP", new FileInfo(sortie.FullName + ".3") } }).Keys.ToArray());

            collabs.SupprimerPhoto(admin);
            // The output file is deleted first, so the false result cannot come from a file left
            // by the previous read.
            sortie.Delete();
            Assert.False(collabs.RecupererPhoto(admin, new FileInfo(sortie.FullName)));
            p.Quit();
        }
    }
}
