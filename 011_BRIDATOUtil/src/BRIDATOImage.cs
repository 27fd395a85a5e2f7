using System;
using System.Drawing;
using System.IO;

namespace BRIDATO.Util
{
    /// <summary>
    /// Outils d'images
    /// </summary>
    public static class BRIDATOImage
    {
        /// <summary>Côté maximal d'une miniature, en pixels</summary>
        private const int TAILLE_MINIATURE = 150;

        /// <summary>
        /// Miniature de l'image (proportions gardées, côté maximal TAILLE_MINIATURE ; une petite image garde sa taille)
        /// </summary>
        public static Image CreerMiniature(byte[] image)
        {
            using (MemoryStream flux = new MemoryStream(image))
            using (Image source = Image.FromStream(flux))
            {
                double echelle = Math.Min(1.0, (double)TAILLE_MINIATURE / Math.Max(source.Width, source.Height));
                return new Bitmap(source, Math.Max(1, (int)(source.Width * echelle)), Math.Max(1, (int)(source.Height * echelle)));
            }
        }
    }
}
