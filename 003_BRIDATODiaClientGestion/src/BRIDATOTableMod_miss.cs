/*
 * Loads mission-template records for a template code. It returns either all of them or only those
 * for one mission-type code, and passes MODMISS_I_ORDRE along with the condition in both cases.
 */
using BRIDATO.SQL;
using BRIDATO.Util;
using System;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableMod_miss : BRIDATOTable<BRIDATOEnrMod_miss>
    {

        public BRIDATOEnrMod_miss[] recupModeleMission(string modMisstyCode, string misstCode)
        {
            // Both codes are required; a null or empty code throws before any query runs.
            if(String.IsNullOrEmpty(modMisstyCode))
                throw new BRIDATOException("Le code modèle de missions-types est obligatoire");

            if (String.IsNullOrEmpty(misstCode))
                throw new BRIDATOException("Le code mission type est obligatoire");

            // The codes go through outilSQL.Quote before they are concatenated into the condition,
            // and the two criteria are joined with AND.
            string strSql = " MOD_MISS.MODMISSTY_CODE=" + outilSQL.Quote(modMisstyCode);
            strSql += " AND MOD_MISS.MISST_CODE=" + outilSQL.Quote(misstCode);

            SQLSelectEnregistrements(strSql, "MODMISS_I_ORDRE");
            return enregistrements;
        }


        public BRIDATOEnrMod_miss[] recupModeleMissions(string modMisstyCode)
        {
            if(String.IsNullOrEmpty(modMisstyCode))
                throw new BRIDATOException("Le code modèle de missions-types est obligatoire");

            // Same as recupModeleMission without the mission-type criterion, so it returns every
            // mission of the template.
            string strSql = " MOD_MISS.MODMISSTY_CODE=" + outilSQL.Quote(modMisstyCode);

            SQLSelectEnregistrements(strSql, "MODMISS_I_ORDRE");
            return enregistrements;
        }

        public BRIDATOTableMod_miss(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
            
        }

        internal BRIDATOTableMod_miss(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {            
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrMod_miss);
        }
    }
}
