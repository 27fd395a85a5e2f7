/*
 * Runs ProxyBRIDATOPaie as it creates, updates, checks and deletes the payroll folder of the
 * current ADR_ID. The folder consists of two MySQL databases named from the address code, a
 * PP_TBORD row in the client base, and payroll progress rows. The constructor builds a fresh
 * client base with two addresses, a collaborator and two progress families, then connects a shared
 * ProxyCnx and selects address 7. Proxies are built on that connection, so SetAdrId changes the
 * folder they act on. Lire, Bases and TotalProcedure read results through separate connections.
 * The constructor and Dispose both drop the four payroll databases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIDATO.DiaClient.Metier.BridatoPaie.Securite;
using BRIDATO.SQL;
using ProxyWdl;
using Xunit;

namespace BRIDATO.Tests.Administration
{
    /// <summary>
    /// Dossiers BRIDATO Paie (bases paie_code / dsn_code, ligne PP_TBORD, avancement, profils) par ProxyBRIDATOPaie
    /// </summary>
    public class PaieTests : IDisposable
    {
        private const string Base = "bridato_test_paie";
        /// <summary>
        /// Shared by every proxy in a test; its current ADR_ID selects the folder being created,
        /// checked or deleted.
        /// </summary>
        private readonly ProxyCnx cnx = new ProxyCnx();

        public PaieTests()
        {
            Serveur.NouvelleBaseClient(Base);
            // Payroll database names do not depend on the client base, so leftovers from an
            // aborted run must be dropped here.
            SupprimerBasesPaie();
            // FPAIE and FCPTA carry different family types. P1 shows that only BULL from FPAIE
            // becomes a history code, and P2 that only its progress rows are deleted.
            Serveur.Executer(Base,
                "INSERT INTO ADRESSE (ADR_ID, ADR_CODE, ADR_NOM) VALUES (7, 'PAIE7', 'Dupont SARL'), (8, 'PAIE8', 'Martin SA')",
                "INSERT INTO COLLAB (COL_CODE, COL_NOM) VALUES ('ADMIN', 'Administrateur')",
                "INSERT INTO AVCPRODUCTIONFAMILLE (AVCPRODFAM_CODE, AVCPRODFAM_I_TYPE) VALUES ('FPAIE', 20), ('FCPTA', 10)",
                "INSERT INTO AVCPRODUCTION (AVCPROD_ID, AVCPRODFAM_CODE, AVCPROD_CODE, AVCPROD_LIBELLE, AVCPROD_I_ORDRE) VALUES (1, 'FPAIE', 'BULL', 'Bulletins', 2), (2, 'FCPTA', 'ECR', 'Ecritures', 1)");
            Assert.True(cnx.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, Base), cnx.errDernierMessageErreur);
            // Address 7 (code PAIE7) is the default folder; its databases turn out to be
            // paie_paie7 and dsn_paie7.
            cnx.SetAdrId(7);
        }

        public void Dispose()
        {
            // Closes the shared connection before the payroll databases are dropped.
            cnx.Quit();
            SupprimerBasesPaie();
        }

        private static void SupprimerBasesPaie()
        {
            Serveur.Executer("mysql", "DROP DATABASE IF EXISTS paie_paie7", "DROP DATABASE IF EXISTS dsn_paie7", "DROP DATABASE IF EXISTS paie_paie8", "DROP DATABASE IF EXISTS dsn_paie8");
        }

        /// <summary>
        /// Opens its own connection to any database, runs one query and returns the first column of
        /// each row as text; a failing query fails the test with the query as message.
        /// </summary>
        private static List<string> Lire(string sBase, string requete)
        {
            BRIDATOBddMySQLCnx c = new BRIDATOBddMySQLCnx();
            c.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, sBase);
            ACDSQL sql = new ACDSQL(c);
            Assert.True(sql.Exec(requete), requete);
            List<string> lignes = new List<string>();
            while (sql.Suivant())
                lignes.Add(sql.Col(0));
            c.Deconnect();
            return lignes;
        }

        private static List<string> Bases()
        {
            // Finds the payroll databases of both addresses by name suffix; callers sort the
            // result before comparing.
            return Lire("mysql", "SHOW DATABASES LIKE '%paie8' ").Concat(Lire("mysql", "SHOW DATABASES LIKE '%paie7'")).ToList();
        }

        private ProxyBRIDATOPaie Proxy()
        {
            // The server account doubles as the maintenance account that creates and drops
            // databases.
            return new ProxyBRIDATOPaie(cnx, Serveur.User, Serveur.Pass);
        }

        [Fact]
        public void P1_P3_creation_du_dossier_paie_puis_dossier_valide()
        {
            ProxyBRIDATOPaie p = Proxy();
            // Before creation the folder is invalid, and the message names the address code.
            Assert.False(p.isDossierBRIDATOPaieValide());
            Assert.Equal("Le dossier paie PAIE7 n'existe pas", p.errmsg);

            // One call creates both databases with their tables, the history codes and the
            // PP_TBORD row.
            Assert.True(p.creeMajDossierBRIDATOPaie("202603"), p.errmsg);
            Assert.Equal(new[] { "dsn_paie7", "paie_paie7" }, Bases().OrderBy(b => b));
            Assert.Equal(new[] { "code_historique", "dossier", "historique", "salarie" }, Lire("paie_paie7", "SHOW TABLES").Select(t => t.ToLowerInvariant()).OrderBy(t => t));
            Assert.Equal(new[] { "dsn_declaration" }, Lire("dsn_paie7", "SHOW TABLES").Select(t => t.ToLowerInvariant()));
            // codes historique : les seuls codes d'avancement de paie, avec la procédure des totaux par code
            Assert.Equal(new[] { "BULL" }, Lire("paie_paie7", "SELECT CH_CODE FROM CODE_HISTORIQUE"));
            // Two rows of 1 and 2 for 202603 plus one of 5 for 202602 give a 202603 total of 3,
            // showing the procedure filters by period.
            Serveur.Executer("paie_paie7", "INSERT INTO SALARIE (SAL_ID, SAL_MATRICULE) VALUES (1, 'M1')",
                "INSERT INTO HISTORIQUE (SAL_ID, HIST_AAAAMM, CH_CODE, HIST_M_VALEUR) VALUES (1, '202603', 'BULL', 1), (1, '202603', 'BULL', 2), (1, '202602', 'BULL', 5)");
            Assert.Equal(new[] { "3.0000" }, TotalProcedure());
            // The PP_TBORD row holds the period, origin 3, state 0 and the connected
            // collaborator's code.
            Assert.Equal(new[] { "202603|3|0|ADMIN" }, Lire(Base, "SELECT CONCAT(PPT_AAAAMM_PAIE, '|', PPT_I_ORIGINE, '|', PPT_I_ETAT, '|', COL_CODE) FROM PP_TBORD WHERE ADR_ID = 7"));
            Assert.True(p.isDossierBRIDATOPaieValide(), p.errmsg);

            // mise à jour sans période : la période du dossier reste, les données aussi, une seule ligne PP_TBORD
            Assert.True(p.creeMajDossierBRIDATOPaie(), p.errmsg);
            Assert.Equal(new[] { "202603" }, Lire("paie_paie7", "SELECT DOS_AAAAMM_PAIE FROM DOSSIER"));
            Assert.Equal(new[] { "202603" }, Lire(Base, "SELECT PPT_AAAAMM_PAIE FROM PP_TBORD WHERE ADR_ID = 7"));
            Assert.Equal(new[] { "M1" }, Lire("paie_paie7", "SELECT SAL_MATRICULE FROM SALARIE"));
            // Passing a new period replaces the one stored in PP_TBORD.
            Assert.True(p.creeMajDossierBRIDATOPaie("202604"), p.errmsg);
            Assert.Equal(new[] { "202604" }, Lire(Base, "SELECT PPT_AAAAMM_PAIE FROM PP_TBORD WHERE ADR_ID = 7"));
        }

        /// <summary>
        /// Calls PS_TOTAUX_HISTORIQUE for 202603 and formats the third column of each row with four
        /// decimals in the invariant culture, so the result does not depend on the machine locale.
        /// </summary>
        private static IEnumerable<string> TotalProcedure()
        {
            BRIDATOBddMySQLCnx c = new BRIDATOBddMySQLCnx();
            c.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, "paie_paie7");
            try
            {
                // ToArray forces the rows to be read inside try, while the connection is still
                // open; a lazy query would only run after Deconnect.
                return c.lit("CALL PS_TOTAUX_HISTORIQUE('202603')", null, out _).Select(l => Convert.ToDecimal(l[2]).ToString("0.0000", System.Globalization.CultureInfo.InvariantCulture)).ToArray();
            }
            finally
            {
                c.Deconnect();
            }
        }

        [Fact]
        public void P2_suppression_bases_avancement_paie_et_tableau_de_bord()
        {
            ProxyBRIDATOPaie p = Proxy();
            Assert.True(p.creeMajDossierBRIDATOPaie("202603"), p.errmsg);
            // The same proxy creates folder 8 after switching ADR_ID, then switches back so the
            // deletion targets folder 7.
            cnx.SetAdrId(8);
            Assert.True(p.creeMajDossierBRIDATOPaie("202603"), p.errmsg);
            cnx.SetAdrId(7);
            // Progress row 1 is folder 7 payroll, row 2 folder 7 accounting and row 3 folder 8
            // payroll; follow-up and log rows hang on rows 1 and 2.
            Serveur.Executer(Base, "INSERT INTO AVCPRODUCTIONADR (AVCPRODADR_ID, ADR_ID, AVCPROD_ID, AVCPRODADR_AAAAMM) VALUES (1, 7, 1, '202603'), (2, 7, 2, '202603'), (3, 8, 1, '202603')",
                "INSERT INTO AVCPRODUCTIONSUIVI (AVCPRODSUIVI_ID, AVCPRODADR_ID) VALUES (1, 1), (2, 2)",
                "INSERT INTO AVCPRODUCTIONSUIVILOG (AVCPRODSUIVI_ID) VALUES (1), (2)");

            Assert.True(p.supprimeDossierBRIDATOPaie(), p.errmsg);
            // seules les bases du dossier 7 disparaissent, et seul son avancement de paie
            Assert.Equal(new[] { "dsn_paie8", "paie_paie8" }, Bases().OrderBy(b => b));
            // Only row 1 (folder 7, family FPAIE) and its follow-up and log rows go; rows 2 and 3
            // remain.
            Assert.Equal(new[] { "2", "3" }, Lire(Base, "SELECT AVCPRODADR_ID FROM AVCPRODUCTIONADR ORDER BY 1"));
            Assert.Equal(new[] { "2" }, Lire(Base, "SELECT AVCPRODSUIVI_ID FROM AVCPRODUCTIONSUIVI"));
            Assert.Equal(new[] { "2" }, Lire(Base, "SELECT AVCPRODSUIVI_ID FROM AVCPRODUCTIONSUIVILOG"));
            // Folder 7's PP_TBORD row is removed along with its databases.
            Assert.Equal(new[] { "8" }, Lire(Base, "SELECT ADR_ID FROM PP_TBORD"));
            Assert.False(p.isDossierBRIDATOPaieValide());
        }

        [Fact]
        public void P3_base_sans_ligne_de_tableau_de_bord_non_valide()
        {
            ProxyBRIDATOPaie p = Proxy();
            Assert.True(p.creeMajDossierBRIDATOPaie("202603"), p.errmsg);
            // With the databases still there but no PP_TBORD row, the folder is reported invalid.
            Serveur.Executer(Base, "DELETE FROM PP_TBORD");
            Assert.False(p.isDossierBRIDATOPaieValide());
            Assert.Equal("Le dossier acdpaie PAIE7 n'a pas d'entrée dans pp_tbord.", p.errmsg);
        }

        [Fact]
        public void P1_P2_P3_erreurs_periode_dossier_et_maintenance()
        {
            ProxyBRIDATOPaie p = Proxy();
            // Month 13 is rejected before any database is created.
            Assert.False(p.creeMajDossierBRIDATOPaie("202613"));
            Assert.Contains("Période de paie invalide", p.errmsg);
            Assert.Empty(Bases());

            // A connection without SetAdrId has no current folder, so creation and deletion both
            // refuse.
            ProxyCnx sansDossier = new ProxyCnx();
            Assert.True(sansDossier.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, Base));
            ProxyBRIDATOPaie q = new ProxyBRIDATOPaie(sansDossier, Serveur.User, Serveur.Pass);
            Assert.False(q.creeMajDossierBRIDATOPaie("202603"));
            Assert.Contains("Un dossier est obligatoire", q.errmsg);
            Assert.False(q.supprimeDossierBRIDATOPaie());
            Assert.Equal("Un dossier est obligatoire", q.errmsg);
            sansDossier.Quit();

            // compte de maintenance non administrateur refusé ; connexion en échec : pas d'outil de maintenance
            Assert.ThrowsAny<Exception>(() => new ProxyBRIDATOPaie(cnx, "bob", "x"));
            // This constructor opens its own connection. With a wrong password it does not throw
            // but sets errmsg, and the folder reads as invalid.
            ProxyBRIDATOPaie echec = new ProxyBRIDATOPaie(Serveur.User, "faux", Serveur.Hote, Base);
            Assert.Equal("Connexion impossible", echec.errmsg);
            Assert.False(echec.isDossierBRIDATOPaieValide());
        }

        [Fact]
        public void P4_profils_de_securite_et_profil_du_dossier()
        {
            // SUD is a child of TOUS, and address 7 is linked to SUD.
            Serveur.Executer(Base, "INSERT INTO PROFILACC_ARBO (PROFILACC_CODE, PROFILACC_LIBELLE, PROFILACC_CODE_PARENT) VALUES ('SUD', 'Agence sud', 'TOUS'), ('TOUS', 'Cabinet', '')",
                "INSERT INTO PROFILACC_ADRESSE (ADR_ID, PROFILACC_CODE) VALUES (7, 'SUD')");
            ProxyBRIDATOPaie p = Proxy();
            // Returns the profile linked to the current address, with errmsg left empty.
            BRIDATOObjetProfil profil = p.RecupererProfilAcces();
            Assert.Equal("", p.errmsg);
            Assert.Equal("SUD|Agence sud|TOUS", profil.sCode + "|" + profil.sLibelle + "|" + profil.sCodeParent);
            // Lists every profile ordered by code.
            Assert.Equal(new[] { "SUD", "TOUS" }, p.RecupererProfils().Select(x => x.sCode));

            cnx.SetAdrId(8);
            // Address 8 has no profile: the result is null and no error is set.
            Assert.Null(p.RecupererProfilAcces());
            Assert.Equal("", p.errmsg);
            // le cache est relu à la création d'un dossier de paie
            Serveur.Executer(Base, "INSERT INTO PROFILACC_ARBO (PROFILACC_CODE, PROFILACC_LIBELLE) VALUES ('NORD', 'Agence nord')");
            Assert.True(p.creeMajDossierBRIDATOPaie("202603"), p.errmsg);
            Assert.Equal(new[] { "NORD", "SUD", "TOUS" }, p.RecupererProfils().Select(x => x.sCode));
        }
    }
}
