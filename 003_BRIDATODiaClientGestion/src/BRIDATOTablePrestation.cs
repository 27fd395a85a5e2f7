/*
 * Table access for PRESTATION rows selected through BRIDATOFiltreMissionPrestation, whose
 * ToSqlQuery turns optional criteria into one condition string. The condition starts from "1",
 * appends each chosen criterion with AND, and always ends with a GROUP BY on PREST_CODE. The table
 * runs that string with SQLSelectEnregistrements and returns the loaded records. It also exposes
 * two linked tables of service families.
 */
using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.DiaClient.Gestion.Temps.Enum;
using BRIDATO.SQL;
using BRIDATO.Util;
using System;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    [BRIDATOAttributSecuriteDiaClient(BRIDATOSecuriteDiaClient.Adresse, "ADR_ID")]
    internal class BRIDATOTablePrestation : BRIDATOTable<BRIDATOEnrPrestation>
    {
        #region Public Methods 

        public BRIDATOEnrPrestation[] RecupererPrestations(BRIDATOFiltreMissionPrestation filtre)
        {
            // The filter receives this table's connection to build its condition; the loaded
            // records are returned as they are.
            this.SQLSelectEnregistrements(filtre.ToSqlQuery(this.cnx));
            return this.enregistrements;
        }

        #endregion Public Methods 

        #region Constructeurs/Destructeurs

        public BRIDATOTablePrestation(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        }

        internal BRIDATOTablePrestation(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrPrestation);
        }

        #endregion

        #region Propriétés

        /// <summary>
        /// Linked records stored under the name "fam_prest1s", cast to their record type; an
        /// element of another type throws InvalidCastException on access.
        /// </summary>
        public BRIDATOEnrFam_prest1[] fam_prest1s => this.getArrayTableLie("fam_prest1s").Cast<BRIDATOEnrFam_prest1>().ToArray();

        /// <summary>
        /// Same for "fam_prest2s".
        /// </summary>
        public BRIDATOEnrFam_prest2[] fam_prest2s => this.getArrayTableLie("fam_prest2s").Cast<BRIDATOEnrFam_prest2>().ToArray();

        #endregion
    }

    public class BRIDATOFiltreMissionPrestation
    {
        #region Variables publiques

        /// <summary>
        /// Null leaves out every class condition.
        /// </summary>
        public BRIDATOEnumTempsType? TypeTemps;

        public long? IdentifiantAdresse;

        public string CodeMission;

        public string CodeExercice;

        #endregion

        #region Méthodes publiques 

        /// <summary>
        /// For example, DeboursAffectables with address 42 and mission "M1" gives "1 AND
        /// &lt;debours=1&gt; AND &lt;ADR_ID=42&gt; AND &lt;MISS_CODE='M1'&gt; GROUP BY
        /// PRESTATION.PREST_CODE".
        /// </summary>
        public string ToSqlQuery(BRIDATOBddCnx cnx)
        {
            var outilSql = new BRIDATOChaineSQL(cnx);

            // Starting from "1" lets each criterion be appended as " AND ..." without tracking
            // which one comes first; with no criteria, the result is "1 GROUP BY
            // PRESTATION.PREST_CODE".
            var requete = "1";

            if (this.TypeTemps != null)
            {
                // A type outside the five cases below adds no condition.
                switch (this.TypeTemps)
                {
                    // Affectable means neither disbursement nor expense, with the affectable flag
                    // set.
                    case BRIDATOEnumTempsType.Affectable:
                        requete += " AND (" +
                                            outilSql.construitConditionEgal("0", "PRESTATION.PREST_B_CLASSDEBOURS") + "AND " +
                                            outilSql.construitConditionEgal("0", "PRESTATION.PREST_B_CLASSFRAIS") + "AND " +
                                            outilSql.construitConditionEgal("1", "PRESTATION.PREST_B_CLASSAFFECTABLE") + ")";
                        break;
                    // Non-affectable uses the same two exclusions, with the non-affectable flag
                    // set.
                    case BRIDATOEnumTempsType.NonAffectable:
                        requete += " AND (" +
                                            outilSql.construitConditionEgal("0", "PRESTATION.PREST_B_CLASSDEBOURS") + "AND " +
                                            outilSql.construitConditionEgal("0", "PRESTATION.PREST_B_CLASSFRAIS") + "AND " +
                                            outilSql.construitConditionEgal("1", "PRESTATION.PREST_B_CLASSNONAFFECTABLE") + ")";
                        break;
                    // Disbursements need only the disbursement flag.
                    case BRIDATOEnumTempsType.DeboursAffectables:
                        requete += " AND " + outilSql.construitConditionEgal("1", "PRESTATION.PREST_B_CLASSDEBOURS");
                        break;
                    // Expenses count only when they are not also disbursements.
                    case BRIDATOEnumTempsType.FraisCollaborateurAffectable:
                        requete += " AND (" +
                                            outilSql.construitConditionEgal("1", "PRESTATION.PREST_B_CLASSFRAIS") + "AND " +
                                            outilSql.construitConditionEgal("0", "PRESTATION.PREST_B_CLASSDEBOURS") + ")";
                        break;
                    case BRIDATOEnumTempsType.SousTraitance:
                        requete += " AND " + outilSql.construitConditionEgal("1", "PRESTATION.PREST_B_CLASSTRAITANCE");
                        break;
                }
            }

            // Mission and exercise criteria apply only with an address, and CodeMission takes
            // priority: with address 42, mission "M1" and exercise "E1", only the ADR_ID and
            // MISS_CODE conditions are added.
            if (this.IdentifiantAdresse.HasValue)
            {
                requete += " AND " + outilSql.construitConditionEgal(this.IdentifiantAdresse.Value, "MISSPREST.ADR_ID");
                if (!string.IsNullOrEmpty(this.CodeMission))
                {
                    requete += " AND " + outilSql.construitConditionEgal(this.CodeMission, "MISSPREST.MISS_CODE");
                }
                else if (!string.IsNullOrEmpty(this.CodeExercice))
                {
                    requete += " AND " + outilSql.construitConditionEgal(this.CodeExercice, "MISSPREST.EXO_CODE");
                }
            }

            // Always appended, so each PREST_CODE comes back as a single row.
            requete += " GROUP BY " + "PRESTATION.PREST_CODE";

            return requete;
        }

        #endregion
    }
}
