using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace BRIDATO.Util
{
    /// <summary>
    /// Classeurs Excel lus dans le fichier même, sans Excel : un classeur Open XML (.xlsm, .xlsx, .xlsb, archive zip)
    /// porte ses macros dans une partie vbaProject.bin ; un classeur binaire (.xls, fichier composé OLE) dans un
    /// stockage _VBA_PROJECT_CUR (le projet VBA, flux _VBA_PROJECT).
    /// </summary>
    public class BRIDATOExcel
    {
        private static readonly byte[] SIGNATURE_ZIP = { 0x50, 0x4B, 0x03, 0x04 };
        private static readonly byte[] SIGNATURE_OLE = { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 };

        public BRIDATOExcel()
        {
        }

        /// <summary>
        /// Le classeur contient-il un projet de macros VBA ? Exception si le fichier n'est ni un classeur Open XML
        /// ni un fichier composé lisible
        /// </summary>
        public bool PossedeMacro(FileInfo fichier)
        {
            byte[] octets = File.ReadAllBytes(fichier.FullName);
            if (Commence(octets, SIGNATURE_ZIP))
                return PartiesZip(octets).Exists(n => n.EndsWith("vbaProject.bin", StringComparison.OrdinalIgnoreCase));
            if (Commence(octets, SIGNATURE_OLE))
                return EntreesComposees(octets).Exists(e =>
                    (e.type == 1 && e.nom.StartsWith("_VBA_PROJECT", StringComparison.OrdinalIgnoreCase))
                    || (e.type == 2 && string.Equals(e.nom, "_VBA_PROJECT", StringComparison.OrdinalIgnoreCase)));
            throw new BRIDATOException("Le fichier " + fichier.Name + " n'est pas un classeur Excel.");
        }

        /// <summary>
        /// Aucune application Excel n'est ouverte par cette classe : rien à fermer
        /// </summary>
        public bool Quit()
        {
            return true;
        }

        private static bool Commence(byte[] octets, byte[] signature)
        {
            if (octets.Length < signature.Length)
                return false;
            for (int i = 0; i < signature.Length; i++)
                if (octets[i] != signature[i])
                    return false;
            return true;
        }

        private static BRIDATOException Illisible()
        {
            return new BRIDATOException("Le classeur Excel est endommagé ou illisible.");
        }

        /// <summary>
        /// Noms des parties d'une archive zip, lus dans son répertoire central
        /// </summary>
        private static List<string> PartiesZip(byte[] o)
        {
            // fin du répertoire central : signature 0x06054B50, au plus 22 + 65535 octets avant la fin
            int fin = -1;
            for (int i = o.Length - 22; i >= 0 && i >= o.Length - 22 - 65535; i--)
                if (BitConverter.ToUInt32(o, i) == 0x06054B50) { fin = i; break; }
            if (fin < 0)
                throw Illisible();
            int nombre = BitConverter.ToUInt16(o, fin + 10);
            long pos = BitConverter.ToUInt32(o, fin + 16);
            List<string> noms = new List<string>();
            for (int n = 0; n < nombre; n++)
            {
                if (pos + 46 > o.Length || BitConverter.ToUInt32(o, (int)pos) != 0x02014B50)
                    throw Illisible();
                int p = (int)pos;
                int lNom = BitConverter.ToUInt16(o, p + 28), lExtra = BitConverter.ToUInt16(o, p + 30), lComm = BitConverter.ToUInt16(o, p + 32);
                if (p + 46 + lNom > o.Length)
                    throw Illisible();
                noms.Add(Encoding.UTF8.GetString(o, p + 46, lNom));
                pos += 46 + lNom + lExtra + lComm;
            }
            return noms;
        }

        private struct Entree
        {
            public string nom;
            public int type;
        }

        /// <summary>
        /// Entrées (stockages : type 1, flux : type 2) du répertoire d'un fichier composé OLE (MS-CFB)
        /// </summary>
        private static List<Entree> EntreesComposees(byte[] o)
        {
            if (o.Length < 512)
                throw Illisible();
            int taille = 1 << BitConverter.ToUInt16(o, 0x1E);
            if (taille != 512 && taille != 4096)
                throw Illisible();
            Func<long, int> debut = s => checked((int)((s + 1) * taille));

            // table d'allocation : ses secteurs sont listés par le DIFAT (109 dans l'en-tête, puis en chaîne)
            List<uint> secteursFat = new List<uint>();
            for (int i = 0; i < 109; i++)
                secteursFat.Add(BitConverter.ToUInt32(o, 0x4C + 4 * i));
            uint difat = BitConverter.ToUInt32(o, 0x44);
            for (int garde = 0; difat < 0xFFFFFFFA && garde < 100000; garde++)
            {
                int p = debut(difat);
                if (p + taille > o.Length) throw Illisible();
                for (int i = 0; i < taille / 4 - 1; i++)
                    secteursFat.Add(BitConverter.ToUInt32(o, p + 4 * i));
                difat = BitConverter.ToUInt32(o, p + taille - 4);
            }
            List<uint> fat = new List<uint>();
            foreach (uint s in secteursFat)
            {
                if (s >= 0xFFFFFFFA) continue;
                int p = debut(s);
                if (p + taille > o.Length) throw Illisible();
                for (int i = 0; i < taille / 4; i++)
                    fat.Add(BitConverter.ToUInt32(o, p + 4 * i));
            }

            // répertoire : chaîne de secteurs depuis le premier, entrées de 128 octets
            List<Entree> entrees = new List<Entree>();
            uint secteur = BitConverter.ToUInt32(o, 0x30);
            HashSet<uint> vus = new HashSet<uint>();
            while (secteur < 0xFFFFFFFA)
            {
                if (!vus.Add(secteur) || secteur >= fat.Count) throw Illisible();
                int p = debut(secteur);
                if (p + taille > o.Length) throw Illisible();
                for (int e = p; e < p + taille; e += 128)
                {
                    int lNom = BitConverter.ToUInt16(o, e + 0x40);
                    int type = o[e + 0x42];
                    if (type == 0 || lNom < 2 || lNom > 64) continue;
                    entrees.Add(new Entree { nom = Encoding.Unicode.GetString(o, e, lNom - 2), type = type });
                }
                secteur = fat[(int)secteur];
            }
            if (entrees.Count == 0)
                throw Illisible();
            return entrees;
        }
    }
}
