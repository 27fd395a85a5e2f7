/*
 * Class attribute that adds no join or join tables. It adds a WHERE condition only when the
 * connection's security flags the payroll task creation function, limiting rows to those with an
 * empty MOTIFABS_CODE_PAIE.
 */
using BRIDATO.Util;
using BRIDATO.SQL;

using BRIDATO.DiaClient.Gestion.Securite;

namespace BRIDATO.DiaClient.Gestion.Attribut
{
    [System.AttributeUsage(System.AttributeTargets.Class)]
    internal class BRIDATOAttributSecuriteTacheLiePaie : System.Attribute, IACDAttributSecurite
    {
        public string getJointureSecurite(BRIDATOBddCnx cnx, BRIDATOAttributTableBdd tableASecuriser)
        {
            return "";
        }

        public string getWhereSecurite(BRIDATO.SQL.BRIDATOBddCnx cnx, BRIDATOAttributTableBdd tableASecuriser)
        {
            // The direct cast throws if the connection does not implement IACDConnexionDia.
            if (((BRIDATO.DiaClient.Gestion.IACDConnexionDia)cnx).Securite.isSecurise(BRIDATOEnumSecuriteFct.FCT_PLANNING_CREATION_TACHE_PAIE))
            {
                return "MOTIFABS_CODE_PAIE = ''";
            }
            else
            {
                return "";
            }
        }

        public string[] getTablesJointureSecurite(BRIDATOBddCnx cnx)
        {
            return null;
        }
    }
}
