using System.Security.Cryptography;
using System.Text;

namespace BRIDATO.Secu
{
    /// <summary>
    /// Signatures des échanges avec les API
    /// </summary>
    public static class BRIDATOCrypto
    {
        /// <summary>
        /// HMAC-SHA256 du message (UTF-8) avec la clé, en hexadécimal minuscule
        /// </summary>
        public static string GetHMACSHA256(string message, string cle)
        {
            using (HMACSHA256 hmac = new HMACSHA256(Encoding.UTF8.GetBytes(cle ?? "")))
            {
                StringBuilder hexa = new StringBuilder();
                foreach (byte b in hmac.ComputeHash(Encoding.UTF8.GetBytes(message ?? "")))
                    hexa.Append(b.ToString("x2"));
                return hexa.ToString();
            }
        }
    }
}
