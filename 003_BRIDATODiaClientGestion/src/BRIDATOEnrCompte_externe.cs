using System;

using BRIDATO;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Compte exteriur à l'application. (ex Dropbox)
	/// </summary>
	[BRIDATOAttributTableBdd("COMPTE_EXTERNE"/*sTableName*/, false/*bHisto*/, false)]
	public class BRIDATOEnrCompte_externe : BRIDATOEnr
	{
		/// <summary>
		/// The same number, 900, is passed for every column of this table, in the position
		/// commented as the owner id.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("COMPTE_EXT_ID", true/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 900/*idProprietaireDuCompte_externe */, 0/*iLongueurMax*/)]
		private long private_idId = 0;  //Clé
		
		[BRIDATOAttributRubriqueBdd("COMPTE_EXT_I_TYPE", false/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 900, 0)]
		private int private_iType = 0;  //Type de table exterteur

		[BRIDATOAttributRubriqueBdd("COMPTE_EXT_I_TABLE", false/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 900, 0)]
		private int private_iTable = 0;  //Type de table associée
		[BRIDATOAttributRubriqueBdd("COMPTE_EXT_VALEUR", false/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 900, 50)]
		private string private_sValeur = "";  //Valeur externe
		/// <summary>
		/// A limit of 65536 is used here instead of 50, so the parameter can hold long text such as
		/// a directory path.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("COMPTE_EXT_PARAMETRE", false/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 900, 65536)]
		private string private_sParametre = "";  //Paramètre (Ex du path directory sous dropbox)

		/// <summary>
		/// Constructeur.
		/// </summary>
		public BRIDATOEnrCompte_externe() : base()
		{         
		}

		/// <summary>
		/// Accès à la type de la classe BRIDATOTable correpondante à l'énregistrement. Cette classe doit dhériter de BRIDATOTable.
		/// </summary>
		/// <returns>typeof</returns>
		public override System.Type getTypeBRIDATOTable()
		{
			// This must name the table class whose record type is this class, otherwise the table
			// lookup pairs the wrong types.
			return typeof(BRIDATOTableCompte_externe);
		}

        /// <summary>
		/// Retourne l'id.
		/// </summary>
		/// <returns>le code</returns>
		public override string ToString()
		{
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


		public int iType
		{
			get { return private_iType; }
			set
			{
				if (value != private_iType)
				{
					// iType is stored as a plain int. The code does not check it against the known
					// link types.
					private_iType = value;   // type de liaison (dropbox, onedrve, etc.)
					AjouteHistoriqueModification("private_iType");
				}
			}
		}

		public int iTable
		{
			get { return private_iTable; }
			set
			{
				if (value != private_iTable)
				{
					private_iTable = value;    // Table associée
					AjouteHistoriqueModification("private_iTable");
				}
			}
		}

		/// <summary>
		/// Valeur de la liaison de compte par exemple une connexion ou un account-id. Limité à 50 caractères
		/// </summary>
		public string sValeur
		{
			get { return private_sValeur; }
			set
			{
				// A null parameter is stored as "", so clearing a value and setting an empty one
				// give the same state.
				if (string.IsNullOrEmpty(value))
					value = "";
				if (value != private_sValeur)
				{
					// The limit matches the 50 declared on COMPTE_EXT_VALEUR. An 80-character
					// account id keeps only its first 50 characters.
					if (!string.IsNullOrEmpty(value) && value.Length > 50)
						value = value.Substring(0, 50);
					private_sValeur = value;
					AjouteHistoriqueModification("private_sValeur");
				}
			}
		}

		/// <summary>
		/// Valeur de  paramétrage de la connections
		/// </summary>
		public string sParametre
		{
			get { return private_sParametre; }
			set
			{
				if (string.IsNullOrEmpty(value))
					value = "";
				if (value != private_sParametre)
				{
					// The limit matches the 65536 declared on the column. A longer text is cut at
					// the 65536th character, not rejected.
					if (!string.IsNullOrEmpty(value) && value.Length > 65536)
						value = value.Substring(0, 65536);
					private_sParametre = value;
					AjouteHistoriqueModification("private_sParametre");
				}
			}
		}
	}
}
