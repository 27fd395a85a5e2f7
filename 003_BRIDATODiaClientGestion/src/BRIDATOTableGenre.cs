/*
 * Loads the genre records linked to a view id.
 */
using System;
using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
    class BRIDATOTableGenre : BRIDATOTable<BRIDATOEnrGenre>
    {
        /// <summary>
        /// Replaces the table's loaded records with those whose VUEIGED_ID equals vueid, and
        /// returns that same array.
        /// </summary>
        public BRIDATOEnrGenre[] getGenreFromIdVue(long vueid)
        {
            SQLSelectEnregistrements("VUEIGED_ID=" + vueid.ToString());
            return enregistrements;
        }

        public BRIDATOTableGenre(BRIDATOBddCnx bddcnx)
            : base(bddcnx, false)
        {
        }
        internal BRIDATOTableGenre(BRIDATOBddCnx bddcnx, bool barchive = false)
            : base(bddcnx, barchive)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrGenre);
        }
    }
}
