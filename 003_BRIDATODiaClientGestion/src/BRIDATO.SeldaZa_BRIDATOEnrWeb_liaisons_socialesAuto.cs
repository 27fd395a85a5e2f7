/*
 * Maps the WEB_LIAISONS_SOCIALES table, where each row pairs a WLS_EMAIL string with a
 * WLS_SOCIAL_EMAIL_HASH string, and gives it a table class that adds no queries of its own beyond
 * naming the record type. The record setters turn null into the empty string, cut each string to
 * its column length, and report each real change through AjouteHistoriqueModification using the
 * private field's name.
 */
using System;
using BRIDATO.SQL;
namespace BRIDATO.DiaClient.Gestion
{
	#region Class  BRIDATOTableWeb_liaisons_sociales
	/// <summary>
	/// Class de manipulation de la table WEB_LIAISONS_SOCIALES 
	/// Herite de BRIDATOTable
	/// </summary>
	internal class BRIDATOTableWeb_liaisons_sociales : BRIDATOTable<BRIDATOEnrWeb_liaisons_sociales>
	{
		#region constructeur
		/// <summary>
		/// Constructeur de la classe
		/// </summary>
		/// <param name="bddcnx">lien sur la base </param>
		public BRIDATOTableWeb_liaisons_sociales(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
		{
		}
		/// <summary>
		/// Constructeur de la classe avec précision si archive
		/// </summary>
		/// <param name="bddcnx">lien sur la base </param>
		/// <param name="barchive">true si la table est une table archive </param>
		internal BRIDATOTableWeb_liaisons_sociales(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
		{
		}
		#endregion constructeur

		/// <summary>
		/// Gives the generic base the record type used for rows of this table.
		/// </summary>
		protected override Type getTypeEnregistrement()
		{
			return typeof(BRIDATOEnrWeb_liaisons_sociales);
		}

	}

	#endregion Class  BRIDATOTableWeb_liaisons_sociales
	
	#region Class BRIDATOEnrWeb_liaisons_sociales
	/// <summary>
	///  BRIDATOEnrRepertoire sur la table Web_Liaisons_Sociales 
	/// </summary>
	[BRIDATOAttributTableBdd("WEB_LIAISONS_SOCIALES",false,false)]
	public class BRIDATOEnrWeb_liaisons_sociales  : BRIDATOEnr
	{
		[BRIDATOAttributRubriqueBdd("WLS_ID",true,BRIDATOAttributRubriqueBdd.ACDSQLConst.notNull, true,false,900,0)]
		private long private_idId = 0;
		[BRIDATOAttributRubriqueBdd("WLS_EMAIL",false,BRIDATOAttributRubriqueBdd.ACDSQLConst.notNull, true, false,900,100)]
		private string private_sEmail = "";
		[BRIDATOAttributRubriqueBdd("WLS_SOCIAL_EMAIL_HASH",false,BRIDATOAttributRubriqueBdd.ACDSQLConst.notNull, true, false,900,128)]
		private string private_sSocialEmailHash = "";

		public BRIDATOEnrWeb_liaisons_sociales() : base()
		{
		}

		/// <summary>
		/// Points back to the table class, the reverse of getTypeEnregistrement above.
		/// </summary>
		public override Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTableWeb_liaisons_sociales);
		}
		public override string ToString()
		{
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
				// Writes change history only when the id actually differs from the stored one.
				if (value != private_idId)
				{
					private_idId = value;
					AjouteHistoriqueModification("private_idId");
				}
			}
		}
		
		public string sEmail
		{
			get
			{
				return private_sEmail;
			}
			set
			{
				// Turns null into the empty string, so neither string getter ever returns null.
				if (string.IsNullOrEmpty(value))
					value = "";
				if (value != private_sEmail)
				{
					// Truncates to 100 characters, the length given in the WLS_EMAIL attribute; a
					// longer address is cut without any error.
					if (!string.IsNullOrEmpty(value) && value.Length > 100 )
					{
					value = value.Substring(0, 100);
					}
					private_sEmail = value;
					AjouteHistoriqueModification("private_sEmail");
				}
			}
		}
		
		public string sSocialEmailHash
		{
			get
			{
				return private_sSocialEmailHash;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
					value = "";
				if (value != private_sSocialEmailHash)
				{
					// Uses a 128-character limit here instead of 100, matching the
					// WLS_SOCIAL_EMAIL_HASH attribute; a longer value is silently cut.
					if (!string.IsNullOrEmpty(value) && value.Length > 128 )
					{
					value = value.Substring(0, 128);
					}
					private_sSocialEmailHash = value;
					AjouteHistoriqueModification("private_sSocialEmailHash");
				}
			}
		}
	
        #endregion Accesseurs

    }
	#endregion Class BRIDATOEnrWeb_liaisons_sociales
}
