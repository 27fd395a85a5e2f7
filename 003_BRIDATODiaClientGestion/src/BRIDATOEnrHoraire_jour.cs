using BRIDATO.SQL;
using BRIDATO.Util;
using System;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Description de BRIDATOEnrHoraire_jour.
	/// </summary>
	[BRIDATOAttributTableBdd("HORAIRE_JOUR",false,false)]
	public class BRIDATOEnrHoraire_jour:BRIDATOEnr
	{
		/// <summary>
		/// HJOU_ID is filled by the database on insert.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("HJOU_ID",true,BRIDATOAttributRubriqueBdd.ACDSQLConst.BRIDATO_SQL_BASEAUTOINCREMENT,true,false,6,0)]
		private long private_idId;
		/// <summary>
		/// The period is linked through HORAIRE_JOUR.HPER_ID to HORAIRE_PERIODE.HPER_ID. The field
		/// holds the linked record, not the id.
		/// </summary>
		[BRIDATOAttributCleExterneBdd("horaire_periodes","HORAIRE_JOUR.HPER_ID","HORAIRE_PERIODE.HPER_ID",0,6)]
		private BRIDATOEnrHoraire_periode private_oHoraire_periode;
		[BRIDATOAttributRubriqueBdd("HJOU_I_JOUR",false,BRIDATOAttributRubriqueBdd.ACDSQLConst.BRIDATO_SQL_ENTIER,true,false,6,0)]
		private int private_iJour;
		/// <summary>
		/// The hour total is stored on its own. It is not computed from the four times below, and
		/// no setter keeps them in step.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("HJOU_R_HEURES",false,BRIDATOAttributRubriqueBdd.ACDSQLConst.BRIDATO_SQL_DOUBLE,true,false,6,0)]
		private double private_rHeures;
		/// <summary>
		/// The four times are strings checked by BRIDATOHeure.HeureValide. The column length given
		/// is 4.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("HJOU_HEURE_AM_DEB",false,BRIDATOAttributRubriqueBdd.ACDSQLConst.BRIDATO_SQL_HEURE,true,false,6,4)]
		private string private_hHeureAmDeb="";
		[BRIDATOAttributRubriqueBdd("HJOU_HEURE_AM_FIN",false,BRIDATOAttributRubriqueBdd.ACDSQLConst.BRIDATO_SQL_HEURE,true,false,6,4)]
		private string private_hHeureAmFin="";
		[BRIDATOAttributRubriqueBdd("HJOU_HEURE_PM_DEB",false,BRIDATOAttributRubriqueBdd.ACDSQLConst.BRIDATO_SQL_HEURE,true,false,6,4)]
		private string private_hHeurePmDeb="";
		[BRIDATOAttributRubriqueBdd("HJOU_HEURE_PM_FIN",false,BRIDATOAttributRubriqueBdd.ACDSQLConst.BRIDATO_SQL_HEURE,true,false,6,4)]
		private string private_hHeurePmFin="";
		/// <summary>
		/// Constructeur
		/// </summary>
		public BRIDATOEnrHoraire_jour():base(){}
		/// <summary>
		/// Indique la classe implémentant BRIDATOTable<T> associable aux instances de BRIDATOEnr<T>.
		/// </summary>
		/// <returns>type de la classe BRIDATOTableHoraire_jour</returns>
		public override Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTableHoraire_jour);
		}
		/// <summary>
		/// Représentation de l'enregistrement sous forme de chaine de caractères.
		/// </summary>
		/// <returns>Chaine de caractères de représentation d'un enregistrement provisoire hors base.</returns>
		public override string ToString()
		{
			return private_idId.ToString();
		}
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
		/// <summary>
		/// The equality test compares references. Assigning another instance loaded for the same
		/// period still records a change.
		/// </summary>
		public BRIDATOEnrHoraire_periode oHoraire_periode 
		{
			// Accesseur Get en lecture seule
			get
			{
				return private_oHoraire_periode;
			}
			// Accesseur Set en écriture seule
			set
			{
				// Si la valeur est différente de celle enregistrée
				if (value!=private_oHoraire_periode)
				{
					// Sauvegarde la valeur
					private_oHoraire_periode=value;
					// Ajoute le champ à l'historique des modifications
					base.AjouteHistoriqueModification("private_oHoraire_periode"); 
				}
			}
		}
		public int iJour 
		{
			// Accesseur Get en lecture seule
			get
			{
				return private_iJour;
			}
			// Accesseur Set en écriture seule
			set
			{
				// Si la valeur est différente de celle enregistrée
				if (value!=private_iJour)
				{
					// Sauvegarde la valeur
					private_iJour=value;
					// Ajoute le champ à l'historique des modifications
					base.AjouteHistoriqueModification("private_iJour"); 
				}
			}
		}
		public string hHeureAmDeb 
		{
			// Accesseur Get en lecture seule
			get
			{
				return private_hHeureAmDeb;
			}
			// Accesseur Set en écriture seule
			set
			{
				// An empty time is allowed and means no value. Only non-empty text is validated.
				if (string.IsNullOrEmpty(value))
				{
					value="";
				}
				// Si la valeur est différente de celle enregistrée
				if (value!=private_hHeureAmDeb)
				{
					// An invalid time throws before anything is stored. The previous value and the
					// change history stay as they were.
					if ((!string.IsNullOrEmpty(value))&&(!BRIDATOHeure.HeureValide(value)))
					{
						throw new BRIDATOEnrExceptionHeureInvalide("Heure  invalide (heure début matinée) ");
					}
					// Sauvegarde la valeur
					private_hHeureAmDeb=value;
					// Ajoute le champ à l'historique des modifications
					base.AjouteHistoriqueModification("private_hHeureAmDeb"); 
				}
			}
		}
		public string hHeureAmFin 
		{
			// Accesseur Get en lecture seule
			get
			{
				return private_hHeureAmFin;
			}
			// Accesseur Set en écriture seule
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value="";
				}
				// Si la valeur est différente de celle enregistrée
				if (value!=private_hHeureAmFin)
				{
					// The same rule applies here: a bad time throws and leaves the stored end time
					// unchanged. No order between start and end is checked.
					if ((!string.IsNullOrEmpty(value))&&(!BRIDATOHeure.HeureValide(value)))
					{
						throw new BRIDATOEnrExceptionHeureInvalide("Heure  invalide (heure fin matinée) ");
					}
					// Sauvegarde la valeur
					private_hHeureAmFin=value;
					// Ajoute le champ à l'historique des modifications
					base.AjouteHistoriqueModification("private_hHeureAmFin"); 
				}
			}
		}
		public string hHeurePmDeb 
		{
			// Accesseur Get en lecture seule
			get
			{
				return private_hHeurePmDeb;
			}
			// Accesseur Set en écriture seule
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value="";
				}
				// Si la valeur est différente de celle enregistrée
				if (value!=private_hHeurePmDeb)
				{
					// The afternoon times are validated the same way. Morning and afternoon are
					// not compared with each other.
					if ((!string.IsNullOrEmpty(value))&&(!BRIDATOHeure.HeureValide(value)))
					{
						throw new BRIDATOEnrExceptionHeureInvalide("Heure  invalide (heure début aprés midi) ");
					}
					// Sauvegarde la valeur
					private_hHeurePmDeb=value;
					// Ajoute le champ à l'historique des modifications
					base.AjouteHistoriqueModification("private_hHeurePmDeb"); 
				}
			}
		}
		public string hHeurePmFin 
		{
			// Accesseur Get en lecture seule
			get
			{
				return private_hHeurePmFin;
			}
			// Accesseur Set en écriture seule
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value="";
				}
				// Si la valeur est différente de celle enregistrée
				if (value!=private_hHeurePmFin)
				{
					// A failed check throws, so callers setting several times in a row may leave
					// the record partly updated.
					if ((!string.IsNullOrEmpty(value))&&(!BRIDATOHeure.HeureValide(value)))
					{
						throw new BRIDATOEnrExceptionHeureInvalide("Heure  invalide (heure fin aprés midi) ");
					}
					// Sauvegarde la valeur
					private_hHeurePmFin=value;
					// Ajoute le champ à l'historique des modifications
					base.AjouteHistoriqueModification("private_hHeurePmFin"); 
				}
			}
		}
		public double rHeures 
		{
			// Accesseur Get en lecture seule
			get
			{
				return private_rHeures;
			}
			// Accesseur Set en écriture seule
			set
			{
				// Si la valeur est différente de celle enregistrée
				if (value!=private_rHeures)
				{
					// Sauvegarde la valeur
					private_rHeures=value;
					// Ajoute le champ à l'historique des modifications
					base.AjouteHistoriqueModification("private_rHeures"); 
				}
			}
		}
	} // Fin de la classe BRIDATOEnrHoraire_jour
} // Fin du namespace BRIDATO.DiaClient.Gestion
