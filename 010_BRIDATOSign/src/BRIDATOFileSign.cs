using System.IO;

namespace BRIDATO.Sign
{
    /// <summary>
    /// Ensemble des proprietes pour effectuer une signature
    /// </summary>
    public class BRIDATOFileSign
    {
        /// <summary>
        /// Fichier d'entrée
        /// </summary>
        public FileInfo Filein;
        /// <summary>
        /// Fichier de sortie
        /// </summary>
        public FileInfo Fileout;
        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="filein">Fichier d'entrée</param>
        /// <param name="fileout">Fichier de sortie</param>
        public BRIDATOFileSign(FileInfo filein, FileInfo fileout)
        {
            Filein = filein;
            Fileout = fileout;
        }
    }
}
