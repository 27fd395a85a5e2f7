using BRIDATO.SQL;
using ACDSQLConst = BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst;
using System;
namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Description résumée de BRIDATOEnrLogo.
	/// </summary>
	[BRIDATO.SQL.BRIDATOAttributTableBdd("LOGO", false,true)]
	public class BRIDATOEnrLogo : BRIDATOEnr
	{
		/// <summary>
		/// Fields map to LOGO columns; unlike the other tables here, its table attribute passes
		/// true as the last argument.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("LOGO_ID",true,ACDSQLConst.BRIDATO_VIDE,true,false,600,0)]	
		private long private_idId;// LOGO_ID - N (20, 0)
		/// <summary>
		/// This column is declared with ACDSQLConst.BRIDATO_TIMESTP as its third attribute
		/// argument.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("LOGO_TIMESTP",false,ACDSQLConst.BRIDATO_TIMESTP,true,false,600,0)]	
		private DateTime private_timestpTimestp;// LOGO_TIMESTP - S ()
		[BRIDATOAttributRubriqueBdd("LOGO_CODE",false,ACDSQLConst.BRIDATO_VIDE,true,false,600,100)]	
		private string private_sCode = "";// LOGO_CODE - C (100, 0)
		[BRIDATOAttributRubriqueBdd("LOGO_CLEEXT",false,ACDSQLConst.BRIDATO_VIDE,true,false,600,10)]	
		private string private_sCleext = "";// LOGO_CLEEXT - C (10, 0)
		
		
		public BRIDATOEnrLogo()
		{}
		
		/// <summary>
		/// Links this record type to BRIDATOTableLogo.
		/// </summary>
		public override Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTableLogo);
		}
		

		// idId - LOGO_ID - N (20, 0)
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

		// sCode - LOGO_CODE - C (100, 0)
		// " private_sCode - string sCode"

		public string sCode
		{	

			// " get"
			get
			{
				// " return - private_sCode"
				return private_sCode;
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

				// The logo code is limited to 100 characters, and the external key below to 10.
				if(value!=this.private_sCode)
				{

					// " si (Valeur.Length > 100)"
					if(!string.IsNullOrEmpty(value) && value.Length > 100)
					{
						// "     Valeur = Valeur.Substring(0,100)"
						value = value.Substring(0,100);
					}

					// " - private_sCode = Valeur"
					this.private_sCode = value;
					base.AjouteHistoriqueModification("private_sCode");
				}
			}
		}

		// sCleext - LOGO_CLEEXT - C (10, 0)
		// " private_sCleext - string sCleext"

		public string sCleext
		{	

			// " get"
			get
			{
				// " return - private_sCleext"
				return private_sCleext;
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

				if(value!=this.private_sCleext)
				{

					// " si (Valeur.Length > 10)"
					if(!string.IsNullOrEmpty(value) && value.Length > 10)
					{
						// "     Valeur = Valeur.Substring(0,10)"
						value = value.Substring(0,10);
					}

					// " - private_sCleext = Valeur"
					this.private_sCleext = value;
					base.AjouteHistoriqueModification("private_sCleext");
				}
			}
		}

		// timestpTimestp - LOGO_TIMESTP - S ()
		// "Prop = private_timestpTimestp - Name = timestpTimestp - Ctyp = DateTime - Gene = Non - Indx = Non - Defa = "

		public DateTime timestpTimestp
		{	
			// " get"
			get
			{
				// " return - private_timestpTimestp"
				return private_timestpTimestp;
			}
			// " set"
			set
			{
				// Changing the timestamp is recorded like any other field, so it is saved with the
				// record.
				if(value!=this.private_timestpTimestp)
				{
					this.private_timestpTimestp = value;
					base.AjouteHistoriqueModification("private_timestpTimestp");
				}
			}
		}
		// Fin BRIDATOEnr
	}
}
