/*
 * Maps REPLIQUE rows to BRIDATOEnrReplique records through the generic base table and adds no
 * queries of its own.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Table REPLIQUE : répliques désignées par REP_UID.
    /// </summary>
    internal class BRIDATOTableReplique : BRIDATOTable<BRIDATOEnrReplique>
    {
        /// <summary>
        /// Fixes barchive at false.
        /// </summary>
        public BRIDATOTableReplique(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
        }

        /// <summary>
        /// A call with only the connection binds to the public constructor, because C# prefers the
        /// overload that omits no optional argument.
        /// </summary>
        internal BRIDATOTableReplique(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrReplique);
        }
    }
}
