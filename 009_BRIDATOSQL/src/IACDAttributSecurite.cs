namespace BRIDATO.SQL
{
    /// <summary>
    /// Attribut de sécurité d'une table : jointure et condition qui restreignent les lignes lues à celles que la
    /// connexion a le droit de voir
    /// </summary>
    public interface IACDAttributSecurite
    {
        string getJointureSecurite(BRIDATOBddCnx cnx, BRIDATOAttributTableBdd tableASecuriser);
        string getWhereSecurite(BRIDATOBddCnx cnx, BRIDATOAttributTableBdd tableASecuriser);
        string[] getTablesJointureSecurite(BRIDATOBddCnx cnx);
    }
}
