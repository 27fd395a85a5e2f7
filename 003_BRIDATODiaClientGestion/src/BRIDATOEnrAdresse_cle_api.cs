using System;
using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Classe de la table ADRESSE_CLE_API : CLE_REFRESH (En-tête) 
	/// </summary>
	[BRIDATOAttributTableBdd("ADRESSE_CLE_API", false, true )]
	public class BRIDATOEnrAdresse_cle_api : BRIDATOEnr 
	{
		/// <summary>
		/// Rubrique Id : ADRCLEAPI_ID (int) (clé primaire )
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRCLEAPI_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR, true, false, 1318 )]
		private Int64 private_idId = 0;
		/// <summary>
		/// Rubrique Oadresse : ADR_ID (int) (Clé externe ADRESSE.ADR_ID)
		/// </summary>
		[BRIDATOAttributCleExterneBdd( "adresses", "ADRESSE_CLE_API.ADR_ID", "ADRESSE.ADR_ID", 0, 1318 )]
		private BRIDATOEnrAdresse private_oAdresse = null;
		/// <summary>
		/// Rubrique Timestp : ADRCLEAPI_TIMESTP (datetime)
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRCLEAPI_TIMESTP" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.TIMESTAMP , true, false, 1318)]
		private DateTime private_timestpTimestp;
		/// <summary>
		/// Rubrique Cle : ADRCLEAPI_CLE (varchar(200))
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRCLEAPI_CLE" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1318,200)]
		private string private_sCle = "";
		/// <summary>
		/// Rubrique Libelle : ADRCLEAPI_LIBELLE (varchar(100))
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRCLEAPI_LIBELLE" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1318,100)]
		private string private_sLibelle = "";
		/// <summary>
		/// Rubrique IEditeur : ADRCLEAPI_I_EDITEUR (int)
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRCLEAPI_I_EDITEUR" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1318)]
		private int private_iEditeur = 0;
		/// <summary>
		/// Rubrique Cle_rafraichissement : ADRCLEAPI_CLE_RAFRAICHISSEMENT (varchar(200))
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRCLEAPI_CLE_RAFRAICHISSEMENT" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1318,200)]
		private string private_sCleRafraichissement = "";
		/// <summary>
		/// Rubrique Dateheure_expiration : ADRCLEAPI_DATEHEURE_EXPIRATION (datetime)
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRCLEAPI_DATEHEURE_EXPIRATION" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1326,14)]
		private string private_dhDateheureExpiration = "";
		
		/// <summary>
		/// Constructeur de la classe
		/// </summary>
		public BRIDATOEnrAdresse_cle_api()
		{
		}
		
		/// <summary>
		/// Retourne le type de la table associée
		/// </summary>
		/// <returns>Type de la table</returns>
		public override Type getTypeBRIDATOTable()
		{
			// Links this record to its table class; the pairing must stay one-to-one with the
			// ADRESSE_CLE_API mapping.
			return(typeof(BRIDATOTableAdresse_cle_api));
		}

		/// <summary>
		/// ToString : Retourne la primary key
		/// </summary>
		public override string ToString()
		{
			// Shows the primary key, so an unsaved record shows "0".
			return( private_idId.ToString() );
		}

		/// <summary>
		/// Propriété "Id" : ADRCLEAPI_ID (int) (clé primaire )
		/// </summary>
		public Int64 idId
		{
			get
			{
				return( private_idId );
			}

			set
			{
				// History is recorded only on a real change, so assigning the current value leaves
				// the record unmodified.
				if (value != private_idId)
				{
					private_idId = value;
					// The history key is the private field's name, so renaming the field means
					// changing this string too.
					AjouteHistoriqueModification("private_idId");
				}
			}
		}

		/// <summary>
		/// Propriété "Adresse" : ADR_ID (int) (Clé externe ADRESSE.ADR_ID)
		/// </summary>
		public BRIDATOEnrAdresse oAdresse
		{
			get
			{
				return( private_oAdresse );
			}

			set
			{
				// The linked address is compared with != only; the reference is kept as given.
				if (value != private_oAdresse)
				{
					private_oAdresse = value;
					AjouteHistoriqueModification("private_oAdresse");
				}
			}
		}

		/// <summary>
		/// Propriété "Cle" : ADRCLEAPI_CLE (varchar(200))
		/// </summary>
		public string sCle
		{
			get
			{
				return( private_sCle );
			}

			set
			{
				// Null becomes "", so the field never holds null and null and "" count as the same
				// value.
				if (string.IsNullOrEmpty(value) == true)
				{
					value = "";
				}
				// The change test runs before truncation, so a 250-character value whose first 200
				// characters match the stored key still counts as a change.
				if ( value != private_sCle)
				{
					if ( string.IsNullOrEmpty(value) == false && value.Length > 200)
					{
						// Cut to the varchar(200) length; for 250 characters, the first 200 are
						// kept.
						value = value.Substring(0,200);
					}
					private_sCle = value;
					AjouteHistoriqueModification("private_sCle");
				}
			}
		}

		/// <summary>
		/// Propriété "Timestp" : ADRCLEAPI_TIMESTP (datetime)
		/// </summary>
		public DateTime timestpTimestp
		{
			get
			{
				return( private_timestpTimestp );
			}

			set
			{
				// The timestamp field is set like any other column here, and a change is recorded
				// only when the value differs.
				if (value != private_timestpTimestp)
				{
					private_timestpTimestp = value;
					AjouteHistoriqueModification("private_timestpTimestp");
				}
			}
		}


		/// <summary>
		/// Propriété "Libelle" : ADRCLEAPI_LIBELLE (varchar(100))
		/// </summary>
		public string sLibelle
		{
			get
			{
				return( private_sLibelle );
			}

			set
			{
				if (string.IsNullOrEmpty(value) == true)
				{
					value = "";
				}
				if ( value != private_sLibelle)
				{
					// Cut to the varchar(100) length of ADRCLEAPI_LIBELLE.
					if ( string.IsNullOrEmpty(value) == false && value.Length > 100)
					{
						value = value.Substring(0,100);
					}
					private_sLibelle = value;
					AjouteHistoriqueModification("private_sLibelle");
				}
			}
		}

		/// <summary>
		/// Propriété "IEditeur" : ADRCLEAPI_I_EDITEUR (int)
		/// </summary>
		public int iEditeur
		{
			get
			{
				return( private_iEditeur );
			}

			set
			{
				if (value != private_iEditeur)
				{
					private_iEditeur = value;
					AjouteHistoriqueModification("private_iEditeur");
				}
			}
		}

		/// <summary>
		/// Propriété "Cle_rafraichissement" : ADRCLEAPI_CLE_RAFRAICHISSEMENT (varchar(200))
		/// </summary>
		public string sCleRafraichissement
		{
			get
			{
				return( private_sCleRafraichissement );
			}

			set
			{
				if (string.IsNullOrEmpty(value) == true)
				{
					value = "";
				}
				if ( value != private_sCleRafraichissement)
				{
					// Same 200-character cut as sCle, applied to the refresh key.
					if ( string.IsNullOrEmpty(value) == false && value.Length > 200)
					{
						value = value.Substring(0,200);
					}
					private_sCleRafraichissement = value;
					AjouteHistoriqueModification("private_sCleRafraichissement");
				}
			}
		}

		/// <summary>
		/// Propriété "Dateheure_expiration" : ADRCLEAPI_DATEHEURE_EXPIRATION (datetime)
		/// </summary>
		public string dhDateheureExpiration
		{
			// The expiry is held as text, not as a DateTime, so callers parse and format it
			// themselves.
			get
			{
				return( private_dhDateheureExpiration );
			}

			set
			{
				if (string.IsNullOrEmpty(value) == true)
				{
					value = "";
				}
				if ( value != private_dhDateheureExpiration)
				{
					// Text beyond 14 characters is dropped, the length declared for this column;
					// no date check is made.
					if ( string.IsNullOrEmpty(value) == false && value.Length > 14)
					{
						value = value.Substring(0,14);
					}
					private_dhDateheureExpiration = value;
					AjouteHistoriqueModification("private_dhDateheureExpiration");
				}
			}
		}


	}
}
