/*
 * Checks that a fresh database built from BRIDATOSQL.ini matches its model, and that
 * verifStructure reports deliberate damage as table errors in a set order. It then checks that
 * MiseAJourBDD repairs that damage and runs a script afterwards. The update is observed through
 * its two progress events, the text of RetournerCompterenduMajBdd, a second structure check, and a
 * query on the function and row the script created.
 */
using System.Collections.Generic;
using System.IO;
using BRIDATO.SQL;
using BRIDATO.Util;
using Xunit;

namespace BRIDATO.Tests.SQL
{
    public class DescriptionModeleTests
    {
        [Fact]
        public void SQL4_verification_de_la_structure_et_mise_a_jour_avec_progression()
        {
            // NouvelleBase drops any earlier database of this name and rebuilds it from the model,
            // which is why the first structure check can expect no errors at all.
            BRIDATOBddMySQLCnx cnx = Serveur.NouvelleBase("bridato_test_modele");
            BRIDATOFichierIni ini = new BRIDATOFichierIni(Serveur.Modele("BRIDATOSQL.ini"));
            using (BRIDATOOutilsMySql outils = new BRIDATOOutilsMySql(Serveur.User, Serveur.Pass, Serveur.Hote))
            {
                Assert.Empty(outils.verifStructure(ini, "bridato_test_modele"));
                // Removes one column and narrows another on LOG, so the next check finds both a
                // wrong type and a missing column on the same table.
                new ACDSQL(cnx).ExecClose("ALTER TABLE LOG DROP COLUMN LOG_HEURE, MODIFY LOG_TABLE VARCHAR(10)");
                new ACDSQL(cnx).ExecClose("DROP TABLE PARAM_REPLIQUE");
                BRIDATODescriptionModele.ErreurTable[] erreurs = outils.verifStructure(ini, "bridato_test_modele");
                // Each error is flattened to table:message so that one comparison checks content
                // and order. The type change on LOG is listed before its missing column, and the
                // missing table comes after LOG.
                Assert.Equal(new[] { "LOG:Rubrique LOG_TABLE : type VARCHAR(64) attendu, varchar(10) trouvé", "LOG:Rubrique LOG_HEURE absente", "PARAM_REPLIQUE:Table absente" },
                    System.Array.ConvertAll(erreurs, e => e.table + ":" + e.erreur));
            }

            // la mise à jour remet la base au modèle, une étape par table puis le script
            string script = Path.Combine(BRIDATOFile.RecupererRepertoireTemporaire().FullName, "modele_test.sql");
            // The script holds a comment line, an INSERT, and a function body wrapped in DELIMITER
            // $$ whose inner semicolon must not split it. The report later counts 2 queries, so
            // neither the comment nor the DELIMITER lines count as queries.
            File.WriteAllText(script, "-- lignes\nINSERT INTO PARAM_REPLIQUE (PARAMREP_TABLE, PARAMREP_RUBRIQUE) VALUES ('ADRESSE', 'ADR_ID');\nDELIMITER $$\nCREATE FUNCTION TEST_DOUBLE(x INT) RETURNS INT\nBEGIN\n  RETURN x * 2;\nEND$$\n");
            BRIDATODescriptionModele modele = new BRIDATODescriptionModele(Serveur.User, Serveur.Pass, Serveur.Hote, "bridato_test_modele");
            List<string> etapes = new List<string>();
            int total = 0;
            // Receives the step count announced before any work starts; 5 here is the four model
            // tables plus one step for the script.
            modele.progressionInitialisation += n => total = n;
            modele.progressionIncrementer += (n, libelle) => etapes.Add(libelle);
            modele.MiseAJourBDD(Serveur.Modele("BRIDATOSQL.ini"), script);
            Assert.Equal(5, total);
            Assert.Equal(new[] { "Table LOG", "Table LOG_CLES", "Table PARAM_REPLIQUE", "Table AZ_SEQUENCE", "Script modele_test.sql" }, etapes);
            // Only tables that actually changed produce report lines, so LOG_CLES and AZ_SEQUENCE
            // are stepped through but add nothing. Line breaks are normalised to
            // Environment.NewLine before comparing.
            Assert.Equal("Table LOG : rubrique LOG_TABLE modifiée\r\nTable LOG : rubrique LOG_HEURE ajoutée\r\nTable PARAM_REPLIQUE : créée\r\nScript modele_test.sql : 2 requête(s) exécutée(s)".Replace("\r\n", System.Environment.NewLine), modele.RetournerCompterenduMajBdd());
            using (BRIDATOOutilsMySql outils = new BRIDATOOutilsMySql(Serveur.User, Serveur.Pass, Serveur.Hote))
                Assert.Empty(outils.verifStructure(ini, "bridato_test_modele"));
            ACDSQL sql = new ACDSQL(cnx);
            // TEST_DOUBLE(21) returning 42 proves the whole function body was created, and the
            // ADR_ID value proves the INSERT ran into the recreated PARAM_REPLIQUE.
            Assert.True(sql.Exec("SELECT TEST_DOUBLE(21), PARAMREP_RUBRIQUE FROM PARAM_REPLIQUE") && sql.Suivant());
            Assert.Equal(42, sql.ColInt(0));
            Assert.Equal("ADR_ID", sql.Col(1));
        }
    }
}
