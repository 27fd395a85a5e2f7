using BRIDATO.SQL;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.Util;
using BRIDATO.Secu;

namespace BRIDATO.DiaClient.Gestion
{
    #region filtres

    /// <summary>
    /// Classe filtre pour les webusers.
    /// </summary>
    public class BRIDATOFiltreWebuser_adresse
    {
        /// <summary>
        /// Id de l'utilisateur webuser.
        /// </summary>
        public long IdUtilisateur { get; set; }

        /// <summary>
        /// Codes (e-mails) des utilisateurs webuser.
        /// </summary>
        public IEnumerable<string> CodesUtilisateurs { get; set; }

        /// <summary>
        /// Ids des adresses (dosiers).
        /// </summary>
        public IEnumerable<long> IdsAdresses { get; set; }

        /// <summary>
        /// Renvoi les résultats comportant au moins un des types donnés.
        /// Si vide, pas de filtre sur les types. (API REST > résultat = 0, tous les dossiers).
        /// </summary>
        public List<BRIDATOEnrWebuser_adresse.EnumWuserType> Roles { get; set; }

        /// <summary>
        /// Si vrai, les résultats doivent comporter tous les types donnés et non un seul.
        /// Si Vrai et RolesInclureSansRole == True, alors le résultat ne devra contenir que les types donnés,
        /// et au minimum le type SANSROLE.
        /// </summary>
        public bool RolesExclusif { get; set; }

        /// <summary>
        /// Inclue les résultats avec un type SANSTYPE (0).
        /// </summary>
        public bool InclureUtilisateurSansRole { get; set; } = true;

        /// <summary>
        /// Génère un requête SQL correspondant au filtre courant.
        /// </summary>
        public string ToSqlQuery(BRIDATOBddCnx cnx)
        {
            BRIDATOChaineSQL outil = new BRIDATOChaineSQL(cnx);
            // Starts with "1" so that every criterion can be appended with " AND ".
            StringBuilder sql = new StringBuilder("1");

            if (IdUtilisateur > 0)
            {
                sql.AppendLine($" AND WEBUSER_ADRESSE.WUSER_ID = {IdUtilisateur}");
            }

            if (CodesUtilisateurs != null && CodesUtilisateurs.Any())
            {
                // This condition uses the WEBUSER_ISUITE table, so the query that uses this filter
                // must join it.
                sql.AppendLine(" AND " + outil.construitConditionIn(CodesUtilisateurs, "WEBUSER_ISUITE.WUSER_EMAIL"));
            }

            if (IdsAdresses != null && IdsAdresses.Any())
            {
                sql.AppendLine(" AND " + outil.construitConditionIn(IdsAdresses, "WEBUSER_ADRESSE.ADR_ID"));
            }

            if (Roles != null && Roles.Any())
            {
                // The roles are combined into a bit mask. For example, roles 1 and 4 give type 5,
                // and a row matches when it has bit 1 or bit 4 set.
                int type = 0;
                foreach (var role in Roles)
                {
                    type |= (int)role;
                }

                sql.AppendLine($" AND ((WEBUSER_ADRESSE.WUSER_BTM_TYPE & {type}) <> 0 ");

                if (RolesExclusif)
                {
                    // In exclusive mode, a row must also have no bits outside the mask. Type 1
                    // alone or type 5 matches, but type 3 does not.
                    sql.AppendLine($" AND (WEBUSER_ADRESSE.WUSER_BTM_TYPE & ~{type}) = 0");
                }

                if (InclureUtilisateurSansRole)
                {
                    // This OR is inside the parentheses opened above, so rows with no role are
                    // included alongside the other role conditions.
                    sql.AppendLine(" OR WEBUSER_ADRESSE.WUSER_BTM_TYPE = 0");
                }

                sql.AppendLine(")");
            }

            return sql.ToString();
        }
    }

    #endregion
}
