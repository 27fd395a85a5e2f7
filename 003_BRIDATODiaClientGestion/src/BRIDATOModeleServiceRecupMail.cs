using System;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Plain settings holder for the mail collection service; it does no checking, so Serveur, IP,
    /// Version and DateMiseAJour stay free strings whose format is up to whoever reads them.
    /// </summary>
    public class BRIDATOModeleServiceRecupMail
    {
        #region Properties
        /// <summary>
        /// Définit si le service démarre automatiquement
        /// </summary>
        public bool Demarre { get; set; }
        /// <summary>
        /// Définit l'instance du boss est le service devra se connecter pour la récupération du mail
        /// </summary>
        public string Instance { get; set; }
        /// <summary>
        /// Définit si ce modèle est utilisé en tant que serveur ou poste
        /// </summary>
        public string Serveur { get; set; }
        /// <summary>
        /// Définit l'ip du serveur que le poste devra où le service en cours doit se connecter.
        /// </summary>
        public string IP { get; set; }
        /// <summary>
        /// Définit la version du modele
        /// </summary>
        public string Version { get; set; }
        /// <summary>
        /// Définit la date de mise à jour du modele
        /// </summary>
        public string DateMiseAJour { get; set; }
        /// <summary>
        /// Définit l'adresse mail du service
        /// </summary>
        public string AdresseMail { get; set; }
        /// <summary>
        /// Définit si la telecollecte doit se brancher sur l'adresse avec le suffixe +dia ou sur la vrai adresse
        /// </summary>
        public bool PlusAddressing { get; set; }
        #endregion
    }
}
