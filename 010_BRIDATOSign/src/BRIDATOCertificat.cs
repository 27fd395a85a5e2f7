using System.Drawing.Imaging;
using System.Net.WebSockets;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using BRIDATO.Sign.Enum;
using BRIDATO.Util;
using Net.Pkcs11Interop.Common;
using Net.Pkcs11Interop.HighLevelAPI;
using Net.Pkcs11Interop.HighLevelAPI41;
using Pdftools.Pdf;
using Pdftools.PdfSecure;
using static BRIDATO.Util.BRIDATOCryptographie;

namespace BRIDATO.Sign
{
    /// <summary>
    /// Ensemble des propriétés liées un certificats
    /// </summary>
    public abstract class BRIDATOCertificate
    {
        /// <summary>
        /// Indique si le certificat demande une authentification
        /// </summary>
        /// <returns>TRUE si une authentification est necessaire, false dans les autres cas</returns>
        public abstract bool isNecessaryAuthentification();
        /// <summary>
        /// CN de l'emetteur du certificat
        /// </summary>
        public string name { get; internal set; }
        /// <summary>
        /// Empreinte du certificat
        /// </summary>
        public string thumbprint { get; internal set; }
        /// <summary>
        /// Numéro de série du certificat
        /// </summary>
        public string serialNumber { get; internal set; }
        
        public string editor { get;internal set; }
        
        public string erreur { get; internal set; }

        /// <summary>
        /// Affiche le nom au lieu du objet.toString
        /// </summary>
        /// <returns>Nom du certificat</returns>
        public override string ToString()
        {
            return name;
        }
    }
    /// <summary>
    /// Ensemble des propriétés liées à un certificat issus du magasin Windows
    /// </summary>
    public class BRIDATOSoftwareCertificate : BRIDATOCertificate
    {
        /// <summary>
        /// Indique pour un certificat Software que l'authentification n'est pas necessaire
        /// </summary>
        /// <returns></returns>
        public override bool isNecessaryAuthentification()
        {
            return false;
        }
    }
    /// <summary>
    /// Ensemble des propriétés liées à un certificat lié à un Hardware
    /// </summary>
    public abstract class BRIDATOHardWareCertificate : BRIDATOCertificate
    {
    }
    /// <summary>
    /// Ensemble des propriétés liées à un certificat lié à un dongle compatible PKCS#11 v2.40 et v3.0
    /// </summary>
    public sealed class BRIDATODongleCertificate : BRIDATOHardWareCertificate
    {
        /// <summary>
        /// Indique pour un certificat Hardware que l'authentification est necessaire
        /// </summary>
        /// <returns></returns>
        public override bool isNecessaryAuthentification()
        {
            return true;
        }
    }
}
