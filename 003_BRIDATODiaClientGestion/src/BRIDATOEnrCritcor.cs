using System;

using BRIDATO;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Critère par défaut d'un dossier généalogique.
	/// </summary>
	[BRIDATOAttributTableBdd("CRITCOR"/*sTableName*/, false/*bHisto*/, false)]
	public class BRIDATOEnrCritcor : BRIDATOEnr
	{
		[BRIDATOAttributRubriqueBdd("CRITCOR_CODE", true/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 1/*idProprietaireDuCritcor */, 10/*iLongueurMax*/)]
		private string private_sCode = "";  //code
		/// <summary>
		/// The label here allows 100 characters, twice the CRITARBO limit. The sLibelle setter uses
		/// the same 100.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("CRITCOR_LIBELLE", false/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 1, 100)]
		private string private_sLibelle = "";  //Libelle

		/// <summary>
		/// Constructeur.
		/// </summary>
		public BRIDATOEnrCritcor() : base()
		{         
		}

		/// <summary>
		/// Accès à la type de la classe BRIDATOTable correpondante à l'énregistrement. Cette classe doit dhériter de BRIDATOTable.
		/// </summary>
		/// <returns>typeof</returns>
		public override System.Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTableCritcor);
		}

		/// <summary>
		/// Cette méthode redéfinit le "ToString" standard d'un object afin de retourner  le code BRIDATO (non null).
		/// </summary>
		/// <returns>le code</returns>
		public override string ToString()
		{
			// Returns the code. It is "" on a new record because the field starts empty and null
			// is never stored.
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
					// Codes keep at most 10 characters. For example, "ABCDEFGHIJKL" is stored as
					// "ABCDEFGHIJ".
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
					// The limit is 100 here, not 50. Keep it in step with CRITCOR_LIBELLE.
					if (!string.IsNullOrEmpty(value) && value.Length > 100)
						value = value.Substring(0, 100);
					private_sLibelle = value;
					AjouteHistoriqueModification("private_sLibelle");
				}
			}
		}
	}
}
