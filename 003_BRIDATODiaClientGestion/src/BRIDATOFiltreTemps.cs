/*
 * Builds the text of a SQL WHERE clause for the TEMPS table from whichever filter fields are set.
 * ToSqlQuery starts with "1" and adds one " AND ..." condition for each field that has a value.
 * Field values are turned into SQL through BRIDATOChaineSQL on the given connection. When no field
 * is set, the clause stays "1" and matches every row.
 */
using BRIDATO.SQL;
using BRIDATO.Util;
using BRIDATO.DiaClient.Gestion.Temps.Enum;
using System;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    public class BRIDATOFiltreTemps
    {
        public long? Identifiant;
        public long[] Identifiants;
        public DateTime Debut;
        public DateTime Fin;
        public BRIDATOEnrCollab Collaborateur;
        public BRIDATOEnumTempsType? Type;
        public bool? EstValide;
        public long[] Dossiers;
        public string Exercice;
        public bool NonFacture;
        public long? PlanningIdentifiant;
        public long[] PlanningIdentifiants;

        public string ToSqlQuery(BRIDATOBddCnx cnx)
        {
            BRIDATOChaineSQL outilSQL = new BRIDATOChaineSQL(cnx);

            // Starting from "1" lets every condition begin with " AND ", whichever conditions end
            // up included.
            string where = "1";

            // Identifiant is cast to int before it is passed on; PlanningIdentifiant is passed as
            // a long.
            if (Identifiant != null)
            {
                where += " AND " + outilSQL.construitConditionEgal((int)Identifiant, "TEMPS.TEMPS_ID");
            }
            if (Identifiants != null && Identifiants.Length > 0)
            {
                where += " AND " + outilSQL.construitConditionIn(Identifiants, "TEMPS.TEMPS_ID");
            }
            // If only one bound is set, a missing start is sent as DateTime.MinValue and a missing
            // end as DateTime.MaxValue.
            if (Debut != DateTime.MinValue || Fin != DateTime.MinValue)
            {
                string debut = BRIDATODate.DateTimeVersDateChaine(this.Debut, BRIDATODate.Format.dateHeure);
                string fin = BRIDATODate.DateTimeVersDateChaine(this.Fin != DateTime.MinValue ? this.Fin : DateTime.MaxValue, BRIDATODate.Format.dateHeure);

                where += " AND " + outilSQL.construitConditionBetween(debut, fin, "TEMPS_DATE");
            }
            if (this.Collaborateur != null)
            {
                where += " AND " + outilSQL.construitConditionEgal(this.Collaborateur.sCode, "TEMPS.COL_CODE");
            }
            if(this.Type != null)
            {
                where += " AND " + outilSQL.construitConditionEgal((int)Type, "TEMPS_I_TYPE");
            }
            if(this.EstValide != null)
            {
                where += " AND " + outilSQL.construitConditionEgal((bool)EstValide, "TEMPS_B_VALIDE");
            }
            if(Dossiers != null && Dossiers.Length > 0)
            {
                where += " AND " + outilSQL.construitConditionIn(this.Dossiers, "TEMPS.ADR_ID");
            }
            // The exercise code is matched as a quoted literal and is skipped when it is null or
            // empty.
            if (!string.IsNullOrEmpty(Exercice))
            {
                where += " AND TEMPS.EXO_CODE=" + outilSQL.Quote(this.Exercice);
            }
            // Keeps only rows with TEMPS_I_ETAT = 1 and with zero in TEMPS_M_FACTURE and in all
            // four link columns. The row must also have L.PREST_B_CLASSFACT = 1, or 0 together
            // with a true flag from the billing service of the row's mission. The alias L is not
            // defined here, so the query that uses this clause must provide it.
            if (NonFacture)
            {
                string scalar = "SELECT pm.PREST_B_CLASSFACT FROM mission m LEFT JOIN prestation pm ON m.PREST_CODE_FACTURE = pm.PREST_CODE "
                    + " WHERE m.MISS_ID = TEMPS.MISS_ID";
                where += " AND TEMPS_I_ETAT = 1 AND LFACT_ID = 0 AND TEMPS_M_FACTURE = 0 AND LBROU_ID = 0 AND BROU_ID = 0 "
                    + "AND (L.PREST_B_CLASSFACT = 1 OR (L.PREST_B_CLASSFACT = 0 AND (" + scalar + ")))";
            }

            // A planning identifier of zero or less adds no condition.
            if (PlanningIdentifiant != null && PlanningIdentifiant > 0)
            {
                where += " AND " + outilSQL.construitConditionEgal((long)PlanningIdentifiant, "PLA_ID");
            }
            if (PlanningIdentifiants != null && PlanningIdentifiants.Any())
            {
                where += " AND " + outilSQL.construitConditionIn(PlanningIdentifiants, "PLA_ID");
            }

            return where;
        }
    }
}
