using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    class BRIDATOTableRegion : BRIDATO.SQL.BRIDATOTable<BRIDATOEnrRegion>
    {
        /// <summary>
        /// Loads the regions of one country, with the code quoted by outilSQL. The returned array
        /// is replaced by each later select on this table.
        /// </summary>
        public BRIDATOEnrRegion[] getListeRegions(string sPaysCode)
        {
            SQLSelectEnregistrements(
                "PAYS_CODE="+outilSQL.Quote(sPaysCode),
                "",
                "");
            return enregistrements;
        }
        public BRIDATOTableRegion(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        }
        internal BRIDATOTableRegion(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }
        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrRegion);
        }
    }
}
