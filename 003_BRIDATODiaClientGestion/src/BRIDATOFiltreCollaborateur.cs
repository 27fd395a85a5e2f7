using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Filtre des collaborateurs : sans critère, tous les collaborateurs sont retenus
    /// </summary>
    public class BRIDATOFiltreCollaborateur
    {
        public string ToSqlQuery(BRIDATOBddCnx cnx)
        {
            return "1";
        }
    }
}
