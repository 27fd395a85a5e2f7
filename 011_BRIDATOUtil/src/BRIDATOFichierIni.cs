using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BRIDATO.Util
{
    /// <summary>
    /// Lecture d'un fichier INI : [SECTION] puis lignes CLE=VALEUR ; ';' et '#' commencent un commentaire.
    /// Sections et clés gardent l'ordre du fichier.
    /// </summary>
    public class BRIDATOFichierIni
    {
        private readonly List<KeyValuePair<string, List<KeyValuePair<string, string>>>> sections = new List<KeyValuePair<string, List<KeyValuePair<string, string>>>>();

        public BRIDATOFichierIni(string chemin)
        {
            List<KeyValuePair<string, string>> courante = null;
            foreach (string brute in File.ReadAllLines(chemin))
            {
                string ligne = brute.Trim();
                if (ligne.Length == 0 || ligne[0] == ';' || ligne[0] == '#')
                    continue;
                if (ligne[0] == '[' && ligne.EndsWith("]", StringComparison.Ordinal))
                {
                    courante = new List<KeyValuePair<string, string>>();
                    sections.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>(ligne.Substring(1, ligne.Length - 2).Trim(), courante));
                    continue;
                }
                int egal = ligne.IndexOf('=');
                if (courante == null || egal <= 0)
                    throw new BRIDATOException("Fichier INI " + chemin + " : ligne invalide : " + ligne);
                courante.Add(new KeyValuePair<string, string>(ligne.Substring(0, egal).Trim(), ligne.Substring(egal + 1).Trim()));
            }
        }

        /// <summary>
        /// Noms des sections (une fois chacun), dans l'ordre du fichier
        /// </summary>
        public string[] getSections()
        {
            return sections.Select(s => s.Key).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
        }

        /// <summary>
        /// Clés et valeurs d'une section (vide si la section n'existe pas)
        /// </summary>
        public KeyValuePair<string, string>[] getCles(string section)
        {
            return sections.Where(s => string.Equals(s.Key, section, StringComparison.OrdinalIgnoreCase)).SelectMany(s => s.Value).ToArray();
        }
    }
}
