/*
 * Maps one TAUX_TVA row onto a BRIDATOEnr record, with one property per column. Each setter stores
 * a new value and passes the backing field's name to AjouteHistoriqueModification only when it
 * differs from the current one. Code and account strings are cut to 10 or 20 characters, while the
 * validity date is kept as text and validated rather than cut.
 */
using BRIDATO.SQL;

using System;
using System.Data.SqlClient;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Classe pour la table TAUX_TVA
	/// </summary>
	[BRIDATOAttributTableBdd(sNomTableBase : "TAUX_TVA", bAnalytique : false, bArchivage: false)]
	public partial class BRIDATOEnrTaux_tva : BRIDATOEnr
	{

		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "TVA_ID", bCleprimaire: true, iLong : 1)]
		private long private_idId = (long)0;

		/// <summary>
		/// The rate is held as decimal and starts at 0 until rTaux is set.
		/// </summary>
		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "TVA_M_TAUX", iLong : 1)]
		private decimal private_rTaux = (decimal)0.0;

		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "TVAPREST_CODE", iLong : 70, iLongMemo : 10)]
		private string private_sTvaprestCode = "";

		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "TVACLI_CODE", iLong : 1, iLongMemo : 10)]
		private string private_sTvacliCode = "";

		/// <summary>
		/// The date is held as a string, not a DateTime, and its iLongMemo of 8 fits the eight
		/// characters of the DDMMAAAA format checked in dDateValid.
		/// </summary>
		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "TVA_DATE_VALID", iLong : 1, iLongMemo : 8)]
		private string private_dDateValid = "";

		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "TVA_COMPTE", iLong : 1, iLongMemo : 20)]
		private string private_sCompte = "";

		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "TVA_COMPTE_DED", iLong : 470, iLongMemo : 20)]
		private string private_sCompteDed = "";

		public BRIDATOEnrTaux_tva() : base()
		{
		}

		public override Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTableTaux_tva);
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

		public string sTvaprestCode
		{
			get { return private_sTvaprestCode; }
			set { if(string.IsNullOrEmpty(value)){value = "";} if(value != private_sTvaprestCode) { if(!string.IsNullOrEmpty(value) && value.Length > 10) {value = value.Substring(0,10);} private_sTvaprestCode = value; AjouteHistoriqueModification(nameof(private_sTvaprestCode)); } }
		}

		public string sTvacliCode
		{
			get { return private_sTvacliCode; }
			set { if(string.IsNullOrEmpty(value)){value = "";} if(value != private_sTvacliCode) { if(!string.IsNullOrEmpty(value) && value.Length > 10) {value = value.Substring(0,10);} private_sTvacliCode = value; AjouteHistoriqueModification(nameof(private_sTvacliCode)); } }
		}

		public string dDateValid
		{
			get { return private_dDateValid; }
			// Null or empty clears the date without validation. Any other text must pass
			// BRIDATODate.DateValide in DDMMAAAA form, or BRIDATOEnrExceptionDateInvalide is
			// thrown before the field is touched, which leaves the previous value and the change
			// record as they were. Unlike the other strings, this one gets no length cut.
			set { if(string.IsNullOrEmpty(value)){value = "";} if(value != private_dDateValid) { if(!string.IsNullOrEmpty(value) && !BRIDATO.Util.BRIDATODate.DateValide(value, BRIDATO.Util.BRIDATODate.Format.DDMMAAAA)) {throw new BRIDATO.SQL.BRIDATOEnrExceptionDateInvalide("Date invalide (Date de validité) ");} private_dDateValid = value; AjouteHistoriqueModification(nameof(private_dDateValid)); } }
		}

		public decimal rTaux
		{
			get { return private_rTaux; }
			// Decimal equality ignores trailing zeros, so setting 20.0 when 20.00 is stored
			// records no change and keeps the old scale.
			set { if(value != private_rTaux) { private_rTaux = value; AjouteHistoriqueModification(nameof(private_rTaux)); } }
		}

		public string sCompte
		{
			get { return private_sCompte; }
			// Account numbers longer than 20 characters keep only their first 20, and the same cut
			// applies to sCompteDed below.
			set { if(string.IsNullOrEmpty(value)){value = "";} if(value != private_sCompte) { if(!string.IsNullOrEmpty(value) && value.Length > 20) {value = value.Substring(0,20);} private_sCompte = value; AjouteHistoriqueModification(nameof(private_sCompte)); } }
		}

		public string sCompteDed
		{
			get { return private_sCompteDed; }
			set { if(string.IsNullOrEmpty(value)){value = "";} if(value != private_sCompteDed) { if(!string.IsNullOrEmpty(value) && value.Length > 20) {value = value.Substring(0,20);} private_sCompteDed = value; AjouteHistoriqueModification(nameof(private_sCompteDed)); } }
		}
	} // class BRIDATOEnrTaux_tva
} // namespace BRIDATO.DiaClient.Gestion
