/*
 * Maps one row of the STRUCTBASE_CHPPARAM table onto a BRIDATOEnr record. Each private field
 * carries a BRIDATOAttributRubriqueBdd naming its column, and a public property wraps it. Every
 * setter compares the incoming value with the stored one, and only when they differ does it store
 * the value and pass the backing field's name to AjouteHistoriqueModification. String setters
 * first turn null into "" and cut the text to the column's iLongMemo length, so null never reaches
 * the fields through these properties.
 */
using BRIDATO.SQL;

using System;
using System.Data.SqlClient;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Classe pour la table STRUCTBASE_CHPPARAM
	/// </summary>
	[BRIDATOAttributTableBdd(sNomTableBase : "STRUCTBASE_CHPPARAM", bAnalytique : false, bArchivage: false)]
	public partial class BRIDATOEnrStructbase_chpparam : BRIDATOEnr
	{

		/// <summary>
		/// This is the only column flagged bCleprimaire in this record, and it stays at 0 until
		/// idId is set.
		/// </summary>
		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "STRCHP_ID", bCleprimaire: true, iLong : 40)]
		private long private_idId = (long)0;

		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "STRCHP_I_TYPE", iLong : 40)]
		private int private_iType = (int)0;

		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "STRCHP_I_LONGUEUR", iLong : 40)]
		private int private_iLongueur = (int)0;

		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "STRCHP_I_ORDRE", iLong : 2)]
		private int private_iOrdre = (int)0;

		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "STRCHP_I_METATYPE", iLong : 40)]
		private int private_iMetatype = (int)0;

		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "STRCHP_B_OBLIGATOIRE", iLong : 40)]
		private bool private_bObligatoire = false;

		/// <summary>
		/// For the string columns, iLongMemo matches the cut applied in the setter: 100 characters
		/// for the short texts and 65536 for STRCHP_MEMO_FORMULE.
		/// </summary>
		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "STRCHP_TABLE", iLong : 40, iLongMemo : 100)]
		private string private_sTable = "";

		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "STRCHP_RUBRIQUE", iLong : 40, iLongMemo : 100)]
		private string private_sRubrique = "";

		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "STRCHP_NOM", iLong : 40, iLongMemo : 100)]
		private string private_sNom = "";

		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "STRCHP_LIBELLE", iLong : 40, iLongMemo : 100)]
		private string private_sLibelle = "";

		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "STRCHP_MASQUE", iLong : 40, iLongMemo : 100)]
		private string private_sMasque = "";

		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "STRCHP_AIDE", iLong : 40, iLongMemo : 100)]
		private string private_sAide = "";

		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "STRCHP_MEMO_FORMULE", iLong : 40, iLongMemo : 65536)]
		private string private_sFormule = "";

		public BRIDATOEnrStructbase_chpparam() : base()
		{
		}

		/// <summary>
		/// Returns a fixed table type that does not depend on any field value.
		/// </summary>
		public override Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTableStructbase_chpparam);
		}

		/// <summary>
		/// Prints only the primary key, so a record with idId 42 gives "42" whatever its other
		/// fields hold.
		/// </summary>
		public override string ToString()
		{
			return private_idId.ToString();
		}

		public long idId
		{
			get { return private_idId; }
			// Assigning the current value again does nothing, so only real changes are recorded,
			// and the name passed is that of the backing field, e.g. "private_idId".
			set { if(value != private_idId) { private_idId = value; AjouteHistoriqueModification(nameof(private_idId)); } }
		}

		public string sTable
		{
			get { return private_sTable; }
			// Null and "" both become "", so setting null on an already empty field records
			// nothing. The equality test runs before the cut: given 120 characters, the first 100
			// are kept, and a change is recorded even if those 100 already match the stored text.
			set { if(string.IsNullOrEmpty(value)){value = "";} if(value != private_sTable) { if(!string.IsNullOrEmpty(value) && value.Length > 100) {value = value.Substring(0,100);} private_sTable = value; AjouteHistoriqueModification(nameof(private_sTable)); } }
		}

		public string sRubrique
		{
			get { return private_sRubrique; }
			set { if(string.IsNullOrEmpty(value)){value = "";} if(value != private_sRubrique) { if(!string.IsNullOrEmpty(value) && value.Length > 100) {value = value.Substring(0,100);} private_sRubrique = value; AjouteHistoriqueModification(nameof(private_sRubrique)); } }
		}

		public string sNom
		{
			get { return private_sNom; }
			set { if(string.IsNullOrEmpty(value)){value = "";} if(value != private_sNom) { if(!string.IsNullOrEmpty(value) && value.Length > 100) {value = value.Substring(0,100);} private_sNom = value; AjouteHistoriqueModification(nameof(private_sNom)); } }
		}

		public string sLibelle
		{
			get { return private_sLibelle; }
			set { if(string.IsNullOrEmpty(value)){value = "";} if(value != private_sLibelle) { if(!string.IsNullOrEmpty(value) && value.Length > 100) {value = value.Substring(0,100);} private_sLibelle = value; AjouteHistoriqueModification(nameof(private_sLibelle)); } }
		}

		public int iType
		{
			get { return private_iType; }
			set { if(value != private_iType) { private_iType = value; AjouteHistoriqueModification(nameof(private_iType)); } }
		}

		public int iLongueur
		{
			get { return private_iLongueur; }
			set { if(value != private_iLongueur) { private_iLongueur = value; AjouteHistoriqueModification(nameof(private_iLongueur)); } }
		}

		public string sMasque
		{
			get { return private_sMasque; }
			set { if(string.IsNullOrEmpty(value)){value = "";} if(value != private_sMasque) { if(!string.IsNullOrEmpty(value) && value.Length > 100) {value = value.Substring(0,100);} private_sMasque = value; AjouteHistoriqueModification(nameof(private_sMasque)); } }
		}

		public string sAide
		{
			get { return private_sAide; }
			set { if(string.IsNullOrEmpty(value)){value = "";} if(value != private_sAide) { if(!string.IsNullOrEmpty(value) && value.Length > 100) {value = value.Substring(0,100);} private_sAide = value; AjouteHistoriqueModification(nameof(private_sAide)); } }
		}

		public int iOrdre
		{
			get { return private_iOrdre; }
			set { if(value != private_iOrdre) { private_iOrdre = value; AjouteHistoriqueModification(nameof(private_iOrdre)); } }
		}

		public int iMetatype
		{
			get { return private_iMetatype; }
			set { if(value != private_iMetatype) { private_iMetatype = value; AjouteHistoriqueModification(nameof(private_iMetatype)); } }
		}

		public string sFormule
		{
			get { return private_sFormule; }
			// Same pattern as the short texts, with a 65536-character limit that matches the memo
			// column's iLongMemo.
			set { if(string.IsNullOrEmpty(value)){value = "";} if(value != private_sFormule) { if(!string.IsNullOrEmpty(value) && value.Length > 65536) {value = value.Substring(0,65536);} private_sFormule = value; AjouteHistoriqueModification(nameof(private_sFormule)); } }
		}

		public bool bObligatoire
		{
			get { return private_bObligatoire; }
			// This is a plain value setter that stores and records only on change, and like the
			// int properties above it applies no range check.
			set { if(value != private_bObligatoire) { private_bObligatoire = value; AjouteHistoriqueModification(nameof(private_bObligatoire)); } }
		}

	} // class BRIDATOEnrStructbase_chpparam
} // namespace BRIDATO.DiaClient.Gestion
