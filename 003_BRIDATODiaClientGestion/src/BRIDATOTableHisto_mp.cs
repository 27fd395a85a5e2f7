/*
 * Declares only the table class for HISTO_MP, typed on BRIDATOEnrHisto_mp, with the same two
 * constructors and the same record-type link as the other table classes.
 */
using BRIDATO.SQL;
using System;
using System.Windows.Forms;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Objet HISTO_MP dans la base DiaClient
    /// </summary>
    internal class BRIDATOTableHisto_mp : BRIDATOTable<BRIDATOEnrHisto_mp>
    {

        public BRIDATOTableHisto_mp(BRIDATOBddCnx bddcnx) : base(bddcnx, false) { }
        internal BRIDATOTableHisto_mp(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive) { }
        protected override Type getTypeEnregistrement() { return typeof(BRIDATOEnrHisto_mp); }
    }
}
