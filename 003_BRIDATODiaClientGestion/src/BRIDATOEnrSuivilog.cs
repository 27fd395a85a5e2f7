/*
 * Declares the SUIVILOG record and its table class, which point at each other:
 * BRIDATOTableSuivilog.getTypeEnregistrement returns BRIDATOEnrSuivilog, and
 * BRIDATOEnrSuivilog.getTypeBRIDATOTable returns BRIDATOTableSuivilog. The table is built on a
 * BRIDATOBddCnx and passes barchive to its base, which the internal constructor lets callers set
 * to true for the archive table. Each record column is a private field tagged with its column name
 * and wrapped by a property whose setter stores and records a change only when the value differs.
 * String setters turn null into "" and cut the text to the column's iLongMemo length.
 */
using BRIDATO.SQL;

using System;
using System.Data.SqlClient;
using BRIDATO.DiaClient.Gestion;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// With only a connection, new BRIDATOTableSuivilog(cnx) binds to the public constructor,
	/// because C# prefers the overload that needs no default argument, and both paths then pass
	/// barchive as false.
	/// </summary>
	internal class BRIDATOTableSuivilog : BRIDATOTable<BRIDATOEnrSuivilog>
	{
		/// <summary>Creation de la table Suivilog qui stocke le suivi des logs</summary>
		public BRIDATOTableSuivilog(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
		{
		}
		/// <summary>Creation de la table Suivilog qui stocke le suivi des logs</summary>
		/// <param name="barchive">indique si on souhaite travailler sur la table des archives</param>
		internal BRIDATOTableSuivilog(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
		{
		}
		/// <summary>
		/// Tells the base table which record type it holds, and it must stay in step with
		/// BRIDATOEnrSuivilog.getTypeBRIDATOTable below.
		/// </summary>
		protected override Type getTypeEnregistrement()
		{
			return typeof(BRIDATOEnrSuivilog);
		}
	}
	/// <summary>
	/// Classe pour la table SUIVILOG
	/// </summary>
	[BRIDATOAttributTableBdd(sNomTableBase : "SUIVILOG", bAnalytique : false, bArchivage: false)]
	public partial class BRIDATOEnrSuivilog : BRIDATOEnr
	{

		/// <summary>
		/// This is the primary key, and ToString returns its value as text, so id 7 prints as "7".
		/// </summary>
		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "SUIVI_ID", bCleprimaire: true, iLong : 550)]
		private long private_idId = (long)0;

		/// <summary>
		/// This is the only column here tagged INDEX_COMPOSITE. With no initializer, it starts at
		/// DateTime.MinValue until timestpTimestp is set.
		/// </summary>
		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "SUIVI_TIMESTP", eTypeIndex : BRIDATOAttributRubriqueBdd.ACDSQLConst.INDEX_COMPOSITE, iLong : 550)]
		private DateTime private_timestpTimestp;

		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "SUIVI_TYPE", iLong : 550)]
		private int private_iType = (int)0;

		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "SUIVI_SOUSTYPE", iLong : 550)]
		private int private_iSoustype = (int)0;

		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "SUIVI_TABLE_ID", iLong : 550)]
		private long private_idTable = (long)0;

		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "SUIVI_REP_ID", iLong : 553)]
		private long private_idRep = (long)0;

		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "SUIVI_USER", iLong : 550, iLongMemo : 100)]
		private string private_sUser = "";

		/// <summary>
		/// The hash text is limited to 128 characters, and sHash cuts longer input to that length.
		/// </summary>
		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "SUIVI_HASH", iLong : 550, iLongMemo : 128)]
		private string private_sHash = "";

		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "SUIVI_TABLE_CODE", iLong : 550, iLongMemo : 10)]
		private string private_sTableCode = "";

		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "SUIVI_SESSION", iLong : 550, iLongMemo : 100)]
		private string private_sSession = "";

		/// <summary>
		/// SOC_CODE, like SUIVI_TABLE_CODE, is held to 10 characters by its setter, matching
		/// iLongMemo.
		/// </summary>
		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "SOC_CODE", iLong : 552, iLongMemo : 10)]
		private string private_sSoc = "";

		/// <summary>
		/// The memo column accepts up to 65536 characters through the s property.
		/// </summary>
		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "SUIVI_MEMO", iLong : 553, iLongMemo : 65536)]
		private string private_s = "";

		public BRIDATOEnrSuivilog() : base()
		{
		}

		public override Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTableSuivilog);
		}

		public override string ToString()
		{
			return private_idId.ToString();
		}

		public long idId
		{
			get { return private_idId; }
			set { if(value != private_idId) { private_idId = value; AjouteHistoriqueModification(nameof(private_idId)); } }
		}

		public DateTime timestpTimestp
		{
			get { return private_timestpTimestp; }
			// DateTime equality compares ticks and ignores Kind, so the same instant given with a
			// different Kind is not stored and records nothing.
			set { if(value != private_timestpTimestp) { private_timestpTimestp = value; AjouteHistoriqueModification(nameof(private_timestpTimestp)); } }
		}

		public int iType
		{
			get { return private_iType; }
			set { if(value != private_iType) { private_iType = value; AjouteHistoriqueModification(nameof(private_iType)); } }
		}

		public int iSoustype
		{
			get { return private_iSoustype; }
			set { if(value != private_iSoustype) { private_iSoustype = value; AjouteHistoriqueModification(nameof(private_iSoustype)); } }
		}

		public string sUser
		{
			get { return private_sUser; }
			// Example: a 130-character user name is stored as its first 100 characters, while null
			// or "" stores "" and records nothing if the field is already empty.
			set { if(string.IsNullOrEmpty(value)){value = "";} if(value != private_sUser) { if(!string.IsNullOrEmpty(value) && value.Length > 100) {value = value.Substring(0,100);} private_sUser = value; AjouteHistoriqueModification(nameof(private_sUser)); } }
		}

		public long idTable
		{
			get { return private_idTable; }
			set { if(value != private_idTable) { private_idTable = value; AjouteHistoriqueModification(nameof(private_idTable)); } }
		}

		public string sHash
		{
			get { return private_sHash; }
			set { if(string.IsNullOrEmpty(value)){value = "";} if(value != private_sHash) { if(!string.IsNullOrEmpty(value) && value.Length > 128) {value = value.Substring(0,128);} private_sHash = value; AjouteHistoriqueModification(nameof(private_sHash)); } }
		}

		public string sTableCode
		{
			get { return private_sTableCode; }
			set { if(string.IsNullOrEmpty(value)){value = "";} if(value != private_sTableCode) { if(!string.IsNullOrEmpty(value) && value.Length > 10) {value = value.Substring(0,10);} private_sTableCode = value; AjouteHistoriqueModification(nameof(private_sTableCode)); } }
		}

		public string sSession
		{
			get { return private_sSession; }
			set { if(string.IsNullOrEmpty(value)){value = "";} if(value != private_sSession) { if(!string.IsNullOrEmpty(value) && value.Length > 100) {value = value.Substring(0,100);} private_sSession = value; AjouteHistoriqueModification(nameof(private_sSession)); } }
		}

		public string sSoc
		{
			get { return private_sSoc; }
			set { if(string.IsNullOrEmpty(value)){value = "";} if(value != private_sSoc) { if(!string.IsNullOrEmpty(value) && value.Length > 10) {value = value.Substring(0,10);} private_sSoc = value; AjouteHistoriqueModification(nameof(private_sSoc)); } }
		}

		public string s
		{
			get { return private_s; }
			// Text longer than 65536 characters keeps only its first 65536, and the cut happens
			// after the equality test.
			set { if(string.IsNullOrEmpty(value)){value = "";} if(value != private_s) { if(!string.IsNullOrEmpty(value) && value.Length > 65536) {value = value.Substring(0,65536);} private_s = value; AjouteHistoriqueModification(nameof(private_s)); } }
		}

		public long idRep
		{
			get { return private_idRep; }
			// Setting idRep to the value it already holds records nothing.
			set { if(value != private_idRep) { private_idRep = value; AjouteHistoriqueModification(nameof(private_idRep)); } }
		}

	} // class BRIDATOEnrSuivilog
} // namespace BRIDATO.DiaClient.Gestion
