/*
 * Reads CATEGORIE_TACHE rows through the base table's select, which fills enregistrements; each
 * method then returns that array or picks from it. Lookups by task code and by category code are
 * the two entry points, and taches exposes the linked TACHE records.
 */
using System;
using System.Linq;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{

	/// <summary>
	///    Classe de gestion de table CATEGORIE_TACHE
	/// </summary>
	internal class BRIDATOTableCategorie_tache : BRIDATOTable<BRIDATOEnrCategorie_tache>
	{
		#region Propriétés
		public BRIDATOEnrTache[] taches => getArrayTableLie("taches").Cast<BRIDATOEnrTache>().ToArray();
		#endregion

		#region Méthodes Publiques
		public BRIDATOEnrCategorie_tache[] recupCategories(string sCodeTache)
		{
			// A row whose TACHE_CODE is empty belongs to every task, so the result mixes the
			// task's own categories with these shared ones.
			SQLSelectEnregistrements("CATEGORIE_TACHE.TACHE_CODE = " + outilSQL.Quote(sCodeTache) + " OR CATEGORIE_TACHE.TACHE_CODE = ''");

			return enregistrements;
		}

		public BRIDATOEnrCategorie_tache recupCategorie(string sCode)
		{
			SQLSelectEnregistrements("CATEGORIE_TACHE.CATEG_CODE = "+outilSQL.Quote( sCode));
			if (enregistrements.Length == 0)
			{
				return null;
			}
			return enregistrements[0];
		}
		#endregion

		#region Constructeurs
		public BRIDATOTableCategorie_tache(BRIDATOBddCnx bddcnx)
			: base(bddcnx)
		{
		}

		internal BRIDATOTableCategorie_tache(BRIDATOBddCnx bddcnx, bool barchive = false)
			: base(bddcnx, barchive)
		{
		}
		#endregion

		#region Méthodes Protégées
		protected override Type getTypeEnregistrement()
		{
			return typeof(BRIDATOEnrCategorie_tache);
		}
		#endregion
	}
}
