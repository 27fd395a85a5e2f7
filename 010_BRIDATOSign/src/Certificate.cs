using System;
using System.Security.Cryptography;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.X509;

namespace BRIDATO.Sign
{
    /// <summary>
    /// Certificat X.509 lu sur un token PKCS#11 (objet CKO_CERTIFICATE) : identifiant, libellé, valeur DER
    /// </summary>
    public class Certificate
    {
        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="id">CKA_ID en hexadécimal</param>
        /// <param name="label">CKA_LABEL</param>
        /// <param name="data">CKA_VALUE : le certificat DER</param>
        public Certificate(string id, string label, byte[] data)
        {
            if (data == null || data.Length == 0)
                throw new ArgumentException("Le certificat du token est vide", nameof(data));
            Id = id;
            Label = label;
            Data = data;
            X509Certificate bc = new X509CertificateParser().ReadCertificate(data);
            if (bc == null)
                throw new ArgumentException("La valeur du certificat du token n'est pas un certificat X.509", nameof(data));
            PublicKey = bc.GetPublicKey();
            using (SHA1 sha1 = SHA1.Create())
                thumbPrint = BitConverter.ToString(sha1.ComputeHash(data)).Replace("-", "").ToUpperInvariant();
        }

        /// <summary>CKA_ID de l'objet (hexadécimal)</summary>
        public string Id { get; }

        /// <summary>CKA_LABEL de l'objet</summary>
        public string Label { get; }

        /// <summary>Certificat DER</summary>
        public byte[] Data { get; }

        /// <summary>Clé publique du certificat</summary>
        public AsymmetricKeyParameter PublicKey { get; }

        /// <summary>Empreinte SHA-1 en hexadécimal majuscule, comme X509Certificate2.Thumbprint</summary>
        public string thumbPrint { get; }
    }

    /// <summary>
    /// Conversions de certificats entre .NET et BouncyCastle
    /// </summary>
    public static class CertUtils
    {
        /// <summary>
        /// Certificat BouncyCastle de même contenu DER ; null pour null
        /// </summary>
        public static X509Certificate ToBouncyCastleObject(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate)
        {
            if (certificate == null)
                return null;
            return new X509CertificateParser().ReadCertificate(certificate.RawData);
        }
    }
}
