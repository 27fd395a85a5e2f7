using System;
using System.IO;

namespace BRIDATO.Util
{
    /// <summary>
    /// Outils de fichiers : fichier temporaire dans un dossier donné
    /// </summary>
    public static partial class BRIDATOFile
    {
        /// <summary>
        /// Nouveau fichier temporaire vide (".tmp") dans le dossier donné, créé au besoin
        /// </summary>
        public static FileInfo getFichierTemporaire(DirectoryInfo dossier)
        {
            if (dossier == null)
                throw new ArgumentNullException(nameof(dossier));
            if (!dossier.Exists)
                dossier.Create();
            FileInfo fichier = new FileInfo(Path.Combine(dossier.FullName, Guid.NewGuid().ToString("N") + ".tmp"));
            File.WriteAllBytes(fichier.FullName, new byte[0]);
            fichier.Refresh();
            return fichier;
        }
    }
}
