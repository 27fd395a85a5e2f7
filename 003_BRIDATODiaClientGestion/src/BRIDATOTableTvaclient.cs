/*
 * Table class for BRIDATOEnrTvaclient records, opened on a BRIDATOBddCnx either for current rows
 * or, through the second constructor, with the archive flag passed on to the base BRIDATOTable.
 */
using System;

using BRIDATO.SQL;


namespace BRIDATO.DiaClient.Gestion
{
	internal class BRIDATOTableTvaclient: BRIDATOTable<BRIDATOEnrTvaclient>
	{

		/// Constructeur pour les enregistrements
		public BRIDATOTableTvaclient(BRIDATOBddCnx bddcnx)
			:base(bddcnx, false)
		{
		}

		/// Constructeur pour les enregistrements archives
		internal BRIDATOTableTvaclient(BRIDATOBddCnx bddcnx, bool barchive = false)
			: base(bddcnx, barchive)
		{
		}

		protected override System.Type getTypeEnregistrement() { return typeof(BRIDATO.DiaClient.Gestion.BRIDATOEnrTvaclient); }


	}
}
