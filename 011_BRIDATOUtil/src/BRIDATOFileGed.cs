using System;
using System.IO;
using System.Linq;

namespace BRIDATO.Util
{
    /// <summary>
    /// Outils de fichiers de la GED : noms de fichiers, fichiers chiffrés (compressés puis cryptés), images
    /// </summary>
    public static partial class BRIDATOFile
    {
        /// <summary>Caractères interdits dans un nom de fichier (Windows), en plus des caractères de contrôle</summary>
        private static readonly char[] caracteresInterdits = "\\/:*?\"<>|".ToCharArray();

        /// <summary>Longueur maximale du nom d'un document GED écrit en clair sur le disque</summary>
        private const int LONGUEUR_NOM_GED = 100;

        /// <summary>
        /// Nom de fichier valide pour le système de fichiers : caractères interdits ( \ / : * ? " &lt; &gt; | ) et de contrôle
        /// retirés, puis coupé à longueurMax caractères (sans limite si négatif) ; "" pour null. Une longueur différente du nom d'origine signale donc un nom refusé
        /// </summary>
        public static string valideNomFichier(string nom, int longueurMax)
        {
            string valide = new string((nom ?? "").Where(c => c >= ' ' && Array.IndexOf(caracteresInterdits, c) < 0).ToArray());
            return longueurMax >= 0 && valide.Length > longueurMax ? valide.Substring(0, longueurMax) : valide;
        }

        /// <summary>
        /// Fichier (absent) où écrire en clair un document GED sous son nom lisible : sous-dossier GED du dossier temporaire
        /// de la base et de la session web (supprimé avec celle-ci). Un fichier du même nom est supprimé, ou évité par un
        /// sous-dossier unique s'il est verrouillé (ouvert dans une application)
        /// </summary>
        public static FileInfo getNomFichierGed(string nom, string identifiantBase, string identifiantSessionWeb)
        {
            string nomValide = valideNomFichier(nom, -1);
            if (nomValide.Length > LONGUEUR_NOM_GED)
            {
                // Le nom est coupé avant l'extension, gardée pour ouvrir le fichier avec la bonne application
                string extension = Path.GetExtension(nomValide);
                if (extension.Length > 20)
                    extension = "";
                nomValide = nomValide.Substring(0, LONGUEUR_NOM_GED - extension.Length) + extension;
            }
            if (nomValide.Trim(' ', '.') == "")
                nomValide = "document";

            DirectoryInfo dossier = RecupererRepertoireTemporaire(identifiantBase, Path.Combine(valideNomFichier(identifiantSessionWeb, -1), "GED"), true);
            FileInfo fichier = new FileInfo(Path.Combine(dossier.FullName, nomValide));
            if (fichier.Exists)
            {
                try
                {
                    fichier.Delete();
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
                {
                    DirectoryInfo unique = dossier.CreateSubdirectory(Guid.NewGuid().ToString("N"));
                    fichier = new FileInfo(Path.Combine(unique.FullName, nomValide));
                }
                fichier.Refresh();
            }
            return fichier;
        }

        /// <summary>
        /// Compresse puis chiffre un fichier au format des documents GED (BRIDATOCryptographie.BRIDATOZipCrypteDocumentGed)
        /// dans un nouveau fichier temporaire, rendu ; à supprimer par l'appelant
        /// </summary>
        public static FileInfo CrypteZip(FileInfo fichier)
        {
            FileInfo crypte = getFichierTemporaire(".crypt");
            try
            {
                using (FileStream entree = fichier.OpenRead())
                using (FileStream sortie = crypte.Create())
                    BRIDATOCryptographie.BRIDATOZipCrypteDocumentGed(entree, sortie);
            }
            catch
            {
                crypte.Delete();
                throw;
            }
            crypte.Refresh();
            return crypte;
        }

        /// <summary>
        /// Déchiffre puis décompresse un fichier de CrypteZip (documents GED) vers fichierResultat (créé ou remplacé) ;
        /// un fichier au format des blobs de la base (BRIDATOCompressCrypteDocument) est lu aussi. Exception s'il n'est d'aucun des deux
        /// </summary>
        public static void DecrypteDezip(FileInfo fichierCrypte, FileInfo fichierResultat)
        {
            try
            {
                using (FileStream entree = fichierCrypte.OpenRead())
                using (FileStream sortie = fichierResultat.Create())
                    BRIDATOCryptographie.BRIDATODecrypteDezipDocumentGed(entree, sortie);
            }
            catch (Exception e) when (!(e is FileNotFoundException || e is DirectoryNotFoundException || e is UnauthorizedAccessException))
            {
                // Le contenu ne se décompresse pas en Deflate : second format, depuis le début et dans un fichier recréé
                try
                {
                    using (FileStream entree = fichierCrypte.OpenRead())
                    using (FileStream sortie = fichierResultat.Create())
                        BRIDATOCryptographie.BRIDATODecompressDecrypteDocument(entree, sortie);
                }
                catch
                {
                    // Pas de fichier résultat partiel
                    fichierResultat.Refresh();
                    if (fichierResultat.Exists)
                        fichierResultat.Delete();
                    throw;
                }
            }
            fichierResultat.Refresh();
        }

        /// <summary>
        /// Le flux (lu depuis sa position) est-il une image JPEG, PNG ou BMP (signature des premiers octets), les formats
        /// que la conversion en PDF lit ? La position est rétablie si le flux le permet
        /// </summary>
        public static bool EstImage(Stream flux)
        {
            if (flux == null || !flux.CanRead)
                return false;
            long position = flux.CanSeek ? flux.Position : 0;
            byte[] entete = new byte[8];
            int lus = 0, n;
            while (lus < entete.Length && (n = flux.Read(entete, lus, entete.Length - lus)) > 0)
                lus += n;
            if (flux.CanSeek)
                flux.Position = position;

            bool jpeg = lus >= 3 && entete[0] == 0xFF && entete[1] == 0xD8 && entete[2] == 0xFF;
            bool png = lus >= 8 && entete.SequenceEqual(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A });
            bool bmp = lus >= 2 && entete[0] == 'B' && entete[1] == 'M';
            return jpeg || png || bmp;
        }
    }
}
