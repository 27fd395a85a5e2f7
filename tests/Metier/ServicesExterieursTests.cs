/*
 * Integration tests that drive the business proxies for external services, each against its own
 * freshly seeded client database. Every test calls Connecter (or a wrapper around it) to seed a
 * named database through Serveur and open a ProxyCnx, and then wraps that connection in
 * ProxyCompta, ProxyAbbyy, ProxyEspaceClient, ProxyBRIDATOTeledeclaration or ProxyCecurity. The
 * Compta tests write a temporary production tree on disk and point ENVIRONNEMENT rows at it. The
 * espace client and Cecurity tests start a local HTTP service on a free port and store its Url in
 * PARAMETRE before the proxies use it. Outcomes are checked through return values, errmsg,
 * errmsgComplet or thrown exceptions, and the tests close their connections with Quit.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Metier;
using BRIDATO.Stubs.Cecurity;
using BRIDATO.Stubs.EspaceClient;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using ProxyWdl;
using Xunit;

namespace BRIDATO.Tests.Metier
{
    /// <summary>
    /// Proxies métier vers l'extérieur : production comptable, compteur OCR Abbyy, espace client
    /// </summary>
    public class ServicesExterieursTests
    {
        /// <summary>
        /// The ADMIN row in COLLAB is always inserted before the caller's statements, because
        /// Concat keeps that order. If the connection fails, the test fails with the proxy's last
        /// error message as the assertion text.
        /// </summary>
        private static ProxyCnx Connecter(string nom, params string[] requetes)
        {
            Serveur.NouvelleBaseClient(nom);
            Serveur.Executer(nom, new[] { "INSERT INTO COLLAB (COL_CODE, COL_NOM) VALUES ('ADMIN', 'Administrateur')" }.Concat(requetes).ToArray());
            ProxyCnx p = new ProxyCnx();
            Assert.True(p.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, nom), p.errDernierMessageErreur);
            return p;
        }

        // ---------- Compta ----------

        /// <summary>Production d'un environnement telle que le logiciel de production la dépose (stubs/ProductionCompta)</summary>
        private static string Production()
        {
            // Each call gets its own root folder: the first 8 of the 32 hex digits of a GUID,
            // giving for example bridato_compta_3f2a9c1e under the temp directory. Tests running
            // side by side therefore never share files.
            string racine = Path.Combine(Path.GetTempPath(), "bridato_compta_" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(Path.Combine(racine, "commun"));
            // data/CAB1/DOS1 is the cabinet/dossier folder that getCompteClients("1", "CAB1",
            // "DOS1") and getComptesCollectif read in the CO2 tests.
            Directory.CreateDirectory(Path.Combine(racine, "data", "CAB1", "DOS1"));
            File.WriteAllText(Path.Combine(racine, "commun", "SECURITES.txt"), "ADM;Administrateur\nSAI;Saisie\n");
            File.WriteAllText(Path.Combine(racine, "data", "DOSSIERS.txt"), "DOS1;Boulangerie\nDOS2;Garage\n");
            File.WriteAllText(Path.Combine(racine, "data", "CAB1", "DOS1", "COLLECTIFS.txt"), "411000;Clients\n");
            // Each line holds code;libelle;codeCollectif. The empty line between the two clients
            // is intended: the tests expect exactly two accounts, so blank lines must be skipped
            // by the reader.
            File.WriteAllText(Path.Combine(racine, "data", "CAB1", "DOS1", "CLIENTS.txt"), "411DUPONT;Dupont SA;411000\n\n411MARTIN;Martin;411000\n");
            return racine;
        }

        private static string Environnement(string code, string racine)
        {
            // Values are pasted into the SQL text. For code "2" this gives libelle "Env 2",
            // ENV_SRVCOMMUN = racine/commun and ENV_SRVDATA = racine/data.
            return "INSERT INTO ENVIRONNEMENT (ENV_CODE, ENV_LIBELLE, ENV_SRVCOMMUN, ENV_SRVDATA) VALUES ('" + code + "', 'Env " + code + "', '"
                + Path.Combine(racine, "commun") + "', '" + Path.Combine(racine, "data") + "')";
        }

        [Fact]
        public void CO1_environnements_de_production()
        {
            // Codes are inserted as "2" then "1", so the next assertion shows
            // RecupererEnvironnements returns them ordered by code, not in insertion order. The
            // paths /x and /y are never read here.
            ProxyCnx p = Connecter("bridato_test_co1", Environnement("2", "/x"), Environnement("1", "/y"));
            ProxyCompta compta = new ProxyCompta(p);
            Assert.Equal(new[] { "1", "2" }, compta.RecupererEnvironnements().Select(e => e.sCode).ToArray());
            Assert.Equal("Env 2", compta.RecupererEnvironnement("2").sLibelle);
            // absent : null et la cause, sans exception
            Assert.Null(compta.RecupererEnvironnement("9"));
            // An unknown code sets only the short message; errmsgComplet stays empty.
            Assert.Equal("Aucun environnement avec le code 9", compta.errmsg);
            Assert.Equal("", compta.errmsgComplet);
            p.Quit();
        }

        [Fact]
        public void CO2_production_comptable_d_un_environnement()
        {
            string racine = Production();
            ProxyCnx p = Connecter("bridato_test_co2", Environnement("1", racine));
            ProxyCompta compta = new ProxyCompta(p);
            // Each result is the first field of each line: SECURITES.txt under commun gives ADM
            // and SAI, and DOSSIERS.txt under data gives DOS1 and DOS2.
            Assert.Equal(new[] { "ADM", "SAI" }, compta.getSecurite("1"));
            Assert.Equal(new[] { "DOS1", "DOS2" }, compta.getDossier("1"));
            var clients = compta.getCompteClients("1", "CAB1", "DOS1");
            Assert.Equal(new[] { "411DUPONT", "411MARTIN" }, clients.Select(c => c.code).ToArray());
            Assert.Equal("Dupont SA", clients[0].libelle);
            Assert.Equal("411000", clients[0].codeCollectif);
            var collectif = Assert.Single(compta.getComptesCollectif("1", "CAB1", "DOS1"));
            Assert.Equal("Clients", collectif.libelle);
            // RecupererRepertoireProgramme takes the environment code as an int and returns the
            // ENV_SRVCOMMUN path stored by Environnement.
            Assert.Equal(Path.Combine(racine, "commun"), compta.RecupererRepertoireProgramme(1));
            Assert.Equal("", compta.errmsg);
            p.Quit();
        }

        [Fact]
        public void CO2_codes_refuses_et_production_non_conforme()
        {
            string racine = Production();
            ProxyCnx p = Connecter("bridato_test_co2b", Environnement("1", racine));
            ProxyCompta compta = new ProxyCompta(p);
            // The code is checked to be an integer before any lookup, so "12a" fails with a null
            // result and the type message.
            Assert.Null(compta.getSecurite("12a"));
            Assert.Equal("Un code environnement doit etre de type entier", compta.errmsg);
            // An empty dossier code is refused before the production tree is touched.
            Assert.Null(compta.getCompteClients("1", "CAB1", ""));
            Assert.Equal("Un code dossier est obligatoire", compta.errmsg);
            // environnement inconnu
            Assert.Null(compta.getSecurite("7"));
            Assert.Contains("Aucun environnement", compta.errmsgComplet);
            // dossier absent de la production, ou code qui sortirait du répertoire des données
            foreach (string cabinet in new[] { "CAB9", ".." })
            {
                // "CAB9" is a cabinet with no folder, and ".." would leave the data directory.
                // Both give null with the same non-conformity message.
                Assert.Null(compta.getCompteClients("1", cabinet, "DOS1"));
                Assert.Contains("code de production compta ne semble pas conforme", compta.errmsgComplet);
            }
            // A later successful call clears errmsgComplet, so a failure message does not carry
            // over to the next call.
            Assert.NotNull(compta.getDossier("1"));
            Assert.Equal("", compta.errmsgComplet);
            p.Quit();
        }

        // ---------- Abbyy ----------

        [Fact]
        public void AB1_initialisation_des_certificats()
        {
            ProxyCnx p = Connecter("bridato_test_ab1");
            ProxyAbbyy abbyy = new ProxyAbbyy(p);
            // Before initialisation the counter reads as -1, and errmsg says the certificates are
            // not initialised.
            Assert.Equal(-1, abbyy.LectureCompteur());
            Assert.Contains("pas initialisés", abbyy.errmsg);
            Assert.True(abbyy.InitialisationCertificats(), abbyy.errmsg);
            Assert.Equal("", abbyy.errmsg);
            // Right after initialisation both the current counter and the total start at 0.
            Assert.Equal(0, abbyy.LectureCompteur());
            Assert.Equal(0, abbyy.RecupererCompteurTotal());
            p.Quit();
        }

        [Fact]
        public void AB1_reinitialiser_garde_le_compteur()
        {
            ProxyCnx p = Connecter("bridato_test_ab1b");
            // The first initialisation leaves an ABBYY/COMPTEUR row in PARAMETRE; the UPDATE below
            // depends on that row existing.
            Assert.True(new ProxyAbbyy(p).InitialisationCertificats());
            p.Quit();
            // pages déjà comptées
            Serveur.Executer("bridato_test_ab1b", "UPDATE PARAMETRE SET PAR_VAL = '40' WHERE PAR_SECTION = 'ABBYY' AND PAR_ENTREE = 'COMPTEUR'");
            p = new ProxyCnx();
            Assert.True(p.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, "bridato_test_ab1b"));
            ProxyAbbyy abbyy = new ProxyAbbyy(p);
            // Initialising again keeps the existing 40 instead of resetting it to 0.
            Assert.True(abbyy.InitialisationCertificats());
            Assert.Equal(40, abbyy.LectureCompteur());
            p.Quit();
        }

        [Fact]
        public void AB2_avancer_le_compteur_reste_sous_la_limite_de_licence()
        {
            ProxyCnx p = Connecter("bridato_test_ab2");
            ProxyAbbyy abbyy = new ProxyAbbyy(p);
            // avant l'initialisation : rien à avancer
            Assert.Equal(-1, abbyy.IncrementerCompteur(1));
            Assert.True(abbyy.InitialisationCertificats());
            // base en évaluation, sans option Abbyy+ : plafond 0, toute page est refusée et rien n'est compté
            Assert.Equal(-1, abbyy.IncrementerCompteur(5));
            Assert.Contains("Limite de pages OCR atteinte", abbyy.errmsg);
            // Zero pages is refused as not positive, also with -1.
            Assert.Equal(-1, abbyy.IncrementerCompteur(0));
            Assert.Contains("positif", abbyy.errmsg);
            Assert.Equal(0, abbyy.LectureCompteur());
            Assert.Equal(0, abbyy.RecupererCompteurTotal());
            p.Quit();
        }

        [Fact]
        public void AB3_limites_de_la_licence()
        {
            ProxyCnx p = Connecter("bridato_test_ab3");
            ProxyAbbyy abbyy = new ProxyAbbyy(p);
            // sans option Abbyy+ dans la licence, aucun plafond n'est accordé
            Assert.Equal(0, abbyy.RecupererLimiteCompteur());
            Assert.Equal(0, abbyy.RecupererLimiteCompteurAbbyy11());
            Assert.Equal(0, abbyy.RecupererLimiteCompteurAbbyy12());
            Assert.Equal("", abbyy.errmsg);
            p.Quit();
        }

        // ---------- Espace client ----------

        private static int PortLibre()
        {
            // Binding to port 0 lets the system pick a free loopback port. The listener is stopped
            // straight away so the service can bind that port.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        private static JObject Installation(ServeurEspaceClient service)
        {
            using (HttpClient http = new HttpClient())
            {
                // Lists the installation ids, requires exactly one, then fetches that
                // installation's JSON using the URL-escaped id. Zero or several installations fail
                // the test.
                string ids = http.GetStringAsync(service.Url + "installations").Result;
                string id = Assert.Single(JArray.Parse(ids)).ToString();
                return JObject.Parse(http.GetStringAsync(service.Url + "installations/" + Uri.EscapeDataString(id)).Result);
            }
        }

        [Fact]
        public void EC1_mise_a_jour_des_donnees_d_installation()
        {
            // Disposing the service at the end of the using block stops it even when an assertion
            // fails.
            using (ServeurEspaceClient service = new ServeurEspaceClient(PortLibre()))
            {
                // ESPACE_CLIENT/URL points the proxy at the local service. INSTALL/NUMERO_CLIENT
                // is expected back as numeroClient.
                ProxyCnx p = Connecter("bridato_test_ec1",
                    "INSERT INTO PARAMETRE (PAR_SECTION, PAR_ENTREE, PAR_VAL) VALUES ('ESPACE_CLIENT', 'URL', '" + service.Url + "'), ('INSTALL', 'NUMERO_CLIENT', 'C42')");
                // The pushed installation carries the database name as baseDonnees and the licence
                // rubriques, LICENCE_NB_CONNEXIONS among them.
                new ProxyEspaceClient(p).miseaJourEspaceClient();
                JObject inst = Installation(service);
                Assert.Equal("bridato_test_ec1", (string)inst["baseDonnees"]);
                Assert.Equal("C42", (string)inst["numeroClient"]);
                Assert.NotNull(inst["rubriques"]["LICENCE_NB_CONNEXIONS"]);
                // les certificats Abbyy, avec mise à jour de l'espace client, y arrivent aussi
                Assert.True(new ProxyAbbyy(p).InitialisationCertificatsAvecMajEspaceClient());
                Assert.Equal("0", (string)Installation(service)["rubriques"]["ABBYY_COMPTEUR"]);
                p.Quit();
            }
        }

        [Fact]
        public void EC2_envoi_de_donnees_cle_valeur()
        {
            using (ServeurEspaceClient service = new ServeurEspaceClient(PortLibre()))
            {
                ProxyCnx p = Connecter("bridato_test_ec2",
                    "INSERT INTO PARAMETRE (PAR_SECTION, PAR_ENTREE, PAR_VAL) VALUES ('ESPACE_CLIENT', 'URL', '" + service.Url + "')");
                ProxyEspaceClient espace = new ProxyEspaceClient(p);
                // Two sends: the second only re-adds VERSION. The final rubriques show VERSION
                // replaced by 5.3 while POSTES from the first send is still 3.
                espace.AjouterDonnee("VERSION", "5.2");
                espace.AjouterDonnee("POSTES", "3");
                espace.EnvoyerDonnees();
                espace.AjouterDonnee("VERSION", "5.3");
                espace.EnvoyerDonnees();
                JObject rubriques = (JObject)Installation(service)["rubriques"];
                Assert.Equal("5.3", (string)rubriques["VERSION"]);
                Assert.Equal("3", (string)rubriques["POSTES"]);
                p.Quit();
            }
        }

        [Fact]
        public void EC1_sans_adresse_d_espace_client_la_mise_a_jour_echoue()
        {
            ProxyCnx p = Connecter("bridato_test_ec1b");
            // With no ESPACE_CLIENT/URL row, miseaJourEspaceClient throws an exception whose
            // message names the parameter. The Abbyy variant instead returns false and puts the
            // same name in errmsg.
            Exception e = Assert.ThrowsAny<Exception>(() => new ProxyEspaceClient(p).miseaJourEspaceClient());
            Assert.Contains("ESPACE_CLIENT/URL", e.Message);
            ProxyAbbyy abbyy = new ProxyAbbyy(p);
            Assert.False(abbyy.InitialisationCertificatsAvecMajEspaceClient());
            Assert.Contains("ESPACE_CLIENT/URL", abbyy.errmsg);
            p.Quit();
        }

        // ---------- Télédéclaration ----------

        private static ProxyCnx ConnecterTeledeclaration(string nom)
        {
            // Address 7 is the dossier and carries the SIRET that net-entreprises accounts take.
            // Company CAB is the cabinet.
            return Connecter(nom, "INSERT INTO ADRESSE (ADR_ID, ADR_CODE, ADR_NOM, ADR_SIRET) VALUES (7, 'DUPONT', 'Dupont SARL', '12345678900011')",
                "INSERT INTO SOCIETE (SOC_CODE, SOC_NOM) VALUES ('CAB', 'Cabinet')");
        }

        [Fact]
        public void T1_T2_compte_jedeclare_du_dossier_et_du_cabinet()
        {
            ProxyCnx p = ConnecterTeledeclaration("bridato_test_t1");
            ProxyBRIDATOTeledeclaration tele = new ProxyBRIDATOTeledeclaration(p);
            // RecupererCompteDossier returns an object even with no accounts; only its JeDeclare
            // part is null.
            Assert.Null(tele.RecupererCompteDossier(7).JeDeclare);
            Assert.True(tele.AjouterCompteJeDeclareDossier(7, "dupont", "Secret1"), tele.errmsg);
            Assert.True(tele.AjouterCompteJeDeclareDossier(7, "dupont2", "Secret2"));
            Assert.True(tele.AjouterCompteJeDeclareCabinet("CAB", "cabinet", "Cab1"));
            // After two additions for dossier 7 only the second account is returned, so one
            // dossier holds one JeDeclare account.
            var compte = tele.RecupererCompteDossier(7).JeDeclare;
            // un compte par dossier : le dernier remplace le précédent
            Assert.Equal("dupont2", compte.Login);
            Assert.Equal("Secret2", compte.MotDePasse);
            Assert.Equal("cabinet", tele.RecupererCompteCabinet("CAB").JeDeclare.Login);
            p.Quit();
            // le mot de passe n'est pas stocké en clair
            Serveur.Executer("bridato_test_t1", "DELETE FROM LIAISON_EXTERNE WHERE LEXT_VALEUR_EXT LIKE '%Secret2%'");
            p = new ProxyCnx();
            Assert.True(p.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, "bridato_test_t1"));
            Assert.Equal("dupont2", new ProxyBRIDATOTeledeclaration(p).RecupererCompteDossier(7).JeDeclare.Login);
            p.Quit();
            // allocated without a connection, then connected, as the host does with ProxyCnx
            ProxyBRIDATOTeledeclaration seul = new ProxyBRIDATOTeledeclaration();
            Assert.True(seul.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, "bridato_test_t1"));
            Assert.Equal("dupont2", seul.RecupererCompteDossier(7).JeDeclare.Login);
            seul.Quit();
        }

        [Fact]
        public void T3_compte_net_entreprises_et_ses_regles()
        {
            ProxyCnx p = ConnecterTeledeclaration("bridato_test_t3");
            ProxyBRIDATOTeledeclaration tele = new ProxyBRIDATOTeledeclaration(p);
            // The regime is passed as an int cast from BRIDATOEnumRegimeNetEntreprise. The final
            // true comes back as ServeurDeTest.
            Assert.True(tele.AjouterCompteNetEntrepriseDossier(7, "Dupont", "Jean", "Abcdefg8", (int)BRIDATO.DiaClient.Metier.BRIDATOEnumRegimeNetEntreprise.Agricole, true));
            var compte = tele.RecupererCompteDossier(7).NetEntreprise;
            // The SIRET is not an argument; it comes from ADR_SIRET of address 7.
            Assert.Equal("12345678900011", compte.Siret);
            Assert.Equal("Jean", compte.Prenom);
            Assert.Equal("Abcdefg8", compte.MotDePasse);
            Assert.Equal(BRIDATO.DiaClient.Metier.BRIDATOEnumRegimeNetEntreprise.Agricole, compte.Regime);
            Assert.True(compte.ServeurDeTest);
            // champs manquants et régime inconnu : tous signalés, rien n'est lu en base
            Assert.False(tele.AjouterCompteNetEntrepriseCabinet("CAB", "", "", "x", 99));
            Assert.Equal(3, tele.errmsg.Split('\n').Length);
            // An unknown cabinet code is returned in the error text.
            Assert.False(tele.AjouterCompteNetEntrepriseCabinet("NUL", "N", "P", "Abcdefg8", 1));
            Assert.Contains("NUL", tele.errmsg);
            // mot de passe sans chiffre : refusé par la règle net-entreprises
            Assert.ThrowsAny<Exception>(() => tele.AjouterCompteNetEntrepriseCabinet("CAB", "N", "P", "Abcdefgh", 1));
            Assert.Null(tele.RecupererCompteCabinet("CAB").NetEntreprise);
            p.Quit();
        }

        [Fact]
        public void T4_suppression_des_comptes()
        {
            ProxyCnx p = ConnecterTeledeclaration("bridato_test_t4");
            ProxyBRIDATOTeledeclaration tele = new ProxyBRIDATOTeledeclaration(p);
            Assert.True(tele.AjouterCompteJeDeclareDossier(7, "dupont", "Secret1"));
            Assert.True(tele.AjouterCompteNetEntrepriseDossier(7, "Dupont", "Jean", "Abcdefg8", 1));
            Assert.True(tele.AjouterCompteJeDeclareCabinet("CAB", "cabinet", "Cab1"));
            // Removing the JeDeclare account leaves the net-entreprises account of the same
            // dossier in place.
            Assert.True(tele.SupprimerCompteJeDeclareDossier(7));
            var comptes = tele.RecupererCompteDossier(7);
            Assert.Null(comptes.JeDeclare);
            Assert.NotNull(comptes.NetEntreprise);
            // plus rien à supprimer
            Assert.False(tele.SupprimerCompteJeDeclareDossier(7));
            Assert.True(tele.SupprimerCompteNetEntrepriseDossier(7));
            // Dossier deletions leave the cabinet account untouched.
            Assert.NotNull(tele.RecupererCompteCabinet("CAB").JeDeclare);
            // An unknown dossier id returns false, and the id appears in errmsg.
            Assert.False(tele.SupprimerCompteJeDeclareDossier(99));
            Assert.Contains("99", tele.errmsg);
            p.Quit();
        }

        // ---------- Cecurity ----------

        private static ProxyCnx ConnecterCecurity(string nom, ServeurCecurity service)
        {
            // Creates the "cab"/"pw" account on the service by POSTing to comptes before the
            // database is seeded. The response must be a success status.
            using (HttpClient http = new HttpClient())
                Assert.True(http.PostAsync(service.Url + "comptes", new StringContent("{\"compte\":\"cab\",\"motDePasse\":\"pw\"}")).Result.IsSuccessStatusCode);
            // Two cabinets, CAB and AUTRE. Address 7 belongs to CAB, and CECURITY/URL points to
            // the local service.
            return Connecter(nom, "INSERT INTO SOCIETE (SOC_CODE, SOC_NOM) VALUES ('CAB', 'Cabinet'), ('AUTRE', 'Autre')",
                "INSERT INTO ADRESSE (ADR_ID, ADR_CODE, ADR_NOM, SOC_CODE) VALUES (7, 'DUPONT', 'Dupont SARL', 'CAB')",
                "INSERT INTO PARAMETRE (PAR_SECTION, PAR_ENTREE, PAR_VAL) VALUES ('CECURITY', 'URL', '" + service.Url + "')");
        }

        [Fact]
        public void CE1_compte_d_archivage_du_cabinet()
        {
            using (ServeurCecurity service = new ServeurCecurity(PortLibre()))
            {
                ProxyCnx p = ConnecterCecurity("bridato_test_ce1", service);
                ProxyCecurity cecurity = new ProxyCecurity(p);
                Assert.True(cecurity.enregistreCompteCecurity("cab", "pw", "CAB"), cecurity.errmsg);
                Assert.True(cecurity.isCompteCecurityAccessible("CAB"), cecurity.errmsg);
                // mauvais mot de passe : le service refuse
                Assert.True(cecurity.enregistreCompteCecurity("cab", "faux", "AUTRE"));
                Assert.False(cecurity.isCompteCecurityAccessible("AUTRE"));
                Assert.Contains("refuse", cecurity.errmsg);
                // An empty password is rejected before anything is stored.
                Assert.False(cecurity.enregistreCompteCecurity("cab", "", "CAB"));
                Assert.Equal("un mot de passe est obligatoire", cecurity.errmsg);
                // An unknown cabinet code is reported as no cabinet.
                Assert.False(cecurity.isCompteCecurityAccessible("NUL"));
                Assert.Contains("aucun cabinet", cecurity.errmsg);
                // After deletion the check reports no account, and a second delete returns false.
                Assert.True(cecurity.supprimeCompteCecurity("CAB"));
                Assert.False(cecurity.isCompteCecurityAccessible("CAB"));
                Assert.Contains("pas de compte Cecurity", cecurity.errmsg);
                Assert.False(cecurity.supprimeCompteCecurity("CAB"));
                p.Quit();
            }
        }

        [Fact]
        public void CE2_file_d_attente_sans_stockage_ged()
        {
            using (ServeurCecurity service = new ServeurCecurity(PortLibre()))
            {
                ProxyCnx p = ConnecterCecurity("bridato_test_ce2", service);
                ProxyCecurity cecurity = new ProxyCecurity(p);
                // Queuing a document needs a current address, set later through SetAdrId.
                Assert.False(cecurity.ajouteDocumentCecurity(1));
                Assert.Equal("Aucune adresse en cours", cecurity.errmsg);
                p.SetAdrId(7);
                // With address 7 set, an id that matches no document is refused.
                Assert.False(cecurity.ajouteDocumentCecurity(123));
                Assert.Equal("Le daaid ne correspond à aucun document", cecurity.errmsg);
                // rien en file : erreur, pas d'envoi
                Assert.Null(cecurity.archiverDocuments());
                Assert.Contains("Aucun document à archiver", cecurity.errmsgComplet);
                p.Quit();
            }
        }

        [Fact]
        public void CE2_CE3_archiver_puis_telecharger_l_archive()
        {
            using (ServeurCecurity service = new ServeurCecurity(PortLibre()))
            {
                ProxyCnx p = ConnecterCecurity("bridato_test_ce3", service);
                ProxyCecurity cecurity = new ProxyCecurity(p);
                Assert.True(cecurity.enregistreCompteCecurity("cab", "pw", "CAB"));
                p.SetAdrId(7);
                string fichier = Path.GetTempFileName();
                File.WriteAllText(fichier, "Bilan 2024");
                // l'envoi d'une file de documents (la file se remplit depuis la GED, qui viendra plus tard)
                var retours = new BRIDATOMetierCecurity(p.Cnx).ArchiveDocuments(new List<BRIDATOMetierCecurity.BRIDATODocCecurity>
                {
                    new BRIDATOMetierCecurity.BRIDATODocCecurity("bilan.txt", new FileInfo(fichier), 55, 1),
                    new BRIDATOMetierCecurity.BRIDATODocCecurity("absent.txt", new FileInfo(fichier + ".x"), 56, 1)
                });
                Assert.True(retours[0].bArchive, retours[0].message);
                Assert.False(retours[1].bArchive);
                // recupereDocument returns a file path: with 0 a copy of the archived content,
                // with 1 an attestation that contains the document's empreinte.
                string copie = cecurity.recupereDocument(retours[0].idCecurity, 0);
                Assert.Equal("Bilan 2024", File.ReadAllText(copie));
                string attestation = File.ReadAllText(cecurity.recupereDocument(retours[0].idCecurity, 1));
                Assert.Contains(retours[0].empreinte, attestation);
                // identifiant inconnu
                Assert.Equal("", cecurity.recupereDocument("inconnu", 0));
                Assert.Contains("archive inconnue", cecurity.errmsgComplet);
                p.Quit();
            }
        }

        [Fact]
        public void CE2_document_de_la_ged_mis_en_file_puis_archive()
        {
            using (ServeurCecurity service = new ServeurCecurity(PortLibre()))
            {
                ProxyCnx p = ConnecterCecurity("bridato_test_ce2ged", service);
                // Adds a genre for address 7 and a GED node with id 1 and parent 0, which the
                // document below is filed under.
                Serveur.Executer("bridato_test_ce2ged", "INSERT INTO GENRE (GENRE_CODE, GENRE_LIBELLE) VALUES ('CLI', 'Client')", "UPDATE ADRESSE SET GENRE_CODE='CLI' WHERE ADR_ID=7",
                    "INSERT INTO ARBOGED (ARBOGED_ID, ARBOGED_ID_PARENT, ADR_ID, ARBOGED_LIBELLE) VALUES (1, 0, 0, 'Comptabilité')");
                ProxyCecurity cecurity = new ProxyCecurity(p);
                Assert.True(cecurity.enregistreCompteCecurity("cab", "pw", "CAB"));
                p.SetAdrId(7);
                // un document ajouté à la GED du dossier (blob crypté dans docblob_7)
                BRIDATOEnrDoc_arbo_adr daa = new BRIDATOEnrDoc_arbo_adr { idAdr = 7, idArboged = 1, oDocument = new BRIDATOEnrDocument { sNom = "bilan", sType = "txt" } };
                // AjouterDocument stores the stream's bytes and fills daa.idId, which is the id
                // then queued for archiving.
                new BRIDATOTableDoc_arbo_adr(p.Cnx).AjouterDocument(daa, new MemoryStream(System.Text.Encoding.UTF8.GetBytes("Bilan GED")));

                Assert.True(cecurity.ajouteDocumentCecurity(daa.idId), cecurity.errmsg + " " + cecurity.errmsgComplet);
                // archiverDocuments sends the queue built from the GED; with one queued document
                // there is exactly one result.
                var retours = cecurity.archiverDocuments();
                Assert.True(retours.Single().bArchive, retours.Single().message);
                Assert.Equal("Bilan GED", File.ReadAllText(cecurity.recupereDocument(retours.Single().idCecurity, 0)));
                p.Quit();
            }
        }

        [Fact]
        public void CE4_derniere_erreur()
        {
            using (ServeurCecurity service = new ServeurCecurity(PortLibre()))
            {
                ProxyCnx p = ConnecterCecurity("bridato_test_ce4", service);
                ProxyCecurity cecurity = new ProxyCecurity(p);
                // The last error starts empty, is set by a failed check and is cleared again by a
                // successful one.
                Assert.Equal("", cecurity.getDerniereErreur());
                Assert.False(cecurity.isCompteCecurityAccessible("CAB"));
                Assert.Contains("pas de compte Cecurity", cecurity.getDerniereErreur());
                Assert.True(cecurity.enregistreCompteCecurity("cab", "pw", "CAB"));
                Assert.True(cecurity.isCompteCecurityAccessible("CAB"));
                Assert.Equal("", cecurity.getDerniereErreur());
                p.Quit();
            }
        }
    }
}
