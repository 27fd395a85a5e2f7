using System;

using BRIDATO;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Critères de sélection utilisé dans les différentes vue arborescentes de Dia.
	/// </summary>
	[BRIDATOAttributTableBdd("CRITARBO"/*sTableName*/, false/*bHisto*/, false)]
	public class BRIDATOEnrCritarbo : BRIDATOEnr
	{
		/// <summary>
		/// The code is a string limited to 10 characters. The same 10 is enforced in the sCode
		/// setter.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("CRITARBO_CODE", true/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 1/*idProprietaireDuCritarbo */, 10/*iLongueurMax*/)]
		private string private_sCode = "";  //code
		[BRIDATOAttributRubriqueBdd("CRITARBO_LIBELLE", false/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 1, 50)]
		private string private_sLibelle = "";  //Libelle

		/// <summary>
		/// Constructeur.
		/// </summary>
		public BRIDATOEnrCritarbo() : base()
		{         
		}

		/// <summary>
		/// Accès à la type de la classe BRIDATOTable correpondante à l'énregistrement. Cette classe doit dhériter de BRIDATOTable.
		/// </summary>
		/// <returns>typeof</returns>
		public override System.Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTableCritarbo);
		}

		/// <summary>
		/// Cette méthode redéfinit le "ToString" standard d'un object afin de retourner  le code BRIDATO (non null).
		/// </summary>
		/// <returns>le code</returns>
		public override string ToString()
		{
			// The code is returned directly. It cannot be null because the setter replaces null
			// with "".
			return private_sCode.ToString();
		}

		public string sCode
		{
			get { return private_sCode; }
			set
			{
				if (string.IsNullOrEmpty(value))
					value = "";
				if (value != private_sCode)
				{
					// A code longer than 10 characters is cut. Two codes that differ only after
					// the 10th character end up equal.
					if (!string.IsNullOrEmpty(value) && value.Length > 10)
						value = value.Substring(0, 10);
					private_sCode = value;
					AjouteHistoriqueModification("private_sCode");
				}
			}
		}

		public string sLibelle
		{
			get { return private_sLibelle; }
			set
			{
				if (string.IsNullOrEmpty(value))
					value = "";
				if (value != private_sLibelle)
				{
					// The label is cut to 50 characters, matching CRITARBO_LIBELLE.
					if (!string.IsNullOrEmpty(value) && value.Length > 50)
						value = value.Substring(0, 50);
					private_sLibelle = value;
					AjouteHistoriqueModification("private_sLibelle");
				}
			}
		}
	}
}
