/*
 * Integration tests that drive the system-account, administration-log, SQL-trigger-log and
 * SQL-tool proxies against a live MySQL server, then check the effects by reading tables of
 * bridato_systeme and of client databases directly. xUnit builds a new instance for each test, so
 * the constructor drops the system database before every test, and each test starts from a base
 * that the first proxy it opens must recreate. Lire is the shared read path: every assertion on
 * stored data compares lists of strings taken from the first column of a query. Compte records
 * each system account it reads, and Dispose drops those MySQL users after the test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using BRIDATO.BaseSysteme.Gestion.Log.Enum;
using BRIDATO.DiaClient.Metier.BaseSysteme;
using BRIDATO.SQL;
using BRIDATO.Util;
using ProxyWdl;
using ProxyWdl.Outil;
using Xunit;

namespace BRIDATO.Tests.Administration
{
    /// <summary>
    /// Base système bridato_systeme (compte ACDSYS, journaux d'administration et SQL) et outils SQL, par les proxys
    /// </summary>
    public class BaseSystemeTests : IDisposable
    {
        private const string Systeme = "bridato_systeme";
        /// <summary>
        /// User names recorded by Compte; the same account can be recorded twice, e.g. second.sUser
        /// is added again when the test reads the account back after copying it into the system
        /// base.
        /// </summary>
        private readonly List<string> _comptes = new List<string>();

        public BaseSystemeTests()
        {
            // base système neuve : le premier proxy la crée d'après son modèle
            using (BRIDATOOutilsMySql outils = new BRIDATOOutilsMySql(Serveur.User, Serveur.Pass, Serveur.Hote))
                outils.SuppressionBase(Systeme);
        }

        public void Dispose()
        {
            foreach (string compte in _comptes.Distinct())
                Serveur.Executer("mysql", "DROP USER IF EXISTS '" + compte + "'@'%', '" + compte + "'@'localhost', '" + compte + "'@'127.0.0.1'");
        }

        /// <summary>
        /// Opens a new connection to sBase on every call and fails the test, with the query as
        /// message, when Exec returns false. It returns column 0 of each row as a string, and an
        /// empty list when the query has no rows.
        /// </summary>
        private static List<string> Lire(string sBase, string requete)
        {
            BRIDATOBddMySQLCnx cnx = new BRIDATOBddMySQLCnx();
            cnx.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, sBase);
            ACDSQL sql = new ACDSQL(cnx);
            Assert.True(sql.Exec(requete), requete);
            List<string> lignes = new List<string>();
            while (sql.Suivant())
                lignes.Add(sql.Col(0));
            cnx.Deconnect();
            return lignes;
        }

        /// <summary>
        /// Reads the system account as JSON. Only a non-null result is recorded, so a test where no
        /// account exists adds nothing to the cleanup list.
        /// </summary>
        private BRIDATOCompteSysteme Compte(ProxyCompteSysteme p)
        {
            BRIDATOCompteSysteme compte = WindevJson.DeserialiseJsonDeWindev<BRIDATOCompteSysteme>(p.RecupererCompteSysteme());
            if (compte != null)
                _comptes.Add(compte.sUser);
            return compte;
        }

        /// <summary>
        /// Single() throws when the base declares no account or more than one, so callers also
        /// check that exactly one declaration row exists.
        /// </summary>
        private static string CompteDeclare(string sBase)
        {
            return Lire(sBase, "SELECT PAR_VAL FROM PARAMETRE WHERE PAR_SECTION='SYSTEME' AND PAR_ENTREE='COMPTE_SYSTEME'").Single();
        }

        [Fact]
        public void CS1_CS2_session_systeme_base_creee_et_compte_absent()
        {
            ProxyCompteSysteme p = new ProxyCompteSysteme(Serveur.User, Serveur.Pass, Serveur.Hote);
            Assert.Equal("", p.errmsg + p.errmsgcomplet);
            // Table names are lower-cased and sorted so that neither the case nor the order
            // returned by SHOW TABLES affects the comparison with the four expected tables.
            Assert.Equal(new[] { "compte_systeme", "log_admin_mysql", "log_sql", "param_systeme" }, Lire(Systeme, "SHOW TABLES").Select(t => t.ToLowerInvariant()).OrderBy(t => t));
            Assert.False(p.ExisteCompte());
            // With no account stored, the proxy returns the JSON text "null" rather than an empty
            // string.
            Assert.Equal("null", p.RecupererCompteSysteme());
            // un compte système ("acdsys...") qui ouvre une session ; root n'en est pas un
            Assert.True(p.EstCompteValide("acdsysadmin", Serveur.Pass, Serveur.Hote));
            Assert.False(p.EstCompteValide("acdsysadmin", "faux", Serveur.Hote));
            // The server user with its valid password is still rejected, because it is not a
            // system account.
            Assert.False(p.EstCompteValide(Serveur.User, Serveur.Pass, Serveur.Hote));
            Assert.Equal("", p.errmsg);
        }

        [Fact]
        public void CS1_compte_non_admin_refuse()
        {
            ProxyCompteSysteme p = new ProxyCompteSysteme("utilisateur", Serveur.Pass, Serveur.Hote);
            // The constructor does not throw for a non-admin user; it records the error and leaves
            // the object usable, and the next failing call replaces errmsg.
            Assert.Equal("Erreur au constructeur : ProxyCompteSysteme ", p.errmsg);
            Assert.Contains("Une connexion ADMIN est necessaire", p.errmsgcomplet);
            Assert.False(p.ExisteCompte());
            Assert.StartsWith("Erreur à la vérification de l'existance", p.errmsg);
        }

        [Fact]
        public void CS3_mise_a_jour_cree_puis_reprend_le_compte()
        {
            string dia = Serveur.NouvelleBaseClient("bridato_test_systeme_dia");
            ProxyCompteSysteme p = new ProxyCompteSysteme(Serveur.User, Serveur.Pass, Serveur.Hote);
            // MettreAJourCompte reports its outcome as a sentence rather than a bool; the same
            // prefix with "mis à jour" marks a later update of an existing account.
            string rapport = p.MettreAJourCompte(Serveur.User, Serveur.Pass, Serveur.Hote, dia);
            BRIDATOCompteSysteme compte = Compte(p);
            Assert.Equal("Compte système " + compte.sUser + " créé et déclaré dans la base " + dia, rapport);
            Assert.StartsWith("acdsys_", compte.sUser);
            Assert.True(p.ExisteCompte());
            Assert.True(p.EstCompteValide(compte.sUser, compte.sPass, Serveur.Hote));
            // déclaré dans la base de gestion, mot de passe chiffré
            Assert.Equal(compte.sUser, CompteDeclare(dia));
            // The declared password is stored encrypted; decrypting it must give back the plain
            // password returned by the proxy.
            Assert.Equal(compte.sPass, BRIDATOCryptographie.BRIDATODecrypte(Lire(dia, "SELECT PAR_VAL FROM PARAMETRE WHERE PAR_ENTREE='PASS_SYSTEME_CRYPTE'").Single()));
            // le trigger de la base système a journalisé la création, sans le mot de passe
            Assert.Equal(new[] { "INSERT " + compte.sUser }, Lire(Systeme, "SELECT CONCAT(LOGSQL_ACTION, ' ', LOGSQL_VALEUR) FROM LOG_SQL WHERE LOGSQL_TABLE='COMPTE_SYSTEME' AND LOGSQL_I_TYPE=2"));

            // le mot de passe changé sur le serveur est remis par la mise à jour suivante
            Serveur.Executer("mysql", "ALTER USER '" + compte.sUser + "'@'%' IDENTIFIED BY 'autre'");
            // After the password is changed to 'autre' on the server, the update puts back the
            // stored password, and the declaration in the client base stays a single row.
            Assert.Equal("Compte système " + compte.sUser + " mis à jour et déclaré dans la base " + dia, p.MettreAJourCompte(Serveur.User, Serveur.Pass, Serveur.Hote, dia));
            Assert.True(p.EstCompteValide(compte.sUser, compte.sPass, Serveur.Hote));
            Assert.Single(Lire(dia, "SELECT PAR_VAL FROM PARAMETRE WHERE PAR_ENTREE='COMPTE_SYSTEME'"));

            // base de gestion absente : le message du serveur
            Assert.StartsWith("Erreur impossible de mettre à jour le compte ACDSYS : ", p.MettreAJourCompte(Serveur.User, Serveur.Pass, Serveur.Hote, "bridato_base_absente"));
        }

        [Fact]
        public void CS3_nouveau_compte_et_copies_entre_les_bases()
        {
            string dia = Serveur.NouvelleBaseClient("bridato_test_systeme_dia");
            string autre = Serveur.NouvelleBaseClient("bridato_test_systeme_dia2");
            ProxyCompteSysteme p = new ProxyCompteSysteme(Serveur.User, Serveur.Pass, Serveur.Hote);
            // rien à copier tant que la base système n'a pas de compte
            Assert.False(p.CopierCompteAcdsysVersDia(Serveur.Hote, Serveur.User, Serveur.Pass, autre));

            Assert.True(p.CreerDeclareCompteAcdsys(Serveur.Hote, Serveur.User, Serveur.Pass, dia), p.errmsgcomplet);
            BRIDATOCompteSysteme premier = Compte(p);
            Assert.Equal(premier.sUser, CompteDeclare(dia));
            // A second creation makes a new user name and replaces the declaration in dia with it.
            Assert.True(p.CreerDeclareCompteAcdsys(Serveur.Hote, Serveur.User, Serveur.Pass, dia));
            BRIDATOCompteSysteme second = Compte(p);
            Assert.NotEqual(premier.sUser, second.sUser);
            Assert.Equal(second.sUser, CompteDeclare(dia));
            Assert.True(p.EstCompteValide(second.sUser, second.sPass, Serveur.Hote));

            Assert.True(p.CopierCompteAcdsysVersDia(Serveur.Hote, Serveur.User, Serveur.Pass, autre), p.errmsgcomplet);
            Assert.Equal(second.sUser, CompteDeclare(autre));

            // la base système perd son compte : il est repris de la base de gestion
            Serveur.Executer(Systeme, "DELETE FROM COMPTE_SYSTEME");
            Assert.False(p.ExisteCompte());
            Assert.True(p.CopierCompteAcdsysDeGestionVersBridato_systeme(Serveur.Hote, Serveur.User, Serveur.Pass, autre), p.errmsgcomplet);
            Assert.Equal(second.sPass, Compte(p).sPass);
            Assert.True(p.ExisteCompte());
        }

        [Fact]
        public void CS3_copie_depuis_une_base_sans_compte_ou_au_compte_invalide()
        {
            string dia = Serveur.NouvelleBaseClient("bridato_test_systeme_dia");
            ProxyCompteSysteme p = new ProxyCompteSysteme(Serveur.User, Serveur.Pass, Serveur.Hote);
            // A client base with no declared account is not an error: the call returns false and
            // errmsg stays empty.
            Assert.False(p.CopierCompteAcdsysDeGestionVersBridato_systeme(Serveur.Hote, Serveur.User, Serveur.Pass, dia));
            Assert.Equal("", p.errmsg);
            Serveur.Executer(dia, "INSERT INTO PARAMETRE (PAR_SECTION, PAR_ENTREE, COL_CODE, SOC_CODE, PAR_VAL) VALUES ('SYSTEME', 'COMPTE_SYSTEME', '', '', 'acdsys_absent'), ('SYSTEME', 'PASS_SYSTEME_CRYPTE', '', '', '" + BRIDATOCryptographie.BRIDATOCrypte("x") + "')");
            // Here the declared account does not exist on the server; the copy fails, the message
            // names it, and the system base still holds no account.
            Assert.False(p.CopierCompteAcdsysDeGestionVersBridato_systeme(Serveur.Hote, Serveur.User, Serveur.Pass, dia));
            Assert.Contains("acdsys_absent", p.errmsgcomplet);
            Assert.Equal("null", p.RecupererCompteSysteme());
        }

        [Fact]
        public void A1_A2_journal_d_administration()
        {
            ProxyLogAdminSQL p = new ProxyLogAdminSQL(Serveur.User, Serveur.Pass, Serveur.Hote);
            Assert.Equal("", p.errmsg);
            Assert.True(p.ecritLog("20250314093000", "1", "bridato_x", "ADRESSE", BRIDATOEnumTypeActionAdminMySQL.MISE_A_JOUR_STRUCTURE, BRIDATOEnumTypeLogAdminMySQL.INFORMATION, BRIDATOEnumTypeInfoAdminMySQL.RUBRIQUE, "ADR_WEB ajoutée"), p.errmsgcomplet);
            // The session date "20250314093000" is stored as 2025-03-14 09:30:00, and the three
            // enum values are stored as the integers 6, 1 and 3.
            Assert.Equal(new[] { "2025-03-14 09:30:00|1|bridato_x|ADRESSE|6|1|3|ADR_WEB ajoutée" },
                Lire(Systeme, "SELECT CONCAT_WS('|', LOGADM_DATE_SESSION, LOGADM_I_TYPEBASE, LOGADM_BASE, LOGADM_TABLE, LOGADM_I_ACTION, LOGADM_I_TYPELOG, LOGADM_I_INFO, LOGADM_VALEUR) FROM LOG_ADMIN_MYSQL"));
            Assert.StartsWith(Serveur.User + "@", Lire(Systeme, "SELECT LOGADM_USER FROM LOG_ADMIN_MYSQL").Single());

            // une entrée plus vieille que la rétention (365 jours) est purgée à l'écriture suivante
            Serveur.Executer(Systeme, "UPDATE LOG_ADMIN_MYSQL SET LOGADM_DATE = NOW() - INTERVAL 400 DAY");
            Assert.True(p.ecritLog("20250315", "PAIE", "paie_dupont", "", BRIDATOEnumTypeActionAdminMySQL.CREATION, BRIDATOEnumTypeLogAdminMySQL.INFORMATION, BRIDATOEnumTypeInfoAdminMySQL.BASE, ""));
            Assert.Equal(new[] { "5|paie_dupont" }, Lire(Systeme, "SELECT CONCAT(LOGADM_I_TYPEBASE, '|', LOGADM_BASE) FROM LOG_ADMIN_MYSQL"));
        }

        [Fact]
        public void A2_types_et_date_invalides_refuses()
        {
            ProxyLogAdminSQL p = new ProxyLogAdminSQL(Serveur.User, Serveur.Pass, Serveur.Hote);
            // Each invalid input (unknown base type 9, a date not in digit form, an enum cast from
            // 42) leaves a generic errmsg and a detailed errmsgcomplet, and none of them inserts a
            // row.
            Assert.False(p.ecritLog("20250314093000", "9", "b", "t", BRIDATOEnumTypeActionAdminMySQL.CREATION, BRIDATOEnumTypeLogAdminMySQL.ERREUR, BRIDATOEnumTypeInfoAdminMySQL.BASE, ""));
            Assert.Equal("Erreur à l'écriture du log.", p.errmsg);
            Assert.Equal("Type de base inconnu : 9", p.errmsgcomplet);
            Assert.False(p.ecritLog("14/03/2025", "1", "b", "t", BRIDATOEnumTypeActionAdminMySQL.CREATION, BRIDATOEnumTypeLogAdminMySQL.ERREUR, BRIDATOEnumTypeInfoAdminMySQL.BASE, ""));
            Assert.Contains("Date de session invalide", p.errmsgcomplet);
            Assert.False(p.ecritLog("20250314093000", "1", "b", "t", (BRIDATOEnumTypeActionAdminMySQL)42, BRIDATOEnumTypeLogAdminMySQL.ERREUR, BRIDATOEnumTypeInfoAdminMySQL.BASE, ""));
            Assert.Equal("Type d'action inconnu : 42", p.errmsgcomplet);
            Assert.Empty(Lire(Systeme, "SELECT LOGADM_ID FROM LOG_ADMIN_MYSQL"));

            // sans session, chaque appel échoue par errmsg
            ProxyLogAdminSQL refuse = new ProxyLogAdminSQL(Serveur.User, "faux", Serveur.Hote);
            Assert.Equal("Erreur au constructeur : ProxyLogAdminSQL ", refuse.errmsg);
            Assert.Equal("", refuse.GetParametre("DELAIS_SUP_LOG_SQL"));
            Assert.False(refuse.ModifierDelais("DELAIS_SUP_LOG_SQL", "5"));
        }

        [Fact]
        public void A3_parametres_de_retention()
        {
            ProxyLogAdminSQL p = new ProxyLogAdminSQL(Serveur.User, Serveur.Pass, Serveur.Hote);
            Assert.Equal("365", p.GetParametre("DELAIS_SUP_LOG_ADMIN"));
            // The defaults are 365 and 90 days, and the lower-case key shows that the lookup
            // ignores case.
            Assert.Equal("90", p.GetParametre("delais_sup_log_sql"));
            Assert.True(p.ModifierDelais("DELAIS_SUP_LOG_ADMIN", "30"));
            Assert.Equal("30", p.GetParametre("DELAIS_SUP_LOG_ADMIN"));
            // The change is logged by the system base in the form KEY=value.
            Assert.Contains("PARAM_SYSTEME|UPDATE|DELAIS_SUP_LOG_ADMIN=30", Lire(Systeme, "SELECT CONCAT_WS('|', LOGSQL_TABLE, LOGSQL_ACTION, LOGSQL_VALEUR) FROM LOG_SQL WHERE LOGSQL_I_TYPE=2"));

            // A negative delay and an unknown key are refused, GetParametre returns "" for an
            // unknown key, and the stored value keeps 30 after these failures.
            Assert.False(p.ModifierDelais("DELAIS_SUP_LOG_ADMIN", "-3"));
            Assert.Contains("positif ou nul", p.errmsgcomplet);
            Assert.False(p.ModifierDelais("CLE_INCONNUE", "1"));
            Assert.Equal("Paramètre de la base système inconnu : CLE_INCONNUE", p.errmsgcomplet);
            Assert.Equal("", p.GetParametre("0"));
            Assert.Equal("30", p.GetParametre("DELAIS_SUP_LOG_ADMIN"));
        }

        [Fact]
        public void A4_purge_du_journal_SQL_de_la_famille()
        {
            ProxyLogAdminSQL p = new ProxyLogAdminSQL(Serveur.User, Serveur.Pass, Serveur.Hote);
            // Two client-base rows are written with type 1; after the purge none of them remain,
            // while the type-2 row for the delay change is kept.
            Serveur.Executer(Systeme, "CALL PS_LOG_SQL(1, 'bridato_x', 'ADRESSE', 'UPDATE', 'ADR_ID=7')", "CALL PS_LOG_SQL(1, 'bridato_x', 'COLLAB', 'DELETE', 'COL_CODE=A')");
            Assert.True(p.ModifierDelais("DELAIS_SUP_LOG_SQL", "60"));
            Assert.True(p.SupprimeLogParDelais());
            Assert.Empty(Lire(Systeme, "SELECT LOGSQL_ID FROM LOG_SQL WHERE LOGSQL_I_TYPE=1"));
            // le journal de la base système reste
            Assert.Equal(new[] { "DELAIS_SUP_LOG_SQL=60" }, Lire(Systeme, "SELECT LOGSQL_VALEUR FROM LOG_SQL WHERE LOGSQL_I_TYPE=2"));
        }

        [Fact]
        public void T1_T2_delai_de_retention_du_journal_SQL()
        {
            ProxyLogTrigger p = new ProxyLogTrigger(Serveur.User, Serveur.Pass, Serveur.Hote);
            Assert.Equal("", p.errmsg);
            Assert.Equal("90", p.GetDelaisRetentionLog_SQL());
            // Two client-base rows are written, and one of them is aged 40 days so that it falls
            // beyond a 30-day delay.
            Serveur.Executer(Systeme, "CALL PS_LOG_SQL(1, 'bridato_x', 'ADRESSE', 'UPDATE', 'ancien')", "CALL PS_LOG_SQL(1, 'bridato_x', 'ADRESSE', 'UPDATE', 'recent')",
                "UPDATE LOG_SQL SET LOGSQL_DATE = NOW() - INTERVAL 40 DAY WHERE LOGSQL_VALEUR = 'ancien'");
            // le nouveau délai purge aussitôt (trigger du paramètre) les lignes plus anciennes
            Assert.True(p.SetDelaisRetentionLog_SQL(30));
            Assert.Equal("30", p.GetDelaisRetentionLog_SQL());
            Assert.Equal(new[] { "recent", "DELAIS_SUP_LOG_SQL=30" }, Lire(Systeme, "SELECT LOGSQL_VALEUR FROM LOG_SQL ORDER BY LOGSQL_ID"));
            // 0 : conservation sans limite
            Serveur.Executer(Systeme, "UPDATE LOG_SQL SET LOGSQL_DATE = NOW() - INTERVAL 4000 DAY");
            Assert.True(p.SetDelaisRetentionLog_SQL(0));
            Assert.Equal(3, Lire(Systeme, "SELECT LOGSQL_ID FROM LOG_SQL").Count);

            // A negative delay is refused and the previous value 0 stays in place.
            Assert.False(p.SetDelaisRetentionLog_SQL(-1));
            Assert.Equal("Erreur à la modification du délais de rétention des logs SQL.", p.errmsg);
            Assert.Equal("0", p.GetDelaisRetentionLog_SQL());
        }

        [Fact]
        public void T3_suppression_du_journal_SQL_de_la_base_systeme()
        {
            ProxyLogTrigger p = new ProxyLogTrigger(Serveur.User, Serveur.Pass, Serveur.Hote);
            // Two delay changes give exactly two type-2 rows, next to the single client-base row
            // written just after.
            Assert.True(p.SetDelaisRetentionLog_SQL(10));
            Assert.True(p.SetDelaisRetentionLog_SQL(20));
            Serveur.Executer(Systeme, "CALL PS_LOG_SQL(1, 'bridato_x', 'ADRESSE', 'UPDATE', 'famille')");
            int[] systeme = Lire(Systeme, "SELECT LOGSQL_ID FROM LOG_SQL WHERE LOGSQL_I_TYPE=2 ORDER BY LOGSQL_ID").Select(int.Parse).ToArray();
            int famille = int.Parse(Lire(Systeme, "SELECT LOGSQL_ID FROM LOG_SQL WHERE LOGSQL_I_TYPE=1").Single());
            Assert.Equal(2, systeme.Length);

            // par identifiants : seulement ceux de la base système
            Assert.True(p.DelLogSqlByIds(new[] { systeme[0], famille }));
            Assert.Equal(new[] { systeme[1], famille }, Lire(Systeme, "SELECT LOGSQL_ID FROM LOG_SQL ORDER BY LOGSQL_ID").Select(int.Parse));
            Assert.False(p.DelLogSqlByIds(new int[0]));
            // toutes celles de la base système
            Assert.True(p.DelLogSql());
            Assert.Equal(new[] { "famille" }, Lire(Systeme, "SELECT LOGSQL_VALEUR FROM LOG_SQL"));
        }

        /// <summary>
        /// Writes the given lines, encoded with Encoding.Default, to a temporary .gz file and
        /// returns its full path, as input for a partial restore.
        /// </summary>
        private static string Sauvegarde(params string[] lignes)
        {
            FileInfo gz = BRIDATOFile.getFichierTemporaire(".gz");
            using (FileStream f = gz.OpenWrite())
            using (GZipStream z = new GZipStream(f, CompressionMode.Compress))
            using (StreamWriter w = new StreamWriter(z, Encoding.Default))
                foreach (string l in lignes) w.WriteLine(l);
            return gz.FullName;
        }

        [Fact]
        public void Q1_restauration_partielle_filtre_les_tables_demandees()
        {
            // A small dump holding two tables, each as DROP, CREATE and UNLOCK statements.
            string gz = Sauvegarde("-- MySQL dump", "DROP TABLE IF EXISTS `ADRESSE`;", "CREATE TABLE `ADRESSE` (ADR_ID BIGINT);", "UNLOCK TABLES;",
                "DROP TABLE IF EXISTS `COLLAB`;", "CREATE TABLE `COLLAB` (COL_CODE VARCHAR(10));", "UNLOCK TABLES;");
            using (ProxyOutilsSQL p = new ProxyOutilsSQL(Serveur.User, Serveur.Pass, Serveur.Hote, "bridato_test_partielle"))
            {
                // A missing file, then a dump that lacks the requested table, each fail before any
                // import is tried.
                Assert.False(p.RestaurationPartielle(gz + ".absent", "ADRESSE", "bridato_test_partielle"));
                Assert.StartsWith("Erreur Lors de la restauration partielle: Fichier inxistant", p.errmsg);
                Assert.False(p.RestaurationPartielle(gz, "PARAMETRE", "bridato_test_partielle"));
                Assert.Contains("Aucune tables demandées trouvées", p.errmsgcomplet);
                // tables trouvées (noms séparés par ", ") : l'import passe aux outils Windows, absents ici
                Assert.False(p.RestaurationPartielle(gz, "PARAMETRE, COLLAB", "bridato_test_partielle"));
                Assert.Equal("Erreur Lors de la restauration partielle: ", p.errmsg);
                Assert.Contains("Mysql.exe", p.errmsgcomplet);
            }
            // Unlike the other proxies, ProxyOutilsSQL throws from its constructor when the
            // account is not an admin.
            Assert.Throws<Exception>(() => new ProxyOutilsSQL("utilisateur", Serveur.Pass, Serveur.Hote, "b"));
        }

        [Fact]
        public void Q2_verification_de_la_structure_d_apres_le_modele()
        {
            BRIDATOBddMySQLCnx cnx = Serveur.NouvelleBase("bridato_test_verif_systeme", "BRIDATOSysteme.ini");
            cnx.Deconnect();
            using (ProxyOutilsSQL p = new ProxyOutilsSQL(Serveur.User, Serveur.Pass, Serveur.Hote, "bridato_test_verif_systeme"))
            {
                // A base freshly built from the model gives an empty list of differences.
                Assert.Empty(p.VerifStructure(Serveur.Modele("BRIDATOSysteme.ini")));
                Serveur.Executer("bridato_test_verif_systeme", "ALTER TABLE LOG_SQL DROP COLUMN LOGSQL_USER, MODIFY LOGSQL_I_TYPE VARCHAR(5)", "DROP TABLE PARAM_SYSTEME");
                // After the changes, three differences come back in this order: the missing table,
                // then the column whose type changed, then the dropped column.
                Assert.Equal(new[] { "PARAM_SYSTEME:Table absente", "LOG_SQL:Rubrique LOGSQL_I_TYPE : type INT attendu, varchar(5) trouvé", "LOG_SQL:Rubrique LOGSQL_USER absente" },
                    p.VerifStructure(Serveur.Modele("BRIDATOSysteme.ini")).Select(e => e.table + ":" + e.erreur));
                // A missing model file gives null rather than a list, with the reason in errmsg.
                Assert.Null(p.VerifStructure(Serveur.Modele("absent.ini")));
                Assert.StartsWith("Erreur Lors de la vérification de la structure: Fichier inxistant", p.errmsg);
                // After Quit the proxy has no session, so verification returns null with the
                // generic message.
                p.Quit();
                Assert.Null(p.VerifStructure(Serveur.Modele("BRIDATOSysteme.ini")));
                Assert.Equal("Erreur Lors de la vérification de la structure : ", p.errmsg);
            }
        }
    }
}
