using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Table accessor that maps BRIDATOEnrEcharge rows. The barchive flag is passed unchanged to
	/// the base table.
	/// </summary>
	internal class BRIDATOTableEcharge : BRIDATOTable<BRIDATOEnrEcharge>
	{
		public BRIDATOTableEcharge(BRIDATOBddCnx bddcnx) : base(bddcnx)
		{
		}

		internal BRIDATOTableEcharge(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
		{
		}

		protected override System.Type getTypeEnregistrement()
		{
			return typeof(BRIDATOEnrEcharge);
		}
	}
}
