using BRIDATO.Util;

namespace BRIDATO.SQL
{
    /// <summary>
    /// Date invalide refusée par une rubrique date d'un enregistrement (message destiné à l'utilisateur)
    /// </summary>
    public class BRIDATOEnrExceptionDateInvalide : BRIDATOException
    {
        public BRIDATOEnrExceptionDateInvalide(string message) : base(message)
        {
        }
    }
}
