/*
 * Loads the BRIDATOEnrTerminologie rows whose TERMI_CODE appears among the codes of the given
 * default terminologies. Codes absent from the table produce no row, so the result can be shorter
 * than the input.
 */
using BRIDATO.SQL;
using System;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableTerminologie : BRIDATOTable<BRIDATOEnrTerminologie>
    {
        public BRIDATOEnrTerminologie[] RecupererTerminologies(BRIDATOEnrTerminologie_defaut[] terminologiesParDefaut)
        {
            // Throws if terminologiesParDefaut is null. Each default's sCode goes into the IN
            // list.
            string[] codes = terminologiesParDefaut.Select(T => T.sCode).ToArray();
            SQLSelectEnregistrements(outilSQL.construitConditionIn(codes, "TERMI_CODE"));
            
            return this.enregistrements;
        }
        protected override System.Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrTerminologie);
        }
        public BRIDATOTableTerminologie(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        } // constructeur
        internal BRIDATOTableTerminologie(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }  // constructeur
    }
}
