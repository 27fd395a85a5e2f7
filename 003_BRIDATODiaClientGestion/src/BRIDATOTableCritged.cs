using System;

using BRIDATO;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Accès à la table des critères des dossiers.
	/// </summary>
	internal class BRIDATOTableCritged : BRIDATOTable<BRIDATOEnrCritged>
	{
		/// <summary>
		/// Constructeur.
		/// </summary>
		/// <param name="bddcnx">Connexion à la base</param>
		public BRIDATOTableCritged(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
		{
		}

		/// <summary>
		/// Constructeur avec accès éventuel à l'archive.
		/// </summary>
		/// <param name="bddcnx">Connexion à la base</param>
		/// <param name="barchive">Accès à l'archive</param>
		internal BRIDATOTableCritged(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
		{
		}

		/// <summary>
		/// Type des enregistrements de la table.
		/// </summary>
		/// <returns>typeof</returns>
		protected override System.Type getTypeEnregistrement()
		{
			// This must match the generic argument BRIDATOEnrCritged.
			return typeof(BRIDATOEnrCritged);
		}
	}
}
