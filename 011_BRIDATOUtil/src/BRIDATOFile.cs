using System;
using System.IO;

namespace BRIDATO.Util
{
    /// <summary>
    /// Outils de fichiers : fichiers et dossier temporaires
    /// </summary>
    public static partial class BRIDATOFile
    {
        /// <summary>
        /// Dossier temporaire des DLL BRIDATO (créé au besoin)
        /// </summary>
        public static DirectoryInfo RecupererRepertoireTemporaire()
        {
            DirectoryInfo dossier = new DirectoryInfo(Path.Combine(Path.GetTempPath(), "BRIDATO"));
            if (!dossier.Exists)
                dossier.Create();
            return dossier;
        }

        /// <summary>
        /// Dossier temporaire propre à une base (et à un sous-dossier), créé s'il est absent et que bCreer est vrai
        /// </summary>
        public static DirectoryInfo RecupererRepertoireTemporaire(string identifiantBase, string sousDossier, bool bCreer)
        {
            DirectoryInfo dossier = new DirectoryInfo(Path.Combine(RecupererRepertoireTemporaire().FullName, identifiantBase ?? "", sousDossier ?? ""));
            if (bCreer && !dossier.Exists)
                dossier.Create();
            return dossier;
        }

        /// <summary>
        /// Le code s'exécute-t-il dans une application web (requête HTTP en cours) ?
        /// </summary>
        public static bool EstContexteWeb
        {
            get { return System.Web.HttpContext.Current != null; }
        }

        /// <summary>
        /// Nouveau fichier temporaire vide, d'extension donnée (".bat", ".pdf"...) ou ".tmp"
        /// </summary>
        public static FileInfo getFichierTemporaire(string extension = ".tmp")
        {
            if (string.IsNullOrEmpty(extension))
                extension = ".tmp";
            else if (!extension.StartsWith(".", StringComparison.Ordinal))
                extension = "." + extension;
            FileInfo fichier = new FileInfo(Path.Combine(RecupererRepertoireTemporaire().FullName, Guid.NewGuid().ToString("N") + extension));
            File.WriteAllBytes(fichier.FullName, new byte[0]);
            fichier.Refresh();
            return fichier;
        }
    }
}
