namespace BRIDATO.Sign
{
    /// <summary>
    /// Parametre de taille de l'image du tampon logo
    /// </summary>
    internal class BRIDATOStampTaille
    {
        internal float largeur;
        internal float hauteur;

        internal BRIDATOStampTaille(float largeur, float hauteur)
        {
            this.largeur = largeur;
            this.hauteur = hauteur;
        }
    }
}
