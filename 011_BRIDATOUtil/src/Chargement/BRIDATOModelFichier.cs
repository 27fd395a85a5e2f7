namespace BRIDATO.Util.Chargement
{
    /// <summary>
    /// Fichier joint à une erreur inattendue : nom, type et contenu (octets en base64)
    /// </summary>
    public class BRIDATOModelFichier
    {
        /// <summary>
        /// Types de fichiers joints ; WX passe la valeur entière
        /// </summary>
        public enum TypesFichiers
        {
            Texte = 0,
            Json = 1,
            Xml = 2,
            Html = 3
        }

        public TypesFichiers Type { get; set; }

        public string Nom { get; set; }

        /// <summary>
        /// Contenu du fichier, en base64
        /// </summary>
        public string Contenu { get; set; }
    }
}
