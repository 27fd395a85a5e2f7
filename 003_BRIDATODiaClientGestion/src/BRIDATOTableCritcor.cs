using System;

using BRIDATO;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Accès à la table des critères par défaut des dossiers.
	/// </summary>
	internal class BRIDATOTableCritcor : BRIDATOTable<BRIDATOEnrCritcor>
	{
		/// <summary>
		/// Constructeur.
		/// </summary>
		/// <param name="bddcnx">Connexion à la base</param>
		public BRIDATOTableCritcor(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
		{
		}

		/// <summary>
		/// Constructeur avec accès éventuel à l'archive.
		/// </summary>
		/// <param name="bddcnx">Connexion à la base</param>
		/// <param name="barchive">Accès à l'archive</param>
		internal BRIDATOTableCritcor(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
		{
		}

		/// <summary>
		/// Type des enregistrements de la table.
		/// </summary>
		/// <returns>typeof</returns>
		protected override System.Type getTypeEnregistrement()
		{
			// This must be the same type as the generic argument of BRIDATOTable.
			return typeof(BRIDATOEnrCritcor);
		}
	}
}
