using BRIDATO.SQL;
using System;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Description de BRIDATOEnrHisto_mp.
	/// </summary>
	[BRIDATOAttributTableBdd("HISTO_MP",false,false)]
	public class BRIDATOEnrHisto_mp:BRIDATOEnr
	{
		/// <summary>
		/// HMP_ID is the key column and is filled by the database on insert. A new record keeps 0
		/// until then, so ToString also returns "0".
		/// </summary>
		[BRIDATOAttributRubriqueBdd("HMP_ID",true,BRIDATOAttributRubriqueBdd.ACDSQLConst.BRIDATO_SQL_BASEAUTOINCREMENT,true,false,524,0)]
		private long private_idId;
		/// <summary>
		/// The date is held as a DateTime, not as a checked string like the dates of the schedule
		/// tables. No format check is made on it.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("HMP_DATE",false,BRIDATOAttributRubriqueBdd.ACDSQLConst.BRIDATO_SQL_TIMESTP,true,false,524,0)]
		private DateTime private_timestpDate;
		[BRIDATOAttributRubriqueBdd("HMP_I_TYPE",false,BRIDATOAttributRubriqueBdd.ACDSQLConst.BRIDATO_SQL_ENTIER,true,false,524,0)]
		private int private_iType;
		[BRIDATOAttributRubriqueBdd("WUSER_ID",false,BRIDATOAttributRubriqueBdd.ACDSQLConst.BRIDATO_SQL_ENTIER,true,false,700,0)]
		private long private_idWuserId;
		[BRIDATOAttributRubriqueBdd("ADR_ID",false,BRIDATOAttributRubriqueBdd.ACDSQLConst.BRIDATO_SQL_ENTIER,true,false,700,0)]
		private long private_idAdrId;
		/// <summary>
		/// The last attribute argument, 10, is the length that the sColCode setter cuts values to.
		/// Change both together.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("COL_CODE",false,BRIDATOAttributRubriqueBdd.ACDSQLConst.BRIDATO_SQL_CHAINE,true,false,524,10)]
		private string private_sColCode="";
		/// <summary>
		/// The column holds 128 characters. The sHash setter cuts longer values to that length
		/// without raising an error.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("HMP_HASH",false,BRIDATOAttributRubriqueBdd.ACDSQLConst.BRIDATO_SQL_CHAINE,true,false,524,128)]
		private string private_sHash="";
		/// <summary>
		/// Constructeur
		/// </summary>
		public BRIDATOEnrHisto_mp():base(){}
		/// <summary>
		/// Indique la classe implémentant BRIDATOTable<T> associable aux instances de BRIDATOEnr<T>.
		/// </summary>
		/// <returns>type de la classe BRIDATOTableHisto_mp</returns>
		public override Type getTypeBRIDATOTable()
		{
			// The table class returned here must handle this record type. A mismatch would send
			// reads and writes to the wrong table.
			return typeof(BRIDATOTableHisto_mp);
		}
		/// <summary>
		/// Représentation de l'enregistrement sous forme de chaine de caractères.
		/// </summary>
		/// <returns>Chaine de caractères de représentation d'un enregistrement provisoire hors base.</returns>
		public override string ToString()
		{
			// Only the key is shown, so records not yet saved all display as 0.
			return private_idId.ToString();
		}
		/// <summary>
		/// A change is recorded only when the value differs, so setting the same id again adds no
		/// history entry.
		/// </summary>
		public long idId 
		{
			// Accesseur Get en lecture seule
			get
			{
				return private_idId;
			}
			// Accesseur Set en écriture seule
			set
			{
				// Si la valeur est différente de celle enregistrée
				if (value!=private_idId)
				{
					// Sauvegarde la valeur
					private_idId=value;
					// Ajoute le champ à l'historique des modifications
					base.AjouteHistoriqueModification("private_idId"); 
				}
			}
		}
		public string sColCode 
		{
			// Accesseur Get en lecture seule
			get
			{
				return private_sColCode;
			}
			// Accesseur Set en écriture seule
			set
			{
				// Null and empty are both stored as "". Setting null over an empty value therefore
				// records no change.
				if (string.IsNullOrEmpty(value))
				{
					value="";
				}
				// Si la valeur est différente de celle enregistrée
				if (value!=private_sColCode)
				{
					// Si la taille de la chaine est supérieure à la limite
					if ((!string.IsNullOrEmpty(value))&&(value.Length>10))
					{
						// Tronque la chaine
						value=value.Substring(0,10);
					}
					// Sauvegarde la valeur
					private_sColCode=value;
					// Ajoute le champ à l'historique des modifications
					base.AjouteHistoriqueModification("private_sColCode"); 
				}
			}
		}
		public DateTime timestpDate 
		{
			// Accesseur Get en lecture seule
			get
			{
				return private_timestpDate;
			}
			// Accesseur Set en écriture seule
			set
			{
				// Si la valeur est différente de celle enregistrée
				if (value!=private_timestpDate)
				{
					// Sauvegarde la valeur
					private_timestpDate=value;
					// Ajoute le champ à l'historique des modifications
					base.AjouteHistoriqueModification("private_timestpDate"); 
				}
			}
		}
		public int iType 
		{
			// Accesseur Get en lecture seule
			get
			{
				return private_iType;
			}
			// Accesseur Set en écriture seule
			set
			{
				// Si la valeur est différente de celle enregistrée
				if (value!=private_iType)
				{
					// Sauvegarde la valeur
					private_iType=value;
					// Ajoute le champ à l'historique des modifications
					base.AjouteHistoriqueModification("private_iType"); 
				}
			}
		}
		public string sHash 
		{
			// Accesseur Get en lecture seule
			get
			{
				return private_sHash;
			}
			// Accesseur Set en écriture seule
			set
			{
				// As for sColCode, null becomes "". This means a missing hash cannot be told apart
				// from an empty one once stored.
				if (string.IsNullOrEmpty(value))
				{
					value="";
				}
				// Si la valeur est différente de celle enregistrée
				if (value!=private_sHash)
				{
					// Si la taille de la chaine est supérieure à la limite
					if ((!string.IsNullOrEmpty(value))&&(value.Length>128))
					{
						// Tronque la chaine
						value=value.Substring(0,128);
					}
					// Sauvegarde la valeur
					private_sHash=value;
					// Ajoute le champ à l'historique des modifications
					base.AjouteHistoriqueModification("private_sHash"); 
				}
			}
		}
		public long idWuserId 
		{
			// Accesseur Get en lecture seule
			get
			{
				return private_idWuserId;
			}
			// Accesseur Set en écriture seule
			set
			{
				// Si la valeur est différente de celle enregistrée
				if (value!=private_idWuserId)
				{
					// Sauvegarde la valeur
					private_idWuserId=value;
					// Ajoute le champ à l'historique des modifications
					base.AjouteHistoriqueModification("private_idWuserId"); 
				}
			}
		}
		public long idAdrId 
		{
			// Accesseur Get en lecture seule
			get
			{
				return private_idAdrId;
			}
			// Accesseur Set en écriture seule
			set
			{
				// Si la valeur est différente de celle enregistrée
				if (value!=private_idAdrId)
				{
					// Sauvegarde la valeur
					private_idAdrId=value;
					// Ajoute le champ à l'historique des modifications
					base.AjouteHistoriqueModification("private_idAdrId"); 
				}
			}
		}
	} // Fin de la classe BRIDATOEnrHisto_mp
} // Fin du namespace BRIDATO.DiaClient.Gestion
