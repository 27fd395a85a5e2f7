/*
 * Runs licence, parameter, web identity and OAuth token logic against a new client database that
 * each test creates and seeds through Serveur. Connecter opens the session under test. Lire opens
 * a separate raw connection to read stored values directly, so checks on database contents do not
 * depend on the session's caches. The tests cover options granted per dossier while the licence
 * exposes no web options, parameter resolution across collaborator, company, system and model
 * levels with its cache, identity tokens with their variables, expiry and IP rules, and OAuth
 * tokens stored encrypted and deleted with their profile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Gestion.Cache;
using BRIDATO.DiaClient.Gestion.Connexion.Enum;
using BRIDATO.DiaClient.Gestion.OAuth.Enums;
using BRIDATO.SQL;
using BRIDATO.Util;
using ProxyWdl;
using Xunit;

namespace BRIDATO.Tests.Gestion
{
    /// <summary>
    /// Licence et options web (J1), cache des paramètres (J8), variables des identités web (J12),
    /// tables Licence_affectation et Oauth_jeton
    /// </summary>
    public class ParametresLicenceTests
    {
        /// <summary>
        /// Connecting is asserted, with the proxy's last error message as the failure text.
        /// </summary>
        private static ProxyCnx Connecter(string nom)
        {
            ProxyCnx p = new ProxyCnx();
            Assert.True(p.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, nom), p.errDernierMessageErreur);
            return p;
        }

        /// <summary>Première colonne de la première ligne d'une requête, null sans ligne</summary>
        private static string Lire(string nom, string requete)
        {
            // The raw connection is separate from the proxy session. The value is read while the
            // statement is open, then the connection is closed before returning, and the using
            // block disposes the statement. Exec failing or an empty result gives null.
            BRIDATOBddMySQLCnx cnx = new BRIDATOBddMySQLCnx();
            cnx.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, nom);
            using (ACDSQL sql = new ACDSQL(cnx))
            {
                string valeur = sql.Exec(requete) && sql.Suivant() ? sql.Col(0) : null;
                cnx.Deconnect();
                return valeur;
            }
        }

        #region J1 licence et options web

        [Fact]
        public void J1_options_web_refusees_sans_licence_malgre_les_affectations()
        {
            string nom = Serveur.NouvelleBaseClient("bridato_test_parlic_options");
            // Dossier 7 is granted several options, including a negative one, and dossier 8 only
            // option 3.
            Serveur.Executer(nom, "INSERT INTO ADRESSE (ADR_ID, ADR_CODE, ADR_NOM) VALUES (7, 'LICTA', 'Dossier A'), (8, 'LICTB', 'Dossier B')",
                "INSERT INTO COLLAB (COL_CODE, COL_NOM) VALUES ('ADMIN', 'Administrateur')",
                "INSERT INTO LICENCE_AFFECTATION (ADR_ID, LICAFF_I_OPTION) VALUES (7, 1), (7, 2), (7, 3), (7, 10), (7, 5), (7, 29), (7, -2005), (8, 3)");
            ProxyCnx p = Connecter(nom);
            // The licence object comes from the connection and is queried for the dossier set
            // below.
            BRIDATOLicenceDia licence = p.Cnx.Licence;

            // en évaluation, sans pack i-Suite : aucune option web malgré les affectations
            p.SetAdrId(7);
            // With no web-capable licence, the exposed web options are empty whatever the
            // affectation rows say, and every availability check returns false.
            Assert.Empty(licence.OptionsWeb);
            Assert.Empty(licence.RecupererOptionsWebDossier(p.Cnx.adresseEnCours));
            Assert.False(p.Cnx.isOptionDisponible(BRIDATOEnumOptionWeb._OPTION_ICOMPTE));
            Assert.False(licence.isOptionDisponible((int)BRIDATOEnumOptionWeb._OPTION_IGED));
            Assert.False(licence.isOptionDisponible(BRIDATOEnumOption._OPTION_SUITEEXPERT));

            // les affectations des dossiers restent lisibles
            Assert.Equal(new long[] { 7, 8 }, licence.RecupererDossiersAvecOption(new long[] { 7, 8, 9 }, BRIDATOEnumOptionWeb._OPTION_ICOMPTE).OrderBy(i => i));
            // The affectation rows are still read directly. ICOMPTE is option 3 and IGED option 2,
            // as the next test's ids show, so dossiers 7 and 8 have ICOMPTE, while dossier 9,
            // which has no rows, is absent.
            Assert.Equal(new long[] { 7 }, licence.RecupererDossiersAvecOption(new long[] { 7, 8 }, BRIDATOEnumOptionWeb._OPTION_IGED));
            // The per-dossier map for dossier 8 holds only ICOMPTE.
            Assert.Equal(new[] { BRIDATOEnumOptionWeb._OPTION_ICOMPTE }, licence.RecupererOptionsWebParDossiers(new long[] { 8 })[8]);
            p.Quit();
        }

        [Fact]
        public void Licence_affectation_ajout_sans_doublon_recherche_et_suppression()
        {
            string nom = Serveur.NouvelleBaseClient("bridato_test_parlic_affectation");
            Serveur.Executer(nom, "INSERT INTO ADRESSE (ADR_ID, ADR_CODE) VALUES (7, 'LICTA'), (8, 'LICTB')",
                "INSERT INTO COLLAB (COL_CODE, COL_NOM) VALUES ('ADMIN', 'Administrateur')");
            ProxyCnx p = Connecter(nom);
            BRIDATOTableAdresse adresses = new BRIDATOTableAdresse(p.Cnx);
            // Both dossiers are loaded as records because AjouterSansSecurite takes dossier
            // records, not ids.
            BRIDATOEnrAdresse a7 = adresses.getDossier(7, false), a8 = adresses.getDossier(8, false);
            BRIDATOTableLicence_affectation table = new BRIDATOTableLicence_affectation(p.Cnx);

            // Ajouter returns the saved record with its new id.
            Assert.True(table.Ajouter(new BRIDATOEnrLicence_affectation { idAdr = 7, iOption = 3 }).idId > 0);
            // seules les paires dossier/option absentes sont ajoutées ; une seconde fois, rien
            var ajoutees = table.AjouterSansSecurite(new[] { a7, a8 }, new[] { BRIDATOEnumOptionWeb._OPTION_ICOMPTE, BRIDATOEnumOptionWeb._OPTION_IGED }).ToArray();
            Assert.Equal(new[] { "7:2", "8:2", "8:3" }, ajoutees.Select(a => a.idAdr + ":" + a.iOption).OrderBy(s => s));
            // When every pair already exists, the method returns null rather than an empty
            // sequence.
            Assert.Null(table.AjouterSansSecurite(new[] { a7, a8 }, new[] { BRIDATOEnumOptionWeb._OPTION_ICOMPTE }));
            // One row from Ajouter plus three from AjouterSansSecurite gives four.
            Assert.Equal("4", Lire(nom, "SELECT COUNT(*) FROM LICENCE_AFFECTATION"));

            // dossiers ET options listés
            BRIDATOEnrLicence_affectation[] trouvees = table.RecupererLicencesPourDossiers(new long[] { 7 }, new[] { BRIDATOEnumOptionWeb._OPTION_IGED });
            // Both filters apply together, so only dossier 7 with option 2 matches.
            Assert.Equal("7:2", Assert.Single(trouvees).idAdr + ":" + trouvees[0].iOption);
            // Distinct affected options across all rows: 2 and 3.
            Assert.Equal(new[] { 2, 3 }, table.RecupererOptionsAffectees().Select(o => (int)o).OrderBy(o => o));
            Assert.True(table.isModuleAutorise(a8, BRIDATOEnumOptionWeb._OPTION_IGED));

            // The enum-typed overload removes the IGED row for dossier 8, after which the module
            // is no longer authorised for that dossier.
            table.SupprimerLicencePourDossier(8L, (BRIDATOEnumOptionWeb?)BRIDATOEnumOptionWeb._OPTION_IGED);
            Assert.Null(table.RecupererLicencePourDossier(8, 2));
            Assert.False(table.isModuleAutorise(a8, BRIDATOEnumOptionWeb._OPTION_IGED));
            // The int overload removes dossier 7's option 3, leaving each dossier with one row.
            table.SupprimerLicencePourDossier(7L, (int?)3);
            Assert.Equal(1, table.CompterNombreAcces(7));
            Assert.Equal(1, table.CompterNombreAcces(8));
            // Passing an empty array deletes nothing and returns false.
            Assert.False(table.Supprimer(new BRIDATOEnrLicence_affectation[0]));
            p.Quit();
        }

        #endregion

        #region J8 cache des paramètres

        [Fact]
        public void J8_parametres_par_niveau_ecriture_cache_et_suppression()
        {
            string nom = Serveur.NouvelleBaseClient("bridato_test_parlic_parametres");
            // LANGUE exists at the system, collaborator (ADMIN) and company (CAB) levels and in
            // the model. DEVISE exists only in the model. ADMIN belongs to CAB, and the other
            // collaborator has no company.
            Serveur.Executer(nom, "INSERT INTO SOCIETE (SOC_CODE, SOC_NOM) VALUES ('CAB', 'Cabinet')",
                "INSERT INTO COLLAB (COL_CODE, COL_NOM, SOC_CODE) VALUES ('ADMIN', 'Administrateur', 'CAB'), ('BOB', 'Bob', '')",
                "INSERT INTO MODELE_PARAM (MPAR_SECTION, MPAR_ENTREE, MPAR_VALDEF) VALUES ('GENERAL', 'DEVISE', 'EUR'), ('GENERAL', 'LANGUE', 'IT')",
                "INSERT INTO PARAMETRE (PAR_SECTION, PAR_ENTREE, COL_CODE, SOC_CODE, PAR_VAL) VALUES ('GENERAL', 'LANGUE', '', '', 'FR'), ('GENERAL', 'LANGUE', 'ADMIN', '', 'EN'), ('GENERAL', 'LANGUE', '', 'CAB', 'DE')");
            ProxyCnx p = Connecter(nom);
            // One parameter object serves the session and caches what it reads.
            var par = p.Cnx.parametres;

            // collaborateur -> système -> modèle ; société -> système -> modèle
            Assert.Equal("EUR", par.getParam("GENERAL", "DEVISE"));
            Assert.Equal("FR", par.getParam("GENERAL", "LANGUE"));
            // Without a code, the collaborator level uses the session's collaborator ADMIN. A
            // collaborator with no row of its own falls back to the system value.
            Assert.Equal("EN", par.getParamCollab("GENERAL", "LANGUE"));
            Assert.Equal("FR", par.getParamCollab("GENERAL", "LANGUE", "BOB"));
            // Without a code, the company level uses ADMIN's company CAB. CAB has no DEVISE row,
            // so it falls back through the system level to the model.
            Assert.Equal("DE", par.getParamSociete("GENERAL", "LANGUE"));
            Assert.Equal("EUR", par.getParamSociete("GENERAL", "DEVISE", "CAB"));
            // A key found at no level yields an empty string, not null.
            Assert.Equal("", par.getParam("GENERAL", "ABSENT"));

            // écritures : la base et le cache ; l'URL de la connexion est vide, la notification à l'API est sautée
            Assert.Null(BRIDATOCache.ConstruireUrlNotificationAPI(p.Cnx));
            par.setParam("GENERAL", "DEVISE", "USD");
            par.setParamCollab("GENERAL", "DEVISE", "BOB", "GBP");
            par.setParamSociete("GENERAL", "DEVISE", "CAB", "CHF");
            par.setParamBool("GENERAL", "ACTIF", true);
            Assert.Equal("USD", par.getParam("GENERAL", "DEVISE"));
            Assert.Equal("GBP", par.getParamCollab("GENERAL", "DEVISE", "BOB"));
            // The session collaborator has no DEVISE row, so the collaborator read falls back to
            // the system value just written.
            Assert.Equal("USD", par.getParamCollab("GENERAL", "DEVISE"));
            Assert.Equal("CHF", par.getParamSociete("GENERAL", "DEVISE"));
            Assert.True(par.getParamBool("GENERAL", "ACTIF"));
            // The writes reach the database at the right level, which the raw connection confirms.
            Assert.Equal("GBP", Lire(nom, "SELECT PAR_VAL FROM PARAMETRE WHERE PAR_ENTREE='DEVISE' AND COL_CODE='BOB' AND SOC_CODE=''"));
            Assert.Equal("CHF", Lire(nom, "SELECT PAR_VAL FROM PARAMETRE WHERE PAR_ENTREE='DEVISE' AND COL_CODE='' AND SOC_CODE='CAB'"));
            // une même valeur ne crée pas de seconde ligne
            par.setParam("GENERAL", "DEVISE", "USD");
            // Writing the same system value again leaves a single system row.
            Assert.Equal("1", Lire(nom, "SELECT COUNT(*) FROM PARAMETRE WHERE PAR_ENTREE='DEVISE' AND COL_CODE='' AND SOC_CODE=''"));
            // au niveau système, une clé tenue seulement par un collaborateur et un cabinet : la ligne système est créée
            Serveur.Executer(nom, "INSERT INTO PARAMETRE (PAR_SECTION, PAR_ENTREE, COL_CODE, SOC_CODE, PAR_VAL) VALUES ('AFFICHAGE', 'FORMAT', 'BOB', '', 'A4'), ('AFFICHAGE', 'FORMAT', '', 'CAB2', 'A3')",
                "INSERT INTO WEB_PARAMETRE (WPAR_SECTION, WPAR_ENTREE, COL_CODE, SOC_CODE, WPAR_VAL) VALUES ('AFFICHAGE', 'THEME', 'BOB', '', 'sombre')");
            // The key is held only by a collaborator and by another company, so the system write
            // creates a new system row and leaves the collaborator's row unchanged.
            par.setParam("AFFICHAGE", "FORMAT", "A5");
            Assert.Equal("A5", Lire(nom, "SELECT PAR_VAL FROM PARAMETRE WHERE PAR_ENTREE='FORMAT' AND COL_CODE='' AND SOC_CODE=''"));
            Assert.Equal("A4", Lire(nom, "SELECT PAR_VAL FROM PARAMETRE WHERE PAR_ENTREE='FORMAT' AND COL_CODE='BOB'"));
            // paramètre web : la ligne d'un collaborateur n'est pas lue au niveau système
            Assert.Equal("", p.Cnx.parametresWeb.getParam("AFFICHAGE", "THEME", true));
            Assert.Equal("sombre", p.Cnx.parametresWeb.getParamCollab("AFFICHAGE", "THEME", "BOB", true));

            // une autre session sur la même base voit l'écriture ; une écriture hors cache n'est vue qu'en rafraîchissant
            ProxyCnx autre = Connecter(nom);
            // A second session on the same base reads the value written by the first.
            Assert.Equal("USD", autre.Cnx.parametres.getParam("GENERAL", "DEVISE"));
            Serveur.Executer(nom, "UPDATE PARAMETRE SET PAR_VAL='JPY' WHERE PAR_ENTREE='DEVISE' AND COL_CODE='' AND SOC_CODE=''");
            // The direct SQL update bypasses the first session's cache, so the cached value is
            // returned until the third argument true forces a fresh read. The second session
            // returns the new value without that flag.
            Assert.Equal("USD", par.getParam("GENERAL", "DEVISE"));
            Assert.Equal("JPY", par.getParam("GENERAL", "DEVISE", true));
            Assert.Equal("JPY", autre.Cnx.parametres.getParam("GENERAL", "DEVISE"));
            autre.Quit();

            // paramètres système selon une condition : ni collaborateur ni société
            Assert.Equal(new[] { "ACTIF", "DEVISE", "LANGUE" },
                par.RecupererParametresSelonCondition(t => t.sSection == "GENERAL").Select(t => t.sEntree).OrderBy(s => s));
            // Model entries are searched with their own condition. DEVISE still has the model
            // value.
            Assert.Contains(par.RecupererParametresModeleSelonCondition(t => t.sEntree == "DEVISE"), t => t.sValeur == "EUR");

            // suppression par niveau : retour au niveau inférieur
            par.SupprimerParametre("GENERAL", "DEVISE", "BOB");
            // Removing the collaborator's own row makes the collaborator read fall back to the
            // system value.
            Assert.Equal("JPY", par.getParamCollab("GENERAL", "DEVISE", "BOB"));
            // Without a collaborator code, the system row is removed and the model default shows
            // again. The company row is untouched.
            par.SupprimerParametre("GENERAL", "DEVISE");
            Assert.Equal("EUR", par.getParam("GENERAL", "DEVISE"));
            Assert.Equal("CHF", par.getParamSociete("GENERAL", "DEVISE", "CAB"));
            // No row with an empty company code is left for DEVISE, neither system nor
            // collaborator.
            Assert.Equal("0", Lire(nom, "SELECT COUNT(*) FROM PARAMETRE WHERE PAR_ENTREE='DEVISE' AND SOC_CODE=''"));
            p.Quit();
        }

        [Fact]
        public void J8_memo_de_parametre_ecrit_et_relu_en_base()
        {
            string nom = Serveur.NouvelleBaseClient("bridato_test_parlic_memo");
            Serveur.Executer(nom, "INSERT INTO COLLAB (COL_CODE, COL_NOM) VALUES ('ADMIN', 'Administrateur')");
            ProxyCnx p = Connecter(nom);
            // The system memo is written without a collaborator and includes a line break, which
            // must survive the round trip. The second memo belongs to ADMIN.
            p.Cnx.parametres.setParamMemo("MAIL", "SIGNATURE", "Cordialement,\r\nLe cabinet");
            p.Cnx.parametres.setParamMemo("MAIL", "SIGNATURE", "Bien à vous", "ADMIN");
            // Clearing the local cache forces the next reads to come from the database.
            BRIDATOCache.ViderLeCacheLocal(p.Cnx);
            Assert.Equal("Cordialement,\r\nLe cabinet", p.Cnx.parametres.getParamMemo("MAIL", "SIGNATURE"));
            Assert.Equal("Bien à vous", p.Cnx.parametres.getParamMemo("MAIL", "SIGNATURE", "ADMIN"));
            // A single system row exists in section MAIL, the memo's.
            Assert.Equal("1", Lire(nom, "SELECT COUNT(*) FROM PARAMETRE WHERE PAR_SECTION='MAIL' AND COL_CODE=''"));
            // un mémo inchangé laisse la valeur du paramètre en cache
            p.Cnx.parametres.setParam("MAIL", "COPIE", "oui");
            // Writing the same memo twice keeps the ordinary value already cached for the same
            // key.
            p.Cnx.parametres.setParamMemo("MAIL", "COPIE", "copie au cabinet");
            p.Cnx.parametres.setParamMemo("MAIL", "COPIE", "copie au cabinet");
            Assert.Equal("oui", p.Cnx.parametres.getParam("MAIL", "COPIE"));
            p.Quit();
        }

        #endregion

        #region J12 identités web et leurs variables

        [Fact]
        public void J12_jeton_avec_variables_relu_expire_et_purge()
        {
            string nom = Serveur.NouvelleBaseClient("bridato_test_parlic_identite");
            Serveur.Executer(nom, "INSERT INTO ADRESSE (ADR_ID, ADR_CODE) VALUES (7, 'LICTA')",
                "INSERT INTO COLLAB (COL_CODE, COL_NOM, COL_EMAIL) VALUES ('ADMIN', 'Administrateur', 'admin@cabinet.fr')",
                "INSERT INTO PARAMETRE (PAR_SECTION, PAR_ENTREE, COL_CODE, SOC_CODE, PAR_VAL) VALUES ('LICENCE', 'NOM_LICENCE', '', '', 'CABINET TEST')");
            ProxyCnx p = Connecter(nom);
            // The current dossier must be set first, because the token variables copy its id and
            // code.
            p.SetAdrId(7);
            BRIDATOTableWeb_identity table = new BRIDATOTableWeb_identity(p.Cnx);

            // A web token is generated with one caller variable. Its uuid is 30 characters long.
            BRIDATOEnrWeb_identity jeton = table.GenererJetonIdentification(p.Cnx.collabEnCours, BRIDATOEnumModeJeton.Web, new Dictionary<string, string> { { "ECRAN", "accueil" } });
            Assert.Equal(30, jeton.sUuid.Length);
            // A new table instance reads the token from the database, so the variables are stored
            // rather than kept in memory.
            BRIDATOEnrWeb_identity relu = new BRIDATOTableWeb_identity(p.Cnx).RecupererJeton(jeton.sUuid);
            Assert.Equal(jeton.idId, relu.idId);
            Assert.Equal("accueil", relu.Variables["ECRAN"]);
            // Besides the caller's variable, generation adds the collaborator, the dossier id and
            // code, the licence name and the default session timeout of 60.
            Assert.Equal("ADMIN", relu.Variables["COL_CODE"]);
            Assert.Equal("7", relu.Variables["ADR_ID"]);
            Assert.Equal("LICTA", relu.Variables["ADR_CODE"]);
            Assert.Equal("CABINET TEST", relu.Variables["LibelleCabinet"]);
            Assert.Equal("60", relu.Variables["SESSION_TIMEOUT"]);
            // An unknown uuid returns null.
            Assert.Null(table.RecupererJeton("inconnu"));

            // validé tant qu'il n'a pas expiré ; mauvais type pour un changement de mot de passe
            table.ValiderJetonIdentification(jeton.sUuid, "", out BRIDATOEnrWeb_identity valide);
            // Validation with an empty address succeeds while the token is fresh and returns the
            // stored token.
            Assert.Equal(jeton.idId, valide.idId);
            // A web token is refused by the password-change validation with the exact message
            // shown.
            Assert.Equal("Une erreur s'est produite lors de l'autorisation de changement de mot de passe.",
                Assert.Throws<BRIDATOException>(() => table.ValiderJetonMotDePasse(jeton.sUuid, out _)).Message);
            // Moving the token's date back one day is enough to expire a token with the default
            // timeout.
            Serveur.Executer(nom, "UPDATE WEB_IDENTITY SET WID_DATE='" + DateTime.Now.AddDays(-1).ToString("yyyyMMdd") + "' WHERE WID_ID=" + jeton.idId);
            Assert.Equal("Session expirée, veuillez-vous reconnecter.",
                Assert.Throws<BRIDATOException>(() => table.ValiderJetonIdentification(jeton.sUuid, "", out _)).Message);
            // sa propre durée (SESSION_TIMEOUT) l'emporte sur celle par défaut
            BRIDATOEnrWeb_identity long_ = table.GenererJetonIdentification(p.Cnx.collabEnCours, BRIDATOEnumModeJeton.ChangementMotDePasse, new Dictionary<string, string> { { "SESSION_TIMEOUT", "2880" } });
            // The same one-day backdating leaves this token valid, because its own larger
            // SESSION_TIMEOUT replaces the default.
            Serveur.Executer(nom, "UPDATE WEB_IDENTITY SET WID_DATE='" + DateTime.Now.AddDays(-1).ToString("yyyyMMdd") + "' WHERE WID_ID=" + long_.idId);
            table.ValiderJetonMotDePasse(long_.sUuid, out BRIDATOEnrWeb_identity mdp);
            Assert.Equal("2880", mdp.Variables["SESSION_TIMEOUT"]);

            // liaison sociale : retrouvée par l'e-mail, à usage unique (le jeton, ses variables et ses journaux sont supprimés)
            BRIDATOEnrWeb_identity liaison = table.GenererJetonIdentification(p.Cnx.collabEnCours, BRIDATOEnumModeJeton.LiaisonSociale);
            // A WEBLOG row keyed by the token's uuid is added so that its deletion can be checked.
            Serveur.Executer(nom, "INSERT INTO WEBLOG (WLOG_UUID, WLOG_MSG) VALUES ('" + liaison.sUuid + "', 'connexion')");
            // The social-link token is found from the collaborator record.
            Assert.Equal(liaison.idId, table.RecupererJetonLiaison(p.Cnx.collabEnCours).idId);
            // Validation consumes the token: the token, its variables and its WEBLOG rows are all
            // deleted.
            table.ValiderJetonLiaisonSociale(liaison.sUuid, out _);
            Assert.Null(table.RecupererJeton(liaison.sUuid));
            Assert.Equal("0", Lire(nom, "SELECT COUNT(*) FROM WEB_IDENTITY_VARS WHERE WID_ID=" + liaison.idId));
            Assert.Equal("0", Lire(nom, "SELECT COUNT(*) FROM WEBLOG"));
            p.Quit();
        }

        [Fact]
        public void J12_adresse_IP_de_la_session_et_liste_blanche()
        {
            string nom = Serveur.NouvelleBaseClient("bridato_test_parlic_ip");
            Serveur.Executer(nom, "INSERT INTO ADRESSE (ADR_ID, ADR_CODE) VALUES (7, 'LICTA')",
                "INSERT INTO COLLAB (COL_CODE, COL_NOM) VALUES ('ADMIN', 'Administrateur')");
            ProxyCnx p = Connecter(nom);
            p.SetAdrId(7);
            BRIDATOTableWeb_identity table = new BRIDATOTableWeb_identity(p.Cnx);
            BRIDATOEnrWeb_identity jeton = table.GenererJetonIdentification(p.Cnx.collabEnCours);

            // The whitelist is semicolon-separated. An entry can give a bracketed range for the
            // last octet, or a single full address.
            p.Cnx.parametresWeb.setParam("SECURITE", "IP_AUTORISE", "192.168.1.[10-20];203.0.113.9");
            // An address inside the bracketed range matches. An address past the range, or with a
            // different third octet, does not.
            Assert.True(table.VerifierJetonIpBlanche("192.168.1.15"));
            Assert.True(table.VerifierJetonIpBlanche("203.0.113.9"));
            Assert.False(table.VerifierJetonIpBlanche("192.168.1.25"));
            Assert.False(table.VerifierJetonIpBlanche("192.168.10.15"));

            // une autre adresse publique hors liste est refusée ; autorisée par la liste ou sans contrôle d'IP
            Assert.Equal("Violation des sécurités liées à l'adresse IP de cette session.",
                Assert.Throws<BRIDATOException>(() => table.ValiderJetonIdentification(jeton.sUuid, "198.51.100.7", out _)).Message);
            // Validation refuses a public address that is not whitelisted and accepts one covered
            // by the range.
            table.ValiderJetonIdentification(jeton.sUuid, "192.168.1.12", out _);
            // Setting CONTROLIP to 0 switches the IP check off, so the previously refused address
            // passes.
            p.Cnx.parametresWeb.setParam("SECURITE", "CONTROLIP", "0");
            table.ValiderJetonIdentification(jeton.sUuid, "198.51.100.7", out _);
            p.Quit();
        }

        [Fact]
        public void J12_variables_mises_a_jour_supprimees_et_epurees()
        {
            string nom = Serveur.NouvelleBaseClient("bridato_test_parlic_variables");
            Serveur.Executer(nom, "INSERT INTO ADRESSE (ADR_ID, ADR_CODE) VALUES (7, 'LICTA')",
                "INSERT INTO COLLAB (COL_CODE, COL_NOM) VALUES ('ADMIN', 'Administrateur')");
            ProxyCnx p = Connecter(nom);
            BRIDATOTableWeb_identity table = new BRIDATOTableWeb_identity(p.Cnx);
            // An API token for dossier 7, generated from the dossier record, also gets ADR_ID
            // among its variables.
            BRIDATOEnrWeb_identity jeton = table.GenererJetonIdentification(new BRIDATOTableAdresse(p.Cnx).getDossier(7, false), BRIDATOEnumModeJeton.API,
                new Dictionary<string, string> { { "ECRAN", "accueil" } });
            // This identity is saved directly, so it has no variable rows at all.
            BRIDATOEnrWeb_identity sansVariable = table.SauvegardeEnregistrement(new BRIDATOEnrWeb_identity { sUuid = "SANSVARIABLE" });
            BRIDATOTableWeb_identity_vars vars = new BRIDATOTableWeb_identity_vars(p.Cnx);

            // mise à jour de la ligne existante, ajout d'une nouvelle (coupée à 100 caractères)
            vars.SauvegarderVariable(jeton.idId, "ECRAN", "planning");
            // Values longer than 100 characters are cut to 100 when saved.
            vars.SauvegarderVariables(jeton.idId, new Dictionary<string, string> { { "NOTE", new string('x', 150) } });
            Dictionary<string, string> lues = vars.RecupererVariables(jeton.idId);
            Assert.Equal("planning", lues["ECRAN"]);
            Assert.Equal(new string('x', 100), lues["NOTE"]);
            Assert.Equal("7", lues["ADR_ID"]);
            // Saving an existing variable updates its row instead of adding a second one.
            Assert.Equal("1", Lire(nom, "SELECT COUNT(*) FROM WEB_IDENTITY_VARS WHERE WIDV_NOM='ECRAN'"));

            vars.SupprimerVariable(jeton.idId, "ECRAN");
            // The batch read fills Variables on each identity. The identity without rows keeps
            // Variables null.
            BRIDATOEnrWeb_identity[] identites = vars.RecupererVariables(new[] { jeton, sansVariable });
            Assert.False(identites[0].Variables.ContainsKey("ECRAN"));
            Assert.True(identites[0].Variables.ContainsKey("NOTE"));
            Assert.Null(identites[1].Variables);

            // Purging removes all variables but keeps the token itself.
            vars.EpurerVariables(new[] { jeton.idId });
            Assert.Empty(vars.RecupererVariables(jeton.idId));
            Assert.NotNull(table.RecupererJeton(jeton.sUuid));
            // Deleting both uuids empties WEB_IDENTITY, including the token that had no variables.
            table.SupprimerJetons(new[] { jeton.sUuid, "SANSVARIABLE" });
            Assert.Equal("0", Lire(nom, "SELECT COUNT(*) FROM WEB_IDENTITY"));
            p.Quit();
        }

        #endregion

        #region Oauth_jeton

        [Fact]
        public void Oauth_jeton_chiffre_en_base_dechiffre_a_la_lecture_et_supprime_avec_son_profil()
        {
            string nom = Serveur.NouvelleBaseClient("bridato_test_parlic_oauth");
            Serveur.Executer(nom, "INSERT INTO COLLAB (COL_CODE, COL_NOM) VALUES ('ADMIN', 'Administrateur')");
            ProxyCnx p = Connecter(nom);
            BRIDATOTableOauth_profil profils = new BRIDATOTableOauth_profil(p.Cnx);
            // The profile is saved first because the token refers to its id.
            BRIDATOEnrOauth_profil profil = profils.SauvegardeEnregistrement(new BRIDATOEnrOauth_profil { sNom = "Graph", iType = 1 });
            BRIDATOTableOauth_jeton table = new BRIDATOTableOauth_jeton(p.Cnx);

            // Saving keeps the record's access token in plain text.
            BRIDATOEnrOauth_jeton jeton = table.SauvegardeEnregistrement(new BRIDATOEnrOauth_jeton
            {
                idOauthp = profil.idId, sCol = "ADMIN", iOrigine = (int)BRIDATOEnumOrigineOauthJeton.Microsoft,
                sAcces = "acces-123", sRenouvellement = "renouvellement-456", timestpExpiration = DateTime.Now.AddHours(1)
            });
            Assert.Equal("acces-123", jeton.sAcces);
            // The database column holds an encrypted value that BRIDATODecrypte, with false, turns
            // back into the original.
            string stocke = Lire(nom, "SELECT OAUTHJ_MEMO_ACCES FROM OAUTH_JETON WHERE OAUTHJ_ID=" + jeton.idId);
            Assert.NotEqual("acces-123", stocke);
            Assert.Equal("acces-123", BRIDATOCryptographie.BRIDATODecrypte(stocke, false));

            // A new table instance decrypts the refresh token on read.
            Assert.Equal("renouvellement-456", new BRIDATOTableOauth_jeton(p.Cnx).SelectUnEnregistrement(jeton.idId).sRenouvellement);
            Assert.Equal("acces-123", table.RecupererJeton(profil, p.Cnx.collabEnCours).sAcces);
            // The lookup is by collaborator and provider, so another provider finds nothing.
            Assert.Equal(jeton.idId, table.RecupererJetonCollaborateur("ADMIN", BRIDATOEnumOrigineOauthJeton.Microsoft).idId);
            Assert.Null(table.RecupererJetonCollaborateur("ADMIN", BRIDATOEnumOrigineOauthJeton.Google));

            // modification : la nouvelle valeur est chiffrée à son tour
            jeton.sAcces = "acces-789";
            // Saving the same record again updates its row, with the new value encrypted, and the
            // table still holds one row.
            table.SauvegardeEnregistrement(jeton);
            Assert.Equal("acces-789", BRIDATOCryptographie.BRIDATODecrypte(Lire(nom, "SELECT OAUTHJ_MEMO_ACCES FROM OAUTH_JETON WHERE OAUTHJ_ID=" + jeton.idId), false));
            Assert.Equal("1", Lire(nom, "SELECT COUNT(*) FROM OAUTH_JETON"));

            // par lot, puis suppression par fournisseur
            table.SauvegardeEnregistrements(new[]
            {
                new BRIDATOEnrOauth_jeton { idAdr = 7, iOrigine = (int)BRIDATOEnumOrigineOauthJeton.Google, sAcces = "g1" },
                new BRIDATOEnrOauth_jeton { idAdr = 7, iOrigine = (int)BRIDATOEnumOrigineOauthJeton.Google, sAcces = "g2" }
            });
            // Batch saving stores both tokens for dossier 7, and both are found by dossier and
            // provider.
            Assert.Equal(new[] { "g1", "g2" }, table.RecupererJetonsAdresse(7, BRIDATOEnumOrigineOauthJeton.Google).Select(j => j.sAcces).OrderBy(s => s));
            // Deleting by provider removes those two tokens and leaves the profile's token.
            table.SupprimerJetons(BRIDATOEnumOrigineOauthJeton.Google);
            Assert.Empty(table.RecupererJetonsFournisseur(BRIDATOEnumOrigineOauthJeton.Google));

            // supprimer le profil supprime ses jetons
            Assert.True(profils.DeleteEnregistrement(profil.idId));
            // The profile's deletion returns true, and the count of 0 shows that its remaining
            // token was deleted with it.
            Assert.Equal("0", Lire(nom, "SELECT COUNT(*) FROM OAUTH_JETON"));
            p.Quit();
        }

        #endregion
    }
}
