using BRIDATO.DiaClient.Gestion.Connexion.Exception;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Clé d'un pack de licence (paramètres LICENCE_*) : option et nombre d'unités qu'elle accorde.
    /// Aucun schéma de vérification des clés de pack n'est connu ici : toute clé est refusée.
    /// </summary>
    internal class BRIDATOLicence
    {
        private int idOption;
        private int nbUnit;

        public void analyseLicence(string nom, string ville, string cle, bool bLicenceWeb)
        {
            throw new BRIDATOExceptionLicence("La clé de pack saisie est invalide");
        }

        public int getidOption()
        {
            return idOption;
        }

        public int getnbUnit()
        {
            return nbUnit;
        }
    }
}
