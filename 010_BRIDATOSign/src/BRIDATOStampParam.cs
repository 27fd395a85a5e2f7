/*
 * Holds the settings of an image stamp for a signature and turns them into pdfstamp XML that the
 * signing code hands to the PDF library. The constructors record the image, the page choice and
 * the requested box size. getXmlstamp fits that box to the image's own proportions, picks offsets
 * for the chosen page position and builds the document, adding name and date captions when a
 * signing date is set. getXmlFileStamp saves that document to a temporary .xml file and returns
 * it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using BRIDATO.Sign.Enum;
using BRIDATO.Util;

namespace BRIDATO.Sign
{
    /// <summary>
    /// Parametrage pour le tampon image des signatures
    /// </summary>
    internal class BRIDATOStampParam
    {
        /// <summary>
        /// Page selection mode: the constructor taking a pages array forces PERSO, the other takes
        /// it from the caller.
        /// </summary>
        internal BRIDATOEnumPagination  type;
        internal BRIDATOEnumRelativePosition relativePosition;
        internal FileInfo image;
        /// <summary>
        /// Requested box size; getXmlstamp overwrites it with the fitted size, so a later call on
        /// the same instance starts from the already adjusted values.
        /// </summary>
        internal BRIDATOStampTaille taille;
        /// <summary>
        /// Explicit page numbers, read only in PERSO mode; the constructor that takes a pagination
        /// type leaves it null.
        /// </summary>
        internal int[] pages;

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="image">Fichier de type image (BMP,JPEG,PNG) </param>
        /// <param name="pages">Numéro des pages à appliquer l'image du tampon</param>
        /// <param name="relativePosition">Position dans la page où mettre le tampon</param>
        /// <param name="largeur">biface du tampon</param>
        /// <param name="hauteur">hauter du tampon</param>
        internal BRIDATOStampParam(FileInfo image, int[] pages, BRIDATOEnumRelativePosition relativePosition, float largeur, float hauteur)
        {
            this.image = image;
            taille = new BRIDATOStampTaille(largeur, hauteur);
            this.pages = pages;
            this.relativePosition = relativePosition;
            this.type = BRIDATOEnumPagination.PERSO;
        }
        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="image">Fichier de type image (BMP,JPEG,PNG) </param>
        /// <param name="type">Type de sur quelle page mettre le tampon</param>
        /// <param name="relativePosition">Position dans la page où mettre le tampon</param>
        /// <param name="largeur">biface du tampon</param>
        /// <param name="hauteur">hauter du tampon</param>
        internal BRIDATOStampParam(FileInfo image,BRIDATOEnumPagination type, BRIDATOEnumRelativePosition relativePosition, float largeur, float hauteur)
        {
            this.image = image;
            taille = new BRIDATOStampTaille(largeur, hauteur);
            this.relativePosition = relativePosition;
            this.type = type;
        }

        /// <summary>
        /// Retourne le dom xml du tampon image
        /// </summary>
        /// <param name="param">parametrage de la signature</param>
        /// <returns></returns>
        [Obsolete("getXmlstamp is deprecated, please use getXmlFileStamp instead.")]
        internal XDocument getXmlstamp(ZalraLinParam param = null)
        {
            // Stays null whenever no page string results or any step throws, and callers treat
            // null as no stamp.
            XDocument stampxml = null;
            try
            {
                string pagestring = "";
                switch (type)
                {
                    case BRIDATOEnumPagination.FIRST:
                        pagestring = "first";
                        break;
                    case BRIDATOEnumPagination.LAST:
                        pagestring = "last";
                        break;
                    case BRIDATOEnumPagination.ALL:
                        pagestring = "all";
                        break;
                    case BRIDATOEnumPagination.PERSO:
                        // An empty array leaves pagestring empty, so no XML is produced; a null
                        // array throws here and the outer catch returns null. Example: pages {1,3}
                        // gives "1,3".
                        if (pages.Count() > 0)
                            pagestring = string.Join(",", pages);
                        break;
                }
                Point pointEtampon, pointETextePajeSigner;
                try
                {
                    // Reads the image's pixel size; if the file cannot be loaded, the empty catch
                    // keeps the requested box unchanged.
                    Size ptitrenaturaletampon = new Size();
                    {
                        using (var img = Image.FromFile(image.FullName))
                        {
                            ptitrenaturaletampon.Width = img.Width;
                            ptitrenaturaletampon.Height = img.Height;
                        }
                    }
                    // A positive delta means the image is larger than the requested box on that
                    // side; the box sizes are truncated to int before subtracting.
                    int deltaWidth = ptitrenaturaletampon.Width - (int)taille.largeur;
                    int deltaheight = ptitrenaturaletampon.Height - (int)taille.hauteur;
                    // The side that overshoots the box most is clamped and the other is scaled by
                    // the image's aspect ratio. Example: a 400x200 image into a 100x100 box gives
                    // deltas 300 and 100, so width stays 100 and height becomes 100*0.5 = 50.
                    if (deltaWidth > 0 && deltaWidth >= deltaheight)
                    {
                        double ratio = (double)ptitrenaturaletampon.Height / (double)ptitrenaturaletampon.Width;
                        taille.largeur = ptitrenaturaletampon.Width > taille.largeur ? taille.largeur : ptitrenaturaletampon.Width;
                        taille.hauteur = (int)(taille.largeur * ratio);
                    }
                    else if (deltaheight > 0 && deltaheight >= deltaWidth)
                    {
                        // Height overshoots more: a 200x400 image into 100x100 keeps height 100
                        // and gets width 100*0.5 = 50.
                        double ratio = (double)ptitrenaturaletampon.Width / (double)ptitrenaturaletampon.Height;
                        taille.hauteur = ptitrenaturaletampon.Height > taille.hauteur ? taille.hauteur : ptitrenaturaletampon.Height;
                        taille.largeur = (int)(taille.hauteur * ratio);
                    }
                    else
                    {
                        // The image fits inside the box on both sides, so it keeps its natural
                        // size; for example a 50x80 image into 100x100 stays 50x80.
                        taille.largeur = ptitrenaturaletampon.Width;
                        taille.hauteur = ptitrenaturaletampon.Height;
                    }

                }
                catch { }
                // Stays empty unless a centre or middle position is chosen; it is written as the
                // align attribute of every stamp element.
                string align = "";
                switch (relativePosition)
                {
                    case BRIDATOEnumRelativePosition.HAUT_GAUCHE:
                        pointEtampon = new Point(10, (-10));
                        // The caption offset lies the image height plus 2 beyond the image offset;
                        // with a height of 50 it is (10, -62).
                        pointETextePajeSigner = new Point(10, (-10-(int)taille.hauteur-2));
                        break;
                    case BRIDATOEnumRelativePosition.HAUT_DROITE:
                        pointEtampon = new Point((-10), (-10));
                        pointETextePajeSigner = new Point((-10), (-10 - (int)taille.hauteur - 2));
                        break;
                    case BRIDATOEnumRelativePosition.BAS_GAUCHE:
                        // With a signing date, the two caption lines take the offsets nearest the
                        // edge (20, then 10 for the date) and the image moves out to 32; without a
                        // date no caption is written at all.
                        if (param?.timeSignParam != null)
                        {
                            pointETextePajeSigner = new Point(10, 20);
                            pointEtampon = new Point(10, 32);
                        }
                        else
                        {
                            pointEtampon = new Point(10, 10);
                            pointETextePajeSigner = new Point(10, 10+(int)taille.hauteur+2);
                        }
                        break;
                    case BRIDATOEnumRelativePosition.BAS_DROITE:
                    // Any position value not listed below also lands here and is treated as
                    // bottom-right.
                    default:
                        if (param?.timeSignParam != null)
                        {
                            pointETextePajeSigner = new Point((-10), 20);
                            pointEtampon = new Point((-10), 32);
                        }
                        else
                        {
                            pointEtampon = new Point((-10), 10);
                            pointETextePajeSigner = new Point((-10), 10+(int)taille.hauteur+2);
                        }
                        break;
                    case BRIDATOEnumRelativePosition.HAUT_CENTRE:
                        pointEtampon = new Point((-10), (-10));
                        pointETextePajeSigner = new Point((-10), (-10 - (int)taille.hauteur - 2));
                        align = "center";
                        break;
                    case BRIDATOEnumRelativePosition.BAS_CENTRE:
                        if (param?.timeSignParam != null)
                        {
                            pointETextePajeSigner = new Point(10, 20);
                            pointEtampon = new Point(10, 32);
                        }
                        else
                        {
                            pointEtampon = new Point(10, 10);
                            pointETextePajeSigner = new Point(10, 10 + (int)taille.hauteur + 2);
                        }
                        align = "center";
                        break;
                    // Both middle sides share the same zero horizontal offset; only align differs
                    // from the top cases.
                    case BRIDATOEnumRelativePosition.MILLIEU_DROITE:
                    case BRIDATOEnumRelativePosition.MILLIEU_GAUCHE:
                        pointEtampon = new Point(0, (-10));
                        pointETextePajeSigner = new Point(0, (-10 - (int)taille.hauteur - 2));
                        align = "middle";
                        break;
                    case BRIDATOEnumRelativePosition.MILLIEU_CENTRE:
                        pointEtampon = new Point(0, (-10));
                        pointETextePajeSigner = new Point(0, (-10 - (int)taille.hauteur - 2));
                        align = "center middle";
                        break;
                }
                // No page string means no stamp document, and null is returned.
                if (!string.IsNullOrEmpty(pagestring))
                {
                    // Every element is created in the pdfstamp namespace, and the root also
                    // carries it as an explicit xmlns attribute.
                    XNamespace ns = "http://www.pdf-tools.com/pdfstamp/";
                    XElement xElstamp = new XElement(ns + "pdfstamp", new XAttribute("xmlns", "http://www.pdf-tools.com/pdfstamp/"));
                    // image de signature 
                    XElement xElstampitem = new XElement(
                        ns + "stamp", new XAttribute("page", pagestring),
                        new XAttribute("relativepos", string.Format("{0} {1}", pointEtampon.X, pointEtampon.Y)),new XAttribute("align", align),
                        new XElement(ns + "image", new XAttribute("rect", string.Format("0 0 {0} {1}", taille.largeur, taille.hauteur)),
                        new XAttribute("filename", image.FullName)));
                    // The image stamp comes first; caption stamps are appended only when a signing
                    // date is set, and then param.certificate must be non-null or the outer catch
                    // returns null.
                    xElstamp.Add(xElstampitem);

                    // titre de la signature
                    if (param?.timeSignParam != null)
                    {

                        // signer par
                        xElstampitem = new XElement(
                            ns + "stamp", new XAttribute("page", pagestring),
                            new XAttribute("relativepos", string.Format("{0} {1}", pointETextePajeSigner.X, pointETextePajeSigner.Y)), new XAttribute("align", align),
                           new XElement(ns + "text",  new XAttribute("font", "Arial"), new XAttribute("size", "8"), "Signature numérique de : " + param.certificate.name));
                        xElstamp.Add(xElstampitem);

                        // signature date
                        xElstampitem = new XElement(
                            ns + "stamp", new XAttribute("page", pagestring),
                            new XAttribute("relativepos", string.Format("{0} {1}", pointETextePajeSigner.X, pointETextePajeSigner.Y-10)), new XAttribute("align", align),
                           new XElement(ns + "text", new XAttribute("font", "Arial"), new XAttribute("size", "8"), "Date : " + param.timeSignParam.datetime.ToString("yyyy-MM-dd HH:mm:ss zzz")));
                        // The date line's Y offset is 10 less than the name line's, and the
                        // timestamp includes its UTC offset.
                        xElstamp.Add(xElstampitem);

                    }
                    // The declaration marks the document as standalone with UTF-8 encoding.
                    stampxml = new XDocument(
                        new XDeclaration("1.0", "utf-8", "true"),
                       xElstamp);
                }
                    return stampxml;
            }
            catch { return stampxml; }
        }
        /// <summary>
        /// Retourne le fichier xml du tampon image
        /// </summary>
        /// <param name="param">parametrage de la signature</param>
        /// <returns>Fichier xml du tampon</returns>
        internal FileInfo getXmlFileStamp(ZalraLinParam param = null)
        {
            // Passing param enables the captions; the obsolete signeDocument path calls
            // getXmlstamp with null and so never gets them.
            var docstamp = getXmlstamp(param);
            if (docstamp != null)
            {
                // on crée un fichier sur le disque pour le récuperer au niveau du logiciel.
                // on ordonnance la signature
                FileInfo filestamptmp = BRIDATOFile.getFichierTemporaire();
                // dépose sur le disque 
                string filestampxml = System.IO.Path.ChangeExtension(filestamptmp.FullName, ".xml");
                // The temporary file is renamed to the .xml extension before the XML is written
                // into it; the result is null if either existence check fails.
                File.Move(filestamptmp.FullName, filestampxml);
                if (filestamptmp.Exists)
                {
                    FileInfo filestampret = new FileInfo(filestampxml);
                    if (filestampret.Exists)
                    {
                        docstamp.Save(filestampret.FullName);
                        return filestampret;
                    }
                }
            }
            return null;
        }
    }
}
