/*
 * Reads TACHE records through either the secured select or the plain one, chosen by a flag that
 * defaults to secured, and filters task codes through the connection's security service.
 */
using System;
using System.Linq;
using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	///    Classe de gestion de table TACHE
	/// </summary>
	[BRIDATOAttributSecuriteTacheLiePaie]
	internal class BRIDATOTableTache : BRIDATOTable<BRIDATOEnrTache>
	{
		#region Méthodes Publiques

		public BRIDATOEnrTache[] getTaches(bool securiteliePaie = true)
		{
			if (securiteliePaie)
			{
				SQLSelectEnregistrementsAvecSecurite();
			}
			else
			{
				SQLSelectEnregistrements();
			}
	
			return enregistrements;
		}

		public BRIDATOEnrTache getTache(string sCode, bool securiteliePaie = true)
		{
			if (securiteliePaie)
			{
				SQLSelectEnregistrementsAvecSecurite("TACHE.TACHE_CODE=" + outilSQL.Quote(sCode));
			}
			else
			{
				SQLSelectEnregistrements("TACHE.TACHE_CODE=" + outilSQL.Quote(sCode));
			}
	
			// Only the first matching row is returned; no match gives null.
			if (enregistrements.Count() > 0) return enregistrements[0];
			return null;
		}

		public string[] RecupererCodesTachesSecuriseesPourCreationModification(string[] codesTaches)
		{
			var prefixeCodeSecurite = @"MNU_PLANNING_CREATIONMODIFTACHE_";
			// Each task code becomes a security code by adding a fixed prefix; the service's
			// answer is kept only where flagged true, and the prefix is stripped again, so "RDV"
			// is checked as MNU_PLANNING_CREATIONMODIFTACHE_RDV and comes back as "RDV" only if
			// secured.
			var codesSecurite = codesTaches
				.Select(codeTache => prefixeCodeSecurite + codeTache);

			var codesTachesSecurisees = ((IACDConnexionDia)cnx).Securite.SontSecurisees(codesSecurite)
				.Where(T => T.Value)
				.Select(T => T.Key)
				.Select(codeSecurite => codeSecurite.Substring(prefixeCodeSecurite.Length));

			return codesTachesSecurisees.ToArray();
		}



		#endregion

		#region Constructeurs
		public BRIDATOTableTache(BRIDATOBddCnx bddcnx)
			: base(bddcnx)
		{
		}

		internal BRIDATOTableTache(BRIDATOBddCnx bddcnx, bool barchive = false)
			: base(bddcnx, barchive)
		{
		}
		#endregion

		#region Méthodes Protégées
		protected override Type getTypeEnregistrement()
		{
			return typeof(BRIDATOEnrTache);
		}
		#endregion
	}
}
