using System;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion.Connexion.Exception
{
    /// <summary>
    /// Exception lié à la licence de la base Dia Client d'un client.
    /// </summary>
    public class BRIDATOExceptionLicence : BRIDATOException
    {
        /// <summary>
        /// Instancie une nouvelle instance d'<see cref="BRIDATOExceptionLicence"/>.
        /// </summary>
        /// <param name="psMessage">Détail de l'erreur de licence.</param>
        public BRIDATOExceptionLicence(string psMessage)
          : base("Licence DiaClient invalide : " + psMessage) { }
    }
}
