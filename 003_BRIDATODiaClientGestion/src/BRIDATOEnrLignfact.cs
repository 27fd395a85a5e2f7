using BRIDATO.SQL;
using ACDSQLConst = BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst;
using System;
namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Description résumée de BRIDATOEnrLignfact.
	/// </summary>
	[BRIDATO.SQL.BRIDATOAttributTableBdd("LIGNFACT", false,false)]
	public class BRIDATOEnrLignfact : BRIDATOEnr
	{
		/// <summary>
		/// Each field's attribute ties it to its LIGNFACT column; the attribute arguments are read
		/// by BRIDATOAttributRubriqueBdd and the field names must match the strings passed to
		/// AjouteHistoriqueModification.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("LFACT_ID",true,ACDSQLConst.BRIDATO_VIDE,true,false,1,0)]	
		private long private_idId;// LFACT_ID - N (19, 0)
		[BRIDATOAttributRubriqueBdd("FACT_ID",false,ACDSQLConst.BRIDATO_VIDE,true,false,1,0)]	
		private long private_idFact;// FACT_ID - N (19, 0)
		[BRIDATOAttributRubriqueBdd("ADR_ID",false,ACDSQLConst.BRIDATO_VIDE,true,false,1,0)]	
		private long private_idAdr;// ADR_ID - N (19, 0)
		[BRIDATOAttributRubriqueBdd("LFACT_I_NUMLIGNE",false,ACDSQLConst.BRIDATO_VIDE,true,false,1,0)]	
		private int private_iNumligne;// LFACT_I_NUMLIGNE - N (10, 0)
		[BRIDATOAttributRubriqueBdd("LFACT_I_CHAPITRE",false,ACDSQLConst.BRIDATO_VIDE,true,false,1,0)]	
		private int private_iChapitre;// LFACT_I_CHAPITRE - N (10, 0)
		[BRIDATOAttributRubriqueBdd("LFACT_M_QTE",false,ACDSQLConst.BRIDATO_VIDE,true,false,1,0)]	
		private decimal private_rQte;// LFACT_M_QTE - N (19, 4)
		[BRIDATOAttributRubriqueBdd("LFACT_DUREE",false,ACDSQLConst.BRIDATO_VIDE,true,false,1,0)]	
		private double private_r;// LFACT_DUREE - N (20, 10)
		[BRIDATOAttributRubriqueBdd("LFACT_M_PU",false,ACDSQLConst.BRIDATO_VIDE,true,false,1,0)]	
		private decimal private_rPu;// LFACT_M_PU - N (19, 4)
		[BRIDATOAttributRubriqueBdd("LFACT_M_PV",false,ACDSQLConst.BRIDATO_VIDE,true,false,45,0)]	
		private decimal private_rPv;// LFACT_M_PV - N (19, 4)
		[BRIDATOAttributRubriqueBdd("LFACT_M_PVCOL",false,ACDSQLConst.BRIDATO_VIDE,true,false,1,0)]	
		private decimal private_rPvcol;// LFACT_M_PVCOL - N (19, 4)
		[BRIDATOAttributRubriqueBdd("MISS_ID",false,ACDSQLConst.BRIDATO_VIDE,true,false,6,0)]	
		private long private_idMiss;// MISS_ID - N (19, 0)
		[BRIDATOAttributRubriqueBdd("HONOECH_ID",false,ACDSQLConst.BRIDATO_VIDE,true,false,1,0)]	
		private long private_idHonoech;// HONOECH_ID - N (19, 0)
		[BRIDATOAttributRubriqueBdd("LFACT_M_ECHEANCE",false,ACDSQLConst.BRIDATO_VIDE,true,false,17,0)]	
		private decimal private_rEcheance;// LFACT_M_ECHEANCE - N (19, 4)
		[BRIDATOAttributRubriqueBdd("LFACT_M_REALISE",false,ACDSQLConst.BRIDATO_VIDE,true,false,17,0)]	
		private decimal private_rRealise;// LFACT_M_REALISE - N (19, 4)
		/// <summary>
		/// Of the fields here, only this one passes "true" as the attribute's third argument
		/// instead of ACDSQLConst.BRIDATO_VIDE.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("LFACT_B_FORCE",false,"true",true,false,46,0)]	
		private bool private_bForce;// LFACT_B_FORCE - O ()
		/// <summary>
		/// This column is declared with ACDSQLConst.BRIDATO_TIMESTP as its third attribute
		/// argument.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("LFACT_TIMESTP_PSYNC",false,ACDSQLConst.BRIDATO_TIMESTP,true,false,400,0)]	
		private DateTime private_timestpPsync;// LFACT_TIMESTP_PSYNC - S ()
		[BRIDATOAttributRubriqueBdd("LFACT_TAUXTVA",false,ACDSQLConst.BRIDATO_VIDE,true,false,550,0)]	
		private double private_rTauxtva;// LFACT_TAUXTVA - N (20, 10)
		[BRIDATOAttributRubriqueBdd("LFACT_M_TVA",false,ACDSQLConst.BRIDATO_VIDE,true,false,550,0)]	
		private decimal private_rTva;// LFACT_M_TVA - N (19, 4)
		[BRIDATOAttributRubriqueBdd("LCMDE_ID",false,ACDSQLConst.BRIDATO_VIDE,true,false,1000,0)]	
		private long private_idLcmde;// LCMDE_ID - N (19, 0)
		[BRIDATOAttributRubriqueBdd("ADR_ID_LIVRAISON",false,ACDSQLConst.BRIDATO_VIDE,true,false,1000,0)]	
		private long private_idAdrLivraison;// ADR_ID_LIVRAISON - N (19, 0)
		[BRIDATOAttributRubriqueBdd("PREST_CODE",false,ACDSQLConst.BRIDATO_VIDE,true,false,1,10)]	
		private string private_sPrestCode = "";// PREST_CODE - C (10, 0)
		[BRIDATOAttributRubriqueBdd("EXO_CODE",false,ACDSQLConst.BRIDATO_VIDE,true,false,1,10)]	
		private string private_sExoCode = "";// EXO_CODE - C (10, 0)
		/// <summary>
		/// The memo field is cut to 65536 characters in its setter, matching the last attribute
		/// argument.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("LFACT_MEMO",false,ACDSQLConst.BRIDATO_VIDE,true,false,1,65536)]	
		private string private_s = "";// LFACT_MEMO - C (65564, 0)
		[BRIDATOAttributRubriqueBdd("TVAPREST_CODE",false,ACDSQLConst.BRIDATO_VIDE,true,false,1,10)]	
		private string private_sTvaprestCode = "";// TVAPREST_CODE - C (10, 0)
		[BRIDATOAttributRubriqueBdd("VENTPREST_CODE",false,ACDSQLConst.BRIDATO_VIDE,true,false,1,10)]	
		private string private_sVentprestCode = "";// VENTPREST_CODE - C (10, 0)
		[BRIDATOAttributRubriqueBdd("MISS_CODE",false,ACDSQLConst.BRIDATO_VIDE,true,false,6,10)]	
		private string private_sMissCode = "";// MISS_CODE - C (10, 0)
		[BRIDATOAttributRubriqueBdd("FACTLIB_CODE",false,ACDSQLConst.BRIDATO_VIDE,true,false,45,10)]	
		private string private_sFactlib = "";// FACTLIB_CODE - C (10, 0)
		[BRIDATOAttributRubriqueBdd("LFACT_NUMCOMPTE",false,ACDSQLConst.BRIDATO_VIDE,true,false,550,100)]	
		private string private_sNumcompte = "";// LFACT_NUMCOMPTE - C (100, 0)
		[BRIDATOAttributRubriqueBdd("LFACT_NUMCOMPTETVA",false,ACDSQLConst.BRIDATO_VIDE,true,false,550,100)]	
		private string private_sNumcomptetva = "";// LFACT_NUMCOMPTETVA - C (100, 0)
		[BRIDATOAttributRubriqueBdd("LFACT_NUMCOMPTE_HA",false,ACDSQLConst.BRIDATO_VIDE,true,false,550,100)]	
		private string private_sNumcompteHa = "";// LFACT_NUMCOMPTE_HA - C (100, 0)
		[BRIDATOAttributRubriqueBdd("LFACT_NUMCOMPTETVA_HA",false,ACDSQLConst.BRIDATO_VIDE,true,false,550,100)]	
		private string private_sNumcomptetvaHa = "";// LFACT_NUMCOMPTETVA_HA - C (100, 0)
		[BRIDATOAttributRubriqueBdd("LFACT_TYPE_VENTE",false,ACDSQLConst.BRIDATO_VIDE,true,false,1319,10)]	
		private string private_sTypeVente = "";// LFACT_TYPE_VENTE - C (10, 0)
		
		
		public BRIDATOEnrLignfact()
		{}
		
		/// <summary>
		/// Links this record type to its table class, BRIDATOTableLignfact.
		/// </summary>
		public override Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTableLignfact);
		}
		

		// idId - LFACT_ID - N (19, 0)
		// " private_idId - long idId"

		public long idId
		{	

			// " get"
			get
			{
				// " return - private_idId"
				return private_idId;
			}
			// " set"
			set
			{
				// The history entry is added only when the value really changes, so assigning the
				// same value leaves the record unmodified and the field is not saved.
				if(value!=this.private_idId)
				{
					this.private_idId = value;
					// The name recorded is the private field name, not the property name; renaming
					// the field without changing this string would break change tracking.
					base.AjouteHistoriqueModification("private_idId");
				}
			}
		}
		// ToString
				 
		public override string ToString()
		{
			// " return idId"
			return private_idId.ToString();
		}

		// idFact - FACT_ID - N (19, 0)
		// "Prop = private_idFact - Name = idFact - Ctyp = long - Gene = Oui - Indx = Non - Defa = "

		public long idFact
		{	
			// " get"
			get
			{
				// " return - private_idFact"
				return private_idFact;
			}
			// " set"
			set
			{
				if(value!=this.private_idFact)
				{
					this.private_idFact = value;
					base.AjouteHistoriqueModification("private_idFact");
				}
			}
		}

		// idAdr - ADR_ID - N (19, 0)
		// "Prop = private_idAdr - Name = idAdr - Ctyp = long - Gene = Oui - Indx = Non - Defa = "

		public long idAdr
		{	
			// " get"
			get
			{
				// " return - private_idAdr"
				return private_idAdr;
			}
			// " set"
			set
			{
				if(value!=this.private_idAdr)
				{
					this.private_idAdr = value;
					base.AjouteHistoriqueModification("private_idAdr");
				}
			}
		}

		// iNumligne - LFACT_I_NUMLIGNE - N (10, 0)
		// "Prop = private_iNumligne - Name = iNumligne - Ctyp = int - Gene = Oui - Indx = Non - Defa = "

		public int iNumligne
		{	
			// " get"
			get
			{
				// " return - private_iNumligne"
				return private_iNumligne;
			}
			// " set"
			set
			{
				if(value!=this.private_iNumligne)
				{
					this.private_iNumligne = value;
					base.AjouteHistoriqueModification("private_iNumligne");
				}
			}
		}

		// iChapitre - LFACT_I_CHAPITRE - N (10, 0)
		// "Prop = private_iChapitre - Name = iChapitre - Ctyp = int - Gene = Oui - Indx = Non - Defa = "

		public int iChapitre
		{	
			// " get"
			get
			{
				// " return - private_iChapitre"
				return private_iChapitre;
			}
			// " set"
			set
			{
				if(value!=this.private_iChapitre)
				{
					this.private_iChapitre = value;
					base.AjouteHistoriqueModification("private_iChapitre");
				}
			}
		}

		// sPrestCode - PREST_CODE - C (10, 0)
		// " private_sPrestCode - string sPrestCode"

		public string sPrestCode
		{	

			// " get"
			get
			{
				// " return - private_sPrestCode"
				return private_sPrestCode;
			}
			// " set"
			set
			{
				// " si(Valeur == null)"
				if(string.IsNullOrEmpty(value))
				{
					// " Valeur = BRIDATOConst.sVide"
					value = "";
				}

				// Null and empty are both turned into "" first, so setting null on a field already
				// holding "" records no change.
				if(value!=this.private_sPrestCode)
				{

					// " si (Valeur.Length > 10)"
					if(!string.IsNullOrEmpty(value) && value.Length > 10)
					{
						// "     Valeur = Valeur.Substring(0,10)"
						value = value.Substring(0,10);
					}

					// " - private_sPrestCode = Valeur"
					this.private_sPrestCode = value;
					base.AjouteHistoriqueModification("private_sPrestCode");
				}
			}
		}

		// sExoCode - EXO_CODE - C (10, 0)
		// " private_sExoCode - string sExoCode"

		public string sExoCode
		{	

			// " get"
			get
			{
				// " return - private_sExoCode"
				return private_sExoCode;
			}
			// " set"
			set
			{
				// " si(Valeur == null)"
				if(string.IsNullOrEmpty(value))
				{
					// " Valeur = BRIDATOConst.sVide"
					value = "";
				}

				if(value!=this.private_sExoCode)
				{

					// " si (Valeur.Length > 10)"
					if(!string.IsNullOrEmpty(value) && value.Length > 10)
					{
						// "     Valeur = Valeur.Substring(0,10)"
						value = value.Substring(0,10);
					}

					// " - private_sExoCode = Valeur"
					this.private_sExoCode = value;
					base.AjouteHistoriqueModification("private_sExoCode");
				}
			}
		}

		// s - LFACT_MEMO - C (65564, 0)
		// " private_s - string s"

		public string s
		{	

			// " get"
			get
			{
				// " return - private_s"
				return private_s;
			}
			// " set"
			set
			{
				// " si(Valeur == null)"
				if(string.IsNullOrEmpty(value))
				{
					// " Valeur = BRIDATOConst.sVide"
					value = "";
				}

				if(value!=this.private_s)
				{

					// " si (Valeur.Length > 65536)"
					if(!string.IsNullOrEmpty(value) && value.Length > 65536)
					{
						// "     Valeur = Valeur.Substring(0,65536)"
						value = value.Substring(0,65536);
					}

					// " - private_s = Valeur"
					this.private_s = value;
					base.AjouteHistoriqueModification("private_s");
				}
			}
		}

		// rQte - LFACT_M_QTE - N (19, 4)
		// "Prop = private_rQte - Name = rQte - Ctyp = decimal - Gene = Oui - Indx = Non - Defa = "

		public decimal rQte
		{	
			// " get"
			get
			{
				// " return - private_rQte"
				return private_rQte;
			}
			// " set"
			set
			{
				if(value!=this.private_rQte)
				{
					this.private_rQte = value;
					base.AjouteHistoriqueModification("private_rQte");
				}
			}
		}

		// r - LFACT_DUREE - N (20, 10)
		// "Prop = private_r - Name = r - Ctyp = double - Gene = Oui - Indx = Non - Defa = "

		public double r
		{	
			// " get"
			get
			{
				// " return - private_r"
				return private_r;
			}
			// " set"
			set
			{
				// Because this is a double comparison, NaN never equals itself, so setting NaN
				// records a change each time.
				if(value!=this.private_r)
				{
					this.private_r = value;
					base.AjouteHistoriqueModification("private_r");
				}
			}
		}

		// rPu - LFACT_M_PU - N (19, 4)
		// "Prop = private_rPu - Name = rPu - Ctyp = decimal - Gene = Oui - Indx = Non - Defa = "

		public decimal rPu
		{	
			// " get"
			get
			{
				// " return - private_rPu"
				return private_rPu;
			}
			// " set"
			set
			{
				if(value!=this.private_rPu)
				{
					this.private_rPu = value;
					base.AjouteHistoriqueModification("private_rPu");
				}
			}
		}

		// rPv - LFACT_M_PV - N (19, 4)
		// "Prop = private_rPv - Name = rPv - Ctyp = decimal - Gene = Oui - Indx = Non - Defa = "

		public decimal rPv
		{	
			// " get"
			get
			{
				// " return - private_rPv"
				return private_rPv;
			}
			// " set"
			set
			{
				if(value!=this.private_rPv)
				{
					this.private_rPv = value;
					base.AjouteHistoriqueModification("private_rPv");
				}
			}
		}

		// rPvcol - LFACT_M_PVCOL - N (19, 4)
		// "Prop = private_rPvcol - Name = rPvcol - Ctyp = decimal - Gene = Oui - Indx = Non - Defa = "

		public decimal rPvcol
		{	
			// " get"
			get
			{
				// " return - private_rPvcol"
				return private_rPvcol;
			}
			// " set"
			set
			{
				if(value!=this.private_rPvcol)
				{
					this.private_rPvcol = value;
					base.AjouteHistoriqueModification("private_rPvcol");
				}
			}
		}

		// sTvaprestCode - TVAPREST_CODE - C (10, 0)
		// " private_sTvaprestCode - string sTvaprestCode"

		public string sTvaprestCode
		{	

			// " get"
			get
			{
				// " return - private_sTvaprestCode"
				return private_sTvaprestCode;
			}
			// " set"
			set
			{
				// " si(Valeur == null)"
				if(string.IsNullOrEmpty(value))
				{
					// " Valeur = BRIDATOConst.sVide"
					value = "";
				}

				if(value!=this.private_sTvaprestCode)
				{

					// " si (Valeur.Length > 10)"
					if(!string.IsNullOrEmpty(value) && value.Length > 10)
					{
						// "     Valeur = Valeur.Substring(0,10)"
						value = value.Substring(0,10);
					}

					// " - private_sTvaprestCode = Valeur"
					this.private_sTvaprestCode = value;
					base.AjouteHistoriqueModification("private_sTvaprestCode");
				}
			}
		}

		// sVentprestCode - VENTPREST_CODE - C (10, 0)
		// " private_sVentprestCode - string sVentprestCode"

		public string sVentprestCode
		{	

			// " get"
			get
			{
				// " return - private_sVentprestCode"
				return private_sVentprestCode;
			}
			// " set"
			set
			{
				// " si(Valeur == null)"
				if(string.IsNullOrEmpty(value))
				{
					// " Valeur = BRIDATOConst.sVide"
					value = "";
				}

				if(value!=this.private_sVentprestCode)
				{

					// " si (Valeur.Length > 10)"
					if(!string.IsNullOrEmpty(value) && value.Length > 10)
					{
						// "     Valeur = Valeur.Substring(0,10)"
						value = value.Substring(0,10);
					}

					// " - private_sVentprestCode = Valeur"
					this.private_sVentprestCode = value;
					base.AjouteHistoriqueModification("private_sVentprestCode");
				}
			}
		}

		// idMiss - MISS_ID - N (19, 0)
		// "Prop = private_idMiss - Name = idMiss - Ctyp = long - Gene = Oui - Indx = Non - Defa = "

		public long idMiss
		{	
			// " get"
			get
			{
				// " return - private_idMiss"
				return private_idMiss;
			}
			// " set"
			set
			{
				if(value!=this.private_idMiss)
				{
					this.private_idMiss = value;
					base.AjouteHistoriqueModification("private_idMiss");
				}
			}
		}

		// sMissCode - MISS_CODE - C (10, 0)
		// " private_sMissCode - string sMissCode"

		public string sMissCode
		{	

			// " get"
			get
			{
				// " return - private_sMissCode"
				return private_sMissCode;
			}
			// " set"
			set
			{
				// " si(Valeur == null)"
				if(string.IsNullOrEmpty(value))
				{
					// " Valeur = BRIDATOConst.sVide"
					value = "";
				}

				if(value!=this.private_sMissCode)
				{

					// " si (Valeur.Length > 10)"
					if(!string.IsNullOrEmpty(value) && value.Length > 10)
					{
						// "     Valeur = Valeur.Substring(0,10)"
						value = value.Substring(0,10);
					}

					// " - private_sMissCode = Valeur"
					this.private_sMissCode = value;
					base.AjouteHistoriqueModification("private_sMissCode");
				}
			}
		}

		// idHonoech - HONOECH_ID - N (19, 0)
		// "Prop = private_idHonoech - Name = idHonoech - Ctyp = long - Gene = Oui - Indx = Non - Defa = "

		public long idHonoech
		{	
			// " get"
			get
			{
				// " return - private_idHonoech"
				return private_idHonoech;
			}
			// " set"
			set
			{
				if(value!=this.private_idHonoech)
				{
					this.private_idHonoech = value;
					base.AjouteHistoriqueModification("private_idHonoech");
				}
			}
		}

		// rEcheance - LFACT_M_ECHEANCE - N (19, 4)
		// "Prop = private_rEcheance - Name = rEcheance - Ctyp = decimal - Gene = Oui - Indx = Non - Defa = "

		public decimal rEcheance
		{	
			// " get"
			get
			{
				// " return - private_rEcheance"
				return private_rEcheance;
			}
			// " set"
			set
			{
				if(value!=this.private_rEcheance)
				{
					this.private_rEcheance = value;
					base.AjouteHistoriqueModification("private_rEcheance");
				}
			}
		}

		// rRealise - LFACT_M_REALISE - N (19, 4)
		// "Prop = private_rRealise - Name = rRealise - Ctyp = decimal - Gene = Oui - Indx = Non - Defa = "

		public decimal rRealise
		{	
			// " get"
			get
			{
				// " return - private_rRealise"
				return private_rRealise;
			}
			// " set"
			set
			{
				if(value!=this.private_rRealise)
				{
					this.private_rRealise = value;
					base.AjouteHistoriqueModification("private_rRealise");
				}
			}
		}

		// sFactlib - FACTLIB_CODE - C (10, 0)
		// " private_sFactlib - string sFactlib"

		public string sFactlib
		{	

			// " get"
			get
			{
				// " return - private_sFactlib"
				return private_sFactlib;
			}
			// " set"
			set
			{
				// " si(Valeur == null)"
				if(string.IsNullOrEmpty(value))
				{
					// " Valeur = BRIDATOConst.sVide"
					value = "";
				}

				if(value!=this.private_sFactlib)
				{

					// " si (Valeur.Length > 10)"
					if(!string.IsNullOrEmpty(value) && value.Length > 10)
					{
						// "     Valeur = Valeur.Substring(0,10)"
						value = value.Substring(0,10);
					}

					// " - private_sFactlib = Valeur"
					this.private_sFactlib = value;
					base.AjouteHistoriqueModification("private_sFactlib");
				}
			}
		}

		// bForce - LFACT_B_FORCE - O ()
		// "Prop = private_bForce - Name = bForce - Ctyp = bool - Gene = Oui - Indx = Non - Defa = false"

		public bool bForce
		{	
			// " get"
			get
			{
				// " return - private_bForce"
				return private_bForce;
			}
			// " set"
			set
			{
				if(value!=this.private_bForce)
				{
					this.private_bForce = value;
					base.AjouteHistoriqueModification("private_bForce");
				}
			}
		}

		// timestpPsync - LFACT_TIMESTP_PSYNC - S ()
		// "Prop = private_timestpPsync - Name = timestpPsync - Ctyp = DateTime - Gene = Oui - Indx = Non - Defa = "

		public DateTime timestpPsync
		{	
			// " get"
			get
			{
				// " return - private_timestpPsync"
				return private_timestpPsync;
			}
			// " set"
			set
			{
				// DateTime equality compares ticks only, so a value with the same ticks but a
				// different Kind is not recorded as a change.
				if(value!=this.private_timestpPsync)
				{
					this.private_timestpPsync = value;
					base.AjouteHistoriqueModification("private_timestpPsync");
				}
			}
		}

		// rTauxtva - LFACT_TAUXTVA - N (20, 10)
		// "Prop = private_rTauxtva - Name = rTauxtva - Ctyp = double - Gene = Oui - Indx = Non - Defa = "

		public double rTauxtva
		{	
			// " get"
			get
			{
				// " return - private_rTauxtva"
				return private_rTauxtva;
			}
			// " set"
			set
			{
				// The rate is a double; a value that differs only in its last binary digits still
				// counts as a change.
				if(value!=this.private_rTauxtva)
				{
					this.private_rTauxtva = value;
					base.AjouteHistoriqueModification("private_rTauxtva");
				}
			}
		}

		// sNumcompte - LFACT_NUMCOMPTE - C (100, 0)
		// " private_sNumcompte - string sNumcompte"

		public string sNumcompte
		{	

			// " get"
			get
			{
				// " return - private_sNumcompte"
				return private_sNumcompte;
			}
			// " set"
			set
			{
				// " si(Valeur == null)"
				if(string.IsNullOrEmpty(value))
				{
					// " Valeur = BRIDATOConst.sVide"
					value = "";
				}

				// Account numbers are limited to 100 characters; longer input is cut silently.
				if(value!=this.private_sNumcompte)
				{

					// " si (Valeur.Length > 100)"
					if(!string.IsNullOrEmpty(value) && value.Length > 100)
					{
						// "     Valeur = Valeur.Substring(0,100)"
						value = value.Substring(0,100);
					}

					// " - private_sNumcompte = Valeur"
					this.private_sNumcompte = value;
					base.AjouteHistoriqueModification("private_sNumcompte");
				}
			}
		}

		// sNumcomptetva - LFACT_NUMCOMPTETVA - C (100, 0)
		// " private_sNumcomptetva - string sNumcomptetva"

		public string sNumcomptetva
		{	

			// " get"
			get
			{
				// " return - private_sNumcomptetva"
				return private_sNumcomptetva;
			}
			// " set"
			set
			{
				// " si(Valeur == null)"
				if(string.IsNullOrEmpty(value))
				{
					// " Valeur = BRIDATOConst.sVide"
					value = "";
				}

				if(value!=this.private_sNumcomptetva)
				{

					// " si (Valeur.Length > 100)"
					if(!string.IsNullOrEmpty(value) && value.Length > 100)
					{
						// "     Valeur = Valeur.Substring(0,100)"
						value = value.Substring(0,100);
					}

					// " - private_sNumcomptetva = Valeur"
					this.private_sNumcomptetva = value;
					base.AjouteHistoriqueModification("private_sNumcomptetva");
				}
			}
		}

		// sNumcompteHa - LFACT_NUMCOMPTE_HA - C (100, 0)
		// " private_sNumcompteHa - string sNumcompteHa"

		public string sNumcompteHa
		{	

			// " get"
			get
			{
				// " return - private_sNumcompteHa"
				return private_sNumcompteHa;
			}
			// " set"
			set
			{
				// " si(Valeur == null)"
				if(string.IsNullOrEmpty(value))
				{
					// " Valeur = BRIDATOConst.sVide"
					value = "";
				}

				if(value!=this.private_sNumcompteHa)
				{

					// " si (Valeur.Length > 100)"
					if(!string.IsNullOrEmpty(value) && value.Length > 100)
					{
						// "     Valeur = Valeur.Substring(0,100)"
						value = value.Substring(0,100);
					}

					// " - private_sNumcompteHa = Valeur"
					this.private_sNumcompteHa = value;
					base.AjouteHistoriqueModification("private_sNumcompteHa");
				}
			}
		}

		// sNumcomptetvaHa - LFACT_NUMCOMPTETVA_HA - C (100, 0)
		// " private_sNumcomptetvaHa - string sNumcomptetvaHa"

		public string sNumcomptetvaHa
		{	

			// " get"
			get
			{
				// " return - private_sNumcomptetvaHa"
				return private_sNumcomptetvaHa;
			}
			// " set"
			set
			{
				// " si(Valeur == null)"
				if(string.IsNullOrEmpty(value))
				{
					// " Valeur = BRIDATOConst.sVide"
					value = "";
				}

				if(value!=this.private_sNumcomptetvaHa)
				{

					// " si (Valeur.Length > 100)"
					if(!string.IsNullOrEmpty(value) && value.Length > 100)
					{
						// "     Valeur = Valeur.Substring(0,100)"
						value = value.Substring(0,100);
					}

					// " - private_sNumcomptetvaHa = Valeur"
					this.private_sNumcomptetvaHa = value;
					base.AjouteHistoriqueModification("private_sNumcomptetvaHa");
				}
			}
		}

		// rTva - LFACT_M_TVA - N (19, 4)
		// "Prop = private_rTva - Name = rTva - Ctyp = decimal - Gene = Oui - Indx = Non - Defa = "

		public decimal rTva
		{	
			// " get"
			get
			{
				// " return - private_rTva"
				return private_rTva;
			}
			// " set"
			set
			{
				if(value!=this.private_rTva)
				{
					this.private_rTva = value;
					base.AjouteHistoriqueModification("private_rTva");
				}
			}
		}

		// idLcmde - LCMDE_ID - N (19, 0)
		// "Prop = private_idLcmde - Name = idLcmde - Ctyp = long - Gene = Oui - Indx = Non - Defa = "

		public long idLcmde
		{	
			// " get"
			get
			{
				// " return - private_idLcmde"
				return private_idLcmde;
			}
			// " set"
			set
			{
				if(value!=this.private_idLcmde)
				{
					this.private_idLcmde = value;
					base.AjouteHistoriqueModification("private_idLcmde");
				}
			}
		}

		// idAdrLivraison - ADR_ID_LIVRAISON - N (19, 0)
		// "Prop = private_idAdrLivraison - Name = idAdrLivraison - Ctyp = long - Gene = Oui - Indx = Non - Defa = "

		public long idAdrLivraison
		{	
			// " get"
			get
			{
				// " return - private_idAdrLivraison"
				return private_idAdrLivraison;
			}
			// " set"
			set
			{
				if(value!=this.private_idAdrLivraison)
				{
					this.private_idAdrLivraison = value;
					base.AjouteHistoriqueModification("private_idAdrLivraison");
				}
			}
		}

		// sTypeVente - LFACT_TYPE_VENTE - C (10, 0)
		// " private_sTypeVente - string sTypeVente"

		public string sTypeVente
		{	

			// " get"
			get
			{
				// " return - private_sTypeVente"
				return private_sTypeVente;
			}
			// " set"
			set
			{
				// " si(Valeur == null)"
				if(string.IsNullOrEmpty(value))
				{
					// " Valeur = BRIDATOConst.sVide"
					value = "";
				}

				if(value!=this.private_sTypeVente)
				{

					// " si (Valeur.Length > 10)"
					if(!string.IsNullOrEmpty(value) && value.Length > 10)
					{
						// "     Valeur = Valeur.Substring(0,10)"
						value = value.Substring(0,10);
					}

					// " - private_sTypeVente = Valeur"
					this.private_sTypeVente = value;
					base.AjouteHistoriqueModification("private_sTypeVente");
				}
			}
		}
		// Fin BRIDATOEnr
	}
}
