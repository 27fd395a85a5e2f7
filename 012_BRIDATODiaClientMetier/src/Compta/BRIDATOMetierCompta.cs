using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Production comptable d'un environnement (ENVIRONNEMENT), lue là où le logiciel de production la dépose :
    /// - ENV_SRVCOMMUN : répertoire programme (commun) de la production ; il porte SECURITES.txt (code;libellé) ;
    /// - ENV_SRVDATA : répertoire des données ; il porte DOSSIERS.txt (code;libellé) et, par cabinet et dossier,
    ///   &lt;cabinet&gt;\&lt;dossier&gt;\CLIENTS.txt (code;libellé;collectif rattaché) et COLLECTIFS.txt (code;libellé).
    /// Fichiers texte UTF-8, une ligne par élément, séparateur « ; ». Un fichier ou un répertoire absent lève
    /// FileNotFoundException (code de production non conforme). stubs/ProductionCompta tient ces fichiers.
    /// </summary>
    public class BRIDATOMetierCompta
    {
        public const string FichierSecurites = "SECURITES.txt";
        public const string FichierDossiers = "DOSSIERS.txt";
        public const string FichierClients = "CLIENTS.txt";
        public const string FichierCollectifs = "COLLECTIFS.txt";

        private readonly BRIDATOEnrEnvironnement environnement;

        /// <summary>
        /// Exception si la connexion est absente ou si l'environnement du code n'existe pas.
        /// </summary>
        public BRIDATOMetierCompta(int codeEnvironnement, BRIDATOBddDiaClientCnx cnx)
        {
            if (cnx == null)
                throw new BRIDATOException("La connexion n'est pas ouverte");
            environnement = new BRIDATOMetierProduction(cnx).recupereEnvironnement(codeEnvironnement.ToString())
                ?? throw new BRIDATOException("Aucun environnement avec le code " + codeEnvironnement);
        }

        public IEnumerable<SecuriteCompta> GetSecurites()
        {
            return Lire(Path.Combine(RepertoireCommun(), FichierSecurites))
                .Select(c => new SecuriteCompta { Code = c[0], Libelle = Champ(c, 1) }).ToList();
        }

        public IEnumerable<DossierCompta> GetDossiersCompta()
        {
            return Lire(Path.Combine(RepertoireDonnees(), FichierDossiers))
                .Select(c => new DossierCompta { Code = c[0], Libelle = Champ(c, 1) }).ToList();
        }

        public IEnumerable<CompteClient> GetComptesClients(string codeCabinet, string codeDossier)
        {
            return Lire(Path.Combine(RepertoireDossier(codeCabinet, codeDossier), FichierClients))
                .Select(c => new CompteClient { Code = c[0], Libelle = Champ(c, 1), CodeCollectifRattache = Champ(c, 2) }).ToList();
        }

        public IEnumerable<CompteClientCollectif> GetComptesClientsCollectifs(string codeCabinet, string codeDossier)
        {
            return Lire(Path.Combine(RepertoireDossier(codeCabinet, codeDossier), FichierCollectifs))
                .Select(c => new CompteClientCollectif { Code = c[0], Libelle = Champ(c, 1) }).ToList();
        }

        /// <summary>
        /// Le répertoire programme (ENV_SRVCOMMUN) ; exception s'il n'est pas renseigné.
        /// </summary>
        public string ObtenirRepertoireProgramme()
        {
            return RepertoireCommun();
        }

        private string RepertoireCommun()
        {
            if (string.IsNullOrWhiteSpace(environnement.sSrvcommun))
                throw new BRIDATOException("L'environnement " + environnement.sCode + " n'a pas de répertoire programme");
            return environnement.sSrvcommun;
        }

        private string RepertoireDonnees()
        {
            if (string.IsNullOrWhiteSpace(environnement.sSrvdata))
                throw new BRIDATOException("L'environnement " + environnement.sCode + " n'a pas de répertoire de données");
            return environnement.sSrvdata;
        }

        /// <summary>
        /// Un code cabinet ou dossier est un nom de répertoire simple : ni séparateur, ni « .. ».
        /// </summary>
        private string RepertoireDossier(string codeCabinet, string codeDossier)
        {
            foreach (string code in new[] { codeCabinet, codeDossier })
            {
                if (string.IsNullOrWhiteSpace(code) || code.IndexOfAny(new[] { '/', '\\', ':' }) >= 0 || code.Contains(".."))
                    throw new FileNotFoundException("Code de production invalide : " + code);
            }
            return Path.Combine(RepertoireDonnees(), codeCabinet, codeDossier);
        }

        private static IEnumerable<string[]> Lire(string fichier)
        {
            if (!File.Exists(fichier))
                throw new FileNotFoundException("Fichier de production introuvable : " + fichier, fichier);
            return File.ReadAllLines(fichier, Encoding.UTF8)
                .Where(l => l.Trim().Length > 0)
                .Select(l => l.Split(';').Select(x => x.Trim()).ToArray())
                .ToList();
        }

        private static string Champ(string[] champs, int i)
        {
            return champs.Length > i ? champs[i] : "";
        }
    }

    public class SecuriteCompta
    {
        public string Code { get; set; }
        public string Libelle { get; set; }
    }

    public class DossierCompta
    {
        public string Code { get; set; }
        public string Libelle { get; set; }
    }

    public class CompteClient
    {
        public string Code { get; set; }
        public string Libelle { get; set; }
        public string CodeCollectifRattache { get; set; }
    }

    public class CompteClientCollectif
    {
        public string Code { get; set; }
        public string Libelle { get; set; }
    }
}
