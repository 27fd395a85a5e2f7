/*
 * Table access for docsuplog records, with a single lookup that tests whether a row exists for an
 * address and blob id pair.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableDocsuplog : BRIDATOTable<BRIDATOEnrDocsuplog>
    {
        public bool isExist(long adrid, long blobid)
        {
            // Both ids are longs, so concatenating them only adds digits and an optional minus
            // sign; more than one matching row still returns true.
            base.SQLSelectEnregistrements("ADR_ID=" + adrid + " AND DOCBLOB_ID=" + blobid);
            return premierEnregistrementExist();
        }
        public BRIDATOTableDocsuplog(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
        }

        internal BRIDATOTableDocsuplog(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }

        protected override System.Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrDocsuplog);
        }
    }
}
