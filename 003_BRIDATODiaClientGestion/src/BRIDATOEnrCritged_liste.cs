using System;

using BRIDATO;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Si le critère défini un selection par liste, cette table contient les valeurs de cette liste.
	/// </summary>
	[BRIDATOAttributTableBdd("CRITGED_LISTE"/*sTableName*/, false/*bHisto*/, false)]
	public class BRIDATOEnrCritged_liste : BRIDATOEnr
	{
		/// <summary>
		/// Each list value has its own auto-increment key. The criterion link is carried by
		/// CRITGED_CODE.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("CRITGEDL_ID", true/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 1/*idProprietaireDuCritged_liste */, 0/*iLongueurMax*/)]
		private long private_idId = 0;  //Clé
		/// <summary>
		/// The 10-character limit here equals the CRITGED code limit, so links compare on the full
		/// code.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("CRITGED_CODE", false/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 1, 10)]
		private string private_sCritgedCode = "";  //Code du critère
		[BRIDATOAttributRubriqueBdd("CRITGEDL_VALEUR", false/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 1, 50)]
		private string private_sValeur = "";  //Libellé de la valeur.
		[BRIDATOAttributRubriqueBdd("CRITGEDL_I_ORDRE", false/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 1, 0)]
		private int private_iOrdre = 0;  //Ordre de tri d'affichage.
		/// <summary>
		/// This id uses owner 93, unlike the other columns of the table, which pass 1.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADR_ID", false/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 93, 0)]
		private long private_idAdr = 0;  //Id des auteurs de la valeur.

		/// <summary>
		/// Constructeur.
		/// </summary>
		public BRIDATOEnrCritged_liste() : base()
		{         
		}

		/// <summary>
		/// Accès à la type de la classe BRIDATOTable correpondante à l'énregistrement. Cette classe doit dhériter de BRIDATOTable.
		/// </summary>
		/// <returns>typeof</returns>
		public override System.Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTableCritged_liste);
		}

		public override string ToString()
		{
			// Shows the key, for example "7". It returns "0" until the database assigns one.
			return private_idId.ToString();
		}

		public long idId
		{
			get { return private_idId; }
			set
			{
				if (value != private_idId)
				{
					private_idId = value;
					AjouteHistoriqueModification("private_idId");
				}
			}
		}

		public string sCritgedCode
		{
			get { return private_sCritgedCode; }
			set
			{
				if (string.IsNullOrEmpty(value))
					value = "";
				if (value != private_sCritgedCode)
				{
					// A criterion code longer than 10 characters is cut, and may then match
					// another criterion's code.
					if (!string.IsNullOrEmpty(value) && value.Length > 10)
						value = value.Substring(0, 10);
					private_sCritgedCode = value;
					AjouteHistoriqueModification("private_sCritgedCode");
				}
			}
		}

		public string sValeur
		{
			get { return private_sValeur; }
			set
			{
				if (string.IsNullOrEmpty(value))
					value = "";
				if (value != private_sValeur)
				{
					// The value is cut to 50 characters, matching CRITGEDL_VALEUR.
					if (!string.IsNullOrEmpty(value) && value.Length > 50)
						value = value.Substring(0, 50);
					private_sValeur = value;
					AjouteHistoriqueModification("private_sValeur");
				}
			}
		}

		public int iOrdre
		{
			get { return private_iOrdre; }
			set
			{
				// Display order is stored as given. Duplicates and negative numbers are not
				// rejected.
				if (value != private_iOrdre)
				{
					private_iOrdre = value;
					AjouteHistoriqueModification("private_iOrdre");
				}
			}
		}

		public long idAdr
		{
			get { return private_idAdr; }
			set
			{
				if (value != private_idAdr)
				{
					private_idAdr = value;
					AjouteHistoriqueModification("private_idAdr");
				}
			}
		}
	}
}
