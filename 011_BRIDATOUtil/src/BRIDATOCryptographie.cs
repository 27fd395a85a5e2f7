namespace BRIDATO.Util
{
    /// <summary>
    /// Chiffrement des données BRIDATO
    /// </summary>
    public static class BRIDATOCryptographie
    {
        /// <summary>
        /// Compresse et chiffre un fichier source vers un fichier destination ; vrai si réussi
        /// </summary>
        public delegate bool ZipCrypte(string fichierSource, string fichierDestination);
    }
}
