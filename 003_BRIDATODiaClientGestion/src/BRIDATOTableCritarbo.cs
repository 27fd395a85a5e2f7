using System;

using BRIDATO;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Accès à la table des critères de sélection des vues arborescentes.
	/// </summary>
	internal class BRIDATOTableCritarbo : BRIDATOTable<BRIDATOEnrCritarbo>
	{
		/// <summary>
		/// Constructeur.
		/// </summary>
		/// <param name="bddcnx">Connexion à la base</param>
		public BRIDATOTableCritarbo(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
		{
		}

		/// <summary>
		/// Constructeur avec accès éventuel à l'archive.
		/// </summary>
		/// <param name="bddcnx">Connexion à la base</param>
		/// <param name="barchive">Accès à l'archive</param>
		internal BRIDATOTableCritarbo(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
		{
		}

		/// <summary>
		/// Type des enregistrements de la table.
		/// </summary>
		/// <returns>typeof</returns>
		protected override System.Type getTypeEnregistrement()
		{
			// This must match the generic argument BRIDATOEnrCritarbo, otherwise records are
			// built with the wrong type.
			return typeof(BRIDATOEnrCritarbo);
		}
	}
}
