/*
 * Table class for BRIDATOEnrEnvironnement. It reads one environment by code or all of them, and
 * saves one or several through the base save methods. It deletes by code with a direct SQL
 * statement.
 */
using BRIDATO.SQL;
using System;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableEnvironnement : BRIDATOTable<BRIDATOEnrEnvironnement>
    {
        public BRIDATOEnrEnvironnement RecupererEnvironnement(string code)
        {
            // The code is the lookup key; ENV_CODE is the column marked with true as its second
            // attribute argument in the record class.
            return this.SelectUnEnregistrement(code);
        }

        public BRIDATOEnrEnvironnement[] RecupererEnvironnements()
        {
            // All three arguments are empty, so the base select runs with no condition and returns
            // every environment row.
            this.SelectEnregistrements("", "", "");
            return enregistrements;
        }

        public BRIDATOEnrEnvironnement SauvegarderEnvironnement(BRIDATOEnrEnvironnement enrEnvironnement)
        {
            return this.SauvegardeEnregistrement(enrEnvironnement);
        }

        public BRIDATOEnrEnvironnement[] SauvegarderEnvironnements(BRIDATOEnrEnvironnement[] enrsEnvironnements)
        {
            return this.SauvegardeEnregistrements(enrsEnvironnements);
        }

        public bool SupprimerEnvironnement(string codeEnvironnement)
        {
            // The DELETE goes straight to the database and skips the record layer, so
            // AjouteHistoriqueModification is not called. The result of Exec is returned as is.
            using (ACDSQL cmd = new ACDSQL(cnx))
            {
                return cmd.Exec("DELETE FROM ENVIRONNEMENT WHERE ENV_CODE = " + outilSQL.Quote(codeEnvironnement));
            }
        }

        protected override System.Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrEnvironnement);
        }
        public BRIDATOTableEnvironnement(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        } // constructeur
        internal BRIDATOTableEnvironnement(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }  // constructeur
    }
}
