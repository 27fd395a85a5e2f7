using System;

using BRIDATO;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Critère pour un dossier généalogique.
	/// </summary>
	[BRIDATOAttributTableBdd("CRITGED"/*sTableName*/, false/*bHisto*/, false)]
	public class BRIDATOEnrCritged : BRIDATOEnr
	{
		[BRIDATOAttributRubriqueBdd("CRITGED_I_ORDRE", false/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 1/*idProprietaireDuCritged */, 0/*iLongueurMax*/)]
		private int private_iOrdre = 0;  //Ordre de tri dans la vue de sélection
		/// <summary>
		/// Unlike the other columns, this one passes "1" in the position where the others pass
		/// ACDSQLConst.AUCUNE. The field itself still starts at 0 in memory.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("CRITGED_I_MODE", false/*bAutoIncrement*/, "1",true,false, 9/*idProprietaireDuCritged */, 0/*iLongueurMax*/)]
		private int private_iMode = 0;  //Mode de calcul de la liste des personnes associées au critère.
		/// <summary>
		/// The two hide flags use owner ids 350 and 521, separate from the 1 used by the base
		/// columns.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("CRITGED_B_CACHEVUECRITERE", false/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 350/*idProprietaireDuCritged */, 0/*iLongueurMax*/)]
		private bool private_bCachevuecritere = false;  //Cacher le critère dans la vue de changement de critère de sélection des dossiers généalogiques.
		[BRIDATOAttributRubriqueBdd("CRITGED_B_CACHELISTEDOC", false/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 521/*idProprietaireDuCritged */, 0/*iLongueurMax*/)]
		private bool private_bCachelistedoc = false;  //Cacher la liste des documents dans la vue de navigation des documents associés au critère.
		/// <summary>
		/// The code limit is 10. The sCritgedCode column in CRITGED_LISTE is also limited to 10, so
		/// codes from this table fit there unchanged.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("CRITGED_CODE", true/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 1/*idProprietaireDuCritged */, 10/*iLongueurMax*/)]
		private string private_sCode = "";  //code
		[BRIDATOAttributRubriqueBdd("CRITGED_LIBELLE", false/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 1, 100)]
		private string private_sLibelle = "";  //Libelle
		/// <summary>
		/// The genre code accepts 100 characters, as much as the label.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("GENRE_CODE", false/*bAutoIncrement*/, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE,true,false, 1, 100)]
		private string private_sGenreCode = "";  //Code genre

		/// <summary>
		/// Constructeur.
		/// </summary>
		public BRIDATOEnrCritged() : base()
		{         
		}

		/// <summary>
		/// Accès à la type de la classe BRIDATOTable correpondante à l'énregistrement. Cette classe doit dhériter de BRIDATOTable.
		/// </summary>
		/// <returns>typeof</returns>
		public override System.Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTableCritged);
		}

		/// <summary>
		/// Cette méthode redéfinit le "ToString" standard d'un object afin de retourner  le code BRIDATO (non null).
		/// </summary>
		/// <returns>le code</returns>
		public override string ToString()
		{
			// Returns the code, which is never null because the setter turns null into "".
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
					// Cutting to 10 characters keeps the value within the width used by
					// CRITGED_LISTE.CRITGED_CODE.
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
					if (!string.IsNullOrEmpty(value) && value.Length > 100)
						value = value.Substring(0, 100);
					private_sLibelle = value;
					AjouteHistoriqueModification("private_sLibelle");
				}
			}
		}

		/// <summary>
		/// Code du genre associés au critère.
		/// </summary>
		public string sGenreCode
		{
			get { return private_sGenreCode; }
			set
			{
				if (string.IsNullOrEmpty(value))
					value = "";
				if (value != private_sGenreCode)
				{
					// The limit is 100, matching GENRE_CODE. For example, 120 characters keep the
					// first 100.
					if (!string.IsNullOrEmpty(value) && value.Length > 100)
						value = value.Substring(0, 100);
					private_sGenreCode = value;
					AjouteHistoriqueModification("private_sGenreCode");
				}
			}
		}

		/// <summary>
		/// Ordre de tri dans la vue de sélection
		/// </summary>
		public int iOrdre
		{
			get { return private_iOrdre; }
			set
			{
				// Only differing values are recorded, so writing the same order twice adds one
				// history entry.
				if (value != private_iOrdre)
				{
					private_iOrdre = value;
					AjouteHistoriqueModification("private_iOrdre");
				}
			}
		}

		/// <summary>
		/// Mode de calcul de la liste des personnes associées au critère.
		/// </summary>
		public int iMode
		{
			get { return private_iMode; }
			set
			{
				// No range check is made. Any int is stored and recorded.
				if (value != private_iMode)
				{
					private_iMode = value;
					AjouteHistoriqueModification("private_iMode");
				}
			}
		}

		/// <summary>
		/// Cacher le critère dans la vue de changement de critère de sélection des dossiers généalogiques.
		/// </summary>
		public bool bCachevuecritere
		{
			get { return private_bCachevuecritere; }
			set
			{
				// A bool setter records history only when the flag actually flips.
				if (value != private_bCachevuecritere)
				{
					private_bCachevuecritere = value;
					AjouteHistoriqueModification("private_bCachevuecritere");
				}
			}
		}


		/// <summary>
		/// Cacher la liste des documents dans la vue de navigation des documents associés au critère.
		/// </summary>
		public bool bCachelistedoc
		{
			get { return private_bCachelistedoc; }
			set
			{
				if (value != private_bCachelistedoc)
				{
					private_bCachelistedoc = value;
					AjouteHistoriqueModification("private_bCachelistedoc");
				}
			}
		}
 
	}
}
