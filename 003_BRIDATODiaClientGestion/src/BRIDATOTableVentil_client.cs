/*
 * Table class for BRIDATOEnrVentil_client; a one-argument call binds to the public constructor
 * because C# prefers the overload needing no default argument, so the archive constructor runs
 * only when barchive is given.
 */
using System;

using BRIDATO.SQL;


namespace BRIDATO.DiaClient.Gestion
{
	internal class BRIDATOTableVentil_client: BRIDATOTable<BRIDATOEnrVentil_client>
	{

		/// Constructeur pour les enregistrements
		public BRIDATOTableVentil_client(BRIDATOBddCnx bddcnx)
			:base(bddcnx, false)
		{
		}

		/// Constructeur pour les enregistrements archives
		internal BRIDATOTableVentil_client(BRIDATOBddCnx bddcnx, bool barchive = false)
			: base(bddcnx, barchive)
		{
		}

		protected override System.Type getTypeEnregistrement() { return typeof(BRIDATO.DiaClient.Gestion.BRIDATOEnrVentil_client); }


	}
}
