/*
 * Reads activity records: RecupererActivites calls the base class's SQLSelectEnregistrements with
 * no arguments and returns the enregistrements array that call fills. The constructors only pass
 * the connection and archive flag to the generic table base.
 */
using System;
using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableActivite : BRIDATOTable<BRIDATOEnrActivite>
    {
        public BRIDATOEnrActivite[] RecupererActivites()
        {
            this.SQLSelectEnregistrements();
            return this.enregistrements;
        }

        public BRIDATOTableActivite(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
            //!!!! ACTIVITE NON ARCHIVABLE
        }

        internal BRIDATOTableActivite(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
            //!!!! ACTIVITE NON ARCHIVABLE
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrActivite);
        }
    }
}
