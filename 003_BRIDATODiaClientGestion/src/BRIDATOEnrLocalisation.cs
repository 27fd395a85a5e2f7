using BRIDATO.SQL;
using ACDSQLConst = BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst;
using System;
namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Description résumée de BRIDATOEnrLocalisation.
	/// </summary>
	[BRIDATO.SQL.BRIDATOAttributTableBdd("LOCALISATION", false,false)]
	public class BRIDATOEnrLocalisation : BRIDATOEnr
	{
		/// <summary>
		/// Fields map to LOCALISATION columns; this table has no numeric identifier shown, and
		/// LOCALIS_CODE is the field whose second attribute argument is true.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("LOCALIS_I_TYPE",false,ACDSQLConst.BRIDATO_VIDE,true,false,92,0)]	
		private int private_iType;// LOCALIS_I_TYPE - N (10, 0)
		[BRIDATOAttributRubriqueBdd("LOCALIS_B_ARCHIVE",false,ACDSQLConst.BRIDATO_VIDE,true,false,515,0)]	
		private bool private_bArchive;// LOCALIS_B_ARCHIVE - O ()
		/// <summary>
		/// The code is marked as key, and ToString returns it.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("LOCALIS_CODE",true,ACDSQLConst.BRIDATO_VIDE,true,false,92,10)]	
		private string private_sCode = "";// LOCALIS_CODE - C (10, 0)
		[BRIDATOAttributRubriqueBdd("LOCALIS_LIBELLE",false,ACDSQLConst.BRIDATO_VIDE,true,false,92,100)]	
		private string private_sLibelle = "";// LOCALIS_LIBELLE - C (100, 0)
		[BRIDATOAttributRubriqueBdd("LOCALIS_MEMO_STRUCT",false,ACDSQLConst.BRIDATO_VIDE,true,false,92,65536)]	
		private string private_sStruct = "";// LOCALIS_MEMO_STRUCT - C (65564, 0)
		/// <summary>
		/// The encrypted structure has its own column and length limit, separate from the plain
		/// structure.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("LOCALIS_MEMO_STRUCT_CRYPTE",false,ACDSQLConst.BRIDATO_VIDE,true,false,454,65536)]	
		private string private_sStructCrypte = "";// LOCALIS_MEMO_STRUCT_CRYPTE - C (65564, 0)
		
		
		public BRIDATOEnrLocalisation()
		{}
		
		/// <summary>
		/// Links this record type to BRIDATOTableLocalisation.
		/// </summary>
		public override Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTableLocalisation);
		}
		

		// sCode - LOCALIS_CODE - C (10, 0)
		// " private_sCode - string sCode"

		public string sCode
		{	

			// " get"
			get
			{
				// " return - private_sCode"
				return private_sCode;
			}
			// " set"
			set
			{
				// " si(Valeur == null)"
				if(string.IsNullOrEmpty(value))
				{
					// " Valeur = BRIDATOConst.sVide"
					value = "";
				}

				// Null becomes "" before the comparison, so a code is never stored as null and
				// ToString cannot fail on it.
				if(value!=this.private_sCode)
				{

					// " si (Valeur.Length > 10)"
					if(!string.IsNullOrEmpty(value) && value.Length > 10)
					{
						// "     Valeur = Valeur.Substring(0,10)"
						value = value.Substring(0,10);
					}

					// " - private_sCode = Valeur"
					this.private_sCode = value;
					base.AjouteHistoriqueModification("private_sCode");
				}
			}
		}
		// ToString
				 
		public override string ToString()
		{
			// " return sCode"
			return private_sCode.ToString();
		}

		// sLibelle - LOCALIS_LIBELLE - C (100, 0)
		// " private_sLibelle - string sLibelle"

		public string sLibelle
		{	

			// " get"
			get
			{
				// " return - private_sLibelle"
				return private_sLibelle;
			}
			// " set"
			set
			{
				// " si(Valeur == null)"
				if(string.IsNullOrEmpty(value))
				{
					// " Valeur = BRIDATOConst.sVide"
					value = "";
				}

				if(value!=this.private_sLibelle)
				{

					// " si (Valeur.Length > 100)"
					if(!string.IsNullOrEmpty(value) && value.Length > 100)
					{
						// "     Valeur = Valeur.Substring(0,100)"
						value = value.Substring(0,100);
					}

					// " - private_sLibelle = Valeur"
					this.private_sLibelle = value;
					base.AjouteHistoriqueModification("private_sLibelle");
				}
			}
		}

		// iType - LOCALIS_I_TYPE - N (10, 0)
		// "Prop = private_iType - Name = iType - Ctyp = int - Gene = Oui - Indx = Non - Defa = "

		public int iType
		{	
			// " get"
			get
			{
				// " return - private_iType"
				return private_iType;
			}
			// " set"
			set
			{
				if(value!=this.private_iType)
				{
					this.private_iType = value;
					base.AjouteHistoriqueModification("private_iType");
				}
			}
		}

		// sStruct - LOCALIS_MEMO_STRUCT - C (65564, 0)
		// " private_sStruct - string sStruct"

		public string sStruct
		{	

			// " get"
			get
			{
				// " return - private_sStruct"
				return private_sStruct;
			}
			// " set"
			set
			{
				// " si(Valeur == null)"
				if(string.IsNullOrEmpty(value))
				{
					// " Valeur = BRIDATOConst.sVide"
					value = "";
				}

				// The structure text is kept to 65536 characters, the same limit as the attribute.
				if(value!=this.private_sStruct)
				{

					// " si (Valeur.Length > 65536)"
					if(!string.IsNullOrEmpty(value) && value.Length > 65536)
					{
						// "     Valeur = Valeur.Substring(0,65536)"
						value = value.Substring(0,65536);
					}

					// " - private_sStruct = Valeur"
					this.private_sStruct = value;
					base.AjouteHistoriqueModification("private_sStruct");
				}
			}
		}

		// sStructCrypte - LOCALIS_MEMO_STRUCT_CRYPTE - C (65564, 0)
		// " private_sStructCrypte - string sStructCrypte"

		public string sStructCrypte
		{	

			// " get"
			get
			{
				// " return - private_sStructCrypte"
				return private_sStructCrypte;
			}
			// " set"
			set
			{
				// " si(Valeur == null)"
				if(string.IsNullOrEmpty(value))
				{
					// " Valeur = BRIDATOConst.sVide"
					value = "";
				}

				if(value!=this.private_sStructCrypte)
				{

					// " si (Valeur.Length > 65536)"
					if(!string.IsNullOrEmpty(value) && value.Length > 65536)
					{
						// "     Valeur = Valeur.Substring(0,65536)"
						value = value.Substring(0,65536);
					}

					// " - private_sStructCrypte = Valeur"
					this.private_sStructCrypte = value;
					base.AjouteHistoriqueModification("private_sStructCrypte");
				}
			}
		}

		// bArchive - LOCALIS_B_ARCHIVE - O ()
		// "Prop = private_bArchive - Name = bArchive - Ctyp = bool - Gene = Oui - Indx = Non - Defa = false"

		public bool bArchive
		{	
			// " get"
			get
			{
				// " return - private_bArchive"
				return private_bArchive;
			}
			// " set"
			set
			{
				// Only a change of the archive flag is added to the modification history.
				if(value!=this.private_bArchive)
				{
					this.private_bArchive = value;
					base.AjouteHistoriqueModification("private_bArchive");
				}
			}
		}
		// Fin BRIDATOEnr
	}
}
