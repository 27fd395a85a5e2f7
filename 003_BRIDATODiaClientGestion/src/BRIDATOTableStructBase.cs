using BRIDATO.SQL;

using System;
using System.Collections.Generic;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Gestion des tables structbase pour maintenir la cohérence entre les différentes versions de DiaClient
	/// Pourquoi cette classe est interne : Pour le moment cette classe sert à "customiser" la base de données au lancement de DiaClient, pour les projets ayant des chpparam ou autres datas additionnels.<br/>Ces fields additionnels sont définit généralement dans des scripts Update additionnels, qui eux-mêmes se basent sur la structure DiaClient géré par ces structs structbases, qui gèrent les structures fixes de DiaClient (clés secondaires, contraintes de clés secondaires, structures de tables).
	/// </summary>
	internal class BRIDATOTableStructbase : BRIDATOTable<BRIDATOEnrStructbase>
	{
		#region Constructeurs

		/// <summary>
		/// Constructeur
		/// </summary>
		public BRIDATOTableStructbase(BRIDATOBddCnx bddcnx)
			: base(bddcnx)
		{

		}
		#endregion

		#region Propriétés

		/// <summary>
		/// Obtention du type d'enregistrement de la table
		/// </summary>
		protected override Type getTypeEnregistrement()
		{
			return typeof(BRIDATOEnrStructbase);
		}
		#endregion

		#region Method

		/// <summary>
		/// Récupéerer la structure complète d'une table
		/// </summary>
		/// <param name="table">Nom de la table</param>
		public Dictionary<string, BRIDATOEnrStructbase> getStructure(string table)
        {
			SQLSelectEnregistrements("STR_TABLE = " + outilSQL.Quote(table), "", "");
			// ToDictionary throws if a field name appears twice for the table; an unknown table
			// gives an empty dictionary.
			return enregistrements.ToDictionary(T => T.sRubrique, T => T);
        }
		#endregion
	}
}
