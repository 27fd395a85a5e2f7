/*
 * Maps one row of the CPOSTAUX table, holding a postal code, its city, a regional code and an
 * INSEE commune code as four strings. Each setter turns null into an empty string, ignores a value
 * equal to the current one, cuts the value to the column's maximum length, then stores it and
 * reports the field name to AjouteHistoriqueModification. getTypeBRIDATOTable ties the record to
 * BRIDATOTableCpostaux.
 */
using System;

using BRIDATO;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Codes postaux des villes.
	/// </summary>
	[BRIDATOAttributTableBdd("CPOSTAUX"/*sTableName*/, false/*bHisto*/, false)]
	public class BRIDATOEnrCpostaux : BRIDATOEnr
	{
		/// <summary>
		/// The maximum length of 20 here is the same limit the sCode setter enforces by truncation.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("POSTAL_CODE", false/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 1/*idProprietaireDuCpostaux */, 20/*iLongueurMax*/)]
		private string private_sCode = "";  //Code postal
		[BRIDATOAttributRubriqueBdd("POSTAL_VILLE", false/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 1, 50)]
		private string private_sVille = "";  //Ville correspondant au code postal
		[BRIDATOAttributRubriqueBdd("REG_CODE", false/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 150, 10)]
		private string private_sRegCode = "";  //Code régional de la ville
		[BRIDATOAttributRubriqueBdd("INSEE_COMMUNE", false/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 180, 10)]
		private string private_sInseeCommune = "";

		/// <summary>
		/// Constructeur.
		/// </summary>
		public BRIDATOEnrCpostaux() : base()
		{         
		}

		/// <summary>
		/// Accès à la type de la classe BRIDATOTable correpondante à l'énregistrement. Cette classe doit dhériter de BRIDATOTable.
		/// </summary>
		/// <returns>typeof</returns>
		public override System.Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTableCpostaux);
		}

		public string sCode
		{
			get { return private_sCode; }
			set
			{
				// Null and "" both become "", so the fields never hold null, and assigning null to
				// an empty field records no change.
				if (string.IsNullOrEmpty(value))
					value = "";
				// The test runs before truncation: if the current code is a 20-character string S,
				// setting S+"X" passes it, is cut back to S, and still logs a modification.
				if (value != private_sCode)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 20)
						value = value.Substring(0, 20);
					private_sCode = value;
					AjouteHistoriqueModification("private_sCode");
				}
			}
		}

		public string sVille
		{
			get { return private_sVille; }
			set
			{
				if (string.IsNullOrEmpty(value))
					value = "";
				if (value != private_sVille)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 50)
						value = value.Substring(0, 50);
					private_sVille = value;
					AjouteHistoriqueModification("private_sVille");
				}
			}
		}

		public string sRegCode
		{
			get { return private_sRegCode; }
			set
			{
				if (string.IsNullOrEmpty(value))
					value = "";
				if (value != private_sRegCode)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 10)
						value = value.Substring(0, 10);
					private_sRegCode = value;
					AjouteHistoriqueModification("private_sRegCode");
				}
			}
		}

		public string sInseeCommune
		{
			get { return private_sInseeCommune; }
			set
			{
				if (string.IsNullOrEmpty(value))
					value = "";
				if (value != private_sInseeCommune)
				{
					// The 10-character cut matches the length declared on the INSEE_COMMUNE
					// attribute.
					if (!string.IsNullOrEmpty(value) && value.Length > 10)
						value = value.Substring(0, 10);
					private_sInseeCommune = value;
					AjouteHistoriqueModification("private_sInseeCommune");
				}
			}
		}
	}
}
