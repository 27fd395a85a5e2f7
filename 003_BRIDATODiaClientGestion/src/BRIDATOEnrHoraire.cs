using BRIDATO.SQL;
using BRIDATO.Util;
using System;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Description de BRIDATOTableHoraire
	/// </summary>
	internal class BRIDATOTableHoraire:BRIDATOTable<BRIDATOEnrHoraire>
	{
		/// <summary>
		/// Constructeur de la classe BRIDATOTableHoraire.
		/// </summary>
		public BRIDATOTableHoraire(BRIDATOBddCnx bddcnx):base(bddcnx,false){}
		/// <summary>
		/// Constructeur de la classe BRIDATOTableHoraire.
		/// </summary>
		internal BRIDATOTableHoraire(BRIDATOBddCnx bddcnx,bool barchive=false):base(bddcnx,barchive){}
		/// <summary>
		/// Type de couple Classe dérivée de BRIDATOEnr - BRIDATOTable supportée.
		/// </summary>
		/// <returns>Le type de la classe dérivée associée à la classe dérivée de BRIDATOEnr gérée par la classe dérivée de la classe BRIDATOTable typée.</returns>
		protected override System.Type getTypeEnregistrement()
		{
			// The table class serves exactly this record type. Its getTypeEnregistrement must
			// match BRIDATOEnrHoraire.getTypeBRIDATOTable.
			return typeof(BRIDATOEnrHoraire);
		}
	} // fin de la classe BRIDATOTableHoraire

	/// <summary>
	/// Description de BRIDATOEnrHoraire.
	/// </summary>
	[BRIDATOAttributTableBdd("HORAIRE",false,false)]
	public class BRIDATOEnrHoraire:BRIDATOEnr
	{
		/// <summary>
		/// HOR_CODE is the key and is a string, not a generated number. Truncation to 10 characters
		/// in the setter can make two different long codes collide.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("HOR_CODE",true,BRIDATOAttributRubriqueBdd.ACDSQLConst.BRIDATO_SQL_CHAINE,true,false,301,10)]
		private string private_sCode="";
		/// <summary>
		/// The label column holds 50 characters, matching the cut in the sLibelle setter.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("HOR_LIBELLE",false,BRIDATOAttributRubriqueBdd.ACDSQLConst.BRIDATO_SQL_CHAINE,true,false,301,50)]
		private string private_sLibelle="";
		/// <summary>
		/// Constructeur
		/// </summary>
		public BRIDATOEnrHoraire():base(){}
		/// <summary>
		/// Indique la classe implémentant BRIDATOTable<T> associable aux instances de BRIDATOEnr<T>.
		/// </summary>
		/// <returns>type de la classe BRIDATOTableHoraire</returns>
		public override Type getTypeBRIDATOTable()
		{
			// This is the counterpart of BRIDATOTableHoraire.getTypeEnregistrement. Both must
			// name each other.
			return typeof(BRIDATOTableHoraire);
		}
		/// <summary>
		/// Représentation de l'enregistrement sous forme de chaine de caractères.
		/// </summary>
		/// <returns>Chaine de caractères de représentation d'un enregistrement provisoire hors base.</returns>
		public override string ToString()
		{
			// The key is shown as is; an unset code displays as "".
			return private_sCode.ToString();
		}
		public string sCode 
		{
			// Accesseur Get en lecture seule
			get
			{
				return private_sCode;
			}
			// Accesseur Set en écriture seule
			set
			{
				// An empty code is stored as "". Since this is the key column, a record left empty
				// has an empty key.
				if (string.IsNullOrEmpty(value))
				{
					value="";
				}
				// Si la valeur est différente de celle enregistrée
				if (value!=private_sCode)
				{
					// Si la taille de la chaine est supérieure à la limite
					if ((!string.IsNullOrEmpty(value))&&(value.Length>10))
					{
						// Tronque la chaine
						value=value.Substring(0,10);
					}
					// Sauvegarde la valeur
					private_sCode=value;
					// Ajoute le champ à l'historique des modifications
					base.AjouteHistoriqueModification("private_sCode"); 
				}
			}
		}
		public string sLibelle 
		{
			// Accesseur Get en lecture seule
			get
			{
				return private_sLibelle;
			}
			// Accesseur Set en écriture seule
			set
			{
				// Null and empty labels are both stored as "", and no change is recorded between
				// them.
				if (string.IsNullOrEmpty(value))
				{
					value="";
				}
				// Si la valeur est différente de celle enregistrée
				if (value!=private_sLibelle)
				{
					// Si la taille de la chaine est supérieure à la limite
					if ((!string.IsNullOrEmpty(value))&&(value.Length>50))
					{
						// Tronque la chaine
						value=value.Substring(0,50);
					}
					// Sauvegarde la valeur
					private_sLibelle=value;
					// Ajoute le champ à l'historique des modifications
					base.AjouteHistoriqueModification("private_sLibelle"); 
				}
			}
		}
	} // Fin de la classe BRIDATOEnrHoraire
} // Fin du namespace BRIDATO.DiaClient.Gestion
