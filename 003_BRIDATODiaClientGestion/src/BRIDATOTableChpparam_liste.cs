using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.SQL;
using BRIDATO.Util;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Table CHPPARAM_LISTE
    /// </summary>
    internal class BRIDATOTableChpparam_liste : BRIDATOTable<BRIDATOEnrChpparam_liste>
    {
		public BRIDATOEnrChpparam_liste[] getChpParamListe(string cpadr_code)
        {
			// Choices come back ordered by CPLST_I_ORDRE.
			SQLSelectEnregistrements("CPLST_CODE_RUBRIQUE=" + outilSQL.Quote(cpadr_code), "CPLST_I_ORDRE", "");

			return enregistrements;
        }


		/// <summary>
		/// Permet de récupérer tous les enregistrements de chpparam_liste triés par rubrique puis par ordre, sous forme d'un dictionnaire de liste d'enregistrements triés.<br></br>
		/// <list type="bullet">
		/// <bullet>En clé la rubrique (cpadr_code)</bullet>
		/// <bullet>En valeur une liste des enregistrements de chpparam_liste correspondant à cette rubrique, trié par ordre</bullet>
		/// </list>
		/// </summary>
		public Dictionary<string, List<BRIDATOEnrChpparam_liste>> RecupererChampsParamListeParRubrique()
        {
			// Works on whatever records are already loaded; nothing is selected here. Null, not an
			// empty dictionary, is returned when none are loaded.
			if (enregistrements.Length > 0)
			{
				// Each group is ordered by iOrdre again, because the loaded set may not be sorted.
				return enregistrements.GroupBy(T => T.sCodeRubrique).ToDictionary(g => g.Key, g => g.OrderBy(T => T.iOrdre).ToList());
			}

			return null;
        }

		#region Constructeurs

		/// <summary>
		/// Constructeur
		/// </summary>
		public BRIDATOTableChpparam_liste(BRIDATOBddCnx bddcnx)
			: base(bddcnx)
		{

		}

		internal BRIDATOTableChpparam_liste(BRIDATOBddCnx bddcnx, bool barchive = false)
			: base(bddcnx, barchive)
		{

		}
		#endregion

		#region Propriétés

		/// <summary>
		/// Obtention du type d'enregistrement de la table
		/// </summary>
		protected override Type getTypeEnregistrement()
		{
			return typeof(BRIDATOEnrChpparam_liste);
		}
		#endregion
	}
}
