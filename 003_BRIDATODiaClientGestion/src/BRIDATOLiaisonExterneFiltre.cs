/*
 * Holds optional criteria for external-link records and turns them into a SQL condition. A
 * criterion left null or empty adds nothing, and razFiltre puts every criterion back to that state
 * so the instance can be reused.
 */
using BRIDATO.SQL;
using BRIDATO.Util;
using System;

namespace BRIDATO.DiaClient.Gestion
{
    public class BRIDATOLiaisonExterneFiltre
    {
        public BRIDATOLiaisonExterneFiltre()
        {
        }

        public BRIDATOEnumLiaisonExtType? typeLiaison = null;
        public BRIDATOEnumLiaisonExtTable? typeTable = null;
        public string valeur;
        public string rubriqueExterne;
        public string valeurExterne;

        internal string getConditionSQL(BRIDATOBddCnx cnx)
        {

            var outilSQL = new BRIDATOChaineSQL(cnx);

            // Starting from "1" lets each set criterion be appended as " AND ..."; with nothing
            // set the condition stays "1" and matches every row.
            string condition = "1";
            // IsDefined also rejects an integer cast to the enum that is not one of its declared
            // members, so such a value filters nothing.
            if (typeLiaison != null && Enum.IsDefined(typeof(BRIDATOEnumLiaisonExtType), typeLiaison))
            {
                condition += " AND " + outilSQL.construitConditionEgal((int)typeLiaison, "LEXT_I_TYPE_EXT");
            }
            if (typeTable != null && Enum.IsDefined(typeof(BRIDATOEnumLiaisonExtTable), typeTable))
            {
                condition += " AND " + outilSQL.construitConditionEgal((int)typeTable, "LEXT_I_TABLE");
            }
            if (!string.IsNullOrEmpty(valeur))
            {
                condition += " AND " + outilSQL.construitConditionEgal(valeur, "LEXT_VALEUR");
            }
            if (!string.IsNullOrEmpty(rubriqueExterne))
            {
                condition += " AND " + outilSQL.construitConditionEgal(rubriqueExterne, "LEXT_RUBRIQUE_EXT");
            }
            if (!string.IsNullOrEmpty(valeurExterne))
            {
                condition += " AND " + outilSQL.construitConditionEgal(valeurExterne, "LEXT_VALEUR_EXT");
            }

            return condition;
        }

        internal void razFiltre()
        {
            typeLiaison = null;
            typeTable = null;
            // Empty strings count as unset, because getConditionSQL tests these fields with
            // IsNullOrEmpty.
            valeur = "";
            rubriqueExterne = "";
            valeurExterne = "";
        }
    }
}
