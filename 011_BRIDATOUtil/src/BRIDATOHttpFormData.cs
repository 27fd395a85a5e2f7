namespace BRIDATO.Util
{
    /// <summary>
    /// Champ d'un envoi multipart/form-data : texte, ou fichier dont valeur est le chemin
    /// </summary>
    public class BRIDATOHttpFormData
    {
        public string nom;
        public string valeur;

        /// <summary>
        /// Vrai : valeur est le chemin du fichier à envoyer
        /// </summary>
        public bool EstFichier { get; set; }

        public BRIDATOHttpFormData(string nom, string valeur)
        {
            this.nom = nom;
            this.valeur = valeur;
        }
    }
}
