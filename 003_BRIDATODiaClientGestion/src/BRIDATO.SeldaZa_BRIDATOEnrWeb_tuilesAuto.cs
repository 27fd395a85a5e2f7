/*
 * Maps one row of the WEB_TUILES table: a named tile with a description, desktop and mobile URLs,
 * two colour strings, a banner height, an option code, folder and portal flags and a command
 * string. Each property setter writes its private field and calls AjouteHistoriqueModification
 * with that field's name only when the value changes, so the base class can tell which columns
 * were edited. String setters turn null into the empty string and cut overlong input to the length
 * in the column attribute: 1024 for the two URLs and 100 for the other strings. Number and flag
 * setters store values as given, with no range checks.
 */
using System;
using BRIDATO.SQL;
namespace BRIDATO.DiaClient.Gestion
{
	#region Class BRIDATOEnrWeb_tuiles
	/// <summary>
	///  BRIDATOEnrRepertoire sur la table Web_Tuiles 
	/// </summary>
	[BRIDATOAttributTableBdd("WEB_TUILES",false,false)]
	public class BRIDATOEnrWeb_tuiles  : BRIDATOEnr
	{
		[BRIDATOAttributRubriqueBdd("WTUI_ID",true,BRIDATOAttributRubriqueBdd.ACDSQLConst.notNull, true,false,457,0)]
		private long private_idId = 0;
		[BRIDATOAttributRubriqueBdd("WTUI_I_OPTION",false,BRIDATOAttributRubriqueBdd.ACDSQLConst.notNull, true,false,457,0)]
		private int private_iOption = 0; // par défaut, 0=Tuile. 1=aMessage 2=aContact 3=Agite la zone "contenu" 4=Recharge l'URL de la zone "contenu" 5=Appel galerie Photo
		[BRIDATOAttributRubriqueBdd("WTUI_B_DOSSIER",false,BRIDATOAttributRubriqueBdd.ACDSQLConst.notNull, true,false,457,0)]
		private bool private_bDossier = false;
		[BRIDATOAttributRubriqueBdd("WTUI_I_HAUTEUR_BANDEAU",false,BRIDATOAttributRubriqueBdd.ACDSQLConst.notNull, true,false,457,0)]
		private int private_iHauteurBandeau = 0;
		[BRIDATOAttributRubriqueBdd("WTUI_B_PORTAIL",false,BRIDATOAttributRubriqueBdd.ACDSQLConst.notNull, true,false,1304,0)]
		private bool private_bPortail = false;
		[BRIDATOAttributRubriqueBdd("WTUI_NOM",false,BRIDATOAttributRubriqueBdd.ACDSQLConst.notNull, true,false,457,100)]
		private string private_sNom = "";
		[BRIDATOAttributRubriqueBdd("WTUI_DESC",false,BRIDATOAttributRubriqueBdd.ACDSQLConst.notNull, true,false,457,100)]
		private string private_sDesc = "";
		/// <summary>
		/// URL columns allow 1024 characters, ten times the limit of the other text columns.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("WTUI_URL",false,BRIDATOAttributRubriqueBdd.ACDSQLConst.notNull, true,false,457,1024)]
		private string private_sUrl = "";
		[BRIDATOAttributRubriqueBdd("WTUI_URLMOBILE",false,BRIDATOAttributRubriqueBdd.ACDSQLConst.notNull, true,false,457,1024)]
		private string private_sUrlmobile = "";
		[BRIDATOAttributRubriqueBdd("WTUI_I_COULEUR",false,BRIDATOAttributRubriqueBdd.ACDSQLConst.notNull, true,false,457,100)]
		private string private_sICouleur = "";
		[BRIDATOAttributRubriqueBdd("WTUI_I_COULEUR_BANDEAU",false,BRIDATOAttributRubriqueBdd.ACDSQLConst.notNull, true,false,457,100)]
		private string private_sICouleurBandeau = "";
		[BRIDATOAttributRubriqueBdd("WTUI_CMD",false,BRIDATOAttributRubriqueBdd.ACDSQLConst.notNull, true,false,1310,100)]
		private string private_sCmd = "";

		public BRIDATOEnrWeb_tuiles() : base()
		{
		}

		/// <summary>
		/// Names the table class that handles this record type.
		/// </summary>
		public override Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTableWeb_tuiles);
		}
		public override string ToString()
		{
			// Shows only the row id.
			return private_idId.ToString();
		}
		#region Accesseurs
		
		public long idId
		{
			get
			{
				return private_idId;
			}
			set
			{
				// Skips the history entry when the value is unchanged, so assigning the same id
				// again marks nothing as modified.
				if (value != private_idId)
				{
					private_idId = value;
					AjouteHistoriqueModification("private_idId");
				}
			}
		}
		
		public string sNom
		{
			get
			{
				return private_sNom;
			}
			set
			{
				// Treats null like empty, so no string property of a tile ever holds null.
				if (string.IsNullOrEmpty(value))
					value = "";
				if (value != private_sNom)
				{
					// Example: a 130-character name is stored as its first 100 characters and
					// logged as one change.
					if (!string.IsNullOrEmpty(value) && value.Length > 100 )
					{
					value = value.Substring(0, 100);
					}
					private_sNom = value;
					AjouteHistoriqueModification("private_sNom");
				}
			}
		}
		
		public string sDesc
		{
			get
			{
				return private_sDesc;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
					value = "";
				if (value != private_sDesc)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 100 )
					{
					value = value.Substring(0, 100);
					}
					private_sDesc = value;
					AjouteHistoriqueModification("private_sDesc");
				}
			}
		}
		
		public int iOption
		{
			get
			{
				return private_iOption;
			}
			set
			{
				// Accepts any int; nothing checks the value against the codes listed beside the
				// field.
				if (value != private_iOption)
				{
					private_iOption = value;
					AjouteHistoriqueModification("private_iOption");
				}
			}
		}
		
		public bool bDossier
		{
			get
			{
				return private_bDossier;
			}
			set
			{
				// Like the int fields, flags are stored as given and logged only when they change.
				if (value != private_bDossier)
				{
					private_bDossier = value;
					AjouteHistoriqueModification("private_bDossier");
				}
			}
		}
		
		public string sUrl
		{
			get
			{
				return private_sUrl;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
					value = "";
				if (value != private_sUrl)
				{
					// Cuts at 1024 characters, matching the WTUI_URL attribute.
					if (!string.IsNullOrEmpty(value) && value.Length > 1024 )
					{
					value = value.Substring(0, 1024);
					}
					private_sUrl = value;
					AjouteHistoriqueModification("private_sUrl");
				}
			}
		}
		
		public string sUrlmobile
		{
			get
			{
				return private_sUrlmobile;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
					value = "";
				if (value != private_sUrlmobile)
				{
					// Applies the same 1024-character limit to the mobile URL, from the
					// WTUI_URLMOBILE attribute.
					if (!string.IsNullOrEmpty(value) && value.Length > 1024 )
					{
					value = value.Substring(0, 1024);
					}
					private_sUrlmobile = value;
					AjouteHistoriqueModification("private_sUrlmobile");
				}
			}
		}
		
		public string sICouleur
		{
			get
			{
				return private_sICouleur;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
					value = "";
				if (value != private_sICouleur)
				{
					// Stores colour values as free text of up to 100 characters; no format is
					// checked.
					if (!string.IsNullOrEmpty(value) && value.Length > 100 )
					{
					value = value.Substring(0, 100);
					}
					private_sICouleur = value;
					AjouteHistoriqueModification("private_sICouleur");
				}
			}
		}
		
		public string sICouleurBandeau
		{
			get
			{
				return private_sICouleurBandeau;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
					value = "";
				if (value != private_sICouleurBandeau)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 100 )
					{
					value = value.Substring(0, 100);
					}
					private_sICouleurBandeau = value;
					AjouteHistoriqueModification("private_sICouleurBandeau");
				}
			}
		}
		
		public int iHauteurBandeau
		{
			get
			{
				return private_iHauteurBandeau;
			}
			set
			{
				// Accepts any int for the banner height, negative values included.
				if (value != private_iHauteurBandeau)
				{
					private_iHauteurBandeau = value;
					AjouteHistoriqueModification("private_iHauteurBandeau");
				}
			}
		}
		
		public bool bPortail
		{
			get
			{
				return private_bPortail;
			}
			set
			{
				if (value != private_bPortail)
				{
					private_bPortail = value;
					AjouteHistoriqueModification("private_bPortail");
				}
			}
		}
		
		public string sCmd
		{
			get
			{
				return private_sCmd;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
					value = "";
				if (value != private_sCmd)
				{
					// Cuts the command string at 100 characters, the same as the name.
					if (!string.IsNullOrEmpty(value) && value.Length > 100 )
					{
					value = value.Substring(0, 100);
					}
					private_sCmd = value;
					AjouteHistoriqueModification("private_sCmd");
				}
			}
		}
	
        #endregion Accesseurs

    }
	#endregion Class BRIDATOEnrWeb_tuiles
}
