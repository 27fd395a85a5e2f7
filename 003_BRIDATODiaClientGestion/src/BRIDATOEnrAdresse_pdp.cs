/*
 * Maps one row of the ADRESSE_PDP table onto private fields. Each field carries an attribute that
 * gives its column name, a primary-key flag, a default-value kind and, for string columns, a
 * maximum length. Every public property setter writes its field only when the new value differs
 * from the stored one, then calls AjouteHistoriqueModification with the field's own name, so the
 * inherited base class gets a record of which fields were changed. String setters turn null into
 * an empty string and cut text to the column length. The two date setters instead check the
 * JJ_MM_AAAA format and throw on a bad value. Datetime columns other than the timestamp are held
 * as strings of at most 14 characters.
 */
using System;
using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Classe de la table ADRESSE_PDP : PDP (En-tête) 
	/// </summary>
	[BRIDATOAttributTableBdd("ADRESSE_PDP", false, true )]
	public class BRIDATOEnrAdresse_pdp : BRIDATOEnr 
	{
		/// <summary>
		/// Rubrique Id : ADRPDP_ID (int) (clé primaire )
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRPDP_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR, true, false, 1300 )]
		private Int64 private_idId = 0;
		/// <summary>
		/// Rubrique Statut : ADRPDP_I_STATUT (int)
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRPDP_I_STATUT" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1300)]
		private int private_iStatut = 0;
		/// <summary>
		/// Rubrique Date_debut : ADRPDP_DATE_DEBUT (date)
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRPDP_DATE_DEBUT" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1300,8)]
		private string private_dDateDebut = "";
		/// <summary>
		/// Rubrique Date_fin : ADRPDP_DATE_FIN (date)
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRPDP_DATE_FIN" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1300,8)]
		private string private_dDateFin = "";
		/// <summary>
		/// Rubrique IOrigineErreur : ADRPDP_I_ORIGINE_ERREUR (int)
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRPDP_I_ORIGINE_ERREUR" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1300)]
		private int private_iOrigineErreur = 0;
		/// <summary>
		/// Rubrique Code_err_statut : ADRPDP_CODE_ERR_STATUT (varchar(30))
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRPDP_CODE_ERR_STATUT" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1300,30)]
		private string private_sCodeErrStatut = "";
		/// <summary>
		/// Rubrique Guid_pic : ADRPDP_GUID_PIC (varchar(36))
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRPDP_GUID_PIC" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1300,36)]
		private string private_sGuidPic = "";
		/// <summary>
		/// Rubrique Adr_id : ADR_ID (int)
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADR_ID" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1300)]
		private Int64 private_idAdr = 0;
		/// <summary>
		/// Rubrique Mandat_delegation : ADRPDP_MANDAT_DELEGATION (int)
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRPDP_MANDAT_DELEGATION" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1302)]
		private int private_iMandatDelegation = 0;
		/// <summary>
		/// Rubrique Date_validation_mandat : ADRPDP_DATE_VALIDATION_MANDAT (datetime)
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRPDP_DATE_VALIDATION_MANDAT" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1302,14)]
		private string private_dhDateValidationMandat = "";
		/// <summary>
		/// Rubrique Version_cgu : ADRPDP_VERSION_CGU (varchar(100))
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRPDP_VERSION_CGU" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1302,100)]
		private string private_sVersionCgu = "";
		/// <summary>
		/// Rubrique Col_code_validation_cgu : COL_CODE_VALIDATION_CGU (varchar(100))
		/// </summary>
		[BRIDATOAttributRubriqueBdd("COL_CODE_VALIDATION_CGU" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1302,100)]
		private string private_sColCodeValidationCgu = "";
		/// <summary>
		/// Rubrique Ip_validation_mandat : ADRPDP_IP_VALIDATION_MANDAT (varchar(39))
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRPDP_IP_VALIDATION_MANDAT" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1310,39)]
		private string private_sIpValidationMandat = "";
		/// <summary>
		/// Rubrique Statut_mandat : ADRPDP_I_STATUT_MANDAT (int)
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRPDP_I_STATUT_MANDAT" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1310)]
		private int private_iStatutMandat = 0;
		/// <summary>
		/// Rubrique Daa_id_mandat : DAA_ID_MANDAT (int)
		/// </summary>
		[BRIDATOAttributRubriqueBdd("DAA_ID_MANDAT" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1313)]
		private Int64 private_idDaaMandat = 0;
		/// <summary>
		/// Rubrique Code_validation_mandat : ADRPDP_CODE_VALIDATION_MANDAT (varchar(100))
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRPDP_CODE_VALIDATION_MANDAT" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1313,100)]
		private string private_sCodeValidationMandat = "";
		/// <summary>
		/// Rubrique Maille_adressage : ADRPDP_MAILLE_ADRESSAGE (varchar(100))
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRPDP_MAILLE_ADRESSAGE" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1319,100)]
		private string private_sMailleAdressage = "";
		/// <summary>
		/// Rubrique Type_maille_adressage : ADRPDP_I_TYPE_MAILLE_ADRESSAGE (int)
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRPDP_I_TYPE_MAILLE_ADRESSAGE" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1319)]
		private int private_iTypeMailleAdressage = 0;
		/// <summary>
		/// Rubrique Timestp_derniere_modification : ADRPDP_TIMESTP_DERNIERE_MODIFICATION (datetime)
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRPDP_TIMESTP_DERNIERE_MODIFICATION" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.TIMESTAMP , true, false, 1320)]
		private DateTime private_timestpDerniereModification;
		
		/// <summary>
		/// Constructeur de la classe
		/// </summary>
		public BRIDATOEnrAdresse_pdp()
		{
		}
		
		/// <summary>
		/// Retourne le type de la table associée
		/// </summary>
		/// <returns>Type de la table</returns>
		public override Type getTypeBRIDATOTable()
		{
			// Ties this record class to its table class BRIDATOTableAdresse_pdp; if the table
			// class is renamed, this line must change with it.
			return(typeof(BRIDATOTableAdresse_pdp));
		}

		/// <summary>
		/// ToString : Retourne la primary key
		/// </summary>
		public override string ToString()
		{
			// Only the primary key is printed, so two records with the same id but different
			// contents give the same text, and a record whose id was never set prints "0".
			return( private_idId.ToString() );
		}

		/// <summary>
		/// Propriété "Id" : ADRPDP_ID (int) (clé primaire )
		/// </summary>
		public Int64 idId
		{
			get
			{
				return( private_idId );
			}

			set
			{
				// The equality guard means that assigning the value already stored adds no history
				// entry, so an entry is only made for a real change.
				if (value != private_idId)
				{
					private_idId = value;
					// The argument is the private field's name, not the property or column name;
					// since it is a string literal, renaming the field means updating this text by
					// hand.
					AjouteHistoriqueModification("private_idId");
				}
			}
		}

		/// <summary>
		/// Propriété "Statut" : ADRPDP_I_STATUT (int)
		/// </summary>
		public int iStatut
		{
			get
			{
				return( private_iStatut );
			}

			set
			{
				// Any int is accepted; no range or list of allowed status values is checked here.
				if (value != private_iStatut)
				{
					private_iStatut = value;
					AjouteHistoriqueModification("private_iStatut");
				}
			}
		}

		/// <summary>
		/// Propriété "Date_debut" : ADRPDP_DATE_DEBUT (date)
		/// </summary>
		public string dDateDebut
		{
			get
			{
				return( private_dDateDebut );
			}

			set
			{
				// Null is turned into an empty string before the comparison, so null and "" count
				// as the same value and the field never holds null.
				if (string.IsNullOrEmpty(value) == true)
				{
					value = "";
				}
				// Because the comparison runs after the null check, setting null on a date that is
				// already empty records no modification.
				if ( value != private_dDateDebut)
				{
					// An empty value skips the check and clears the date; a non-empty one must
					// pass DateValide in JJ_MM_AAAA format. Unlike the other string setters there
					// is no truncation here, even though the field attribute gives a length of 8.
					if ( string.IsNullOrEmpty(value) == false 
						&& BRIDATO.Util.BRIDATODate.DateValide(value, BRIDATO.Util.BRIDATODate.Format.JJ_MM_AAAA) == false)
					{
						// Throwing before the assignment leaves both the stored date and the
						// modification history unchanged, so the caller sees the old value after
						// catching the exception.
						throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Date de prise d'effet) ");
					}
					else
					{
						private_dDateDebut = value;
						AjouteHistoriqueModification("private_dDateDebut");
					}
				}
			}
		}

		/// <summary>
		/// Propriété "Date_fin" : ADRPDP_DATE_FIN (date)
		/// </summary>
		public string dDateFin
		{
			get
			{
				return( private_dDateFin );
			}

			set
			{
				// Same null-to-empty rule as dDateDebut, so clearing the end date is done by
				// assigning null or "".
				if (string.IsNullOrEmpty(value) == true)
				{
					value = "";
				}
				if ( value != private_dDateFin)
				{
					// Same JJ_MM_AAAA check as dDateDebut; only the message of the exception
					// differs.
					if ( string.IsNullOrEmpty(value) == false 
						&& BRIDATO.Util.BRIDATODate.DateValide(value, BRIDATO.Util.BRIDATODate.Format.JJ_MM_AAAA) == false)
					{
						throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Date de de fin d'effet (Non utilisé)) ");
					}
					else
					{
						private_dDateFin = value;
						AjouteHistoriqueModification("private_dDateFin");
					}
				}
			}
		}

		/// <summary>
		/// Propriété "IOrigineErreur" : ADRPDP_I_ORIGINE_ERREUR (int)
		/// </summary>
		public int iOrigineErreur
		{
			get
			{
				return( private_iOrigineErreur );
			}

			set
			{
				// Plain int with no range check, like iStatut.
				if (value != private_iOrigineErreur)
				{
					private_iOrigineErreur = value;
					AjouteHistoriqueModification("private_iOrigineErreur");
				}
			}
		}

		/// <summary>
		/// Propriété "Code_err_statut" : ADRPDP_CODE_ERR_STATUT (varchar(30))
		/// </summary>
		public string sCodeErrStatut
		{
			get
			{
				return( private_sCodeErrStatut );
			}

			set
			{
				if (string.IsNullOrEmpty(value) == true)
				{
					value = "";
				}
				if ( value != private_sCodeErrStatut)
				{
					// A 45-character code is cut to its first 30 characters. The inequality test
					// runs on the untruncated text, so a long value whose first 30 characters
					// match the stored value still passes the test, stores the same text and adds
					// a history entry.
					if ( string.IsNullOrEmpty(value) == false && value.Length > 30)
					{
						value = value.Substring(0,30);
					}
					private_sCodeErrStatut = value;
					AjouteHistoriqueModification("private_sCodeErrStatut");
				}
			}
		}

		/// <summary>
		/// Propriété "Guid_pic" : ADRPDP_GUID_PIC (varchar(36))
		/// </summary>
		public string sGuidPic
		{
			get
			{
				return( private_sGuidPic );
			}

			set
			{
				if (string.IsNullOrEmpty(value) == true)
				{
					value = "";
				}
				if ( value != private_sGuidPic)
				{
					// Values longer than 36 characters are cut to 36; no format check is made on
					// the text.
					if ( string.IsNullOrEmpty(value) == false && value.Length > 36)
					{
						value = value.Substring(0,36);
					}
					private_sGuidPic = value;
					AjouteHistoriqueModification("private_sGuidPic");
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
				// ADR_ID is held as a plain number; its field carries a column attribute rather
				// than a foreign-key attribute, so no linked address object is set through this
				// property.
				if (value != private_idAdr)
				{
					private_idAdr = value;
					AjouteHistoriqueModification("private_idAdr");
				}
			}
		}

		/// <summary>
		/// Propriété "Mandat_delegation" : ADRPDP_MANDAT_DELEGATION (int)
		/// </summary>
		public int iMandatDelegation
		{
			get
			{
				return( private_iMandatDelegation );
			}

			set
			{
				// Plain int assignment; the value is not validated against any list of delegation
				// codes.
				if (value != private_iMandatDelegation)
				{
					private_iMandatDelegation = value;
					AjouteHistoriqueModification("private_iMandatDelegation");
				}
			}
		}

		/// <summary>
		/// Propriété "Date_validation_mandat" : ADRPDP_DATE_VALIDATION_MANDAT (datetime)
		/// </summary>
		public string dhDateValidationMandat
		{
			get
			{
				return( private_dhDateValidationMandat );
			}

			set
			{
				if (string.IsNullOrEmpty(value) == true)
				{
					value = "";
				}
				if ( value != private_dhDateValidationMandat)
				{
					// The datetime is kept as text with no format check, unlike the date fields; a
					// 19-character text is cut to its first 14 characters before being stored.
					if ( string.IsNullOrEmpty(value) == false && value.Length > 14)
					{
						value = value.Substring(0,14);
					}
					private_dhDateValidationMandat = value;
					AjouteHistoriqueModification("private_dhDateValidationMandat");
				}
			}
		}

		/// <summary>
		/// Propriété "Version_cgu" : ADRPDP_VERSION_CGU (varchar(100))
		/// </summary>
		public string sVersionCgu
		{
			get
			{
				return( private_sVersionCgu );
			}

			set
			{
				if (string.IsNullOrEmpty(value) == true)
				{
					value = "";
				}
				if ( value != private_sVersionCgu)
				{
					// Text over 100 characters keeps only its first 100; the same
					// cut-after-compare order as the other string setters applies.
					if ( string.IsNullOrEmpty(value) == false && value.Length > 100)
					{
						value = value.Substring(0,100);
					}
					private_sVersionCgu = value;
					AjouteHistoriqueModification("private_sVersionCgu");
				}
			}
		}

		/// <summary>
		/// Propriété "Col_code_validation_cgu" : COL_CODE_VALIDATION_CGU (varchar(100))
		/// </summary>
		public string sColCodeValidationCgu
		{
			get
			{
				return( private_sColCodeValidationCgu );
			}

			set
			{
				if (string.IsNullOrEmpty(value) == true)
				{
					value = "";
				}
				if ( value != private_sColCodeValidationCgu)
				{
					// Same 100-character limit as sVersionCgu, matching the varchar(100) column.
					if ( string.IsNullOrEmpty(value) == false && value.Length > 100)
					{
						value = value.Substring(0,100);
					}
					private_sColCodeValidationCgu = value;
					AjouteHistoriqueModification("private_sColCodeValidationCgu");
				}
			}
		}

		/// <summary>
		/// Propriété "Ip_validation_mandat" : ADRPDP_IP_VALIDATION_MANDAT (varchar(39))
		/// </summary>
		public string sIpValidationMandat
		{
			get
			{
				return( private_sIpValidationMandat );
			}

			set
			{
				if (string.IsNullOrEmpty(value) == true)
				{
					value = "";
				}
				if ( value != private_sIpValidationMandat)
				{
					// Longer text is cut to 39 characters; the content itself is not parsed or
					// checked as an address.
					if ( string.IsNullOrEmpty(value) == false && value.Length > 39)
					{
						value = value.Substring(0,39);
					}
					private_sIpValidationMandat = value;
					AjouteHistoriqueModification("private_sIpValidationMandat");
				}
			}
		}

		/// <summary>
		/// Propriété "Statut_mandat" : ADRPDP_I_STATUT_MANDAT (int)
		/// </summary>
		public int iStatutMandat
		{
			get
			{
				return( private_iStatutMandat );
			}

			set
			{
				// Plain int with no range check; it is independent of iStatut and changing one
				// does not touch the other.
				if (value != private_iStatutMandat)
				{
					private_iStatutMandat = value;
					AjouteHistoriqueModification("private_iStatutMandat");
				}
			}
		}

		/// <summary>
		/// Propriété "Daa_id_mandat" : DAA_ID_MANDAT (int)
		/// </summary>
		public Int64 idDaaMandat
		{
			get
			{
				return( private_idDaaMandat );
			}

			set
			{
				// DAA_ID_MANDAT is held as a plain number, with no object loaded behind it through
				// this class.
				if (value != private_idDaaMandat)
				{
					private_idDaaMandat = value;
					AjouteHistoriqueModification("private_idDaaMandat");
				}
			}
		}

		/// <summary>
		/// Propriété "Code_validation_mandat" : ADRPDP_CODE_VALIDATION_MANDAT (varchar(100))
		/// </summary>
		public string sCodeValidationMandat
		{
			get
			{
				return( private_sCodeValidationMandat );
			}

			set
			{
				if (string.IsNullOrEmpty(value) == true)
				{
					value = "";
				}
				if ( value != private_sCodeValidationMandat)
				{
					// Text over 100 characters keeps only its first 100; null becomes "" as in the
					// other string setters.
					if ( string.IsNullOrEmpty(value) == false && value.Length > 100)
					{
						value = value.Substring(0,100);
					}
					private_sCodeValidationMandat = value;
					AjouteHistoriqueModification("private_sCodeValidationMandat");
				}
			}
		}

		/// <summary>
		/// Propriété "Maille_adressage" : ADRPDP_MAILLE_ADRESSAGE (varchar(100))
		/// </summary>
		public string sMailleAdressage
		{
			get
			{
				return( private_sMailleAdressage );
			}

			set
			{
				if (string.IsNullOrEmpty(value) == true)
				{
					value = "";
				}
				if ( value != private_sMailleAdressage)
				{
					// Same 100-character cut as the other varchar(100) setters.
					if ( string.IsNullOrEmpty(value) == false && value.Length > 100)
					{
						value = value.Substring(0,100);
					}
					private_sMailleAdressage = value;
					AjouteHistoriqueModification("private_sMailleAdressage");
				}
			}
		}

		/// <summary>
		/// Propriété "Type_maille_adressage" : ADRPDP_I_TYPE_MAILLE_ADRESSAGE (int)
		/// </summary>
		public int iTypeMailleAdressage
		{
			get
			{
				return( private_iTypeMailleAdressage );
			}

			set
			{
				// Plain int assignment with no check against known types.
				if (value != private_iTypeMailleAdressage)
				{
					private_iTypeMailleAdressage = value;
					AjouteHistoriqueModification("private_iTypeMailleAdressage");
				}
			}
		}

		/// <summary>
		/// Propriété "Timestp_derniere_modification" : ADRPDP_TIMESTP_DERNIERE_MODIFICATION (datetime)
		/// </summary>
		public DateTime timestpDerniereModification
		{
			get
			{
				// The field has no initializer, so it holds DateTime.MinValue until a value is
				// assigned or loaded.
				return( private_timestpDerniereModification );
			}

			set
			{
				// DateTime values are compared by value; the TIMESTAMP kind in the field attribute
				// does not change this setter, which records a history entry only when the value
				// differs.
				if (value != private_timestpDerniereModification)
				{
					private_timestpDerniereModification = value;
					AjouteHistoriqueModification("private_timestpDerniereModification");
				}
			}
		}


	}
}
