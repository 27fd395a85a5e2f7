using BRIDATO.Util;
using System.Linq;
using BRIDATO.SQL;
using System;

namespace BRIDATO.DiaClient.Gestion.Dossier.Filtre
{
    /// <summary>
    /// Filtre utilisé pour rechercher les jonctions adresse/correspondant en base de données.
    /// </summary>
    public class BRIDATOFiltreAdrCor
    {
        /// <summary>
        /// Id du correspondant à restreindre.
        /// </summary>
        public long IdCorrespondant { get; set; }

        /// <summary>
        /// Id du dossier à restreindre.
        /// </summary>
        public long IdDossier { get; set; }

        /// <summary>
        /// Ids des adresse par lesquels on souhaite filtrer.
        /// </summary>
        public long[] IdsAdresses { get; set; }
        /// <summary>
        /// Ids des correspondant par lesquels on souhaite filtrer.
        /// </summary>
        public long[] IdsCorrespondant { get; set; }

        /// <summary>
        /// Type de correspondant par lesquels on souhaite filtrer.
        /// </summary>
        public BRIDATOEnumTypeCorrespondant[] TypeCorrespondants { get; set; }

        /// <summary>
        /// Convertit le filtre en conditions SQL.
        /// </summary>
        /// <param name="cnx">Connexion à la base de données.</param>
        /// <returns>
        /// La correpondant SQL des filtres.
        /// </returns>
        public string ToSqlQuery(BRIDATOBddCnx cnx)
        {
            // The conditions start from "1" so that each filter can be appended with " AND "
            // whether or not an earlier one was added; with no filter set the result is just "1",
            // which matches every row.
            BRIDATOChaineSQL csql = new BRIDATOChaineSQL(cnx);
            string retour = "1";

            // Zero or negative ids mean "no restriction"; only strictly positive values add a
            // condition.
            if (IdCorrespondant > 0)
            {
                retour += string.Format(" AND ADR_COR.COR_ID = {0}", IdCorrespondant);
            }

            if (IdDossier > 0)
            {
                retour += string.Format(" AND ADR_COR.ADR_ID = {0}", IdDossier);
            }

            // Null and empty arrays are both skipped, so an empty list restricts nothing rather
            // than matching nothing.
            if (IdsCorrespondant != null && IdsCorrespondant.Any())
            {
                retour += " AND " + csql.construitConditionIn(IdsCorrespondant, "ADR_COR.COR_ID");
            }

            if (IdsAdresses != null && IdsAdresses.Any())
            {
                retour += " AND " + csql.construitConditionIn(IdsAdresses, "ADR_COR.ADR_ID");
            }

            if (TypeCorrespondants != null && TypeCorrespondants.Any())
            {
                // Enum values are cast to their numeric value so they can be compared with the
                // integer column.
                retour += " AND " + csql.construitConditionIn(TypeCorrespondants.Select(E => (long)E), "ADR_COR.AC_I_TYPE");
            }
            return retour;
        }
    }
}
