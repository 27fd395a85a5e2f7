/*
 * Query helpers for e-mail template records, filtering on MEM_I_TYPE and optionally MEM_CODE
 * before returning what the base class loaded.
 */
using System;
using System.Linq;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    class BRIDATOTableModele_email_mem : BRIDATOTable<BRIDATOEnrModele_email_mem>
    {
        /// <summary>
        /// No query runs here: it returns whatever the last select on this table loaded.
        /// </summary>
        public BRIDATOEnrModele_email_mem[] RecupererModelesEmails()
        {
            return enregistrements;
        }

        public BRIDATOEnrModele_email_mem[] RecupererModelesEmails(BRIDATOEnumModeleEmail[] types)
        {
            // Enum values become their ints and are joined with commas. Values 1 and 4 give "1,4",
            // which is handed to construitConditionIn for MEM_I_TYPE.
            var x = types.Select(e => (int)e);

            var i = string.Join(",", x);
            this.SQLSelectEnregistrements(
                outilSQL.construitConditionIn(i,"MEM_I_TYPE"), "", "");
            return enregistrements;
        }

        public BRIDATOEnrModele_email_mem RecupererModeleEmail(BRIDATOEnumModeleEmail type, string modelEmailCode = null)
        {
            var condType = $"MEM_I_TYPE={(int)type}";
            // The code filter is added, quoted, only for a non-empty code; otherwise any template
            // of that type can match.
            if (!string.IsNullOrEmpty(modelEmailCode))
            {
                condType += $" AND MEM_CODE={outilSQL.Quote(modelEmailCode)}";
            }

            this.SQLSelectEnregistrements(
                    condType, "", "");
            return this.PremierEnregistrementOuNull();
        }

        public BRIDATOTableModele_email_mem(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        }
        internal BRIDATOTableModele_email_mem(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }
        protected override System.Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrModele_email_mem);
        }
    }
}
