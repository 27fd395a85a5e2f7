using System;
using System.Linq;
using System.Text;

using BRIDATO.Util;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion.Attribut
{
    /// <summary>
    /// Sécurité d'accès aux types de dépôt selon la connexion en cours.
    /// </summary>
    internal class BRIDATOAttributSecuriteTypeiDepot : Attribute, IACDAttributSecurite
    {
        /// <summary>
        /// Aucune jointure de sécurité pour les types de dépôt.
        /// </summary>
        public string getJointureSecurite(BRIDATOBddCnx cnx, BRIDATOAttributTableBdd tableASecuriser)
        {
            return "";
        }

        /// <summary>
        /// Restreint les types de dépôt visibles par un client, et par un utilisateur à ceux de ses paniers.
        /// </summary>
        public string getWhereSecurite(BRIDATOBddCnx cnx, BRIDATOAttributTableBdd tableASecuriser)
        {
            // Only client connections are restricted; for any other connection an empty string
            // means no condition.
            StringBuilder sb = new StringBuilder();
            IACDConnexionDia connexionDia = (IACDConnexionDia)cnx;
            BRIDATOChaineSQL csql = new BRIDATOChaineSQL(cnx);

            if (connexionDia.estUnClient)
            {
                if (connexionDia.Mode == BRIDATOEnumTypeConnexion.Utilisateur)
                {
                    BRIDATOTableWebuser_paniere tablePaniere = new BRIDATOTableWebuser_paniere(cnx);
                    BRIDATOEnrWebuser_paniere[] paniers = tablePaniere.Recuperer(connexionDia.webuserEnCours.idId);
                    // When the user has no baskets, no id restriction is added and only the
                    // collaborator flag filter applies.
                    if (paniers != null && paniers.Length != 0)
                    {
                        sb.AppendFormat("{0} AND ", csql.construitConditionIn(paniers.Select(T => T.idTepot).ToArray(), "TYPE_IDEPOT.TIDEPOT_ID"));
                    }
                }
                // For clients, types of dépôt reserved to collaborators are always excluded.
                sb.Append("TYPE_IDEPOT.TIDEPOT_B_COLLAB=0");
                return sb.ToString();
            }
            return "";
        }

        /// <summary>
        /// Aucune table de jointure de sécurité pour les types de dépôt.
        /// </summary>
        public string[] getTablesJointureSecurite(BRIDATOBddCnx cnx)
        {
            return null;
        }
    }
}
