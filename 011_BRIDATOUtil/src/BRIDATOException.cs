using System;

namespace BRIDATO.Util
{
    /// <summary>
    /// Erreur fonctionnelle des DLL BRIDATO (message destiné à l'utilisateur)
    /// </summary>
    public class BRIDATOException : Exception
    {
        public BRIDATOException(string message) : base(message)
        {
        }
    }
}
