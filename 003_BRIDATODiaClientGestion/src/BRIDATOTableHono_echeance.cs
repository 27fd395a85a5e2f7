/*
 * Aggregates fee instalments (hono_echeance) per dossier with hand-built SQL run through ACDSQL.
 * RecupererHonorairesParDossier counts and sums the unbilled, positive instalments of each of the
 * three previous calendar months, keyed first by dossier and then by YYYYMM month.
 * RecupererPourcentageAvancementFacturationHonoraires returns the share of instalments already
 * billed in each dossier's current fiscal year. An empty adrIds array removes the dossier filter
 * in both.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableHono_echeance : BRIDATOTable<BRIDATOEnrHono_echeance>
    {
        /// <summary>
        /// Permet de récupérer les honoraires des trois derniers mois pour les dossiers
        /// </summary>
        /// <param name="adrIds">Identifiants des dossiers</param>
        /// <returns></returns>
        public Dictionary<long, Dictionary<string, (int nbHnEcheance, decimal totalHnEcheance)>> RecupererHonorairesParDossier(long[] adrIds)
        {
            // Months are counted back from today and never include the current month: run in month
            // 05 they are 04, 03 and 02 of the same year, while in month 01 they roll back to 12,
            // 11 and 10 of the year before.
            string mmAnnee1 = BRIDATODate.DateTimeVersDateChaine(DateTime.Now.AddMonths(-1), BRIDATODate.Format.AAAAMM);
            string mmAnnee2 = BRIDATODate.DateTimeVersDateChaine(DateTime.Now.AddMonths(-2), BRIDATODate.Format.AAAAMM);
            string mmAnnee3 = BRIDATODate.DateTimeVersDateChaine(DateTime.Now.AddMonths(-3), BRIDATODate.Format.AAAAMM);

            StringBuilder honoCritiquesMMRequest = new StringBuilder();
            honoCritiquesMMRequest.AppendLine("SELECT hono_echeance.ADR_ID,");
            // Each pair of SUMs uses the same test (that month, not billed, amount above zero):
            // the first counts the rows and the second adds their amounts. The amount is compared
            // with the string '0', leaving the conversion to the database.
            honoCritiquesMMRequest.AppendLine("SUM(IF(HONOECH_AAAAMM = '" + mmAnnee1 + "' && HONOECH_B_FACTURE = 0 && HONOECH_M_ECHEANCE > '0', 1, 0)) AS MM1,");
            honoCritiquesMMRequest.AppendLine("SUM(IF(HONOECH_AAAAMM = '" + mmAnnee1 + "' && HONOECH_B_FACTURE = 0 && HONOECH_M_ECHEANCE > '0', HONOECH_M_ECHEANCE, 0)) AS MontantMM1,");
            honoCritiquesMMRequest.AppendLine("SUM(IF(HONOECH_AAAAMM = '" + mmAnnee2 + "' && HONOECH_B_FACTURE = 0 && HONOECH_M_ECHEANCE > '0', 1, 0)) AS MM2,");
            honoCritiquesMMRequest.AppendLine("SUM(IF(HONOECH_AAAAMM = '" + mmAnnee2 + "' && HONOECH_B_FACTURE = 0 && HONOECH_M_ECHEANCE > '0', HONOECH_M_ECHEANCE, 0)) AS MontantMM2,");
            honoCritiquesMMRequest.AppendLine("SUM(IF(HONOECH_AAAAMM = '" + mmAnnee3 + "' && HONOECH_B_FACTURE = 0 && HONOECH_M_ECHEANCE > '0', 1, 0)) AS MM3,");
            honoCritiquesMMRequest.AppendLine("SUM(IF(HONOECH_AAAAMM = '" + mmAnnee3 + "' && HONOECH_B_FACTURE = 0 && HONOECH_M_ECHEANCE > '0', HONOECH_M_ECHEANCE, 0)) AS MontantMM3");
            honoCritiquesMMRequest.AppendLine("FROM hono_echeance");
            // The IN list limits the scan to the three months, so the conditional SUMs only split
            // rows among them.
            honoCritiquesMMRequest.AppendLine("WHERE HONOECH_AAAAMM IN ('" + mmAnnee3 + "','" + mmAnnee2 + "','" + mmAnnee1 + "')");
            if (adrIds.Length > 0)
            {
                BRIDATOChaineSQL chaineSQL = new BRIDATOChaineSQL(cnx);
                honoCritiquesMMRequest.AppendLine(" AND " + chaineSQL.construitConditionIn(adrIds, "hono_echeance.ADR_ID"));
            }
            honoCritiquesMMRequest.AppendLine("GROUP BY ADR_ID");
            Dictionary<long, Dictionary<string, (int nbHnEcheance, decimal totalHnEcheance)>> honoCritiquesMM =
             new Dictionary<long, Dictionary<string, (int nbHnEcheance, decimal totalHnEcheance)>>();
            using (ACDSQL qrsql = new ACDSQL(cnx))
            {
                qrsql.Exec(honoCritiquesMMRequest.ToString());
                while (qrsql.Suivant())
                {
                    // Each dossier returned gets all three month keys, with (0, 0) for a month
                    // that has no matching instalment; a dossier with no rows at all in those
                    // months is missing from the result.
                    honoCritiquesMM.Add(qrsql.ColInt(0),
                     new Dictionary<string, (int nbHnEcheance, decimal totalHnEcheance)>()
                     {
                         { mmAnnee1, (qrsql.ColInt(1), qrsql.ColDecimal(2)) },
                         { mmAnnee2, (qrsql.ColInt(3), qrsql.ColDecimal(4)) },
                         { mmAnnee3, (qrsql.ColInt(5), qrsql.ColDecimal(6)) },
                     });
                }
            }
            return honoCritiquesMM;
        }

        /// <summary>
        /// Permet de récupérer le pourcentage d'avancement de facturation des honoraires.
        /// </summary>
        /// <param name="adrIds">Identifiants des dossier dont on veut le suivi</param>
        /// <returns></returns>
        public decimal RecupererPourcentageAvancementFacturationHonoraires(long[] adrIds)
        {
            StringBuilder honorairesRequest = new StringBuilder();

            honorairesRequest.AppendLine("SELECT COUNT(honoech_id),");
            honorairesRequest.AppendLine("SUM(IF(HONOECH_B_FACTURE = 1, 1, 0))");
            honorairesRequest.AppendLine("FROM hono_echeance");
            // The correlated subquery matches each instalment against the exercice flagged current
            // for its own dossier; a dossier with no current exercice contributes no rows.
            honorairesRequest.AppendLine("WHERE exo_code = (SELECT exo_code FROM exercice WHERE exo_b_courant = 1 AND exercice.adr_id = hono_echeance.adr_id)");

            if (adrIds.Length > 0)
            {
                BRIDATOChaineSQL chaineSQL = new BRIDATOChaineSQL(cnx);
                honorairesRequest.AppendLine(" AND " + chaineSQL.construitConditionIn(adrIds, "hono_echeance.ADR_ID"));
            }

            using (ACDSQL qrsql = new ACDSQL(cnx))
            {
                qrsql.Exec(honorairesRequest.ToString());
                if (qrsql.Suivant())
                {
                    int nbHnEcheance = qrsql.ColInt(0);

                    // With no instalments the result is 0 rather than a division by zero;
                    // otherwise 12 billed out of 48, for example, gives 25.
                    if (nbHnEcheance > 0)
                    {
                        double nbHnFacturees = qrsql.ColInt(1);

                        return (decimal)nbHnFacturees / nbHnEcheance * 100;
                    }
                }
            }
            return decimal.Zero;
        }

        public BRIDATOTableHono_echeance(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
            // !!!! HONO_ECHEANCE NON ARCHIVABLE
        }


        internal BRIDATOTableHono_echeance(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
            // !!!! HONO_ECHEANCE NON ARCHIVABLE
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrHono_echeance);
        }
    }
}
