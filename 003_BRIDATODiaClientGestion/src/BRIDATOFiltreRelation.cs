/*
 * Builds the condition used to select relations: each property that is set adds one AND clause.
 * BRIDATOTableRelation.RecupererRelations passes the result straight to its selection, so it must
 * stay a bare condition without the WHERE keyword.
 */
using BRIDATO.SQL;
using BRIDATO.Util;
using System;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    public class BRIDATOFiltreRelation
    {
        /// <summary>
        /// Mettre IdRelation a 0 pour récupérer toutes les relations d'une adresse
        /// </summary>
        public long IdRelation { get; set; }

        /// <summary>
        /// Turned into an IN condition on REL_ID; null or empty adds nothing, and when IdRelation
        /// is also set both clauses must hold.
        /// </summary>
        public long[] IdsRelations { get; set; }

        public long IdAdresse { get; set; }

        public Boolean AvecRIB { get; set; }

        public String[] CodesTypesDeRelation { get; set; }

        public BRIDATOEnumTypesDeRelation? TypesDeRelation { get; set; }

        public String ToSqlQuery(BRIDATOBddCnx cnx)
        {
            BRIDATOChaineSQL ChaineSQL = new BRIDATOChaineSQL(cnx);

            // Seeding with "1" lets every clause start with " AND ", and with no filter set the
            // result is just "1"; IdAdresse 12 with AvecRIB gives "1 AND RELATION.ADR_ID = 12 AND
            // (RELATION.REL_RIB <> '' OR RELATION.REL_IBAN <> '')".
            string Where = "1";

            if (IdRelation > 0)
            {
                Where += String.Format(" AND RELATION.REL_ID = {0}", IdRelation);
            }

            if (IdsRelations != null && IdsRelations.Length > 0)
            {
                Where += " AND " + ChaineSQL.construitConditionIn(IdsRelations.ToList(), "RELATION.REL_ID");
            }

            if (IdAdresse > 0)
            {
                Where += " AND RELATION.ADR_ID = " + IdAdresse;
            }

            if (AvecRIB)
            {
                Where += " AND (RELATION.REL_RIB <> '' OR RELATION.REL_IBAN <> '')";
            }

            if (CodesTypesDeRelation != null && CodesTypesDeRelation.Any())
            {
                Where += " AND " + ChaineSQL.construitConditionIn(CodesTypesDeRelation, "RELATION.RELTYPE_CODE");
            }

            // These clauses read relation_type rather than RELATION, so the receiving query must
            // have relation_type in scope; any other enum value adds nothing.
            if (TypesDeRelation != null && TypesDeRelation == BRIDATOEnumTypesDeRelation.Associe)
            {
                Where += " AND relation_type.RELTYPE_B_ASSOCIE = 1";
            }

            if (TypesDeRelation != null && TypesDeRelation == BRIDATOEnumTypesDeRelation.Banque)
            {
                Where += " AND relation_type.RELTYPE_B_BANQUE = 1";
            }

            return Where;
        }
    }
}
