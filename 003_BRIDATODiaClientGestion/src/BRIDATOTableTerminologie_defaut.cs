/*
 * Maps TERMINOLOGIE_DEFAUT rows to BRIDATOEnrTerminologie_defaut records through the generic base
 * table and adds no queries of its own.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Table TERMINOLOGIE_DEFAUT : terminologies par défaut.
    /// </summary>
    internal class BRIDATOTableTerminologie_defaut : BRIDATOTable<BRIDATOEnrTerminologie_defaut>
    {
        /// <summary>
        /// Fixes barchive at false.
        /// </summary>
        public BRIDATOTableTerminologie_defaut(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
        }

        /// <summary>
        /// A call with only the connection binds to the public constructor, not to this one.
        /// </summary>
        internal BRIDATOTableTerminologie_defaut(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrTerminologie_defaut);
        }
    }
}
