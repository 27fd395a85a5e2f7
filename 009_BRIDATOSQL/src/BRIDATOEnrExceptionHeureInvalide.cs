using BRIDATO.Util;

namespace BRIDATO.SQL
{
    /// <summary>
    /// Heure invalide refusée par une rubrique heure d'un enregistrement (message destiné à l'utilisateur)
    /// </summary>
    public class BRIDATOEnrExceptionHeureInvalide : BRIDATOException
    {
        public BRIDATOEnrExceptionHeureInvalide(string message) : base(message)
        {
        }
    }
}
