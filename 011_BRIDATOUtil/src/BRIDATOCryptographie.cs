using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace BRIDATO.Util
{
    /// <summary>
    /// Empreintes calculées par BRIDATOCryptographie.GenererHash
    /// </summary>
    public enum VersionHash
    {
        /// <summary>SHA-256 du texte UTF-8 en hexadécimal majuscule (64 caractères)</summary>
        OpenSSL_SHA256_HexaMajuscule
    }

    /// <summary>
    /// Chiffrement des données BRIDATO : AES avec une clé propre au projet (phrase et sel fixes passés par PBKDF2).
    /// Chaînes : Base64 de [IV 16 octets][AES-CBC][HMAC-SHA256 32 octets]. Documents : [IV 16 octets][AES-256-CBC du contenu compressé en GZip, ou en Deflate pour la GED].
    /// </summary>
    public static class BRIDATOCryptographie
    {
        /// <summary>
        /// Compresse et chiffre un fichier source vers un fichier destination ; vrai si réussi
        /// </summary>
        public delegate bool ZipCrypte(string fichierSource, string fichierDestination);

        private const string PHRASE_BRIDATO = "BRIDATO.Util.BRIDATOCryptographie - donnees BRIDATO";
        private const int ITERATIONS = 10000;
        private const int TAILLE_IV = 16;
        private const int TAILLE_TAG = 32;

        private static readonly Lazy<byte[]> cleBridato = new Lazy<byte[]>(() => DeriverCle(PHRASE_BRIDATO, 32));
        private static readonly Lazy<byte[]> cleAes128 = new Lazy<byte[]>(() => DeriverCle(PHRASE_BRIDATO, 16));

        /// <summary>
        /// Chiffre une chaîne avec la clé BRIDATO, compressée avant si demandé ; "" pour une chaîne vide
        /// </summary>
        public static string BRIDATOCrypte(string texte, bool bCompresser = true)
        {
            if (string.IsNullOrEmpty(texte))
                return "";
            byte[] octets = Encoding.UTF8.GetBytes(texte);
            return Convert.ToBase64String(Chiffrer(bCompresser ? Compresser(octets) : octets, cleBridato.Value, 32));
        }

        /// <summary>
        /// Déchiffre une chaîne de BRIDATOCrypte (même bCompresser) ; "" si vide ou non déchiffrable, sans exception
        /// </summary>
        public static string BRIDATODecrypte(string texteCrypte, bool bCompresse = true)
        {
            try
            {
                if (string.IsNullOrEmpty(texteCrypte))
                    return "";
                byte[] octets = Dechiffrer(Convert.FromBase64String(texteCrypte), cleBridato.Value, 32);
                return Encoding.UTF8.GetString(bCompresse ? Decompresser(octets) : octets);
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Chiffre une chaîne en AES-128 avec la clé intégrée BRIDATO ; "" pour une chaîne vide
        /// </summary>
        public static string CryptageAES128(string texte)
        {
            if (string.IsNullOrEmpty(texte))
                return "";
            return Convert.ToBase64String(Chiffrer(Encoding.UTF8.GetBytes(texte), cleAes128.Value, 16));
        }

        /// <summary>
        /// Déchiffre une chaîne de CryptageAES128 ; exception si elle n'en vient pas
        /// </summary>
        public static string DecryptageAES128(string texteCrypte)
        {
            return DecrypterAES128(texteCrypte, cleAes128.Value);
        }

        /// <summary>
        /// Chiffre une chaîne en AES-128 avec la clé (phrase) de l'appelant, pour DecryptageAES128ChaineAvecCle ; "" pour une chaîne vide
        /// </summary>
        internal static string CryptageAES128ChaineAvecCle(string texte, string cle)
        {
            if (string.IsNullOrEmpty(texte))
                return "";
            return Convert.ToBase64String(Chiffrer(Encoding.UTF8.GetBytes(texte), DeriverCle(cle, 16), 16));
        }

        /// <summary>
        /// Déchiffre une chaîne chiffrée en AES-128 avec la clé (phrase) de l'appelant ; exception si la clé ne convient pas
        /// </summary>
        public static string DecryptageAES128ChaineAvecCle(string texteCrypte, string cle)
        {
            return DecrypterAES128(texteCrypte, DeriverCle(cle, 16));
        }

        /// <summary>
        /// Empreinte d'une chaîne (UTF-8) selon la version demandée
        /// </summary>
        public static string GenererHash(string texte, VersionHash version)
        {
            using (SHA256 sha = SHA256.Create())
                return string.Concat(sha.ComputeHash(Encoding.UTF8.GetBytes(texte ?? "")).Select(o => o.ToString("X2")));
        }

        /// <summary>
        /// Compresse (GZip) puis chiffre un flux, lu depuis sa position, vers un flux de sortie laissé ouvert
        /// </summary>
        public static void BRIDATOCompressCrypteDocument(Stream source, Stream destination)
        {
            ChiffrerFlux(destination, clair =>
            {
                using (GZipStream gzip = new GZipStream(clair, CompressionMode.Compress, true))
                    source.CopyTo(gzip);
            });
        }

        /// <summary>
        /// Compresse (GZip) puis chiffre un fichier vers un fichier destination (créé ou remplacé)
        /// </summary>
        public static void BRIDATOCompressCrypteDocument(FileInfo source, FileInfo destination)
        {
            using (FileStream entree = source.OpenRead())
            using (FileStream sortie = destination.Create())
                BRIDATOCompressCrypteDocument(entree, sortie);
        }

        /// <summary>
        /// Déchiffre puis décompresse un flux de BRIDATOCompressCrypteDocument ; exception s'il n'en vient pas
        /// </summary>
        public static void BRIDATODecompressDecrypteDocument(Stream source, Stream destination)
        {
            using (Stream clair = DechiffrerFlux(source))
            using (GZipStream gzip = new GZipStream(clair, CompressionMode.Decompress))
                gzip.CopyTo(destination);
        }

        /// <summary>
        /// Déchiffre puis décompresse un fichier de BRIDATOCompressCrypteDocument vers un fichier destination
        /// </summary>
        public static void BRIDATODecompressDecrypteDocument(FileInfo source, FileInfo destination)
        {
            using (FileStream entree = source.OpenRead())
            using (FileStream sortie = destination.Create())
                BRIDATODecompressDecrypteDocument(entree, sortie);
        }

        /// <summary>
        /// Compresse le flux en Deflate (méthode du zip) puis le chiffre (version.zip.crypt de la GED) ; sortie laissée ouverte
        /// </summary>
        public static void BRIDATOZipCrypteDocumentGed(Stream source, Stream destination)
        {
            ChiffrerFlux(destination, clair =>
            {
                using (DeflateStream deflate = new DeflateStream(clair, CompressionMode.Compress, true))
                    source.CopyTo(deflate);
            });
        }

        /// <summary>
        /// Déchiffre puis décompresse un flux de BRIDATOZipCrypteDocumentGed ; exception s'il n'en vient pas
        /// </summary>
        public static void BRIDATODecrypteDezipDocumentGed(Stream source, Stream destination)
        {
            using (Stream clair = DechiffrerFlux(source))
            using (DeflateStream deflate = new DeflateStream(clair, CompressionMode.Decompress))
                deflate.CopyTo(destination);
        }

        /// <summary>
        /// Clé AES (taille donnée) suivie de la clé HMAC (32 octets), tirées d'une phrase par PBKDF2 et sel fixe
        /// </summary>
        private static byte[] DeriverCle(string phrase, int tailleAes)
        {
            byte[] sel = Encoding.ASCII.GetBytes("BRIDATO.Sel.AES" + (tailleAes * 8));
            using (Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(phrase, sel, ITERATIONS))
                return pbkdf2.GetBytes(tailleAes + TAILLE_TAG);
        }

        /// <summary>
        /// [IV][AES-CBC][HMAC-SHA256 de l'IV et du chiffré]
        /// </summary>
        private static byte[] Chiffrer(byte[] clair, byte[] cle, int tailleAes)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = cle.Take(tailleAes).ToArray();
                aes.GenerateIV();
                byte[] message;
                using (ICryptoTransform chiffreur = aes.CreateEncryptor())
                    message = aes.IV.Concat(chiffreur.TransformFinalBlock(clair, 0, clair.Length)).ToArray();
                return message.Concat(Signer(message, message.Length, cle, tailleAes)).ToArray();
            }
        }

        /// <summary>
        /// Inverse de Chiffrer ; CryptographicException si la signature ne correspond pas (autre clé, données altérées)
        /// </summary>
        private static byte[] Dechiffrer(byte[] message, byte[] cle, int tailleAes)
        {
            int longueur = message.Length - TAILLE_TAG;
            if (longueur < TAILLE_IV + 16 || !Signer(message, longueur, cle, tailleAes).SequenceEqual(message.Skip(longueur)))
                throw new CryptographicException("Données non chiffrées par BRIDATO avec cette clé, ou altérées.");
            using (Aes aes = Aes.Create())
            {
                aes.Key = cle.Take(tailleAes).ToArray();
                aes.IV = message.Take(TAILLE_IV).ToArray();
                using (ICryptoTransform dechiffreur = aes.CreateDecryptor())
                    return dechiffreur.TransformFinalBlock(message, TAILLE_IV, longueur - TAILLE_IV);
            }
        }

        /// <summary>
        /// HMAC-SHA256 des premiers octets du message avec la partie HMAC de la clé
        /// </summary>
        private static byte[] Signer(byte[] message, int longueur, byte[] cle, int tailleAes)
        {
            using (HMACSHA256 hmac = new HMACSHA256(cle.Skip(tailleAes).ToArray()))
                return hmac.ComputeHash(message, 0, longueur);
        }

        /// <summary>
        /// Déchiffre une chaîne Base64 AES-128 avec la clé dérivée donnée ; "" pour une chaîne vide
        /// </summary>
        private static string DecrypterAES128(string texteCrypte, byte[] cle)
        {
            if (string.IsNullOrEmpty(texteCrypte))
                return "";
            return Encoding.UTF8.GetString(Dechiffrer(Convert.FromBase64String(texteCrypte), cle, 16));
        }

        /// <summary>
        /// Écrit l'IV puis passe à ecrire un flux qui chiffre (AES-256-CBC) vers la destination, laissée ouverte
        /// </summary>
        private static void ChiffrerFlux(Stream destination, Action<Stream> ecrire)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = cleBridato.Value.Take(32).ToArray();
                aes.GenerateIV();
                destination.Write(aes.IV, 0, TAILLE_IV);
                using (CryptoStream crypto = new CryptoStream(destination, aes.CreateEncryptor(), CryptoStreamMode.Write, true))
                    ecrire(crypto);
            }
        }

        /// <summary>
        /// Lit l'IV en tête de la source et rend le flux déchiffré du reste (la source reste ouverte)
        /// </summary>
        private static Stream DechiffrerFlux(Stream source)
        {
            byte[] iv = new byte[TAILLE_IV];
            int lus = 0, n;
            while (lus < TAILLE_IV && (n = source.Read(iv, lus, TAILLE_IV - lus)) > 0)
                lus += n;
            if (lus < TAILLE_IV)
                throw new CryptographicException("Document chiffré BRIDATO tronqué ou vide.");
            using (Aes aes = Aes.Create())
                return new CryptoStream(source, aes.CreateDecryptor(cleBridato.Value.Take(32).ToArray(), iv), CryptoStreamMode.Read, true);
        }

        /// <summary>
        /// Compression Deflate d'octets
        /// </summary>
        private static byte[] Compresser(byte[] octets)
        {
            using (MemoryStream sortie = new MemoryStream())
            {
                using (DeflateStream deflate = new DeflateStream(sortie, CompressionMode.Compress, true))
                    deflate.Write(octets, 0, octets.Length);
                return sortie.ToArray();
            }
        }

        /// <summary>
        /// Décompression Deflate d'octets
        /// </summary>
        private static byte[] Decompresser(byte[] octets)
        {
            using (MemoryStream sortie = new MemoryStream())
            {
                using (DeflateStream deflate = new DeflateStream(new MemoryStream(octets), CompressionMode.Decompress))
                    deflate.CopyTo(sortie);
                return sortie.ToArray();
            }
        }
    }
}
