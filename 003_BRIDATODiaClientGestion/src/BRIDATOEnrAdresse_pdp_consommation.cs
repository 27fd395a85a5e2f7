using System;
using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Classe de la table ADRESSE_PDP_CONSOMMATION : CONSO_PDP (En-tête) 
	/// </summary>
	[BRIDATOAttributTableBdd("ADRESSE_PDP_CONSOMMATION", false, true )]
	public class BRIDATOEnrAdresse_pdp_consommation : BRIDATOEnr 
	{
		/// <summary>
		/// Rubrique Id : ADRPDPCONSO_ID (int) (clé primaire )
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRPDPCONSO_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR, true, false, 1324 )]
		private Int64 private_idId = 0;
		/// <summary>
		/// Rubrique Adr_id : ADR_ID (int)
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADR_ID" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1324)]
		private Int64 private_idAdr = 0;
		/// <summary>
		/// Rubrique Annee : ADRPDPCONSO_ANNEE (int)
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRPDPCONSO_ANNEE" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1324)]
		private int private_iAnnee = 0;
		/// <summary>
		/// Rubrique Mois : ADRPDPCONSO_MOIS (int)
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRPDPCONSO_MOIS" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1324)]
		private int private_iMois = 0;
		/// <summary>
		/// Rubrique Nombre_factures : ADRPDPCONSO_NOMBRE_FACTURES (int)
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRPDPCONSO_NOMBRE_FACTURES" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.AUCUNE_VALEUR , true, false, 1324)]
		private int private_iNombreFactures = 0;
		/// <summary>
		/// Rubrique Timestp_derniere_modification : ADRPDPCONSO_TIMESTP_DERNIERE_MODIFICATION (datetime)
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADRPDPCONSO_TIMESTP_DERNIERE_MODIFICATION" , false, BRIDATOAttributRubriqueBdd.ACDSQLConst.TIMESTAMP , true, false, 1324)]
		private DateTime private_timestpDerniereModification;
		
		/// <summary>
		/// Constructeur de la classe
		/// </summary>
		public BRIDATOEnrAdresse_pdp_consommation()
		{
		}
		
		/// <summary>
		/// Retourne le type de la table associée
		/// </summary>
		/// <returns>Type de la table</returns>
		public override Type getTypeBRIDATOTable()
		{
			// Links this record to its ADRESSE_PDP_CONSOMMATION table class.
			return(typeof(BRIDATOTableAdresse_pdp_consommation));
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
		/// Propriété "Id" : ADRPDPCONSO_ID (int) (clé primaire )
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
		/// Propriété "Annee" : ADRPDPCONSO_ANNEE (int)
		/// </summary>
		public int iAnnee
		{
			get
			{
				return( private_iAnnee );
			}

			set
			{
				// The year is not range-checked; any int is kept.
				if (value != private_iAnnee)
				{
					private_iAnnee = value;
					AjouteHistoriqueModification("private_iAnnee");
				}
			}
		}

		/// <summary>
		/// Propriété "Mois" : ADRPDPCONSO_MOIS (int)
		/// </summary>
		public int iMois
		{
			get
			{
				return( private_iMois );
			}

			set
			{
				// The month is not limited to 1..12 here, so 0 or 13 is stored as given.
				if (value != private_iMois)
				{
					private_iMois = value;
					AjouteHistoriqueModification("private_iMois");
				}
			}
		}

		/// <summary>
		/// Propriété "Nombre_factures" : ADRPDPCONSO_NOMBRE_FACTURES (int)
		/// </summary>
		public int iNombreFactures
		{
			get
			{
				return( private_iNombreFactures );
			}

			set
			{
				// The invoice count is not checked for sign, so negative values are stored.
				if (value != private_iNombreFactures)
				{
					private_iNombreFactures = value;
					AjouteHistoriqueModification("private_iNombreFactures");
				}
			}
		}

		/// <summary>
		/// Propriété "Timestp_derniere_modification" : ADRPDPCONSO_TIMESTP_DERNIERE_MODIFICATION (datetime)
		/// </summary>
		public DateTime timestpDerniereModification
		{
			get
			{
				return( private_timestpDerniereModification );
			}

			set
			{
				// Only a differing value is recorded in the history.
				if (value != private_timestpDerniereModification)
				{
					private_timestpDerniereModification = value;
					AjouteHistoriqueModification("private_timestpDerniereModification");
				}
			}
		}


	}
}
