using System;
using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Classe de la table ADRESSE_PDP_FOURNISSEUR :  ADRESSE_PDP_FOURNISSEUR (En-tête) 
	/// </summary>
	[BRIDATOAttributTableBdd("ADRESSE_PDP_FOURNISSEUR", false, true )]
	public class BRIDATOEnrAdresse_pdp_fournisseur : BRIDATOEnr 
	{
		/// <summary>
		/// Rubrique Id : ADRPDPFOURN_ID (int) (clé primaire )
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRPDPFOURN_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR, true, false, 1319 )]
		private Int64 private_idId = 0;
		/// <summary>
		/// Rubrique Adr_id : ADR_ID (int)
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADR_ID" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1319)]
		private Int64 private_idAdr = 0;
		/// <summary>
		/// Rubrique Maille_adressage : ADRPDPFOURN_MAILLE_ADRESSAGE (varchar(100))
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRPDPFOURN_MAILLE_ADRESSAGE" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1319,100)]
		private string private_sMailleAdressage = "";
		/// <summary>
		/// Rubrique Type_maille_adressage : ADRPDPFOURN_I_TYPE_MAILLE_ADRESSAGE (int)
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRPDPFOURN_I_TYPE_MAILLE_ADRESSAGE" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1324)]
		private int private_iTypeMailleAdressage = 0;
		
		/// <summary>
		/// Constructeur de la classe
		/// </summary>
		public BRIDATOEnrAdresse_pdp_fournisseur()
		{
		}
		
		/// <summary>
		/// Retourne le type de la table associée
		/// </summary>
		/// <returns>Type de la table</returns>
		public override Type getTypeBRIDATOTable()
		{
			// Links this record to its ADRESSE_PDP_FOURNISSEUR table class.
			return(typeof(BRIDATOTableAdresse_pdp_fournisseur));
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
		/// Propriété "Id" : ADRPDPFOURN_ID (int) (clé primaire )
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
				// The address id is a plain number with no link check.
				if (value != private_idAdr)
				{
					private_idAdr = value;
					AjouteHistoriqueModification("private_idAdr");
				}
			}
		}

		/// <summary>
		/// Propriété "Maille_adressage" : ADRPDPFOURN_MAILLE_ADRESSAGE (varchar(100))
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
					if ( string.IsNullOrEmpty(value) == false && value.Length > 100)
					{
						// Cut to 100 characters; for 120 characters, the first 100 are kept.
						value = value.Substring(0,100);
					}
					private_sMailleAdressage = value;
					AjouteHistoriqueModification("private_sMailleAdressage");
				}
			}
		}

		/// <summary>
		/// Propriété "Type_maille_adressage" : ADRPDPFOURN_I_TYPE_MAILLE_ADRESSAGE (int)
		/// </summary>
		public int iTypeMailleAdressage
		{
			get
			{
				return( private_iTypeMailleAdressage );
			}

			set
			{
				// The type code is stored as is, with no check against known values.
				if (value != private_iTypeMailleAdressage)
				{
					private_iTypeMailleAdressage = value;
					AjouteHistoriqueModification("private_iTypeMailleAdressage");
				}
			}
		}


	}
}
