using System;

namespace BRIDATO.Util
{
    /// <summary>
    /// Erreur fonctionnelle des DLL BRIDATO (message destiné à l'utilisateur)
    /// </summary>
    public class BRIDATOException : Exception
    {
        /// <summary>Détail technique de l'erreur (ex. la requête en cause), hors du message</summary>
        public string detail { get; }

        public BRIDATOException(string message) : base(message)
        {
        }

        public BRIDATOException(string message, string detail) : base(message)
        {
            this.detail = detail;
        }
    }
}
