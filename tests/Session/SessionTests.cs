/*
 * Tests session handling in the ProxyWdl layer against fresh client databases. It covers
 * connecting, the current collaborator and folder, SQL tracing, connections shared between
 * proxies, failure messages, system connections and licence checks. ProxyCnx holds a connection
 * that other proxies such as ProxyAdresse borrow, and traces are collected through the evetrace
 * event. ProxyBaseDeTest wraps ProxyBase's connect methods so the older base class can be driven
 * the same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIDATO.Util;
using ProxyWdl;
using Xunit;

namespace BRIDATO.Tests.Session
{
    /// <summary>
    /// Un proxy métier de test, pour les jobs de ProxyMetier (connexion partagée)
    /// </summary>
    public class ProxyBaseDeTest : ProxyBase
    {
        /// <summary>
        /// Exposes ProxyBase's Connect and ConnectSystem under public names so the tests can open
        /// the older base class.
        /// </summary>
        public bool Ouvrir(string user, string pass, string serveur, string sBase) { return Connect(user, pass, serveur, sBase); }
        public bool OuvrirSysteme(string user, string pass, string serveur, string sBase) { return ConnectSystem(user, pass, serveur, sBase); }
    }

    public class SessionTests
    {
        /// <summary>
        /// Encrypts the date joursAvant days back as yyyyMMdd; the tests store it in
        /// LICENCE/DATEINSTALL_CRYPTE to set the installation date.
        /// </summary>
        private static string DateCryptee(int joursAvant)
        {
            return BRIDATOCryptographie.BRIDATOCrypte(DateTime.Now.AddDays(-joursAvant).ToString("yyyyMMdd"));
        }

        [Fact]
        public void C1_C2_C3_connexion_dossier_courant_trace_SQL_et_deconnexion()
        {
            string nom = Serveur.NouvelleBaseClient("bridato_test_session");
            Serveur.Executer(nom, "INSERT INTO ADRESSE (ADR_ID, ADR_CODE, ADR_NOM) VALUES (7, 'DUPONT', 'Dupont SARL')",
                "INSERT INTO COLLAB (COL_CODE, COL_NOM) VALUES ('ADMIN', 'Administrateur')");
            ProxyCnx p = new ProxyCnx();
            List<string> traces = new List<string>();
            // Every trace line is collected, so the test can look for the licence information and
            // the SQL traces.
            p.evetrace += traces.Add;

            // The failure message is handed to Assert, so a failed connect shows its reason.
            Assert.True(p.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, nom), p.errDernierMessageErreur);
            Assert.True(p.isConnecte());
            // root est le collaborateur ADMIN ; la licence ouvre la période d'évaluation
            Assert.Equal("ADMIN", p.Cnx.collabEnCours.sCode);
            // With no licence row in the new base, the connection writes an installation date
            // parameter and traces it as Information.
            Assert.NotEmpty(p.Cnx.parametres.getParam("LICENCE", "DATEINSTALL_CRYPTE"));
            Assert.Contains(traces, t => t.StartsWith("ProxyWDL - Metier : Information") && t.Contains("DATEINSTALL_CRYPTE"));

            // Log(true) turns on SQL tracing, which is why SetAdrId's ADRESSE query appears in the
            // traces.
            p.Log(true);
            p.SetAdrId(7);
            Assert.Equal("DUPONT", p.Cnx.adresseEnCours.sCode);
            Assert.Contains(traces, t => t.Contains("Metier : SQL") && t.Contains("FROM `ADRESSE`"));
            // un dossier absent ne change pas le dossier courant
            p.SetAdrId(999);
            // SetAdrId(999) found no folder and kept 7 as iAdrIdEnCours.
            Assert.Equal(7, p.Cnx.iAdrIdEnCours);

            p.SupprimerConnexionsEnAttente();
            p.Quit();
            Assert.False(p.isConnecte());
        }

        [Fact]
        public void T1_connexion_partagee_par_un_proxy_metier()
        {
            string nom = Serveur.NouvelleBaseClient("bridato_test_partage");
            ProxyCnx p = new ProxyCnx();
            Assert.True(p.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, nom), p.errDernierMessageErreur);
            ProxyAdresse adresse = new ProxyAdresse(p);
            Assert.Contains(adresse.RecupererFormesJuridiques(), f => f.sCode == "SARL");
            // The ProxyCnx obtained from the borrower follows the same connection: it stays open
            // when the borrower quits and closes when p quits.
            ProxyCnx recuperee = adresse.RecupererCnx();
            // le proxy qui emprunte la connexion ne la ferme pas
            adresse.Quit();
            Assert.True(p.isConnecte());
            Assert.True(recuperee.isConnecte());
            p.Quit();
            Assert.False(recuperee.isConnecte());
            // Building a business proxy from a null ProxyCnx does not throw; it leaves this
            // message in errDernierMessageErreur.
            Assert.Equal("La connexion .Net n'a pas été allouée", new ProxyAdresse((ProxyCnx)null).errDernierMessageErreur);
        }

        [Fact]
        public void Connexion_en_echec_et_connexion_systeme()
        {
            string nom = Serveur.NouvelleBaseClient("bridato_test_echec");
            ProxyCnx p = new ProxyCnx();
            Assert.False(p.Connect(Serveur.User, "faux", Serveur.Hote, nom));
            // Failure messages end with the server error code in parentheses.
            Assert.EndsWith("(1045)", p.errDernierMessageErreur);
            Assert.False(p.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, "bridato_base_absente"));
            Assert.EndsWith("(1049)", p.errDernierMessageErreur);
            Assert.False(p.isConnecte());

            // A system connection succeeds on the same base, sets EstSysteme and loads no current
            // collaborator.
            Assert.True(p.ConnectSystem(Serveur.User, Serveur.Pass, Serveur.Hote, nom), p.errDernierMessageErreur);
            Assert.True(p.EstSysteme);
            Assert.Null(p.Cnx.collabEnCours);
            p.Quit();
        }

        [Fact]
        public void Licence_evaluation_terminee_et_cle_invalide_refusees()
        {
            string expiree = Serveur.NouvelleBaseClient("bridato_test_licence_expiree");
            // An installation date 60 days back is refused as an ended evaluation, while 40 days
            // back is accepted, so the evaluation limit lies between the two.
            Serveur.Executer(expiree, "INSERT INTO PARAMETRE (PAR_SECTION, PAR_ENTREE, COL_CODE, SOC_CODE, PAR_VAL) VALUES ('LICENCE', 'DATEINSTALL_CRYPTE', '', '', '" + DateCryptee(60) + "')");
            ProxyCnx p = new ProxyCnx();
            Assert.False(p.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, expiree));
            Assert.EndsWith("Version d'évaluation terminée", p.errDernierMessageErreur);
            Assert.False(p.isConnecte());

            // toujours en évaluation (40 jours) : la connexion passe
            string encours = Serveur.NouvelleBaseClient("bridato_test_licence_encours");
            Serveur.Executer(encours, "INSERT INTO PARAMETRE (PAR_SECTION, PAR_ENTREE, COL_CODE, SOC_CODE, PAR_VAL) VALUES ('LICENCE', 'DATEINSTALL_CRYPTE', '', '', '" + DateCryptee(40) + "')");
            Assert.True(p.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, encours), p.errDernierMessageErreur);
            p.Quit();

            string cle = Serveur.NouvelleBaseClient("bridato_test_licence_cle");
            // Stores a licence key together with a name and city, which the check rejects. A
            // second attempt fails again, so the refusal is not a one-off.
            Serveur.Executer(cle, "INSERT INTO PARAMETRE (PAR_SECTION, PAR_ENTREE, COL_CODE, SOC_CODE, PAR_VAL) VALUES ('LICENCE', 'LICENCE', '', '', '0123456789ABCDEF01'), ('LICENCE', 'NOM_LICENCE', '', '', 'CABINET'), ('LICENCE', 'VILLE_LICENCE', '', '', 'PARIS')");
            Assert.False(p.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, cle));
            Assert.EndsWith("La clé saisie est invalide", p.errDernierMessageErreur);
            Assert.False(p.Connect(Serveur.User, Serveur.Pass, Serveur.Hote, cle));
        }

        [Fact]
        public void B1_B2_ancienne_base_ProxyBase()
        {
            string nom = Serveur.NouvelleBaseClient("bridato_test_proxybase");
            Serveur.Executer(nom, "INSERT INTO ADRESSE (ADR_ID, ADR_CODE) VALUES (3, 'MARTIN')");
            // Drives the older ProxyBase the same way as ProxyCnx: connect, trace SQL, quit, fail
            // on a bad password, then connect as system.
            ProxyBaseDeTest b = new ProxyBaseDeTest();
            List<string> traces = new List<string>();
            b.evetrace += traces.Add;
            Assert.True(b.Ouvrir(Serveur.User, Serveur.Pass, Serveur.Hote, nom), b.errDernierMessageErreur);
            b.Log(true);
            b.SetAdrId(3);
            Assert.Contains(traces, t => t.StartsWith("ProxyWDL - Metier : SQL"));
            Assert.True(b.isConnecte());
            b.Quit();
            Assert.False(b.isConnecte());
            // After Quit the same instance can try again: the wrong password fails, and the system
            // connection then succeeds.
            Assert.False(b.Ouvrir(Serveur.User, "faux", Serveur.Hote, nom));
            Assert.True(b.OuvrirSysteme(Serveur.User, Serveur.Pass, Serveur.Hote, nom), b.errDernierMessageErreur);
            b.Dispose();
        }
    }
}
