/*
 * Exercises the attribute-driven table mapping, in which records declare their table, columns and
 * foreign links through attributes, and a BRIDATOTable subclass loads, saves, counts and deletes
 * them. Two test record types map a parent and child table pair created by raw SQL; the child
 * reaches its parent through a named foreign link instead of a column field. A save inserts or
 * updates depending on gestionEnr.bFromBDD. Selections take an SQL condition, a condition on the
 * joined table, or example records whose changed fields are ANDed, with the examples ORed. The
 * last test checks how a failed connection reports the server's error code.
 */
using System;
using System.Linq;
using BRIDATO.SQL;
using Xunit;

namespace BRIDATO.Tests.SQL
{
    [BRIDATOAttributTableBdd("TEST_PARENT", false, false)]
    internal class EnrParent : BRIDATOEnr
    {
        [BRIDATOAttributRubriqueBdd("PAR_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true, false, 1, 0)]
        public long idId;
        [BRIDATOAttributRubriqueBdd("PAR_NOM", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true, false, 1, 30)]
        public string sNom;
        /// <summary>
        /// Ties the record back to its table class; getTypeEnregistrement in the table class gives
        /// the reverse link, and each record and table pair overrides both.
        /// </summary>
        public override Type getTypeBRIDATOTable() { return typeof(TableParent); }
    }

    [BRIDATOAttributTableBdd("TEST_ENFANT", false, false)]
    internal class EnrEnfant : BRIDATOEnr
    {
        /// <summary>
        /// The child's mapped fields are private and are written only through the properties below,
        /// which record each change for saving and for selection by example.
        /// </summary>
        [BRIDATOAttributRubriqueBdd("ENF_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true, false, 2, 0)]
        private long private_idId;
        [BRIDATOAttributRubriqueBdd("ENF_LIBELLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true, false, 2, 30)]
        private string private_sLibelle;
        [BRIDATOAttributRubriqueBdd("ENF_B_ACTIF", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.None, true, false, 2, 0)]
        private bool private_bActif;
        /// <summary>
        /// The link named parents joins TEST_ENFANT.PAR_ID to TEST_PARENT.PAR_ID, so the child's
        /// PAR_ID column has no field of its own and is filled from the linked parent's key. The
        /// link name is the one getArrayTableLie takes.
        /// </summary>
        [BRIDATOAttributCleExterneBdd("parents", "TEST_ENFANT.PAR_ID", "TEST_PARENT.PAR_ID", 0, 2)]
        private EnrParent private_oParent;

        public long idId { get { return private_idId; } }
        /// <summary>
        /// A change is recorded only when the value differs, so an example built with bActif =
        /// false records nothing for that field. A new EnrEnfant() with nothing set therefore
        /// matches every row.
        /// </summary>
        public string sLibelle { get { return private_sLibelle; } set { if (value != private_sLibelle) { private_sLibelle = value; AjouteHistoriqueModification(nameof(private_sLibelle)); } } }
        public bool bActif { get { return private_bActif; } set { if (value != private_bActif) { private_bActif = value; AjouteHistoriqueModification(nameof(private_bActif)); } } }
        /// <summary>
        /// Unlike the other setters, this one records the change even when the same parent is
        /// assigned again.
        /// </summary>
        public EnrParent oParent { get { return private_oParent; } set { private_oParent = value; AjouteHistoriqueModification(nameof(private_oParent)); } }
        public override Type getTypeBRIDATOTable() { return typeof(TableEnfant); }
    }

    internal class TableParent : BRIDATOTable<EnrParent>
    {
        public TableParent(BRIDATOBddCnx cnx) : base(cnx) { }
        protected override Type getTypeEnregistrement() { return typeof(EnrParent); }
    }

    internal class TableEnfant : BRIDATOTable<EnrEnfant>
    {
        public TableEnfant(BRIDATOBddCnx cnx) : base(cnx) { }
        protected override Type getTypeEnregistrement() { return typeof(EnrEnfant); }
    }

    public class OrmTests
    {
        [Fact]
        public void SQL5_journal_lu_sauve_et_supprime_par_ses_tables()
        {
            BRIDATOBddMySQLCnx cnx = Serveur.NouvelleBase("bridato_test_orm");
            BRIDATOTableLog tlog = new BRIDATOTableLog(cnx);
            // Saving a new record inserts it and returns it with its generated id and bFromBDD
            // set, which makes the next save of that record an UPDATE.
            BRIDATOEnrLog log = tlog.SauvegardeEnregistrement(new BRIDATOEnrLog { idRep = 3, sTable = "ADRESSE", iTypereq = 2, sDate = "20261214", sRequete = "UPDATE ADRESSE SET ADR_NOM='x'" });
            Assert.True(log.idId > 0);
            Assert.True(log.gestionEnr.bFromBDD);

            // un champ public changé après lecture est écrit par la sauvegarde suivante (UPDATE)
            BRIDATOEnrLog lu = tlog.SelectUnEnregistrement(log.idId);
            Assert.Equal("UPDATE ADRESSE SET ADR_NOM='x'", lu.sRequete);
            // sHeure is set by plain field assignment, with no change-recording setter, yet the
            // next save still writes it.
            lu.sHeure = "101500";
            tlog.SauvegardeEnregistrement(lu);
            // SQLSelectEnregistrements returns the row count and fills enregistrements, which the
            // next line reads.
            Assert.Equal(1, tlog.SQLSelectEnregistrements("LOG_HEURE='101500' AND LOG_TABLE='ADRESSE'"));
            Assert.Equal(log.idId, tlog.enregistrements[0].idId);

            BRIDATOTableLogCles tcles = new BRIDATOTableLogCles(cnx);
            tcles.SauvegardeEnregistrement(new BRIDATOEnrLogCles { idLog = log.idId, sPrimaryVal = "12", idAdr = 12, sExoCode = "2026" });
            Assert.Equal(1, tcles.SQLCompte("LOG_ID=" + log.idId));

            BRIDATOTableParamReplique tparam = new BRIDATOTableParamReplique(cnx);
            tparam.SauvegardeEnregistrement(new BRIDATOEnrParamReplique { sTable = "ADRESSE", sRubriquesFiltre = "ADR_ID" });
            // bAdrId comes out true for a row whose filter columns are ADR_ID.
            Assert.True(tparam.SelectUnEnregistrement("ADRESSE").bAdrId);

            // Deleting by record succeeds; deleting the same id again returns false instead of
            // throwing.
            Assert.True(tlog.DeleteEnregistrement(lu));
            Assert.Null(tlog.SelectUnEnregistrement(log.idId));
            Assert.False(tlog.DeleteEnregistrement(log.idId));
        }

        [Fact]
        public void Sauvegarde_insere_puis_met_a_jour_selon_bFromBDD()
        {
            BRIDATOBddMySQLCnx cnx = Serveur.NouvelleBase("bridato_test_orm_cle");
            BRIDATOTableParamReplique t = new BRIDATOTableParamReplique(cnx);
            // A record not marked bFromBDD is always inserted, so a second one with the same table
            // name hits the duplicate key and throws.
            t.SauvegardeEnregistrement(new BRIDATOEnrParamReplique { sTable = "COLLAB", sRubriquesFiltre = "COL_CODE" });
            // même clé, enregistrement neuf : INSERT, donc doublon refusé
            Assert.Throws<BRIDATOBddMySQLCnx.BRIDATOMySQLException>(() => t.SauvegardeEnregistrement(new BRIDATOEnrParamReplique { sTable = "COLLAB" }));
            // marqué comme venant de la base : UPDATE des seules rubriques données
            BRIDATOEnrParamReplique maj = new BRIDATOEnrParamReplique { sTable = "COLLAB", sTableMaitre = "ADRESSE" };
            // Forcing bFromBDD turns the save into an UPDATE by key of only the properties that
            // were set. sRubriquesFiltre therefore keeps COL_CODE, and the count stays at 1.
            maj.gestionEnr.bFromBDD = true;
            t.SauvegardeEnregistrement(maj);
            BRIDATOEnrParamReplique lu = t.SelectUnEnregistrement("COLLAB");
            Assert.Equal("ADRESSE", lu.sTableMaitre);
            Assert.Equal("COL_CODE", lu.sRubriquesFiltre);
            Assert.Equal(1, t.SQLCompte());
        }

        private static BRIDATOBddMySQLCnx BaseParentsEnfants()
        {
            BRIDATOBddMySQLCnx cnx = Serveur.NouvelleBase("bridato_test_orm_jointures");
            // These tables are created by raw SQL because no model describes them. PAR_ID is
            // nullable on the child so that a child with no parent can be stored.
            new ACDSQL(cnx).ExecClose("CREATE TABLE TEST_PARENT (PAR_ID BIGINT AUTO_INCREMENT PRIMARY KEY, PAR_NOM VARCHAR(30) NOT NULL DEFAULT '')");
            new ACDSQL(cnx).ExecClose("CREATE TABLE TEST_ENFANT (ENF_ID BIGINT AUTO_INCREMENT PRIMARY KEY, PAR_ID BIGINT NULL, ENF_LIBELLE VARCHAR(30) NOT NULL DEFAULT '', ENF_B_ACTIF TINYINT NOT NULL DEFAULT 0)");
            return cnx;
        }

        [Fact]
        public void Jointures_cles_externes_et_selection_par_l_exemple()
        {
            BRIDATOBddMySQLCnx cnx = BaseParentsEnfants();
            TableParent tparents = new TableParent(cnx);
            EnrParent dupont = tparents.SauvegardeEnregistrement(new EnrParent { sNom = "DUPONT" });
            EnrParent martin = tparents.SauvegardeEnregistrement(new EnrParent { sNom = "MARTIN" });
            TableEnfant tenfants = new TableEnfant(cnx);
            // la colonne PAR_ID n'est pas une rubrique : sa valeur vient de la clé du parent lié
            tenfants.SauvegardeEnregistrements(new[] {
                new EnrEnfant { sLibelle = "A", bActif = true, oParent = dupont },
                new EnrEnfant { sLibelle = "B", oParent = dupont },
                new EnrEnfant { sLibelle = "C", bActif = true, oParent = martin },
                new EnrEnfant { sLibelle = "D" } });

            // condition sur la table liée, désignée par son nom
            Assert.Equal(2, tenfants.SQLSelectEnregistrements("TEST_PARENT.PAR_NOM='DUPONT'", "ENF_LIBELLE"));
            // The previous call's condition names the joined table and its second argument orders
            // by ENF_LIBELLE. A and B of the first parent therefore come back in that order, with
            // oParent loaded.
            Assert.Equal(new[] { "A", "B" }, tenfants.enregistrements.Select(e => e.sLibelle));
            Assert.Equal("DUPONT", tenfants.enregistrements[1].oParent.sNom);
            // getArrayTableLie gives the parents loaded with the selection; both children share
            // one parent, so there is a single entry.
            Assert.Single(tenfants.getArrayTableLie("parents"));

            // sans parent, l'enregistrement lié reste null (LEFT JOIN)
            Assert.Null(tenfants.SelectEnregistrements("ENF_LIBELLE='D'").Single().oParent);

            // par l'exemple : ET des rubriques modifiées d'un exemple, OU entre exemples
            Assert.Equal(2, tenfants.SQLSelectEnregistrements(new[] { new EnrEnfant { bActif = true } }));
            // With bActif = true alone, A and C match, giving 2; an extra example on sLibelle D is
            // ORed in, giving 3.
            Assert.Equal(3, tenfants.SQLSelectEnregistrements(new[] { new EnrEnfant { bActif = true }, new EnrEnfant { sLibelle = "D" } }));
            // An example with no recorded change adds no condition, so all 4 children match.
            Assert.Equal(4, tenfants.SQLSelectEnregistrements(new[] { new EnrEnfant() }));

            // le changement de parent est écrit ; le nombre d'enfants par parent le voit
            EnrEnfant b = tenfants.SelectEnregistrements("ENF_LIBELLE='B'").Single();
            // Reassigning the parent through the setter records the change, so the save writes the
            // new PAR_ID.
            b.oParent = martin;
            tenfants.SauvegardeEnregistrement(b);
            // Counting grouped by the joined parent's name returns each key array with a decimal
            // count, and IS NOT NULL leaves out D. After the move, one parent has B and C (2) and
            // the other has only A (1).
            var parNom = tenfants.SQLCompte(new[] { "TEST_PARENT.PAR_NOM" }, "TEST_PARENT.PAR_ID IS NOT NULL");
            Assert.Equal(2m, parNom.Single(g => g.Key[0] == "MARTIN").Value);
            Assert.Equal(1m, parNom.Single(g => g.Key[0] == "DUPONT").Value);

            // B and D are the inactive children, so 2 remain.
            Assert.True(tenfants.DeleteEnregistrements("ENF_B_ACTIF=0"));
            Assert.Equal(2, tenfants.SQLCompte());
        }

        [Fact]
        public void Connexion_en_echec_porte_le_code_du_serveur()
        {
            BRIDATOBddMySQLCnx cnx = new BRIDATOBddMySQLCnx();
            // By default Connect throws BRIDATOMySQLException carrying the server's numeric code:
            // 1045 for the wrong password here, and 1049 for the missing database below.
            var e = Assert.Throws<BRIDATOBddMySQLCnx.BRIDATOMySQLException>(() => cnx.Connect(Serveur.User, "faux", Serveur.Hote, "mysql"));
            Assert.Equal(1045, e.CodeErreurSQL);
            // A failed connect leaves the connection closed.
            Assert.False(cnx.isConnecte());
            Assert.Equal(1049, Assert.Throws<BRIDATOBddMySQLCnx.BRIDATOMySQLException>(() => cnx.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, "bridato_base_absente")).CodeErreurSQL);
            // sans exception : false et le message du serveur
            Assert.False(cnx.Connect(Serveur.User, "faux", Serveur.Hote, "mysql", true));
            // With the final argument true, Connect returns false instead of throwing and keeps
            // the server message in err_DernierMsgErreur.
            Assert.Contains("Access denied", cnx.err_DernierMsgErreur);
        }
    }
}
