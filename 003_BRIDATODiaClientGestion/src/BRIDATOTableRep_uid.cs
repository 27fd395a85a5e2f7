/*
 * Table class for BRIDATOEnrRep_uid rows. getFromReplique finds the row for a given REP_ID. The
 * repliques property returns the linked rows named "repliques" as BRIDATOEnrReplique objects.
 */
using BRIDATO.SQL;
using System;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableRep_uid : BRIDATOTable<BRIDATOEnrRep_uid>
    {
        public BRIDATOEnrReplique[] repliques
        {
            get
            {
                // The cast throws if a linked row is not a BRIDATOEnrReplique.
                return getArrayTableLie("repliques").Cast<BRIDATOEnrReplique>().ToArray();
            }
        }
        public BRIDATOEnrRep_uid getFromReplique(long Repid)
        {
            // Repid is a long written into the SQL text as digits, so no quoting is needed.
            SQLSelectEnregistrements("REP_UID.REP_ID=" + Repid.ToString());
            // Returns only the first matching row, or null when none match.
            return this.PremierEnregistrementOuNull();
        }

        protected override System.Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrRep_uid);
        }
        public BRIDATOTableRep_uid(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        } // constructeur
        internal BRIDATOTableRep_uid(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }  // constructeur
    }
}
