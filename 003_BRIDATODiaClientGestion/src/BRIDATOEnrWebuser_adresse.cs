/*
 * Maps WEBUSER_ADRESSE rows linking a BRIDATOEnrWebuser_isuite record, joined on WUSER_ID, to an
 * ADR_ID value, and keeps a combination of EnumWuserType flags in WUSER_BTM_TYPE. The flag column
 * has no public property: isOptionWuserType, addOptionWuserType and delOptionWuserType cast the
 * stored int to the enum, let BRIDATOBitMask test or change it, and write back through the private
 * WuserBtmType property so the change is recorded.
 */
using System;
using System.ComponentModel;

using BRIDATO.SQL;
using BRIDATO.Util;


namespace BRIDATO.DiaClient.Gestion
{
	[BRIDATOAttributTableBdd("WEBUSER_ADRESSE", false, false)]
	public class BRIDATOEnrWebuser_adresse : BRIDATOEnr
	{
		public BRIDATOEnrWebuser_adresse():base() {}
		public override Type getTypeBRIDATOTable() { return typeof(BRIDATOTableWebuser_adresse); }
		public override string ToString() { return private_id.ToString();  }

		/* 
		 *  privates fields
		 */ 
		[BRIDATOAttributRubriqueBdd("WUSER_ADRESSE_ID", isKey: true, iSize: 500)]
		private Int64 private_id;
		/// <summary>
		/// The field holds the related record object rather than a raw id; the attribute names the
		/// join WEBUSER_ADRESSE.WUSER_ID to WEBUSER_ISUITE.WUSER_ID.
		/// </summary>
		[BRIDATOAttributCleExterneBdd("webuser_isuites", "WEBUSER_ADRESSE.WUSER_ID", "WEBUSER_ISUITE.WUSER_ID", 1, 500)]
		private BRIDATOEnrWebuser_isuite private_oWebuser_isuite;
		[BRIDATOAttributRubriqueBdd("ADR_ID", iSize: 500)]
		private Int64 private_idAdr;
		[BRIDATOAttributRubriqueBdd("WUSER_BTM_TYPE", iSize: 700)]
		private int private_WuserBtmType;

		/*
		 *	Properties
		 */
		public Int64 id
		{
			get { return private_id; }
			set
			{
				if (value != private_id)
				{
					private_id = value;
					AjouteHistoriqueModification("private_id");
				}
			}
		}
		public BRIDATOEnrWebuser_isuite oWebuser_isuite
		{
			get { return private_oWebuser_isuite; }
			set
			{
				if (value != private_oWebuser_isuite)
				{
					private_oWebuser_isuite = value;
					AjouteHistoriqueModification("private_oWebuser_isuite");
				}
			}
		}
		public Int64 idAdr
		{
			get { return private_idAdr; }
			set
			{
				if (value != private_idAdr)
				{
					private_idAdr = value;
					AjouteHistoriqueModification("private_idAdr");
				}
			}
		}
		private int WuserBtmType
		{
			get { return private_WuserBtmType; }
			set
			{
				if (value != private_WuserBtmType)
				{
					private_WuserBtmType = value;
					AjouteHistoriqueModification("private_WuserBtmType");
				}
			}
		}

		/*
		 * Enumeration Type option(bit masque)
		 */
		public enum EnumWuserType
		{
			/// <summary>
			/// Each value is a distinct power of two, so several types share one int:
			/// Administrateur and Salarie together are 1 | 4 = 5; the numeric values, not the
			/// declaration order, decide the bits.
			/// </summary>
			[Description("Aucune Valeur")] None = 0,
			[Description("Webuser de type Administrateur")] Administrateur = 1,   // = 2^0
			[Description("Webuser de type Salarié")] Salarie = 4,  // = 2^2
			[Description("Webuser de type Employé")] Employe = 2,   // = 2^1
			[Description("Webuser de type Collaborateur")] Collaborateur = 8   // = 2^3
		}

		public bool isOptionWuserType(EnumWuserType myenum)
		{
			return BRIDATOBitMask.IsSet<EnumWuserType>((EnumWuserType)WuserBtmType, myenum);
		}

		public void addOptionWuserType(EnumWuserType myenum)
		{
			EnumWuserType eWuserType = (EnumWuserType)WuserBtmType;
			BRIDATOBitMask.Set(ref eWuserType, myenum);
			// Writing through the property records a modification only when the resulting int
			// differs from the stored one.
			WuserBtmType = (int)eWuserType;
		}

		public void delOptionWuserType(EnumWuserType myenum)
		{
			EnumWuserType eWuserType = (EnumWuserType)WuserBtmType;
			BRIDATOBitMask.Unset(ref eWuserType, myenum);
			WuserBtmType = (int)eWuserType;
		}
	}
}
