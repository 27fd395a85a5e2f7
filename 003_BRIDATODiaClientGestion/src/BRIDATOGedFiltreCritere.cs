/*
 * Turns a set of document-criterion filters into a SQL fragment that starts with " AND ", to be
 * appended to a WHERE clause that already reads the DOC_CRIT table, and builds a readable label
 * from the same data. Each nested BRIDATOGedConditionCritere pairs one criterion code with the
 * values it may take. getConditionSQL reads AdrId and criteres and quotes every code and value
 * through a BRIDATOChaineSQL built from the given connection. One criterion produces an inline
 * test on DOC_CRIT, while several produce a DAA_ID subquery with one self-join per criterion.
 */
using BRIDATO.SQL;
using BRIDATO.Util;
using System;
using System.Text;

namespace BRIDATO.DiaClient.Gestion
{
    [Serializable]
    public class BRIDATOGedFiltreCritere
    {
        /// <summary>
        /// When greater than zero, the multi-criterion subquery joins DOC_ARBO_ADR and restricts it
        /// to this ADR_ID; zero or a negative value leaves the address out, and the
        /// single-criterion path ignores it.
        /// </summary>
        public long AdrId;

        /// <summary>
        /// Must not be null, because both methods read its Length directly.
        /// </summary>
        public BRIDATOGedConditionCritere[] criteres;

        internal string getConditionSQL(BRIDATOBddCnx cnx)
        {
            BRIDATOChaineSQL chaineSql = new BRIDATOChaineSQL(cnx);
            string sql = "";
            // With no criterion the result is an empty string, so the caller's WHERE clause stays
            // unchanged.
            if (criteres.Length == 0)
            {
                return sql;
            }
            if (criteres.Length == 1)
            {
                BRIDATOGedConditionCritere critere = criteres[0];
                // A single criterion with no values also adds nothing, rather than emitting an
                // empty OR group.
                if (critere.valeurs.Length == 0)
                {
                    return sql;
                }
                // Example: code C with values A and B gives " AND (DOC_CRIT.CRITGED_CODE = <C> AND
                // (DOC_CRIT.DOC_CRIT_VALEUR=<A> OR DOC_CRIT.DOC_CRIT_VALEUR=<B>) )", where each
                // placeholder stands for the quoted text.
                sql = sql + " AND (DOC_CRIT.CRITGED_CODE = " + chaineSql.Quote(critere.codeCritere) + " AND (";
                for (int i = 0; i < critere.valeurs.Length; i++)
                {
                    sql = sql + "DOC_CRIT.DOC_CRIT_VALEUR=" + chaineSql.Quote(critere.valeurs[i]) + " OR ";
                }
                // Drops the trailing " OR " (4 characters). The valeurs array is never empty here,
                // so the cut never reaches the "AND (" just appended.
                sql = sql.Substring(0, sql.Length - 4);
                sql += ") )";
            }
            else
            {
                // With several criteria, a subquery selects the DAA_ID values that satisfy all of
                // them, and the outer fragment keeps only DOC_CRIT rows whose DAA_ID is in that
                // set.
                StringBuilder sousRequete = new StringBuilder();
                sousRequete.Append("SELECT DISTINCT T1.DAA_ID FROM DOC_CRIT AS T1");
                if (AdrId > 0)
                {
                    sousRequete.Append(" INNER JOIN DOC_ARBO_ADR AS T2 ON T1.DAA_ID = T2.DAA_ID");
                }
                for (int j = 0; j < criteres.Length; j++)
                {
                    // Criterion k gets alias T(k+3), joined back to T1 on DAA_ID; aliases start at
                    // T3 because T1 and T2 are already taken, so two criteria add T3 and T4.
                    sousRequete.AppendFormat(" INNER JOIN DOC_CRIT AS T{0} ON T{1}.DAA_ID = T{0}.DAA_ID", j + 3, 1);
                }
                // "WHERE 1" gives a base onto which every later condition can be appended with "
                // AND ", whatever the number of criteria.
                sousRequete.Append(" WHERE 1");
                for (int k = 0; k < criteres.Length; k++)
                {
                    // One value is compared with "=", and two or more go through
                    // construitConditionIn on DOC_CRIT_VALEUR. A criterion with no values adds no
                    // condition, so its join only requires some DOC_CRIT row for the same DAA_ID.
                    if (criteres[k].valeurs.Length == 1)
                    {
                        sousRequete.AppendFormat(" AND T{0}.CRITGED_CODE = {1} AND T{0}.DOC_CRIT_VALEUR = {2}", new object[]
                        {
                            k + 3,
                            chaineSql.Quote(criteres[k].codeCritere),
                            chaineSql.Quote(criteres[k].valeurs[0])
                        });
                    }
                    else if (criteres[k].valeurs.Length > 1)
                    {
                        string condition = chaineSql.construitConditionIn(criteres[k].valeurs, "DOC_CRIT_VALEUR");
                        sousRequete.AppendFormat(" AND T{0}.CRITGED_CODE = {1} AND T{0}.{2}", k + 3, chaineSql.Quote(criteres[k].codeCritere), condition);
                    }
                }
                if (AdrId > 0)
                {
                    sousRequete.AppendFormat(" AND T2.ADR_ID = {0}", AdrId);
                }
                // The whole subquery text is handed to construitConditionIn as the value list for
                // DOC_CRIT.DAA_ID.
                sql = sql + " AND " + chaineSql.construitConditionIn(sousRequete.ToString(), "DOC_CRIT.DAA_ID");
            }
            return sql;
        }

        /// <summary>
        /// Builds a label such as "C=A ou B,D=X,": the values are joined by " ou ", the last " ou "
        /// is cut by removing four characters, and a comma follows every criterion, the last one
        /// included.
        /// </summary>
        internal string calculLibelle()
        {
            string libelle = "";
            for (int i = 0; i < criteres.Length; i++)
            {
                BRIDATOGedConditionCritere critere = criteres[i];
                libelle = libelle + critere.codeCritere + "=";
                for (int j = 0; j < critere.valeurs.Length; j++)
                {
                    libelle = libelle + critere.valeurs[j] + " ou ";
                }
                libelle = libelle.Substring(0, libelle.Length - 4);
                libelle += ",";
            }
            return libelle;
        }

        [Serializable]
        public class BRIDATOGedConditionCritere
        {
            public string codeCritere;

            public string[] valeurs;

            public BRIDATOGedConditionCritere(string codeCritere, string[] valeurs)
            {
                this.codeCritere = codeCritere;
                this.valeurs = valeurs;
            }
        }
    }
}
