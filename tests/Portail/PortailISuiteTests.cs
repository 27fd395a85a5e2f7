/*
 * Drives the portal bridge over a throwaway client database. Each test calls Ouvrir, which seeds
 * two collaborators, two dossiers and the portal URL, then connects and wraps the connection. The
 * tests exercise web sessions, URL building, publication links, tiles, correspondents and dossier
 * administrators. Side effects are checked by counting rows through Compter on the same
 * connection. When a bridge call returns empty, null or false, the test reads the reason from
 * errmsg or errmsgComplet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIDATO.DiaClient.Gestion.Connexion.Enum;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.SQL;
using ProxyWdl;
using Xunit;

namespace BRIDATO.Tests.Portail
{
    /// <summary>Pont vers le portail iSuiteExpert (ProxyiSuite) : sessions web, URL, publication, tuiles, correspondants</summary>
    public class PortailISuiteTests
    {
        /// <summary>
        /// The suffix gives each test its own database name. The seeded dossiers DUPONT (ADR_ID 10)
        /// and MARTIN (ADR_ID 11) are the ids that the extra requests and assertions refer to.
        /// </summary>
        private static ProxyiSuite Ouvrir(string suffixe, out ProxyCnx p, params string[] requetes)
        {
            string nom = Serveur.NouvelleBaseClient("bridato_test_isuite_" + suffixe);
            Serveur.Executer(nom,
                "INSERT INTO COLLAB (COL_CODE, COL_NOM) VALUES ('ADMIN', 'Administrateur'), ('MARIE', 'Marie')",
                "INSERT INTO ADRESSE (ADR_ID, ADR_CODE, ADR_NOM) VALUES (10, 'DUPONT', 'Dupont SARL'), (11, 'MARTIN', 'Martin SAS')",
                "INSERT INTO WEB_PARAMETRE (WPAR_SECTION, WPAR_ENTREE, WPAR_VAL) VALUES ('URL', 'ISUITEEXPERT', 'https://portail.cabinet.test/')");
            // Extra requests run after the base seed, so they can reference dossiers 10 and 11 and
            // the collaborator codes.
            if (requetes.Length > 0)
                Serveur.Executer(nom, requetes);
            p = new ProxyCnx();
            Assert.True(p.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, nom), p.errDernierMessageErreur);
            // Test I2 builds a second bridge after changing the URL parameter, so the URL is not
            // re-read through this instance.
            return new ProxyiSuite(p);
        }

        /// <summary>
        /// Returns the first column of the first row as a long. Suivant must move onto the row
        /// before ColLong reads it. The cast is needed because ACDSQL takes the lower-level
        /// connection object.
        /// </summary>
        private static long Compter(ProxyCnx p, string sql)
        {
            using (ACDSQL db = new ACDSQL((BRIDATOBddCnx)p.Cnx))
            {
                db.Exec(sql);
                db.Suivant();
                return db.ColLong(0);
            }
        }

        [Fact]
        public void I1_session_web_d_un_collaborateur_d_un_dossier_et_d_un_webuser()
        {
            // Web user 5 is attached to dossier 10, so a web user session can be requested by that
            // user's email.
            ProxyiSuite s = Ouvrir("i1", out ProxyCnx p, "INSERT INTO WEBUSER_ISUITE (WUSER_ID, ADR_ID, WUSER_EMAIL, WUSER_NOM) VALUES (5, 10, 'jean@dupont.fr', 'Jean')");
            // The dossier switch and the extra variable must come before GenererSessionWeb. The
            // collaborator session is then expected to carry ADR_ID 11 (MARTIN), not a default
            // dossier.
            Assert.True(s.changeAdrSessionCollab("MARTIN"));
            Assert.True(s.ajouteVariableSession("ORIGINE", "DIACLIENT"));
            string uuid = s.GenererSessionWeb(BRIDATOEnumTypeConnexion.Collaborateur, "ADMIN");
            Assert.False(string.IsNullOrEmpty(uuid), s.errmsg);
            // Session variables are rows of WEB_IDENTITY_VARS, tied to the session through the
            // WID_ID of the WEB_IDENTITY row that holds the uuid.
            Assert.Equal(1, Compter(p, "SELECT COUNT(*) FROM WEB_IDENTITY_VARS V JOIN WEB_IDENTITY I ON I.WID_ID = V.WID_ID WHERE I.WID_UUID = '" + uuid + "' AND V.WIDV_NOM = 'ADR_ID' AND V.WIDV_VALEUR = '11'"));
            Assert.Equal(1, Compter(p, "SELECT COUNT(*) FROM WEB_IDENTITY_VARS V JOIN WEB_IDENTITY I ON I.WID_ID = V.WID_ID WHERE I.WID_UUID = '" + uuid + "' AND V.WIDV_NOM = 'ORIGINE'"));
            string uuidDossier = s.GenererSessionWeb(BRIDATOEnumTypeConnexion.Client, "DUPONT");
            // Each connection type gets its own uuid, so the dossier and web user sessions must
            // differ.
            string uuidWebuser = s.GenererSessionWeb(BRIDATOEnumTypeConnexion.Utilisateur, "jean@dupont.fr");
            Assert.NotEqual(uuidDossier, uuidWebuser);
            // A web user session stores the WUSER_ID (5 here) as USER_ID.
            Assert.Equal(1, Compter(p, "SELECT COUNT(*) FROM WEB_IDENTITY_VARS V JOIN WEB_IDENTITY I ON I.WID_ID = V.WID_ID WHERE I.WID_UUID = '" + uuidWebuser + "' AND V.WIDV_NOM = 'USER_ID' AND V.WIDV_VALEUR = '5'"));
            Assert.True(s.EpureConnexions(), s.errmsg);
        }

        [Fact]
        public void I1_session_web_refusee_pour_un_inconnu()
        {
            ProxyiSuite s = Ouvrir("i1r", out _);
            // An unknown collaborator yields an empty uuid and a generic message. An unknown
            // dossier yields a message that names the code. An unknown email also yields an empty
            // string.
            Assert.Equal("", s.GenererSessionWeb(BRIDATOEnumTypeConnexion.Collaborateur, "PERSONNE"));
            Assert.Equal("Aucun uuid n'a été généré pour cette connexion", s.errmsg);
            Assert.Equal("", s.GenererSessionWeb(BRIDATOEnumTypeConnexion.Client, "INCONNU"));
            Assert.Contains("INCONNU", s.errmsg);
            Assert.Equal("", s.GenererSessionWeb(BRIDATOEnumTypeConnexion.Utilisateur, "absent@nulle.part"));
            Assert.False(s.changeAdrSessionCollab("INCONNU"));
        }

        [Fact]
        public void I2_url_du_portail_avec_uuid()
        {
            ProxyiSuite s = Ouvrir("i2", out ProxyCnx p);
            // The trailing slash of the seeded URL is dropped before "?UUID=" is appended. Without
            // a uuid, the same base comes back with no query.
            Assert.Equal("https://portail.cabinet.test?UUID=abc", s.RecupererUrliSuiteExpert("abc"));
            Assert.Equal("https://portail.cabinet.test", s.RecupererUrlSuiteExpert());
            // The publication link is only a relative path ending with "?", without the portal
            // base.
            Assert.Equal("/v1/ged/documents/public/k1/apercu?", s.getLienPublication("k1"));
            // sans paramètre : message de configuration
            p.Cnx.parametresWeb.setParam("URL", "ISUITEEXPERT", "");
            ProxyiSuite sans = new ProxyiSuite(p);
            Assert.Equal("", sans.RecupererUrliSuiteExpert("abc"));
            Assert.Contains("Aucune url isuite", sans.errmsg);
        }

        /// <summary>
        /// Two diffusable documents, 1 and 2, are filed for dossier 10 under GED node 1 through
        /// DOC_ARBO_ADR rows. The ids passed to the link methods are these DAA ids, as the DaaId
        /// check in I3 shows.
        /// </summary>
        private static readonly string[] Documents =
        {
            "INSERT INTO DOCUMENT (DOC_ID, DOC_NOM, DOC_TYPE, DOC_DATE_CREAT, DOC_B_DIFFUSABLE, COL_CODE) VALUES (1, 'facture', 'pdf', '202401150930', 1, 'ADMIN'), (2, 'bilan', 'pdf', '202401150930', 1, 'ADMIN')",
            "INSERT INTO ARBOGED (ARBOGED_ID, ARBOGED_ID_PARENT, ADR_ID, ARBOGED_LIBELLE, ARBOGED_B_DIFFUSABLE, GENRE_CODE, ARBOGED_I_SYSTEME, ARBOGED_I_SELEXERCICE) VALUES (1, 0, 0, 'Comptabilité', 1, '', 0, 0)",
            "INSERT INTO DOC_ARBO_ADR (DAA_ID, ADR_ID, ARBOGED_ID, DOCBLOB_ID, EXO_CODE, DAA_ID_VERSIONNING, DOC_ID) VALUES (1, 10, 1, 1, '', 0, 1), (2, 10, 1, 2, '', 0, 2)",
        };

        [Fact]
        public void I3_liens_de_publication_prive_et_public()
        {
            ProxyiSuite s = Ouvrir("i3", out ProxyCnx p, Documents);
            // Type 1 with an empty date gives a private link: the base URL plus daa_id and
            // cmd=DOWNLOAD.
            var prive = s.ajouteLiensPublication(new long[] { 1 }, 1, "");
            Assert.True(prive != null, s.errmsg + s.errmsgComplet);
            Assert.Equal("https://portail.cabinet.test?daa_id=1&cmd=DOWNLOAD", Assert.Single(prive).Lien);
            string demain = DateTime.Now.AddDays(1).ToString("yyyyMMdd");
            // Type 3 needs a future date in yyyyMMdd form. It returns one public link per id,
            // under the portal's /api path.
            var publics = s.ajouteLiensPublication(new long[] { 1, 2 }, 3, demain);
            Assert.Equal(2, publics.Length);
            Assert.All(publics, d => Assert.StartsWith("https://portail.cabinet.test/api/v1/ged/documents/public/", d.Lien));
            // After both calls, only two DOC_WEB rows exist, one per document.
            Assert.Equal(2, Compter(p, "SELECT COUNT(*) FROM DOC_WEB"));
            Assert.Equal(2, s.recupereLiensPublication(new long[] { 1, 2 }).Length);
            Assert.True(s.supprimeLiensPublication(new long[] { 1 }));
            // Removing the link of DAA 1 leaves DAA 2 as the single remaining link.
            Assert.Equal(2L, Assert.Single(s.recupereLiensPublication(new long[] { 1, 2 })).DaaId);
        }

        [Fact]
        public void I3_lien_dont_la_date_est_passee_refuse()
        {
            ProxyiSuite s = Ouvrir("i3r", out ProxyCnx p, Documents);
            // A past expiry date is refused with null, and the detailed message says the date is
            // past. An empty date for a public link is refused too, and nothing is written to
            // DOC_WEB.
            Assert.Null(s.ajouteLiensPublication(new long[] { 1 }, 3, "20200101"));
            Assert.Contains("passée", s.errmsgComplet);
            Assert.Null(s.ajouteLiensPublication(new long[] { 1 }, 3, ""));
            Assert.Equal(0, Compter(p, "SELECT COUNT(*) FROM DOC_WEB"));
        }

        [Fact]
        public void I4_tuiles_du_portail_vides_sans_licence()
        {
            ProxyiSuite s = Ouvrir("i4", out _, "INSERT INTO WEB_TUILES (WTUI_I_OPTION, WTUI_NOM, WTUI_URL) VALUES (-2001, 'Intranet', 'https://intranet.test')");
            // en évaluation, sans l'option iSuiteExpert de la licence : aucune tuile, même celles du cabinet
            Assert.Equal("[]", s.RecupererTuiles().Replace(" ", ""));
            Assert.Equal("[]", s.RecupererTuilesAutoriseesDuCollaborateur().Replace(" ", ""));
            // An unknown dossier code gives zero tiles and sets an explanatory message.
            Assert.Equal(0, s.recupNombreTuileDossier("INCONNU"));
            Assert.Equal("le code adresse ne correspond à aucun dossier", s.errmsg);
        }

        /// <summary>
        /// Correspondent 1 has an email and is linked to both dossiers. Correspondent 2 has no
        /// email and is linked only to dossier 10. Web user 7 shares correspondent 1's email and
        /// holds role type 2 on dossier 10 only.
        /// </summary>
        private static readonly string[] Correspondants =
        {
            "INSERT INTO CORRESP (COR_ID, COR_CODE, COR_NOM, COR_PRENOM, COR_EMAIL) VALUES (1, 'C1', 'Durand', 'Paul', 'paul@durand.fr'), (2, 'C2', 'Blanc', 'Lea', '')",
            "INSERT INTO ADR_COR (AC_ID, ADR_ID, COR_ID) VALUES (1, 10, 1), (2, 11, 1), (3, 10, 2)",
            "INSERT INTO WEBUSER_ISUITE (WUSER_ID, ADR_ID, WUSER_EMAIL, WUSER_NOM) VALUES (7, 10, 'paul@durand.fr', 'Durand')",
            "INSERT INTO WEBUSER_ADRESSE (WUSER_ID, ADR_ID, WUSER_BTM_TYPE) VALUES (7, 10, 2)",
        };

        [Fact]
        public void I5_correspondants_et_leurs_roles_web()
        {
            ProxyiSuite s = Ouvrir("i5", out _, Correspondants);
            // roles is the WEBUSER_ADRESSE type where a link exists: 2 for DUPONT. It is -1 where
            // there is none: MARTIN.
            var dossiers = s.recupDossiersRolesCorrespondant(1);
            Assert.Equal(2, dossiers.Length);
            Assert.Equal(2, dossiers.Single(d => d.code == "DUPONT").roles);
            Assert.Equal(-1, dossiers.Single(d => d.code == "MARTIN").roles);
            var cors = s.recupCorrespondantsAvecRoles("DUPONT");
            // Correspondents come back sorted by name, so Blanc precedes Durand.
            Assert.Equal(new[] { "Blanc", "Durand" }, cors.Select(c => c.nom));
            Assert.Equal(-1, cors[0].roles);
            Assert.Equal(2, cors[1].roles);
            // The duplicated dossier id 10 still yields a single row. Dossier 11 matches nothing
            // because user 7 has no link there.
            var roles = s.recupWebUsersFiltre(new long[] { 10, 11, 10 }, new[] { "paul@durand.fr" });
            Assert.Equal(10, Assert.Single(roles).adrId);
            Assert.Empty(s.recupCorrespondantsAvecRoles("INCONNU"));
            // An unknown dossier gives an empty array, whereas an unknown correspondent id gives
            // null.
            Assert.Null(s.recupDossiersRolesCorrespondant(99));
        }

        [Fact]
        public void I6_administrateur_d_un_dossier()
        {
            ProxyiSuite s = Ouvrir("i6", out ProxyCnx p, Correspondants);
            // Being linked to MARTIN through ADR_COR does not make correspondent 1 an
            // administrator. Only a web user link does.
            Assert.Empty(s.recupAdministrateurDossier("MARTIN"));
            Assert.True(s.ajouteAdministrateurDossier(1, "MARTIN"), s.errmsg + s.errmsgComplet);
            Assert.Equal("Durand", Assert.Single(s.recupAdministrateurDossier("MARTIN")).nom);
            // déjà lié au dossier : refus
            Assert.False(s.ajouteAdministrateurDossier(1, "MARTIN"));
            Assert.Contains("administrateur", s.errmsg);
            // DUPONT already has web user 7 as an ordinary user, so the refusal message mentions
            // the user.
            Assert.False(s.ajouteAdministrateurDossier(1, "DUPONT"));
            Assert.Contains("utilisateur", s.errmsg);
            // sans email, pas d'accès web
            Assert.False(s.ajouteAdministrateurDossier(2, "DUPONT"));
            Assert.True(s.supprimeAdministrateurDossier(1, "MARTIN"));
            Assert.Empty(s.recupAdministrateurDossier("MARTIN"));
            // Only the original dossier 10 link remains, and deleting an absent link still returns
            // true.
            Assert.Equal(1, Compter(p, "SELECT COUNT(*) FROM WEBUSER_ADRESSE"));
            Assert.True(s.supprimeAdministrateurDossier(1, "MARTIN"));
        }
    }
}
