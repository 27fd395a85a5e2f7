using BRIDATO.SQL;
using ACDSQLConst = BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst;
using System;
namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Description résumée de BRIDATOEnrListe_crit.
	/// </summary>
	[BRIDATO.SQL.BRIDATOAttributTableBdd("LISTE_CRIT", false,false)]
	public class BRIDATOEnrListe_crit : BRIDATOEnr
	{
		/// <summary>
		/// Fields map to LISTE_CRIT columns; the private field names are the keys used by
		/// AjouteHistoriqueModification.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("LSTCRIT_ID",true,ACDSQLConst.BRIDATO_VIDE,true,false,1,0)]	
		private long private_idId;// LSTCRIT_ID - N (19, 0)
		[BRIDATOAttributRubriqueBdd("LST_ID",false,ACDSQLConst.BRIDATO_VIDE,true,false,1,0)]	
		private long private_idLst;// LST_ID - N (19, 0)
		[BRIDATOAttributRubriqueBdd("LSTCRIT_CHAMPS",false,ACDSQLConst.BRIDATO_VIDE,true,false,1,100)]	
		private string private_sChamps = "";// LSTCRIT_CHAMPS - C (100, 0)
		/// <summary>
		/// The value column holds up to 16777216 characters here, and the setter cuts at that
		/// length.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("LSTCRIT_MEMO_VALEUR",false,ACDSQLConst.BRIDATO_VIDE,true,false,43,16777216)]	
		private string private_sValeur = "";// LSTCRIT_MEMO_VALEUR - C (16777214, 0)
		
		
		public BRIDATOEnrListe_crit()
		{}
		
		public override Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTableListe_crit);
		}
		

		// idId - LSTCRIT_ID - N (19, 0)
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
				// Only a real change of the identifier is added to the modification history.
				if(value!=this.private_idId)
				{
					this.private_idId = value;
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

		// idLst - LST_ID - N (19, 0)
		// "Prop = private_idLst - Name = idLst - Ctyp = long - Gene = Oui - Indx = Non - Defa = "

		public long idLst
		{	
			// " get"
			get
			{
				// " return - private_idLst"
				return private_idLst;
			}
			// " set"
			set
			{
				if(value!=this.private_idLst)
				{
					this.private_idLst = value;
					base.AjouteHistoriqueModification("private_idLst");
				}
			}
		}

		// sChamps - LSTCRIT_CHAMPS - C (100, 0)
		// " private_sChamps - string sChamps"

		public string sChamps
		{	

			// " get"
			get
			{
				// " return - private_sChamps"
				return private_sChamps;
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

				if(value!=this.private_sChamps)
				{

					// " si (Valeur.Length > 100)"
					if(!string.IsNullOrEmpty(value) && value.Length > 100)
					{
						// "     Valeur = Valeur.Substring(0,100)"
						value = value.Substring(0,100);
					}

					// " - private_sChamps = Valeur"
					this.private_sChamps = value;
					base.AjouteHistoriqueModification("private_sChamps");
				}
			}
		}

		// sValeur - LSTCRIT_MEMO_VALEUR - C (16777214, 0)
		// " private_sValeur - string sValeur"

		public string sValeur
		{	

			// " get"
			get
			{
				// " return - private_sValeur"
				return private_sValeur;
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

				// The null-or-empty check makes null and "" the same value, so changing one to the
				// other is never saved.
				if(value!=this.private_sValeur)
				{

					// " si (Valeur.Length > 16777216)"
					if(!string.IsNullOrEmpty(value) && value.Length > 16777216)
					{
						// "     Valeur = Valeur.Substring(0,16777216)"
						value = value.Substring(0,16777216);
					}

					// " - private_sValeur = Valeur"
					this.private_sValeur = value;
					base.AjouteHistoriqueModification("private_sValeur");
				}
			}
		}
		// Fin BRIDATOEnr
	}
}
