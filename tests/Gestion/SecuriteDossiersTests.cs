/*
 * Integration tests that run the BRIDATO table and security classes against a MySQL server and
 * check the rows they leave behind. Each test gets a database name from Serveur.NouvelleBaseClient
 * and seeds it with raw SQL through Serveur.Executer. It then connects with ProxyCnx, either as
 * the server account or as a collaborator account, and drives the BRIDATO classes. Results are
 * checked through the returned objects and through plain SELECTs read by Lire. Refusals are
 * checked by message fragment through Refus. A collaborator account from CompteCollaborateur must
 * exist before Connecter is called with that user, and each test ends its connections with Quit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Gestion.Securite;
using BRIDATO.SQL;
using BRIDATO.Util;
using ProxyWdl;
using Xunit;

namespace BRIDATO.Tests.Gestion
{
    /// <summary>
    /// J7 sécurité (droits des profils fonctionnels, vues de sécurité par collaborateur, sécurité des lignes)
    /// et tables à règles : Adresse, Exercice, Mission, Collab, Type_idepot
    /// </summary>
    public class SecuriteDossiersTests
    {
        /// <summary>
        /// Password of every account made by CompteCollaborateur, and the one Connecter sends
        /// whenever a user is given, so the two helpers must keep using this same value.
        /// </summary>
        private const string MotDePasseCollab = "tbsecu";

        /// <summary>
        /// Without a user, it logs in with the server credentials of Serveur. With a user, it logs
        /// in with that code and MotDePasseCollab. The connection is opened on the database named
        /// by nom.
        /// </summary>
        private static ProxyCnx Connecter(string nom, string user = null)
        {
            ProxyCnx p = new ProxyCnx();
            // The connection's last error message is the assertion text, so a failed login reports
            // the server's reason instead of a bare false.
            Assert.True(p.Connect(user ?? Serveur.User, user == null ? Serveur.Pass : MotDePasseCollab, Serveur.Hote, nom), p.errDernierMessageErreur);
            return p;
        }

        /// <summary>Compte MySQL du collaborateur (le collaborateur connecté est celui dont le code est le compte)</summary>
        private static void CompteCollaborateur(string nom, string code)
        {
            // Uses CREATE OR REPLACE, so calling it twice for the same code resets the account
            // rather than failing. Privileges cover only the test database, from any host. Both
            // names are pasted into the statements as they are, so they must hold no quote or
            // backquote.
            Serveur.Executer(nom, "CREATE OR REPLACE USER '" + code + "'@'%' IDENTIFIED BY '" + MotDePasseCollab + "'",
                "GRANT ALL PRIVILEGES ON `" + nom + "`.* TO '" + code + "'@'%'");
        }

        /// <summary>
        /// Returns column 0 of every row as strings, in the order the server sends them, which is
        /// why callers that compare sequences add ORDER BY.
        /// </summary>
        private static List<string> Lire(ProxyCnx p, string requete)
        {
            List<string> valeurs = new List<string>();
            // When Exec returns false, the read loop is skipped and the list comes back empty, the
            // same as for a query that matches no rows.
            using (ACDSQL sql = new ACDSQL(p.Cnx))
                if (sql.Exec(requete))
                    while (sql.Suivant())
                        valeurs.Add(sql.Col(0));
            return valeurs;
        }

        private static void Refus(string message, Action action)
        {
            // Assert.Throws demands exactly BRIDATOException, not a derived type, and the test
            // passes when the message contains the given fragment anywhere.
            Assert.Contains(message, Assert.Throws<BRIDATOException>(action).Message);
        }

        /// <summary>
        /// Dossiers, sociétés et profils d'accès : TBSECU est limité à la société S1 et au profil d'accès NORD (et NORD2, qui en dépend) ;
        /// LIMITE a une liste explicite de dossiers ; PARTI a quitté le cabinet
        /// </summary>
        private static void DossiersEtProfilsAcces(string nom)
        {
            // Dossier ids and their access: 1 is in S1 with no access profile. 2 is in S2. 3 is
            // tied to NORD. 4 is tied to SUD. 5 is tied to both SUD and NORD. 6 is tied to NORD2,
            // whose parent is NORD. TBSECU gets S1 and NORD. LIMITE gets dossiers 2 and 4
            // directly. PARTI carries a leaving date while the others have an empty one.
            Serveur.Executer(nom,
                "INSERT INTO SOCIETE (SOC_CODE, SOC_NOM) VALUES ('S1', 'Cabinet 1'), ('S2', 'Cabinet 2')",
                "INSERT INTO COLLAB (COL_CODE, COL_NOM, SOC_CODE, COL_DATE_SORTIE) VALUES ('ADMIN', 'Administrateur', 'S1', ''), ('TBSECU', 'Collaborateur', 'S1', ''), " +
                "('AUTRE', 'Autre cabinet', 'S2', ''), ('LIMITE', 'Limité', 'S1', ''), ('PARTI', 'Parti', 'S1', '20200101')",
                "INSERT INTO COLLAB_SOC (COL_CODE, SOC_CODE) VALUES ('TBSECU', 'S1')",
                "INSERT INTO ADRESSE (ADR_ID, ADR_CODE, ADR_NOM, SOC_CODE) VALUES (1, 'LIBRE', 'Sans profil', 'S1'), (2, 'AUTRESOC', 'Autre cabinet', 'S2'), " +
                "(3, 'NORDD', 'Profil nord', 'S1'), (4, 'SUDD', 'Profil sud', 'S1'), (5, 'MIXTE', 'Nord et sud', 'S1'), (6, 'NORDFILS', 'Profil nord 2', 'S1')",
                "INSERT INTO PROFILACC_ARBO (PROFILACC_CODE, PROFILACC_LIBELLE, PROFILACC_CODE_PARENT) VALUES ('NORD', 'Nord', ''), ('NORD2', 'Nord 2', 'NORD'), ('SUD', 'Sud', '')",
                "INSERT INTO PROFILACC_COLLAB (COL_CODE, PROFILACC_CODE) VALUES ('TBSECU', 'NORD')",
                "INSERT INTO PROFILACC_ADRESSE (ADR_ID, PROFILACC_CODE) VALUES (3, 'NORD'), (4, 'SUD'), (5, 'SUD'), (5, 'NORD'), (6, 'NORD2')",
                "INSERT INTO ADRCOLLAB (ADR_ID, COL_CODE) VALUES (2, 'LIMITE'), (4, 'LIMITE')");
        }

        [Fact]
        public void J7a_droits_des_profils_fonctionnels_du_collaborateur()
        {
            // Each test uses its own database name, so the seed rows of one test never reach
            // another.
            string nom = Serveur.NouvelleBaseClient("bridato_test_secudos_droits");
            // BASE interdit la modification des tarifs ; SAISIE (fils de BASE) interdit la suppression des factures ;
            // EXPERT (autre fils) interdit le menu planning
            Serveur.Executer(nom,
                "INSERT INTO COLLAB (COL_CODE, COL_NOM) VALUES ('ADMIN', 'Administrateur'), ('TBSECU', 'Collaborateur')",
                "INSERT INTO DROIT_FONCTIONNEL (DROITFCT_CODE, DROITFCT_I_TYPE) VALUES ('FCT_TARIF_MODIF', 1), ('FCT_TARIF_VISU', 1), ('MNU_PLANNING', 1), ('FACTURE', 5)",
                "INSERT INTO PROFILFCT_ARBO (PROFILFCT_CODE, PROFILFCT_LIBELLE, PROFILFCT_CODE_PARENT) VALUES ('BASE', 'Base', ''), ('SAISIE', 'Saisie', 'BASE'), ('EXPERT', 'Expert', 'BASE')",
                "INSERT INTO PROFILFCT_DROIT (PROFILFCT_CODE, DROITFCT_CODE, PFCD_I_TYPE) VALUES ('BASE', 'FCT_TARIF_MODIF', 0), ('SAISIE', 'FACTURE', 2), ('EXPERT', 'MNU_PLANNING', 0)",
                "INSERT INTO PROFILFCT_COLLAB (COL_CODE, PROFILFCT_CODE) VALUES ('TBSECU', 'SAISIE')");
            // The account must exist before the collaborator connects, because Connecter then uses
            // MotDePasseCollab.
            CompteCollaborateur(nom, "TBSECU");

            ProxyCnx p = Connecter(nom, "TBSECU");
            // The login name alone decides the current collaborator, with no other mapping.
            Assert.Equal("TBSECU", p.Cnx.collabEnCours.sCode);
            BRIDATOSecurite securite = p.Cnx.Securite;
            // le droit du profil parent s'applique ; celui du profil frère non
            Assert.True(securite.isSecurise(BRIDATOEnumSecuriteFct.FCT_TARIF_MODIF));
            Assert.False(securite.isSecurise(BRIDATOEnumSecuriteFct.FCT_TARIF_VISU));
            Assert.False(securite.isSecurise(BRIDATOEnumSecuriteFct.MNU_PLANNING));
            // un droit de table (type 5) n'interdit pas une fonction mais l'opération donnée de la table
            IReadOnlyDictionary<string, bool> codes = securite.SontSecurisees(new[] { "FCT_TARIF_MODIF", "MNU_PLANNING", "FACTURE" });
            Assert.True(codes["FCT_TARIF_MODIF"]);
            Assert.False(codes["MNU_PLANNING"]);
            Assert.False(codes["FACTURE"]);
            Assert.True(securite.isSecuriseTable(BRIDATOEnumSecuriteTable.FACTURE, BRIDATOEnumSecuriteTableType.Suppression));
            Assert.False(securite.isSecuriseTable(BRIDATOEnumSecuriteTable.FACTURE, BRIDATOEnumSecuriteTableType.Ajout));
            // The held profile plus its ancestor come back. They are sorted here because the test
            // does not assert their order.
            Assert.Equal(new[] { "BASE", "SAISIE" }, securite.RecupererProfilsDuCollaborateur("TBSECU").Select(T => T.sCode).OrderBy(T => T));
            Assert.Equal("BASE", securite.RecupererProfil("EXPERT").sCodeParent);
            // The collaborator session is closed before the server account opens its own.
            p.Quit();

            // un collaborateur sans profil n'a aucune interdiction
            ProxyCnx admin = Connecter(nom);
            // Same right as above, but the server account holds no functional profile, so nothing
            // is banned.
            Assert.False(admin.Cnx.Securite.isSecurise(BRIDATOEnumSecuriteFct.FCT_TARIF_MODIF));
            admin.Quit();
        }

        [Fact]
        public void J7b_vues_de_securite_par_collaborateur()
        {
            string nom = Serveur.NouvelleBaseClient("bridato_test_secudos_vues");
            DossiersEtProfilsAcces(nom);
            // The server account builds views for other collaborators by code. No collaborator
            // login is needed for that.
            ProxyCnx p = Connecter(nom);
            BRIDATOSecurite securite = p.Cnx.Securite;

            // société autorisée S1, et profils d'accès : sans profil, NORD, NORD2 (dépend de NORD) et un dossier NORD+SUD restent visibles
            securite.CreerVuesSecurite("TBSECU");
            // Trace for TBSECU: 2 is dropped because it belongs to S2. 4 is dropped because it has
            // only SUD. 5 stays because it also has NORD. 6 stays because NORD2 descends from
            // NORD. 1 stays because it has no profile at all.
            Assert.Equal(new[] { "1", "3", "5", "6" }, Lire(p, "SELECT ADR_ID_SECU FROM v_adresse_TBSECU ORDER BY 1"));
            // Only collaborators of S1 appear, so AUTRE of S2 is left out. PARTI is still listed
            // here despite its leaving date.
            Assert.Equal(new[] { "ADMIN", "LIMITE", "PARTI", "TBSECU" }, Lire(p, "SELECT COL_CODE_SECU FROM v_collab_TBSECU ORDER BY 1"));
            // la liste explicite de dossiers l'emporte sur les sociétés ; sans société autorisée, tous les collaborateurs
            securite.CreerVuesSecurite("LIMITE");
            // LIMITE has no COLLAB_SOC row, but its ADRCOLLAB list gives exactly 2 and 4, even
            // though 2 sits in S2.
            Assert.Equal(new[] { "2", "4" }, Lire(p, "SELECT ADR_ID_SECU FROM v_adresse_LIMITE ORDER BY 1"));
            // 5 is the whole COLLAB table seeded above.
            Assert.Equal(5, Lire(p, "SELECT COL_CODE_SECU FROM v_collab_LIMITE").Count);

            // sans forcer, une vue existante n'est pas recréée ; en forçant, la nouvelle société autorisée est prise
            Serveur.Executer(nom, "INSERT INTO COLLAB_SOC (COL_CODE, SOC_CODE) VALUES ('TBSECU', 'S2')");
            // The second argument false leaves the existing view untouched, so the new S2 grant is
            // not yet visible.
            securite.CreerVuesSecurite("TBSECU", false);
            Assert.DoesNotContain("2", Lire(p, "SELECT ADR_ID_SECU FROM v_adresse_TBSECU"));
            // Forcing drops and rebuilds the view, which now includes S2's dossier 2.
            securite.CreerVuesSecurite("TBSECU", true);
            Assert.Contains("2", Lire(p, "SELECT ADR_ID_SECU FROM v_adresse_TBSECU"));

            // un collaborateur sorti perd ses vues
            securite.CreerVuesSecurite("PARTI");
            // Looks up both PARTI views in the current schema, to tell whether they exist.
            string vuesParti = "SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_SCHEMA=DATABASE() AND TABLE_NAME IN ('v_adresse_parti', 'v_collab_parti')";
            Assert.Equal(2, Lire(p, vuesParti).Count);
            // Each pair is a collaborator code and a leaving date. PARTI's non-empty date removes
            // its views. TBSECU is rebuilt with S1 and S2, giving 1, 2, 3, 5 and 6, hence 5 rows.
            securite.RecreerVuesSecurite(new[] { ("TBSECU", ""), ("PARTI", "20200101") });
            Assert.Empty(Lire(p, vuesParti));
            Assert.Equal(5, Lire(p, "SELECT ADR_ID_SECU FROM v_adresse_TBSECU").Count);

            // le profil administrateur voit tout, malgré une société autorisée
            Serveur.Executer(nom, "INSERT INTO COLLAB_SOC (COL_CODE, SOC_CODE) VALUES ('AUTRE', 'S2')",
                "INSERT INTO PROFILFCT_ARBO (PROFILFCT_CODE, PROFILFCT_LIBELLE, PROFILFCT_CODE_PARENT) VALUES ('#BRIDATO_ADM#', 'Administrateur', '')",
                "INSERT INTO PROFILFCT_COLLAB (COL_CODE, PROFILFCT_CODE) VALUES ('AUTRE', '#BRIDATO_ADM#')");
            // The local cache of this connection is emptied because the profile rows were just
            // written with raw SQL rather than through the BRIDATO classes.
            BRIDATO.DiaClient.Gestion.Cache.BRIDATOCache.ViderLeCacheLocal(p.Cnx);
            securite.CreerVuesSecurite("AUTRE");
            // All 6 dossiers, S2 and profile-bound ones included, and all 5 collaborators.
            Assert.Equal(6, Lire(p, "SELECT ADR_ID_SECU FROM v_adresse_AUTRE").Count);
            Assert.Equal(5, Lire(p, "SELECT COL_CODE_SECU FROM v_collab_AUTRE").Count);
            p.Quit();
        }

        [Fact]
        public void J7d_un_collaborateur_ne_lit_que_ses_dossiers()
        {
            string nom = Serveur.NouvelleBaseClient("bridato_test_secudos_lignes");
            DossiersEtProfilsAcces(nom);
            // The account must exist before the collaborator login below, which also builds its
            // security views.
            CompteCollaborateur(nom, "TBSECU");
            // la connexion du collaborateur crée ses vues
            ProxyCnx p = Connecter(nom, "TBSECU");

            BRIDATOTableAdresse adresses = new BRIDATOTableAdresse(p.Cnx);
            // Empty filter, ordered by ADR_CODE. The result is ids 1, 5, 3 and 6 sorted by code,
            // and dossier 4 (SUD only) is absent.
            adresses.SQLSelectEnregistrementsAvecSecurite("", "ADR_CODE");
            Assert.Equal(new[] { "LIBRE", "MIXTE", "NORDD", "NORDFILS" }, adresses.enregistrements.Select(T => T.sCode));
            // The boolean applies the security filter. With true, hidden dossier 4 yields null.
            // With false, it is read anyway.
            Assert.Null(adresses.getDossier(4, true));
            Assert.Equal("SUDD", adresses.getDossier(4, false).sCode);
            Assert.Equal("NORDD", adresses.getDossier("NORDD").sCode);
            // un exercice ne se crée pas sur un dossier caché
            Refus("Dossier inexistant ou inaccessible!", () => new BRIDATOTableExercice(p.Cnx).SauvegardeEnregistrement(new BRIDATOEnrExercice { idAdr = 4, dDateFin = "20231231" }));
            p.Quit();
        }

        [Fact]
        public void Adresse_creation_controles_et_code_automatique()
        {
            string nom = Serveur.NouvelleBaseClient("bridato_test_secudos_adresse");
            Serveur.Executer(nom, "INSERT INTO SOCIETE (SOC_CODE, SOC_NOM) VALUES ('S1', 'Cabinet')",
                "INSERT INTO GENRE (GENRE_CODE, GENRE_LIBELLE, GENRE_B_CLIENT) VALUES ('CLI', 'Client', 1)",
                "INSERT INTO COLLAB (COL_CODE, COL_NOM, SOC_CODE) VALUES ('ADMIN', 'Administrateur', 'S1')");
            // The test expects this server-account connection to act as collaborator ADMIN, whose
            // company S1 and code show up on the saved dossier.
            ProxyCnx p = Connecter(nom);
            BRIDATOEnrGenre client = new BRIDATOEnrGenre { sCode = "CLI" };
            // Builds a dossier that passes every check except the one a given assertion breaks.
            // The genre object carries only its code.
            Func<string, BRIDATOEnrAdresse> dossier = code => new BRIDATOEnrAdresse { sCode = code, sNom = "Dupont", oGenre = client };

            Refus("Le code du ADRESSE est obligatoire!", () => new BRIDATOTableAdresse(p.Cnx).SauvegardeEnregistrement(dossier("")));
            // A lowercase code is refused rather than upper-cased.
            Refus("doit être uniquement composé de lettres sans accent", () => new BRIDATOTableAdresse(p.Cnx).SauvegardeEnregistrement(dossier("dupont")));
            BRIDATOEnrAdresse sansNom = dossier("DUPONT");
            sansNom.sNom = "";
            Refus("Le nom du ADRESSE est obligatoire!", () => new BRIDATOTableAdresse(p.Cnx).SauvegardeEnregistrement(sansNom));
            BRIDATOEnrAdresse mauvaisEmail = dossier("DUPONT");
            mauvaisEmail.sEmail = "dupont.fr";
            Refus("L'adresse email renseignée n'est pas valide.", () => new BRIDATOTableAdresse(p.Cnx).SauvegardeEnregistrement(mauvaisEmail));
            BRIDATOEnrAdresse sansGenre = dossier("DUPONT");
            sansGenre.oGenre = null;
            Refus("Le code du genre est obligatoire!", () => new BRIDATOTableAdresse(p.Cnx).SauvegardeEnregistrement(sansGenre));

            // les espaces sont ôtés du code ; la société est celle du collaborateur ; création tracée et champs paramétrables créés
            BRIDATOEnrAdresse dupont = new BRIDATOTableAdresse(p.Cnx).SauvegardeEnregistrement(dossier("DU PONT"));
            BRIDATOEnrAdresse relu = new BRIDATOTableAdresse(p.Cnx).getDossier("DUPONT", false);
            Assert.Equal(dupont.idId, relu.idId);
            Assert.Equal("S1", Lire(p, "SELECT SOC_CODE FROM ADRESSE WHERE ADR_ID=" + dupont.idId).Single());
            Assert.Equal("ADMIN", relu.sColCodeCreat);
            Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), relu.dDateCreat);
            // Exactly one row of configurable fields is created with the dossier.
            Assert.Single(Lire(p, "SELECT ADR_ID FROM CHPPARAM_ADRESSE WHERE ADR_ID=" + dupont.idId));
            // The duplicate check compares the code after spaces are removed.
            Refus("saisi existe déjà", () => new BRIDATOTableAdresse(p.Cnx).SauvegardeEnregistrement(dossier("DUPONT")));

            // code automatique : préfixe et identifiant de la séquence, après l'identifiant réservé par locktable
            Serveur.Executer(nom, "INSERT INTO PARAMETRE (PAR_SECTION, PAR_ENTREE, COL_CODE, SOC_CODE, PAR_VAL) VALUES ('ADRESSE', 'CODE_AUTO', '', '', '1'), ('ADRESSE', 'PREFIX_CODECLIENT', '', '', 'CLI')");
            Assert.True(p.Cnx.parametres.getParamBool("ADRESSE", "CODE_AUTO", true));
            Assert.Equal("CLI", p.Cnx.parametres.getParam("ADRESSE", "PREFIX_CODECLIENT", true));
            BRIDATOTableAdresse table = new BRIDATOTableAdresse(p.Cnx);
            // Example: if DUPONT got id 7, locktable's reservation takes 8, and the automatic
            // dossier gets 9 with code CLI9.
            table.locktable();
            // An empty code is now accepted because CODE_AUTO is on, and the code is built from
            // the prefix and the new id.
            BRIDATOEnrAdresse auto = table.SauvegardeEnregistrement(dossier(""));
            Assert.Equal(dupont.idId + 2, auto.idId);
            Assert.Equal("CLI" + auto.idId, Lire(p, "SELECT ADR_CODE FROM ADRESSE WHERE ADR_ID=" + auto.idId).Single());
            Assert.Single(Lire(p, "SELECT ADR_ID FROM CHPPARAM_ADRESSE WHERE ADR_ID=" + auto.idId));
            p.Quit();
        }

        [Fact]
        public void Rubriques_parametrables_d_un_dossier_ecrites_et_relues()
        {
            string nom = Serveur.NouvelleBaseClient("bridato_test_secudos_chpparam");
            // Two rubrics are added as real columns and declared in STRUCTBASE_CHPPARAM. The test
            // treats metatype 0 as text and metatype 3 as a boolean box.
            Serveur.Executer(nom, "INSERT INTO SOCIETE (SOC_CODE, SOC_NOM) VALUES ('S1', 'Cabinet')",
                "INSERT INTO GENRE (GENRE_CODE, GENRE_LIBELLE, GENRE_B_CLIENT) VALUES ('CLI', 'Client', 1)",
                "INSERT INTO COLLAB (COL_CODE, COL_NOM, SOC_CODE) VALUES ('ADMIN', 'Administrateur', 'S1')",
                "ALTER TABLE CHPPARAM_ADRESSE ADD CPADR_RSLICENCE VARCHAR(100) NOT NULL DEFAULT '', ADD CPADR_B_ACTIF TINYINT(1) NOT NULL DEFAULT 0",
                "INSERT INTO STRUCTBASE_CHPPARAM (STRCHP_TABLE, STRCHP_RUBRIQUE, STRCHP_I_METATYPE) VALUES ('CHPPARAM_ADRESSE', 'CPADR_RSLICENCE', 0), ('CHPPARAM_ADRESSE', 'CPADR_B_ACTIF', 3)");
            ProxyCnx p = Connecter(nom);
            BRIDATOEnrAdresse dupont = new BRIDATOTableAdresse(p.Cnx).SauvegardeEnregistrement(new BRIDATOEnrAdresse { sCode = "DUPONT", sNom = "Dupont", oGenre = new BRIDATOEnrGenre { sCode = "CLI" } });
            BRIDATOTableChpparam_adresse table = new BRIDATOTableChpparam_adresse(p.Cnx);
            table.setValeur(dupont, "CPADR_RSLICENCE", "DUPONT SARL");
            // The lowercase rubric name still reaches CPADR_B_ACTIF, as the read by exact name
            // below shows.
            table.setValeur(dupont, "cpadr_b_actif", true);
            // A fresh table instance reads the value, so it was written to the database and not
            // only held by the writing instance.
            Assert.Equal("DUPONT SARL", new BRIDATOTableChpparam_adresse(p.Cnx).getValeur(dupont, "CPADR_RSLICENCE"));
            Assert.Equal(true, table.RecupererChpParamAdresse(dupont).Single(c => c.Key.sRubrique == "CPADR_B_ACTIF").Value);
            // The search matches the CPADR_RSLICENCE value written above and finds exactly this
            // dossier.
            Assert.Equal(dupont.idId, Assert.Single(table.RecupererParRaisonSocialeEtNumeroSerie("DUPONT SARL")).idAdr);
            // sans valeur, une case est décochée ; une écriture qui échoue est signalée
            table.setValeur(dupont, "CPADR_B_ACTIF", null);
            Assert.Equal(false, table.RecupererChpParamAdresse(dupont).Single(c => c.Key.sRubrique == "CPADR_B_ACTIF").Value);
            // The rubric is declared but has no matching column, so writing it must fail.
            // ThrowsAny accepts derived exception types, and the message names the rubric.
            Serveur.Executer(nom, "INSERT INTO STRUCTBASE_CHPPARAM (STRCHP_TABLE, STRCHP_RUBRIQUE, STRCHP_I_METATYPE) VALUES ('CHPPARAM_ADRESSE', 'CPADR_ABSENTE', 0)");
            Assert.StartsWith("Erreur lors de l'enregistrement de la rubrique CPADR_ABSENTE", Assert.ThrowsAny<BRIDATOException>(() => new BRIDATOTableChpparam_adresse(p.Cnx).setValeur(dupont, "CPADR_ABSENTE", "x")).Message);
            p.Quit();
        }

        [Fact]
        public void Exercice_creation_depuis_la_date_de_fin_et_controles()
        {
            string nom = Serveur.NouvelleBaseClient("bridato_test_secudos_exercice");
            // Mask AAAA-MM makes the exercise code follow the year and month of the end date.
            Serveur.Executer(nom, "INSERT INTO ADRESSE (ADR_ID, ADR_CODE, ADR_NOM) VALUES (1, 'DUPONT', 'Dupont')",
                "INSERT INTO COLLAB (COL_CODE, COL_NOM) VALUES ('ADMIN', 'Administrateur')",
                "INSERT INTO PARAMETRE (PAR_SECTION, PAR_ENTREE, COL_CODE, SOC_CODE, PAR_VAL) VALUES ('MASQUE', 'MASQUE_CODEEXO', '', '', 'AAAA-MM')");
            ProxyCnx p = Connecter(nom);
            BRIDATOEnrAdresse dupont = new BRIDATOTableAdresse(p.Cnx).getDossier(1, false);

            // code selon le masque, début un an avant la fin ; le premier exercice devient courant
            BRIDATOEnrExercice e2023 = new BRIDATOTableExercice(p.Cnx).creeExercicefromDateFin(dupont, new DateTime(2023, 12, 31));
            Assert.Equal("2023-12", e2023.sCode);
            Assert.Equal("20230101", e2023.dDateDeb);
            Assert.True(e2023.bCourant);
            // The 2023-06-30 end overlaps 2023-12, and the message names the exercise that is
            // already there.
            Refus("Un exercice existe déja sur cette periode. Code = 2023-12", () => new BRIDATOTableExercice(p.Cnx).creeExercicefromDateFin(dupont, new DateTime(2023, 6, 30)));
            // The new exercise records the previous code and stays non-current, because 2023-12
            // already holds that status.
            BRIDATOEnrExercice e2024 = new BRIDATOTableExercice(p.Cnx).creeExercicefromDateFin(dupont, new DateTime(2024, 12, 31));
            Assert.Equal("2023-12", e2024.sCodePrecedent);
            Assert.False(e2024.bCourant);

            BRIDATOTableExercice table = new BRIDATOTableExercice(p.Cnx);
            // With no end date, the parentheses in the message hold the empty date.
            Refus("La date de fin est invalide. ()", () => table.SauvegardeEnregistrement(new BRIDATOEnrExercice { idAdr = 1 }));
            Refus("La date de fin ne peut pas être inférieure à la date de début", () => table.SauvegardeEnregistrement(new BRIDATOEnrExercice { idAdr = 1, dDateDeb = "20260101", dDateFin = "20251231" }));
            // The code alone clashes, even though the 2022 dates do not overlap anything.
            Refus("Le code exercice 2023-12 est existant pour le dossier", () => table.SauvegardeEnregistrement(new BRIDATOEnrExercice { idAdr = 1, sCode = "2023-12", dDateFin = "20221231" }));

            // une date de clôture clôt l'exercice ; un exercice courant ôte ce statut aux autres
            table.SauvegardeEnregistrement(new BRIDATOEnrExercice { idAdr = 1, dDateFin = "20251231", dDateCloture = "20260315", bCourant = true });
            Assert.Equal(new[] { "2025-12" }, Lire(p, "SELECT EXO_CODE FROM EXERCICE WHERE ADR_ID=1 AND EXO_B_COURANT=1"));
            Assert.Equal(new[] { "2025-12" }, Lire(p, "SELECT EXO_CODE FROM EXERCICE WHERE ADR_ID=1 AND EXO_B_CLOTURE=1"));
            Assert.Equal("20250101", Lire(p, "SELECT EXO_DATE_DEB FROM EXERCICE WHERE EXO_CODE='2025-12'").Single());
            p.Quit();
        }

        [Fact]
        public void Mission_exercice_etat_type_et_references()
        {
            string nom = Serveur.NouvelleBaseClient("bridato_test_secudos_mission");
            // Exercise 2023 is current and open, while 2022 is closed. MISS_CODE_UNIQUE is turned
            // on before the duplicate-code case below.
            Serveur.Executer(nom, "INSERT INTO ADRESSE (ADR_ID, ADR_CODE, ADR_NOM) VALUES (1, 'DUPONT', 'Dupont')",
                "INSERT INTO COLLAB (COL_CODE, COL_NOM) VALUES ('ADMIN', 'Administrateur')",
                "INSERT INTO PRESTATION (PREST_CODE, PREST_LIBELLE) VALUES ('HONO', 'Honoraires')",
                "INSERT INTO EXERCICE (ADR_ID, EXO_CODE, EXO_DATE_DEB, EXO_DATE_FIN, EXO_B_COURANT, EXO_B_CLOTURE) VALUES (1, '2023', '20230101', '20231231', 1, 0), (1, '2022', '20220101', '20221231', 0, 1)",
                "INSERT INTO PARAMETRE (PAR_SECTION, PAR_ENTREE, COL_CODE, SOC_CODE, PAR_VAL) VALUES ('DIVERS', 'MISS_CODE_UNIQUE', '', '', '1')");
            ProxyCnx p = Connecter(nom);
            BRIDATOEnrAdresse dupont = new BRIDATOTableAdresse(p.Cnx).getDossier(1, false);
            BRIDATOTableMission table = new BRIDATOTableMission(p.Cnx);
            // Builds missions tied to dossier 1 that differ only in the field each case changes.
            Func<string, BRIDATOEnrMission> mission = code => new BRIDATOEnrMission { oAdresse = dupont, sCode = code };

            // No oAdresse at all, so the dossier check fires first.
            Refus("Le dossier est obligatoire.", () => table.SauvegardeEnregistrement(new BRIDATOEnrMission { sCode = "TENUE" }));
            // sans exercice : l'exercice courant et ses dates ; état et type inconnus remis par défaut ; date de fin des travaux effacée hors état terminé
            BRIDATOEnrMission tenue = mission("TENUE");
            tenue.iOrdre = 3;
            tenue.dDateTermine = "20230615";
            // Saving fills the passed object itself, so the exercise, dates, state and type are
            // read from tenue afterwards.
            table.SauvegardeEnregistrement(tenue);
            Assert.Equal("2023", tenue.sExoCode);
            Assert.Equal("20230101", tenue.dDateDeb);
            Assert.Equal("20231231", tenue.dDateFin);
            Assert.Equal((int)BRIDATOEnumMissionEtat._ENCOURS, tenue.iEtat);
            Assert.Equal((int)BRIDATOEnumMissionType._RECONDUCTIBLE, tenue.iType);
            // The end-of-work date given above is stored as empty because the mission is not in
            // the terminated state.
            Assert.Equal("", Lire(p, "SELECT MISS_DATE_TERMINE FROM MISSION WHERE MISS_CODE='TENUE'").Single());

            BRIDATOEnrMission inconnu = mission("BILAN");
            inconnu.sExoCode = "2019";
            Refus("L'exercice 2019 n'existe pas.", () => table.SauvegardeEnregistrement(inconnu));
            BRIDATOEnrMission cloture = mission("BILAN");
            cloture.sExoCode = "2022";
            // The exercise exists, but it is closed.
            Refus("l'exercice 2022 ne doit pas être clôturé.", () => table.SauvegardeEnregistrement(cloture));
            BRIDATOEnrMission dates = mission("BILAN");
            dates.dDateDeb = "20231201";
            dates.dDateFin = "20230101";
            Refus("La date de début est postérieure à la date de fin.", () => table.SauvegardeEnregistrement(dates));
            Refus("Le code mission est obligatoire", () => table.SauvegardeEnregistrement(mission("")));
            Refus("Le code de la mission : TENUE existe déjà.", () => table.SauvegardeEnregistrement(mission("TENUE")));
            BRIDATOEnrMission terminee = mission("BILAN");
            terminee.iEtat = (int)BRIDATOEnumMissionEtat._TERMINE;
            // Terminated state with no dDateTermine; the fragment keeps the exact spelling of the
            // message.
            Refus("Pas de date de clôture pour une mission termminée.", () => table.SauvegardeEnregistrement(terminee));
            BRIDATOEnrMission collab = mission("BILAN");
            collab.sColCode = "INCONNU";
            Refus("Le collaborateur INCONNU n'existe pas.", () => table.SauvegardeEnregistrement(collab));
            BRIDATOEnrMission prest = mission("BILAN");
            prest.sPrestCodeFacture = "INCONNUE";
            Refus("La prestation de facturation INCONNUE est inexistante!", () => table.SauvegardeEnregistrement(prest));

            // mission terminée avec sa date, collaborateur et prestation connus
            BRIDATOEnrMission bilan = mission("BILAN");
            bilan.iOrdre = 5;
            bilan.iEtat = (int)BRIDATOEnumMissionEtat._TERMINE;
            bilan.dDateTermine = "20231115";
            bilan.sColCode = "ADMIN";
            bilan.sPrestCodeFacture = "HONO";
            // Every reference is valid here, so the save passes and the end-of-work date is kept.
            table.SauvegardeEnregistrement(bilan);
            Assert.Equal("20231115", Lire(p, "SELECT MISS_DATE_TERMINE FROM MISSION WHERE MISS_CODE='BILAN'").Single());
            // Both missions fall in exercise 2023, TENUE with order 3 and BILAN with 5, so the
            // largest order is 5.
            Assert.Equal(5, new BRIDATOTableMission(p.Cnx).recupMaxOrdre(dupont, "2023"));
            p.Quit();
        }

        [Fact]
        public void Suppression_d_un_collaborateur_ou_d_un_dossier_retire_ses_favoris()
        {
            string nom = Serveur.NouvelleBaseClient("bridato_test_secudos_favoris");
            Serveur.Executer(nom, "INSERT INTO COLLAB (COL_CODE, COL_NOM) VALUES ('ADMIN', 'Administrateur'), ('DEPART', 'Départ')",
                "INSERT INTO ADRESSE (ADR_ID, ADR_CODE, ADR_NOM) VALUES (1, 'DUPONT', 'Dupont'), (2, 'MARTIN', 'Martin')",
                "INSERT INTO COLLAB_FAVORIS_ADRESSES (COL_CODE, ADR_ID) VALUES ('DEPART', 1), ('DEPART', 2), ('ADMIN', 1), ('ADMIN', 2)");
            ProxyCnx p = Connecter(nom);
            BRIDATOEnrCollab depart = new BRIDATOTableCollab(p.Cnx).RecupererCollaborateur("DEPART", false);
            // Deleting DEPART also removes its two favourite rows, while ADMIN's favourites stay.
            Assert.True(new BRIDATOTableCollab(p.Cnx).DeleteEnregistrement(depart));
            Assert.Equal(new[] { "ADMIN" }, Lire(p, "SELECT COL_CODE FROM COLLAB"));
            Assert.Equal(new[] { "ADMIN", "ADMIN" }, Lire(p, "SELECT COL_CODE FROM COLLAB_FAVORIS_ADRESSES"));

            BRIDATOEnrAdresse dupont = new BRIDATOTableAdresse(p.Cnx).getDossier(1, false);
            // Deleting dossier 1 removes every favourite that points to it, leaving only ADMIN's
            // row for dossier 2.
            Assert.True(new BRIDATOTableAdresse(p.Cnx).DeleteEnregistrement(dupont));
            Assert.Equal(new[] { "MARTIN" }, Lire(p, "SELECT ADR_CODE FROM ADRESSE"));
            Assert.Equal(new[] { "2" }, Lire(p, "SELECT ADR_ID FROM COLLAB_FAVORIS_ADRESSES"));
            p.Quit();
        }

        [Fact]
        public void Type_idepot_taille_maximale_et_type_par_defaut()
        {
            string nom = Serveur.NouvelleBaseClient("bridato_test_secudos_typeidepot");
            Serveur.Executer(nom, "INSERT INTO COLLAB (COL_CODE, COL_NOM) VALUES ('ADMIN', 'Administrateur')");
            ProxyCnx p = Connecter(nom);
            // The server's max_allowed_packet is the ceiling for the maximum document size.
            int paquet = int.Parse(p.Cnx.getVariable("max_allowed_packet"));
            BRIDATOTableType_idepot table = new BRIDATOTableType_idepot(p.Cnx);
            // taille absente : la taille maximale du serveur ; trop grande : ramenée à celle-ci
            table.SauvegardeEnregistrement(new BRIDATOEnrType_idepot { sLibelle = "Achats", iTailledocmax = 0 });
            table.SauvegardeEnregistrement(new BRIDATOEnrType_idepot { sLibelle = "Ventes", iTailledocmax = int.MaxValue });
            table.SauvegardeEnregistrement(new BRIDATOEnrType_idepot { sLibelle = "Banque", iTailledocmax = 500 });
            // Ordered by id, so the values follow the order in which the three types were saved.
            Assert.Equal(new[] { paquet.ToString(), paquet.ToString(), "500" }, Lire(p, "SELECT TIDEPOT_I_TAILLEDOCMAX FROM TYPE_IDEPOT ORDER BY TIDEPOT_ID"));

            // sans type par défaut, le premier ; sinon le type par défaut
            Assert.Equal("Achats", new BRIDATOTableType_idepot(p.Cnx).RecupererTypeiDepotParDefaut().sLibelle);
            // The flag is set with raw SQL, and a new table instance reads it.
            Serveur.Executer(nom, "UPDATE TYPE_IDEPOT SET TIDEPOT_B_DEFAUT=1 WHERE TIDEPOT_LIBELLE='Banque'");
            Assert.Equal("Banque", new BRIDATOTableType_idepot(p.Cnx).RecupererTypeiDepotParDefaut().sLibelle);
            p.Quit();
        }
    }
}
