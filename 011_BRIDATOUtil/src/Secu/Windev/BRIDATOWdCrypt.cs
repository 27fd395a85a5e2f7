// Chiffrement des réglages écrits par l'hôte WinDev (ancien format de LOCALISATION.LOCALIS_STRUCT).
// Le chiffrement propre au runtime WinDev n'est pas disponible ici : il est remplacé par celui du projet.
// Une chaîne chiffrée est le résultat de BRIDATOCryptographie en AES-128 avec la clé (phrase) donnée
// (Base64 de [IV][AES-CBC][HMAC-SHA256]) d'un texte qui est le Base64 des octets ; les retours à la ligne
// (ceux que l'appelant rétablit à la place des marques "<RC>") sont ignorés au décodage.
// Un réglage de l'ancien format écrit par le vrai runtime WinDev ne se déchiffre donc pas avec cette classe.
using System;
using BRIDATO.Util;

namespace BRIDATO.Secu.Windev
{
    /// <summary>
    /// Chiffrement des réglages de l'hôte WinDev, sur le chiffrement du projet (BRIDATOCryptographie)
    /// </summary>
    public static class BRIDATOWdCrypt
    {
        /// <summary>
        /// Variantes de chiffrement des réglages (seule celle de LOCALISATION est connue)
        /// </summary>
        public enum TypeCryptage
        {
            /// <summary>Réglages de LOCALISATION (LOCALIS_STRUCT)</summary>
            Latin1_General_CI_AS_KS_WS_CI
        }

        /// <summary>
        /// Octets d'une chaîne chiffrée par EncryptBytes avec la même clé ; exception si la clé ne convient pas ou si la chaîne n'en vient pas
        /// </summary>
        public static byte[] DecryptToBytes(string texteCrypte, string cle, TypeCryptage type)
        {
            string base64 = BRIDATOCryptographie.DecryptageAES128ChaineAvecCle((texteCrypte ?? "").Replace("\r", "").Replace("\n", ""), cle);
            return Convert.FromBase64String(base64);
        }

        /// <summary>
        /// Chaîne chiffrée (sans retour à la ligne) des octets avec la clé, à relire par DecryptToBytes
        /// </summary>
        public static string EncryptBytes(byte[] octets, string cle, TypeCryptage type)
        {
            return BRIDATOCryptographie.CryptageAES128ChaineAvecCle(Convert.ToBase64String(octets ?? new byte[0]), cle);
        }
    }
}
