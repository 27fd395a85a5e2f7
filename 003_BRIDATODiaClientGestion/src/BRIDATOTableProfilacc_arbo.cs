/*
 * Loads every PROFILACC_ARBO row and turns the flat list into trees. Rows are grouped by parent
 * code, then each root (parent code "") gets its descendants attached recursively through
 * AjouterFils. recupProfilsSecurite returns the roots, and RecupererProfilsSecuriteAPlat gives the
 * grouped map on its own.
 */
using System;
using BRIDATO.SQL;
using System.Collections.Generic;
using BRIDATO.Util;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
	class BRIDATOTableProfilacc_arbo : BRIDATOTable<BRIDATOEnrProfilacc_arbo>
	{
		public BRIDATOTableProfilacc_arbo(BRIDATOBddCnx bddcnx) : base(bddcnx)
		{
		}

		internal BRIDATOTableProfilacc_arbo(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
		{
		}

		protected override Type getTypeEnregistrement() => typeof(BRIDATOEnrProfilacc_arbo);

		public Dictionary<string, HashSet<BRIDATOEnrProfilacc_arbo>> RecupererProfilsSecuriteAPlat()
		{
			// Fills the inherited enregistrements array that the loop below reads.
			SQLSelectEnregistrements("", "", "");
			if (enregistrements.Length < 1)
			{
				// No rows gives null, not an empty map.
				return null;
			}
			Dictionary<string, HashSet<BRIDATOEnrProfilacc_arbo>> resultat = new Dictionary<string, HashSet<BRIDATOEnrProfilacc_arbo>>();
			foreach (BRIDATOEnrProfilacc_arbo profil in enregistrements)
			{
				if (!resultat.ContainsKey(profil.sCodeParent))
				{
					resultat.Add(profil.sCodeParent, new HashSet<BRIDATOEnrProfilacc_arbo>());
				}
				resultat[profil.sCodeParent].Add(profil);
			}
			return resultat;
		}

		/// <summary>
		/// Only rows reachable from a root by parent code are visited, so other rows never get
		/// children attached.
		/// </summary>
		private void TrouverProfilsEnfants(Dictionary<string, HashSet<BRIDATOEnrProfilacc_arbo>> profilsAPlat, BRIDATOEnrProfilacc_arbo parent)
		{
			if (!profilsAPlat.ContainsKey(parent.sCode))
			{
				return;
			}
			parent.AjouterFils(profilsAPlat[parent.sCode].ToArray());
			foreach (BRIDATOEnrProfilacc_arbo profil in parent.fils)
			{
				TrouverProfilsEnfants(profilsAPlat, profil);
			}
		}


		public BRIDATOEnrProfilacc_arbo[] recupProfilsSecurite()
		{
			Dictionary<string, HashSet<BRIDATOEnrProfilacc_arbo>> profilsAPlat = RecupererProfilsSecuriteAPlat();
			if (profilsAPlat == null)
			{
				return null;
			}
			// At least one row must have an empty parent code; otherwise this indexer throws
			// KeyNotFoundException.
			foreach (BRIDATOEnrProfilacc_arbo profilSansParent in profilsAPlat[""])
			{
				TrouverProfilsEnfants(profilsAPlat, profilSansParent);
			}
			// Rows whose parent code matches no row stay in the map but are missing from the
			// returned trees.
			return profilsAPlat[""].ToArray();
		}
	}
}
