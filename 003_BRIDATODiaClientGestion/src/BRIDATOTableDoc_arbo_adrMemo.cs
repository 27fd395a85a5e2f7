/*
 * Table access for memo-variant document links: it reuses the inherited document-link table and
 * its queries, but declares BRIDATOEnrDoc_arbo_adrMemo as its record type and exposes the linked
 * "docmemos" rows with that type.
 */
using System;
using BRIDATO.SQL;
using System.Linq;
using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.DiaClient.Gestion.GED.Filtre;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableDoc_arbo_adrMemo : BRIDATOTableDoc_arbo_adr
    {
        public BRIDATOTableDoc_arbo_adrMemo(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }

        public BRIDATOEnrDoc_arbo_adrMemo[] docmemos
        {
            get
            {
                // Cast throws an InvalidCastException if any linked element is not a memo record,
                // and ToArray builds a new array on every read.
                return this.getArrayTableLie("docmemos").Cast<BRIDATOEnrDoc_arbo_adrMemo>().ToArray();
            }
        }

        protected override System.Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrDoc_arbo_adrMemo);
        }
    }
}
