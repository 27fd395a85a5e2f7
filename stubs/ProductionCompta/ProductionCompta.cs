// Stand-in for the accounting production software ("Suite Expert" compta) of one production environment:
// it keeps the files that BRIDATO.DiaClient.Metier.BRIDATOMetierCompta reads, in the folders named by the
// environment (ENVIRONNEMENT.ENV_SRVCOMMUN = program folder, ENV_SRVDATA = data folder). Text files, UTF-8,
// one item a line, fields separated by ';':
//   <commun>\SECURITES.txt               code;libelle
//   <donnees>\DOSSIERS.txt               code;libelle
//   <donnees>\<cab>\<dos>\COLLECTIFS.txt  code;libelle
//   <donnees>\<cab>\<dos>\CLIENTS.txt     code;libelle;collectif
// Usage (adding an item with an existing code replaces it; "liste" prints a file):
//   ProductionCompta securite  <commun>  <code> <libelle>
//   ProductionCompta dossier   <donnees> <code> <libelle>
//   ProductionCompta collectif <donnees> <cab> <dos> <code> <libelle>
//   ProductionCompta client    <donnees> <cab> <dos> <code> <libelle> <collectif>
//   ProductionCompta liste     <fichier>
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace BRIDATO.Stubs.ProductionCompta
{
    public static class ProductionCompta
    {
        public static int Main(string[] a)
        {
            try
            {
                switch (a.Length > 0 ? a[0] : "")
                {
                    case "securite" when a.Length == 4: Ajouter(Path.Combine(a[1], "SECURITES.txt"), a[2], a[3]); return 0;
                    case "dossier" when a.Length == 4: Ajouter(Path.Combine(a[1], "DOSSIERS.txt"), a[2], a[3]); return 0;
                    case "collectif" when a.Length == 6: Ajouter(Path.Combine(a[1], a[2], a[3], "COLLECTIFS.txt"), a[4], a[5]); return 0;
                    case "client" when a.Length == 7: Ajouter(Path.Combine(a[1], a[2], a[3], "CLIENTS.txt"), a[4], a[5], a[6]); return 0;
                    case "liste" when a.Length == 2:
                        foreach (string l in File.ReadAllLines(a[1], Encoding.UTF8)) Console.WriteLine(l);
                        return 0;
                }
                Console.Error.WriteLine("usage : securite|dossier|collectif|client|liste ... (voir l'en-tête du fichier)");
                return 2;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
        }

        /// <summary>Ajoute un élément au fichier, en remplaçant celui du même code.</summary>
        public static void Ajouter(string fichier, string code, params string[] champs)
        {
            if (string.IsNullOrWhiteSpace(code) || code.Contains(";") || champs.Any(c => c.Contains(";") || c.Contains("\n")))
                throw new ArgumentException("un code non vide et des champs sans « ; » sont attendus");
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(fichier)));
            List<string> lignes = File.Exists(fichier) ? File.ReadAllLines(fichier, Encoding.UTF8).ToList() : new List<string>();
            lignes.RemoveAll(l => l.Split(';')[0].Trim() == code);
            lignes.Add(string.Join(";", new[] { code }.Concat(champs)));
            File.WriteAllLines(fichier, lignes, new UTF8Encoding(false));
        }
    }
}
