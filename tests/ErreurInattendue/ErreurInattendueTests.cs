/*
 * Sends unexpected-error reports through ProxyErreurInattendue to the static BRIDATOErrorServer on
 * the loopback interface and checks what its service receives. xUnit builds a new instance for
 * each test. The constructor picks a free port, sets it on the server, builds the matching URL and
 * subscribes Recu to the service event, which collects each received text in _messages. Dispose
 * undoes both, so the next test starts from a stopped server with no leftover handler. Each test
 * starts the server itself, builds a report, adds files, sends it and then inspects the collected
 * messages.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using BRIDATO.Util;
using BRIDATO.Util.Chargement;
using ProxyWdl;
using TelreRa;
using Xunit;

namespace BRIDATO.Tests.ErreurInattendue
{
    /// <summary>
    /// Rapports d'erreur inattendue de ProxyErreurInattendue jusqu'au service d'erreurs de TelreRa, sur 127.0.0.1
    /// </summary>
    public class ErreurInattendueTests : IDisposable
    {
        /// <summary>
        /// Every text raised by the service while this instance is subscribed; Recu takes a lock on
        /// it before adding.
        /// </summary>
        private readonly List<string> _messages = new List<string>();
        private readonly string _adresse;

        public ErreurInattendueTests()
        {
            // The port must be set before any test calls Start, and _adresse reuses the same value
            // so the proxy reaches this server.
            BRIDATOErrorServer.Port = PortLibre();
            _adresse = "http://127.0.0.1:" + BRIDATOErrorServer.Port + "/";
            // The service is static and outlives this instance; without the matching removal in
            // Dispose, it would keep calling Recu on finished test instances.
            BRIDATOErrorServer.service.NouveauMessageDispo += Recu;
        }

        public void Dispose()
        {
            BRIDATOErrorServer.service.NouveauMessageDispo -= Recu;
            // Runs after every test, including those that leave the server running, so the next
            // test's Start begins from a stopped server.
            BRIDATOErrorServer.Stop();
        }

        private void Recu(string message)
        {
            lock (_messages)
                _messages.Add(message);
        }

        /// <summary>
        /// Binding to port 0 lets the system choose a free port; the listener is stopped right away
        /// so the error server can bind the same number.
        /// </summary>
        private static int PortLibre()
        {
            TcpListener ecoute = new TcpListener(IPAddress.Loopback, 0);
            ecoute.Start();
            int port = ((IPEndPoint)ecoute.LocalEndpoint).Port;
            ecoute.Stop();
            return port;
        }

        /// <summary>Le rapport tel que WX le construit</summary>
        private const string Rapport = "{\"Application\":\"DiaClient\",\"Version\":\"24.1\",\"Message\":\"Division par zéro\",\"Pile\":[\"FEN_Dossier\",\"btn_Valider\"]}";

        [Fact]
        public void Rapport_avec_deux_fichiers_arrive_au_serveur_en_un_message()
        {
            // Start comes after the constructor has set the port, so the server listens where
            // _adresse points.
            BRIDATOErrorServer.Start();
            ProxyErreurInattendue proxy = new ProxyErreurInattendue(_adresse);
            proxy.CreerErreurInattendue(Rapport);
            proxy.AjouterFichierErreurInattendue((int)BRIDATOModelFichier.TypesFichiers.Texte, "erreur.txt", "Erreur 1234 à la ligne 12");
            proxy.AjouterFichierErreurInattendue((int)BRIDATOModelFichier.TypesFichiers.Json, "contexte.json", "{\"dossier\":\"DUPONT\"}");
            proxy.EnvoyerErreurInattendue();

            // Le message est levé avant la réponse du serveur : il est là au retour de l'envoi
            string message = Assert.Single(_messages);
            // The report's JSON fields come out as "Key : value" lines, while the Pile array is
            // kept as raw JSON text.
            Assert.Contains("Message : Division par zéro", message);
            Assert.Contains("Application : DiaClient", message);
            Assert.Contains("[\"FEN_Dossier\",\"btn_Valider\"]", message);
            // Each attached file appears as "--- name (Type)", a newline, then its content, with
            // the type written by its enum name.
            Assert.Contains("--- erreur.txt (Texte)\nErreur 1234 à la ligne 12", message);
            Assert.Contains("--- contexte.json (Json)\n{\"dossier\":\"DUPONT\"}", message);
        }

        [Fact]
        public void Serveur_arrete_l_envoi_est_avale_puis_repart()
        {
            BRIDATOErrorServer.Start();
            // Stopping right after starting leaves nothing listening on the port, so any send to
            // it fails.
            BRIDATOErrorServer.Stop();
            ProxyErreurInattendue proxy = new ProxyErreurInattendue(_adresse);
            proxy.CreerErreurInattendue(Rapport);

            // L'échec remonte de BRIDATOErreurInattendue ; le proxy le tait
            Assert.ThrowsAny<Exception>(() => new BRIDATOErreurInattendue(_adresse).EnvoyerErreurInattendue(new BRIDATOModelErreurInattendue()));
            // The same failure passes through the proxy without an exception, and no message
            // arrives.
            proxy.EnvoyerErreurInattendue();
            Assert.Empty(_messages);

            BRIDATOErrorServer.Start();
            // The report built before the failure is still held by the proxy and goes out whole
            // once the server listens again.
            proxy.EnvoyerErreurInattendue();
            Assert.Single(_messages);
        }

        [Fact]
        public void Type_de_fichier_hors_enum_refuse_le_rapport_part_sans_lui()
        {
            // Casting 99 to the enum gives a value with no named member, which CreerFichierErreur
            // rejects with BRIDATOException.
            Assert.Throws<BRIDATOException>(() => new BRIDATOErreurInattendue(_adresse).CreerFichierErreur((BRIDATOModelFichier.TypesFichiers)99, "inconnu.bin", "x"));

            BRIDATOErrorServer.Start();
            ProxyErreurInattendue proxy = new ProxyErreurInattendue(_adresse);
            proxy.CreerErreurInattendue(Rapport);
            // Through the proxy the same rejection does not stop the report: that file is dropped
            // and the next file is still added.
            proxy.AjouterFichierErreurInattendue(99, "inconnu.bin", "contenu inconnu");
            proxy.AjouterFichierErreurInattendue((int)BRIDATOModelFichier.TypesFichiers.Texte, "erreur.txt", "Erreur 1234");
            proxy.EnvoyerErreurInattendue();

            string message = Assert.Single(_messages);
            Assert.Contains("--- erreur.txt (Texte)", message);
            Assert.DoesNotContain("inconnu", message);
        }
    }
}
