using BRIDATO.SQL;
using ACDSQLConst = BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst;
using System;
namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Description résumée de BRIDATOEnrMasque.
	/// </summary>
	[BRIDATO.SQL.BRIDATOAttributTableBdd("MASQUE", false,false)]
	public class BRIDATOEnrMasque : BRIDATOEnr
	{
		/// <summary>
		/// Fields map to MASQUE columns; the private field names are the keys given to
		/// AjouteHistoriqueModification.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("MSK_ID",true,ACDSQLConst.BRIDATO_VIDE,true,false,1,0)]	
		private long private_idId;// MSK_ID - N (19, 0)
		[BRIDATOAttributRubriqueBdd("REP_ID",false,ACDSQLConst.BRIDATO_VIDE,true,false,1,0)]	
		private long private_idRep;// REP_ID - N (19, 0)
		[BRIDATOAttributRubriqueBdd("MSK_MASQUE",false,ACDSQLConst.BRIDATO_VIDE,true,false,1,30)]	
		private string private_sMasque = "";// MSK_MASQUE - C (30, 0)
		
		
		public BRIDATOEnrMasque()
		{}
		
		/// <summary>
		/// Links this record type to BRIDATOTableMasque.
		/// </summary>
		public override Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTableMasque);
		}
		

		// idId - MSK_ID - N (19, 0)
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

		// sMasque - MSK_MASQUE - C (30, 0)
		// " private_sMasque - string sMasque"

		public string sMasque
		{	

			// " get"
			get
			{
				// " return - private_sMasque"
				return private_sMasque;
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

				// Null and empty are made "" first; a mask longer than 30 characters is cut to its
				// first 30 after the change test.
				if(value!=this.private_sMasque)
				{

					// " si (Valeur.Length > 30)"
					if(!string.IsNullOrEmpty(value) && value.Length > 30)
					{
						// "     Valeur = Valeur.Substring(0,30)"
						value = value.Substring(0,30);
					}

					// " - private_sMasque = Valeur"
					this.private_sMasque = value;
					base.AjouteHistoriqueModification("private_sMasque");
				}
			}
		}

		// idRep - REP_ID - N (19, 0)
		// "Prop = private_idRep - Name = idRep - Ctyp = long - Gene = Oui - Indx = Non - Defa = "

		public long idRep
		{	
			// " get"
			get
			{
				// " return - private_idRep"
				return private_idRep;
			}
			// " set"
			set
			{
				// Only a changed REP_ID value is recorded for saving.
				if(value!=this.private_idRep)
				{
					this.private_idRep = value;
					base.AjouteHistoriqueModification("private_idRep");
				}
			}
		}
		// Fin BRIDATOEnr
	}
}
