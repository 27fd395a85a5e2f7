using System;
using System.Drawing.Imaging;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using BRIDATO.Sign.Enum;
using BRIDATO.Util;

namespace BRIDATO.Sign
{
    /// <summary>
    /// Ensemble des propriétés et parametres d'une signature
    /// </summary>
    public class ZalraLinParam
    {
        internal BRIDATOCertificate certificate;
        internal BRIDATOEnumSignature type;
        internal BRIDATOPinParam pinParam;
        internal BRIDATOStampParam stampParam;
        internal BRIDATOTimeSignParam timeSignParam;
        internal string owner = "";
        internal string mdpUser = "";

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="certificate">Certificat qui permettra de générer la signature</param>
        public ZalraLinParam(BRIDATOCertificate certificate)
        {
            this.certificate = certificate;
        }
        /// <summary>
        /// Choix sur le type de signature à effectuer
        /// </summary>
        /// <param name="type">type de signature</param>
        public void setParamType(BRIDATOEnumSignature type)
        {
            this.type = type;
        }
        /// <summary>
        /// Parametre le pin pour une signature <br></br>soit déclanchera la boite de dialogue de saisi si les informations sont vide au moment du déclanchement
        /// </summary>
        /// <param name="codepin">Code pin de la carte</param>
        /// <param name="datevalide">Date de validité pour l'utilisation ou non de ce code pin</param>
        public void setParamPin(string codepin, DateTime datevalide)
        {
            pinParam = new BRIDATOPinParam(codepin, datevalide);
        }
        /// <summary>
        /// Parametrage d'un tampon image pour le document
        /// </summary>
        /// <param name="image">Fichier de type image (BMP,JPEG,PNG) </param>
        /// <param name="pages">Numéro des pages à appliquer l'image du tampon</param>
        /// <param name="relativePosition">Position dans la page où mettre le tampon</param>
        /// <param name="largeur">biface du tampon</param>
        /// <param name="hauteur">hauter du tampon</param>
        public void setStamp(FileInfo image, int[] pages, BRIDATOEnumRelativePosition relativePosition, float largeur, float hauteur)
        {
            if ((largeur > 0 && hauteur > 0) && image.Exists)
                stampParam = new BRIDATOStampParam(image, pages, relativePosition, largeur, hauteur);
        }
        /// <summary>
        /// Parametrage d'un tampon image pour le document
        /// </summary>
        /// <param name="image">Fichier de type image (BMP,JPEG,PNG) </param>
        /// <param name="type">Type de sur quelle page mettre le tampon</param>
        /// <param name="relativePosition">Position dans la page où mettre le tampon</param>
        /// <param name="largeur">biface du tampon</param>
        /// <param name="hauteur">hauter du tampon</param>
        public void setStamp(FileInfo image, BRIDATOEnumPagination type, BRIDATOEnumRelativePosition relativePosition, float largeur, float hauteur)
        {
            if ((largeur > 0 && hauteur > 0) && image.Exists)
                stampParam = new BRIDATOStampParam(image, type, relativePosition, largeur, hauteur);
        }
        /// <summary>
        /// Parametrage du mot de passe owner du document qui permet l'impression du document signé
        /// </summary>
        /// <param name="owner">mot de passe</param>
        public void setOwnerPass(string owner)
        {
            this.owner = owner;
        }
        /// <summary>
        /// Privilieges de l'utilisation du document n'est plus implémenté (le mot de passe deviendra par defaut flag d'ouverture du document
        /// </summary>
        /// <param name="userPass"></param>
        public void setUserPass(string userPass)
        {
            mdpUser = userPass;
        }
        /// <summary>
        /// Parametrage de la date de signature
        /// </summary>
        /// <param name="datetime">Date à mettre pour la signature</param>
        public void setTimeSign(DateTime datetime)
        {
            timeSignParam = new BRIDATOTimeSignParam(datetime);
        }

    }
}
