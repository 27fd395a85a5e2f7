/*
 * Lists the cities that share a postal code in CPOSTAUX, using hand-written SQL run through ACDSQL
 * instead of the base class's generic select. It returns light BRIDATOEnrCpostaux objects that
 * hold only the code, city, region code and INSEE commune. The constructors only pass the
 * connection to the generic table base.
 */
using System;
using BRIDATO.SQL;
using BRIDATO.Util;
using System.Collections.Generic;
using System.Text;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableCpostaux : BRIDATOTable<BRIDATOEnrCpostaux>
    {
        /// <summary>
        /// Récupère les villes associées à un code postal
        /// </summary>
        /// <param name="codePostal"></param>
        /// <returns></returns>
        public BRIDATOEnrCpostaux[] RecupererVilles(string codePostal)
        {
            StringBuilder sql = new StringBuilder();
            sql.Append("SELECT CPOSTAUX.POSTAL_CODE, CPOSTAUX.POSTAL_VILLE, CPOSTAUX.REG_CODE, CPOSTAUX.INSEE_COMMUNE ");
            sql.Append("FROM CPOSTAUX ");
            // The code is passed through outilSQL.Quote; a code with no rows gives an empty array,
            // not null.
            sql.AppendFormat("WHERE POSTAL_CODE = {0} ", outilSQL.Quote(codePostal));
            // Sorted by city name, so several towns under one postal code come back in
            // alphabetical order.
            sql.Append("ORDER BY CPOSTAUX.POSTAL_VILLE");

            List<BRIDATOEnrCpostaux> villes = new List<BRIDATOEnrCpostaux>();
            using (ACDSQL qrSQL = new ACDSQL(cnx))
            {
                qrSQL.Exec(sql.ToString());
                while (qrSQL.Suivant())
                {
                    // Columns are read by position and must follow the order of the SELECT above.
                    string code = qrSQL.Col(0);
                    string ville = qrSQL.Col(1);
                    string regcode = qrSQL.Col(2);
                    string inseecommune = qrSQL.Col(3);

                    villes.Add(new BRIDATOEnrCpostaux
                    {
                        sCode = code,
                        sVille = ville,
                        sRegCode = regcode,
                        sInseeCommune = inseecommune
                    });
                }
                // Returning inside the using block still disposes the query object.
                return villes.ToArray();
            }
        }

        public BRIDATOTableCpostaux(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
            //!!!! CPOSTAUX NON ARCHIVABLE
        }

        internal BRIDATOTableCpostaux(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
            //!!!! CPOSTAUX NON ARCHIVABLE
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrCpostaux);
        }
    }
}
