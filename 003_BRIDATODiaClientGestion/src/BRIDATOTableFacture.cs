/*
 * Reads invoices (facture) and invoice lines (lignfact) in two ways. Filter-based calls go through
 * the generic table base (SelectEnregistrements, SQLCompte, SQLSomme) and return records, counts
 * or sums. Hand-built aggregate SQL runs through ACDSQL and returns dictionaries: revenue per
 * mission over three periods, edited but untransferred invoices by age, and the share of last
 * quarter's invoices already sent. An empty adrIds array drops the dossier condition, so these
 * aggregates then cover all dossiers. The class carries a security attribute keyed on ADR_ID.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
    [BRIDATOAttributSecuriteDiaClient(BRIDATOSecuriteDiaClient.Adresse, "ADR_ID")]
    internal class BRIDATOTableFacture : BRIDATOTable<BRIDATOEnrFacture>
    {
        /// <summary>
        /// Récupère la liste des factures du client.
        /// </summary>
        /// <returns></returns>
        public BRIDATOEnrFacture[] RecupererFactures(BRIDATOFiltreFacture filtre)
        {
            StringBuilder join = new StringBuilder();
            // The document joins are added only when Diffusable or Signee is set; LEFT JOIN keeps
            // invoices that have no linked document.
            if (filtre.Diffusable != null || filtre.Signee != null)
            {
                join.AppendLine(" LEFT JOIN doc_arbo_adr ON facture.DAA_ID=doc_arbo_adr.DAA_ID");
                join.AppendLine(" LEFT JOIN document ON document.DOC_ID=doc_arbo_adr.DOC_ID");
            }
            string cond = filtre.ToSqlQuery(cnx);
            string limit = string.Empty;
            // A null or false DerniereFacture adds no limit; true adds LIMIT 1, which with the
            // FACT_DATE DESC order keeps only the most recent invoice.
            if (filtre.DerniereFacture != null)
            {
                if (filtre.DerniereFacture == true)
                {
                    limit = "LIMIT 1";
                }
            }
            this.SelectEnregistrements(cond, join.ToString(), "FACT_DATE DESC", limit, true);
            return this.enregistrements;
        }

        /// <summary>
        /// Récupère la facture du client par son Uuid Pic.
        /// </summary>
        /// <returns></returns>
        public BRIDATOEnrFacture RecupererParUuidPic(Guid uuidFacturePic)
        {
            // The Guid is written in its default hyphenated form and quoted;
            // PremierEnregistrementOuNull gives null when no invoice matches.
            this.SQLSelectEnregistrements("FACTURE.FACT_GUUID_PIC=" + this.outilSQL.Quote(uuidFacturePic.ToString()));
            return this.PremierEnregistrementOuNull();
        }

        /// <summary>
        /// Récupère la somme des factures du client par code règlement.
        /// </summary>
        /// <returns></returns>
        public Dictionary<string[], decimal> RecupererSommeHorsTaxesFactureParReglement(string condition)
        {
            // Sums FACT_M_HT grouped by REG_CODE; each key is an array of grouping values such as
            // ["CHQ"], and as arrays compare by reference, a lookup with a new equal array finds
            // nothing.
            Dictionary<string[], decimal> sommeParReglement = this.SQLSomme("FACT_M_HT", new[] { "REG_CODE" }, condition);
            return sommeParReglement;
        }

        /// <summary>
        /// Permet de récupérer le nombre de factures
        /// </summary>
        /// <param name="filtre">filtre de la requête SQL</param>
        /// <returns>Retourne le nombre de factures</returns>
        public int RecupererNombreFactures(BRIDATOFiltreFacture filtre)
        {
            return this.SQLCompte(filtre.ToSqlQuery(this.cnx));
        }

        /// <summary>
        /// Permet de récupérer la somme des factures des clients HT
        /// </summary>
        /// <param name="filtre">filtre de la requête SQL</param>
        /// <returns>Retourne la somme des factures des clients HT</returns>
        public decimal RecupererSommeHorsTaxesFactures(BRIDATOFiltreFacture filtre)
        {
            return this.SQLSomme("FACT_M_HT", filtre.ToSqlQuery(this.cnx));
        }

        /// <summary>
        /// Permet de récupérer le Chiffre d'Affaire par mission entre N et Nmoins2
        /// </summary>
        public Dictionary<string, decimal[]> RecupererChiffreAffaireParMissionNNmoins1Nmoins2(long[] adrIds, DateTime dateDebutN, DateTime dateFinN, DateTime dateDebutNMoins1, DateTime dateFinNMoins1, DateTime dateDebutNMoins2, DateTime dateFinNMoins2)
        {
            StringBuilder sql = new StringBuilder();
            sql.AppendLine("SELECT miss_code,");
            // Each SUM adds lfact_m_pv only for invoices dated inside its own period, giving N,
            // N-1 and N-2 columns from one scan.
            sql.AppendLine("SUM(if(FACT_DATE BETWEEN '" + BRIDATODate.DateTimeVersDateChaine(dateDebutN) + "' AND '" + BRIDATODate.DateTimeVersDateChaine(dateFinN) + "',lfact_m_pv,0)),");
            sql.AppendLine("SUM(if(FACT_DATE BETWEEN '" + BRIDATODate.DateTimeVersDateChaine(dateDebutNMoins1) + "' AND '" + BRIDATODate.DateTimeVersDateChaine(dateFinNMoins1) + "',lfact_m_pv,0)),");
            sql.AppendLine("SUM(if(FACT_DATE BETWEEN '" + BRIDATODate.DateTimeVersDateChaine(dateDebutNMoins2) + "' AND '" + BRIDATODate.DateTimeVersDateChaine(dateFinNMoins2) + "',lfact_m_pv,0)) ");
            sql.AppendLine("FROM lignfact");
            sql.AppendLine("JOIN facture ON (lignfact.fact_id=facture.fact_id)");
            // The WHERE range runs from the start of N-2 to the end of N, which expects the three
            // periods in that order; lines outside it never reach the SUMs.
            sql.AppendLine("WHERE facture.FACT_DATE BETWEEN '" + BRIDATODate.DateTimeVersDateChaine(dateDebutNMoins2) + "' AND '" + BRIDATODate.DateTimeVersDateChaine(dateFinN) + "'");
            if (adrIds.Length > 0)
            {
                var chaRequete = new BRIDATOChaineSQL(this.cnx);
                sql.AppendLine(" AND " + chaRequete.construitConditionIn(adrIds, "lignfact.ADR_ID"));
            }
            sql.AppendLine("GROUP BY miss_code");
            Dictionary<string, decimal[]> chiffreAffaireParMission = new Dictionary<string, decimal[]>();
            using (ACDSQL qrsql = new ACDSQL(this.cnx))
            {
                qrsql.Exec(sql.ToString());
                while (qrsql.Suivant())
                {
                    // Keyed by miss_code, with the array in the order [N, N-1, N-2]; GROUP BY
                    // yields each code once, so Add does not see a duplicate.
                    chiffreAffaireParMission.Add(qrsql.Col(0), new[] { qrsql.ColDecimal(1), qrsql.ColDecimal(2), qrsql.ColDecimal(3) });
                }
                return chiffreAffaireParMission;
            }
        }

        /// <summary>
        /// Permet de récupérer le nombre total de factures transferees par dossier.
        /// </summary>
        /// <param name="adrIds">Identifiants des dossier dont on veut le suivi</param>
        /// <param name="seuilCritique">Seuil critique d'ancienneté en jour</param>
        /// <param name="seuilAvertissement">Seuil d'avertissement d'ancienneté en jour</param>
        /// <returns></returns>
        public Dictionary<long, (int totalFacture, int nbFacturesAvertissement, int nbFacturesCritiques)> RecupererNombreFacturesTotalTransfereesParDossier(long[] adrIds, int seuilCritique, int seuilAvertissement)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT adr_id,");
            sql.Append("COUNT(*) As Total,");

            // An edited, untransferred invoice counts as a warning when it is at least
            // seuilAvertissement days old but newer than seuilCritique days, and as critical once
            // it is seuilCritique days old. With 15 and 30: 10 days old is neither, 20 days is a
            // warning, 40 days is critical. Dates compare as YYYYMMDD strings.
            sql.AppendFormat("SUM(IF(FACT_B_EDITE = 1 AND FACT_B_TRANSFERE = 0 AND FACT_DATE <= DATE_FORMAT(NOW() - INTERVAL {0} DAY, '%Y%m%d')", seuilAvertissement);
            sql.AppendFormat(" AND FACT_DATE > DATE_FORMAT(NOW() - INTERVAL {0} DAY, '%Y%m%d'), 1, 0)) AS Avertissements,", seuilCritique);

            sql.Append("SUM(IF(FACT_B_EDITE = 1 AND FACT_B_TRANSFERE = 0");
            sql.AppendFormat(" AND FACT_DATE <= DATE_FORMAT(NOW() - INTERVAL {0} DAY, '%Y%m%d'), 1, 0)) AS Critiques", seuilCritique);

            sql.AppendLine(" FROM facture");
            // The IN clause is the whole WHERE here, so an empty array leaves no WHERE at all.
            if (adrIds.Length > 0)
            {
                var chaRequete = new BRIDATOChaineSQL(this.cnx);
                sql.AppendLine("WHERE " + chaRequete.construitConditionIn(adrIds, "ADR_ID"));
            }
            sql.AppendLine("GROUP BY adr_id");
            Dictionary<long, (int totalFacture, int nbFacturesAvertissement, int nbFacturesCritiques)> infoNbFacturesParDossier = new Dictionary<long, (int totalFacture, int nbFacturesAvertissement, int nbFacturesCritiques)>();
            using (ACDSQL qrsql = new ACDSQL(this.cnx))
            {
                qrsql.Exec(sql.ToString());
                while (qrsql.Suivant())
                {
                    // The tuple is (total invoices of the dossier in any state, warnings,
                    // criticals).
                    infoNbFacturesParDossier.Add(qrsql.ColInt(0), (qrsql.ColInt(1), qrsql.ColInt(2), qrsql.ColInt(3)));
                }
            }

            return infoNbFacturesParDossier;
        }

        /// <summary>
        /// Permet de récupérer le pourcentage d'avancement des factures envoyées.
        /// </summary>
        /// <param name="adrIds"></param>
        /// <returns></returns>
        public decimal RecupererPourcentageAvancementFacturesEnvoyees(long[] adrIds)
        {
            // Holds the first day of the current month; the range below covers the three full
            // months before it. On the 15th of month 5, for example, it runs from the 1st of month
            // 2 to the last day of month 4.
            DateTime datePremierMoisTrimestre = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);

            StringBuilder sql = new StringBuilder();

            // An invoice counts as done when its send flag or edited flag is 1, or when
            // FACT_DATE_CHORUS is not empty.
            sql.AppendLine("SELECT COUNT(*), SUM(if(FACT_B_ENVOI=1 OR FACT_B_EDITE=1 OR FACT_DATE_CHORUS<>'',1,0))");
            sql.AppendLine("FROM facture");
            sql.AppendLine("WHERE FACT_DATE BETWEEN '" + BRIDATODate.DateTimeVersDateChaine(datePremierMoisTrimestre.AddMonths(-3)) + "' AND '" + BRIDATODate.DateTimeVersDateChaine(datePremierMoisTrimestre.AddDays(-1)) + "'");
            if (adrIds.Length > 0)
            {
                var chaRequete = new BRIDATOChaineSQL(this.cnx);
                sql.AppendLine(" AND " + chaRequete.construitConditionIn(adrIds, "ADR_ID"));
            }

            using (ACDSQL qrsql = new ACDSQL(this.cnx))
            {
                qrsql.Exec(sql.ToString());
                if (qrsql.Suivant())
                {
                    int nbFactures = qrsql.ColInt(0);

                    // With no invoices in the range the result is 0 rather than a division by
                    // zero; otherwise 30 done out of 40, for example, gives 75.
                    if (nbFactures > 0)
                    {
                        double nbFacturesEnvoyees = qrsql.ColInt(1);

                        return (decimal)nbFacturesEnvoyees / nbFactures * 100;
                    }
                }
            }

            return decimal.Zero;
        }

        public BRIDATOTableFacture(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
            // !!!! FACTURE NON ARCHIVABLE
        }

        internal BRIDATOTableFacture(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
            // !!!! FACTURE NON ARCHIVABLE
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrFacture);
        }
    }
}
