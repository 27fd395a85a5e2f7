/*
 * Table class for AVCPRODUCTIONFAMILLE records, built on the generic base with the connection and
 * an archive flag.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Table AVCPRODUCTIONFAMILLE : familles des codes d'avancement de production.
    /// </summary>
    internal class BRIDATOTableAvcproductionfamille : BRIDATOTable<BRIDATOEnrAvcproductionfamille>
    {
        public BRIDATOTableAvcproductionfamille(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
        }

        /// <summary>
        /// Both constructors pass false by default. A call with only the connection binds to the
        /// public one, because that overload needs no default argument.
        /// </summary>
        internal BRIDATOTableAvcproductionfamille(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrAvcproductionfamille);
        }
    }
}
