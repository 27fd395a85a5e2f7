/*
 * Holds invoice search criteria and turns them into a SQL WHERE fragment. ToSqlQuery starts from
 * "1" and appends one AND condition for each criterion that is set. List filters pass their IN
 * construction to BRIDATOChaineSQL, which is bound to the given connection, and date strings are
 * quoted after escaping. Nullable booleans add a condition only when they have a value, and plain
 * booleans add one only when true.
 */
using System;
using System.Linq;
using System.Text;
using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
    public class BRIDATOFiltreFacture
    {
        public string[] CodesDossiers { get; set; }
        public string[] CodesCabinets { get; set; }
        public string[] CodesExercices { get; set; }

        public bool AvecProjets { get; set; }

        public string Debut { get; set; }
        public string Fin { get; set; }

        public bool? Manuel { get; set; }
        public bool Envoyee { get; set; }
        public bool? Diffusable { get; set; }
        public bool Transferee { get; set; }

        public bool? DerniereFacture { get; set; }

        public bool? Signee { get; set; }

        /// <summary>
        /// Renvoie la clause Where de la requête SQL
        /// Exemple "FACTURE.FACT_NUM <> ''"
        /// </summary>
        public string ToSqlQuery(BRIDATOBddCnx cnx)
        {
            BRIDATOChaineSQL bridatoChaineSql = new BRIDATOChaineSQL(cnx);

            // Starting from the constant "1" lets each criterion be appended the same way as " AND
            // ...". With nothing set, the result is just "1", which matches every row.
            StringBuilder clauseWhere = new StringBuilder("1");
            if( this.CodesDossiers != null && this.CodesDossiers.Length > 0 )
            {
                string condition = bridatoChaineSql.construitConditionIn(this.CodesDossiers, "ADFACT.ADR_CODE");

                // Folder codes are matched on ADR_CODE in the address table, so they are resolved
                // to address ids through a subquery.
                clauseWhere.AppendFormat(" AND FACTURE.ADR_ID IN (SELECT ADFACT.ADR_ID FROM adresse AS ADFACT WHERE {0})", condition);
            }

            if( this.CodesCabinets != null && this.CodesCabinets.Length > 0 )
            {
                clauseWhere.AppendFormat(" AND {0}", bridatoChaineSql.construitConditionIn(this.CodesCabinets, "FACTURE.SOC_CODE"));
            }

            if( this.CodesExercices != null && this.CodesExercices.Length > 0 )
            {
                clauseWhere.AppendFormat(" AND {0}", bridatoChaineSql.construitConditionIn(this.CodesExercices, "FACTURE.EXO_CODE"));
            }

            // When projects are excluded, only invoices with a non-empty number are kept.
            if( !this.AvecProjets )
            {
                clauseWhere.Append(" AND FACTURE.FACT_NUM <> ''");
            }


            if( !String.IsNullOrEmpty(this.Debut) )
            {
                // Both date bounds are inclusive and are embedded as quoted string literals after
                // escaping.
                clauseWhere.AppendFormat(" AND FACT_DATE >= '{0}'", EchappeLitteral(this.Debut));
            }


            if( !String.IsNullOrEmpty(this.Fin) )
            {
                clauseWhere.AppendFormat(" AND FACT_DATE <= '{0}'", EchappeLitteral(this.Fin));
            }


            if (this.Diffusable != null)
            {
                clauseWhere.AppendFormat(" AND DOC_B_DIFFUSABLE = {0}", (bool)this.Diffusable ? "1" : "0");
            }

            // True keeps only origin 2, false keeps every other origin, and null adds nothing.
            if( this.Manuel.HasValue )
            {
                if( Manuel.HasValue && (bool)Manuel)
                {
                    clauseWhere.Append(" AND FACT_I_ORIGINE = 2");
                }
                else if( Manuel.HasValue && !(bool)Manuel )
                {
                    clauseWhere.Append(" AND FACT_I_ORIGINE <> 2");
                }
            }

            if( this.Envoyee )
            {
                // An invoice counts as sent when either the send flag or the Chorus state equals
                // 1.
                clauseWhere.Append(" AND (FACT_B_ENVOI = 1 OR FACT_I_ETAT_CHORUS = 1)");
            }

            if( this.Transferee )
            {
                clauseWhere.Append(" AND FACT_B_TRANSFERE = 1");
            }

            // True requires signature type 1, false any other type, and null adds no condition.
            if( this.Signee != null )
            {
                if( (bool)this.Signee )
                {
                    clauseWhere.Append(" AND DOC_I_TYPE_SIGNATURE = 1");
                }
                else
                {
                    clauseWhere.Append(" AND DOC_I_TYPE_SIGNATURE != 1");
                }
            }

            return clauseWhere.ToString();
        }

        private static string EchappeLitteral(string valeur)
        {
            // Backslashes are doubled and single quotes are doubled, so a\b'c becomes a\\b''c.
            return valeur.Replace("\\", "\\\\").Replace("'", "''");
        }
    }
}
