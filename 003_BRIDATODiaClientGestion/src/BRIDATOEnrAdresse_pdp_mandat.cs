using System;
using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Classe de la table ADRESSE_PDP_MANDAT :  ADRESSE_PDP_MANDAT (En-tête) 
	/// </summary>
	[BRIDATOAttributTableBdd("ADRESSE_PDP_MANDAT", false, true )]
	public class BRIDATOEnrAdresse_pdp_mandat : BRIDATOEnr 
	{
		/// <summary>
		/// Rubrique Id : ADRPDPMANDAT_ID (int) (clé primaire )
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRPDPMANDAT_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR, true, false, 1319 )]
		private Int64 private_idId = 0;
		/// <summary>
		/// Rubrique Adr_id : ADR_ID (int)
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADR_ID" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1319)]
		private Int64 private_idAdr = 0;
		/// <summary>
		/// Rubrique Daa_id : DAA_ID (int)
		/// </summary>
		[BRIDATOAttributRubriqueBdd("DAA_ID" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1319)]
		private Int64 private_idDaa = 0;
		/// <summary>
		/// Rubrique Statut : ADRPDPMANDAT_I_STATUT (int)
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRPDPMANDAT_I_STATUT" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1319)]
		private int private_iStatut = 0;
		/// <summary>
		/// Rubrique Type : ADRPDPMANDAT_I_TYPE (int)
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRPDPMANDAT_I_TYPE" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1319)]
		private int private_iType = 0;
		/// <summary>
		/// Rubrique Date_validation : ADRPDPMANDAT_DATE_VALIDATION (datetime)
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRPDPMANDAT_DATE_VALIDATION" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1319,14)]
		private string private_dhDateValidation = "";
		/// <summary>
		/// Rubrique Ip_validation : ADRPDPMANDAT_IP_VALIDATION (varchar(39))
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRPDPMANDAT_IP_VALIDATION" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1319,39)]
		private string private_sIpValidation = "";
		/// <summary>
		/// Rubrique Code_validation : ADRPDPMANDAT_CODE_VALIDATION (varchar(100))
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRPDPMANDAT_CODE_VALIDATION" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1319,100)]
		private string private_sCodeValidation = "";
		
		/// <summary>
		/// Constructeur de la classe
		/// </summary>
		public BRIDATOEnrAdresse_pdp_mandat()
		{
		}
		
		/// <summary>
		/// Retourne le type de la table associée
		/// </summary>
		/// <returns>Type de la table</returns>
		public override Type getTypeBRIDATOTable()
		{
			// Links this record to its ADRESSE_PDP_MANDAT table class.
			return(typeof(BRIDATOTableAdresse_pdp_mandat));
		}

		/// <summary>
		/// ToString : Retourne la primary key
		/// </summary>
		public override string ToString()
		{
			// Shows the primary key, "0" while unsaved.
			return( private_idId.ToString() );
		}

		/// <summary>
		/// Propriété "Id" : ADRPDPMANDAT_ID (int) (clé primaire )
		/// </summary>
		public Int64 idId
		{
			get
			{
				return( private_idId );
			}

			set
			{
				if (value != private_idId)
				{
					private_idId = value;
					AjouteHistoriqueModification("private_idId");
				}
			}
		}

		/// <summary>
		/// Propriété "Adr_id" : ADR_ID (int)
		/// </summary>
		public Int64 idAdr
		{
			get
			{
				return( private_idAdr );
			}

			set
			{
				if (value != private_idAdr)
				{
					private_idAdr = value;
					AjouteHistoriqueModification("private_idAdr");
				}
			}
		}

		/// <summary>
		/// Propriété "Daa_id" : DAA_ID (int)
		/// </summary>
		public Int64 idDaa
		{
			get
			{
				return( private_idDaa );
			}

			set
			{
				// DAA_ID is a plain number, stored with no lookup.
				if (value != private_idDaa)
				{
					private_idDaa = value;
					AjouteHistoriqueModification("private_idDaa");
				}
			}
		}

		/// <summary>
		/// Propriété "Statut" : ADRPDPMANDAT_I_STATUT (int)
		/// </summary>
		public int iStatut
		{
			get
			{
				return( private_iStatut );
			}

			set
			{
				// The status is an int with no range check.
				if (value != private_iStatut)
				{
					private_iStatut = value;
					AjouteHistoriqueModification("private_iStatut");
				}
			}
		}

		/// <summary>
		/// Propriété "Type" : ADRPDPMANDAT_I_TYPE (int)
		/// </summary>
		public int iType
		{
			get
			{
				return( private_iType );
			}

			set
			{
				if (value != private_iType)
				{
					private_iType = value;
					AjouteHistoriqueModification("private_iType");
				}
			}
		}

		/// <summary>
		/// Propriété "Date_validation" : ADRPDPMANDAT_DATE_VALIDATION (datetime)
		/// </summary>
		public string dhDateValidation
		{
			get
			{
				return( private_dhDateValidation );
			}

			set
			{
				if (string.IsNullOrEmpty(value) == true)
				{
					value = "";
				}
				if ( value != private_dhDateValidation)
				{
					// The validation date-time is text cut to 14 characters, with no format check.
					if ( string.IsNullOrEmpty(value) == false && value.Length > 14)
					{
						value = value.Substring(0,14);
					}
					private_dhDateValidation = value;
					AjouteHistoriqueModification("private_dhDateValidation");
				}
			}
		}

		/// <summary>
		/// Propriété "Ip_validation" : ADRPDPMANDAT_IP_VALIDATION (varchar(39))
		/// </summary>
		public string sIpValidation
		{
			get
			{
				return( private_sIpValidation );
			}

			set
			{
				if (string.IsNullOrEmpty(value) == true)
				{
					value = "";
				}
				if ( value != private_sIpValidation)
				{
					if ( string.IsNullOrEmpty(value) == false && value.Length > 39)
					{
						// Cut to the varchar(39) length of the column.
						value = value.Substring(0,39);
					}
					private_sIpValidation = value;
					AjouteHistoriqueModification("private_sIpValidation");
				}
			}
		}

		/// <summary>
		/// Propriété "Code_validation" : ADRPDPMANDAT_CODE_VALIDATION (varchar(100))
		/// </summary>
		public string sCodeValidation
		{
			get
			{
				return( private_sCodeValidation );
			}

			set
			{
				if (string.IsNullOrEmpty(value) == true)
				{
					value = "";
				}
				if ( value != private_sCodeValidation)
				{
					if ( string.IsNullOrEmpty(value) == false && value.Length > 100)
					{
						// Cut to 100 characters, the varchar(100) length.
						value = value.Substring(0,100);
					}
					private_sCodeValidation = value;
					AjouteHistoriqueModification("private_sCodeValidation");
				}
			}
		}


	}
}
