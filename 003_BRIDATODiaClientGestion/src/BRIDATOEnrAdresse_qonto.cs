using System;
using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Classe de la table ADRESSE_QONTO : QONTO_ENREGIST (En-tête) 
	/// </summary>
	[BRIDATOAttributTableBdd("ADRESSE_QONTO", false, true )]
	public class BRIDATOEnrAdresse_qonto : BRIDATOEnr 
	{
		/// <summary>
		/// Rubrique Id : ADRQONTO_ID (int) (clé primaire )
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRQONTO_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR, true, false, 1300 )]
		private Int64 private_idId = 0;
		/// <summary>
		/// Rubrique Adr_id : ADR_ID (int)
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADR_ID" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1300)]
		private Int64 private_idAdr = 0;
		/// <summary>
		/// Rubrique Id_enregistrement : ADRQONTO_ID_ENREGISTREMENT (varchar(100))
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRQONTO_ID_ENREGISTREMENT" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1300,100)]
		private string private_sIdEnregistrement = "";
		/// <summary>
		/// Rubrique Statut_enregistrement : ADRQONTO_STATUT_ENREGISTREMENT (varchar(100))
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRQONTO_STATUT_ENREGISTREMENT" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1300,100)]
		private string private_sStatutEnregistrement = "";
		
		/// <summary>
		/// Constructeur de la classe
		/// </summary>
		public BRIDATOEnrAdresse_qonto()
		{
		}
		
		/// <summary>
		/// Retourne le type de la table associée
		/// </summary>
		/// <returns>Type de la table</returns>
		public override Type getTypeBRIDATOTable()
		{
			// Links this record to its ADRESSE_QONTO table class.
			return(typeof(BRIDATOTableAdresse_qonto));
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
		/// Propriété "Id" : ADRQONTO_ID (int) (clé primaire )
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
				// The address id is stored as given, with no link check.
				if (value != private_idAdr)
				{
					private_idAdr = value;
					AjouteHistoriqueModification("private_idAdr");
				}
			}
		}

		/// <summary>
		/// Propriété "Id_enregistrement" : ADRQONTO_ID_ENREGISTREMENT (varchar(100))
		/// </summary>
		public string sIdEnregistrement
		{
			get
			{
				return( private_sIdEnregistrement );
			}

			set
			{
				if (string.IsNullOrEmpty(value) == true)
				{
					value = "";
				}
				if ( value != private_sIdEnregistrement)
				{
					// The registration id is truncated to 100 characters, so a longer id is stored
					// cut short.
					if ( string.IsNullOrEmpty(value) == false && value.Length > 100)
					{
						value = value.Substring(0,100);
					}
					private_sIdEnregistrement = value;
					AjouteHistoriqueModification("private_sIdEnregistrement");
				}
			}
		}

		/// <summary>
		/// Propriété "Statut_enregistrement" : ADRQONTO_STATUT_ENREGISTREMENT (varchar(100))
		/// </summary>
		public string sStatutEnregistrement
		{
			get
			{
				return( private_sStatutEnregistrement );
			}

			set
			{
				if (string.IsNullOrEmpty(value) == true)
				{
					value = "";
				}
				if ( value != private_sStatutEnregistrement)
				{
					// The status is free text cut to 100 characters, not a code checked against a
					// list.
					if ( string.IsNullOrEmpty(value) == false && value.Length > 100)
					{
						value = value.Substring(0,100);
					}
					private_sStatutEnregistrement = value;
					AjouteHistoriqueModification("private_sStatutEnregistrement");
				}
			}
		}


	}
}
