/*
 * Maps one row of the COMMANDE table to an object: each private field carries an attribute giving
 * its column name, default and width, and a public property wraps each field. The setters are the
 * only way the class changes those fields. Text setters turn null into "" and cut the value to the
 * column width. The three date-only setters reject anything that is not a valid AAAAMMJJ date.
 * Each setter calls the inherited AjouteHistoriqueModification with the field's name, but only
 * when the new value differs from the stored one. getTypeBRIDATOTable pairs this record with
 * BRIDATOTableCommande, and ToString returns the id.
 */
#pragma warning disable 1591
using System;
using BRIDATO.Util;
using BRIDATO.SQL;
namespace BRIDATO.DiaClient.Gestion {
	/// <summary>
	/// Binds the class to the COMMANDE table through the base BRIDATOEnr attribute. Both boolean
	/// arguments are false, and nothing in this class reads them itself.
	/// </summary>
	[BRIDATO.SQL.BRIDATOAttributTableBdd("COMMANDE", false, false)]
	public class BRIDATOEnrCommande : BRIDATO.SQL.BRIDATOEnr {
		/// <summary>
		/// CMDE_ID is the only column here whose second attribute argument is true, and the same
		/// field is what ToString returns. Numeric columns pass 0 as their width, while string
		/// columns pass the width their setter cuts to.
		/// </summary>
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_ID", true, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 0)]
		private long private_idId;
		/// <summary>
		/// The text number CMDE_NUM and the numeric CMDE_I_NUM below are separate columns, and
		/// nothing in this class keeps them in step.
		/// </summary>
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_NUM", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 40)]
		private string private_sNum = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_I_NUM", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 0)]
		private long private_idNum;
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("ADR_ID", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 0)]
		private long private_idAdr;
		/// <summary>
		/// Dates are held as eight-character text rather than DateTime, which matches the width 8
		/// and the AAAAMMJJ check in the dDate setter.
		/// </summary>
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_DATE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 8)]
		private string private_dDate = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_REF", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 50)]
		private string private_sRef = "";
		/// <summary>
		/// The memo column is backed by the field named private_s and exposed through the property
		/// s. Its width of 65536 is also the limit that setter cuts to.
		/// </summary>
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_MEMO", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 65536)]
		private string private_s = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("EXO_CODE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 10)]
		private string private_sExoCode = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("REG_CODE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 10)]
		private string private_sRegCode = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_DATE_ECH", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 8)]
		private string private_dDateEch = "";
		/// <summary>
		/// Amounts are decimal columns with width 0. Decimal holds exact base-ten values, so adding
		/// amounts introduces no binary rounding.
		/// </summary>
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_M_ACOMPTE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 0)]
		private decimal private_rAcompte;
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_M_HT", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 0)]
		private decimal private_rHt;
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_M_TTC", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 0)]
		private decimal private_rTtc;
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_B_REGLE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 0)]
		private bool private_bRegle;
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_B_EDITE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 0)]
		private bool private_bEdite;
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_B_TRANSFERE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 0)]
		private bool private_bTransfere;
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_B_LETTRAGETRANSFERE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 0)]
		private bool private_bLettragetransfere;
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_B_VISE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 0)]
		private bool private_bVise;
		/// <summary>
		/// CMDE_I_ORIGINE is a plain int, and its setter applies no range check.
		/// </summary>
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_I_ORIGINE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 0)]
		private int private_iOrigine;
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_LETTRAGECOMPTA", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 10)]
		private string private_sLettragecompta = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("SOC_CODE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 10)]
		private string private_sSocCode = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_NOM", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 130)]
		private string private_sNom = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_AD1", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 50)]
		private string private_sAd1 = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_AD2", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 50)]
		private string private_sAd2 = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_AD3", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 50)]
		private string private_sAd3 = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("POSTAL_CODE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 10)]
		private string private_sPostalCode = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_VILLE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 50)]
		private string private_sVille = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_PAYS", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 100)]
		private string private_sPays = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("TVACLI_CODE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 10)]
		private string private_sTvacliCode = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("VENTCLI_CODE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 10)]
		private string private_sVentcliCode = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("DAA_ID", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 0)]
		private long private_idDaa;
		/// <summary>
		/// This column declares the largest width in the class, 16777216, and the sProvisions
		/// setter uses the same number as its cut-off.
		/// </summary>
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_MEMO_PROVISIONS", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 16777216)]
		private string private_sProvisions = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("COL_CODE_MODIF", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 10)]
		private string private_sColCodeModif = "";
		/// <summary>
		/// Date-time columns such as this one are 14 characters wide. Unlike the date-only columns,
		/// their setters only truncate and never validate the content.
		/// </summary>
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_DATEHEURE_MODIF", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 14)]
		private string private_dhDateheureModif = "";
		/// <summary>
		/// This is the only column declared with VALEUR_DEFAUT_CURRENT_TIMESTAMP and the only
		/// DateTime field. Every other column defaults to NULL except CMDE_KEY and CMDE_ETAT, which
		/// give literal defaults.
		/// </summary>
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_TIMESTP_PSYNC", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_CURRENT_TIMESTAMP, true, false, 1000, 0)]
		private DateTime private_timestpPsync;
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_NUMTVA", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 20)]
		private string private_sNumtva = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_B_TRANSFERT_HA", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 0)]
		private bool private_bTransfertHa;
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_B_ENVOI", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 0)]
		private bool private_bEnvoi;
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_NUMCOMPTE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 100)]
		private string private_sNumcompte = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_HASH", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 128)]
		private string private_sHash = "";
		/// <summary>
		/// CMDE_KEY gives the literal "0" as its default instead of VALEUR_DEFAUT_NULL.
		/// </summary>
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_KEY", false, "0", true, false, 1000, 0)]
		private long private_idKey;
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_NUMCOMPTE_COLLECTIF", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 100)]
		private string private_sNumcompteCollectif = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_M_TVA", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 0)]
		private decimal private_rTva;
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_DATE_ENVOI", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 14)]
		private string private_dhDateEnvoi = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_DATE_CHORUS", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 8)]
		private string private_dDateChorus = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_CHORUS_ENGAGEMENT", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 20)]
		private string private_sChorusEngagement = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_I_ETAT_CHORUS", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 0)]
		private int private_iEtatChorus;
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_CHORUS_SERVICE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 100)]
		private string private_sChorusService = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_NOMDOSSIER", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 130)]
		private string private_sNomdossier = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_AD1DOSSIER", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 50)]
		private string private_sAd1dossier = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_AD2DOSSIER", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 50)]
		private string private_sAd2dossier = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_AD3DOSSIER", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 50)]
		private string private_sAd3dossier = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_CPOSTALDOSSIER", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 10)]
		private string private_sCpostaldossier = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_VILLEDOSSIER", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 50)]
		private string private_sVilledossier = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_PAYSDOSSIER", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 100)]
		private string private_sPaysdossier = "";
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("ADR_ID_LIVRAISON", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 0)]
		private long private_idAdrLivraison;
		/// <summary>
		/// CMDE_ETAT declares the literal default "1" in the attribute only; the C# field has no
		/// initializer of its own.
		/// </summary>
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_ETAT", false, "1", true, false, 1000, 0)]
		private int private_iEtat;
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_M_RELIQUAT", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 0)]
		private decimal private_rReliquat;
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_M_PR", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1000, 0)]
		private decimal private_rPr;
		/// <summary>
		/// The fourth numeric argument here is 1321, where every other column in the class passes
		/// 1000. Nothing in this class reads that value.
		/// </summary>
		[BRIDATO.SQL.BRIDATOAttributRubriqueBdd("CMDE_TYPE_VENTE", false, BRIDATO.SQL.BRIDATOAttributRubriqueBdd.ACDSQLConst.VALEUR_DEFAUT_NULL, true, false, 1321, 10)]
		private string private_sTypeVente = "";

		/// <summary>
		/// The constructor does nothing itself. The field initializers have already set every
		/// string field to "", so text properties start empty rather than null.
		/// </summary>
		public BRIDATOEnrCommande() {
		}
		/// <summary>
		/// Overrides the base hook that names the table class paired with this record type.
		/// Returning BRIDATOTableCommande is what ties a COMMANDE row object to that table class.
		/// </summary>
		public override Type getTypeBRIDATOTable() {
			return typeof(BRIDATOTableCommande);
		}
		/// <summary>
		/// Returns the id as decimal text, so a record with idId 1234 prints as "1234" and one with
		/// id 0 prints "0".
		/// </summary>
		public override string ToString() {
			return this.private_idId.ToString();
		}
		/// <summary>
		/// Numeric, boolean and DateTime setters share one shape: compare with the stored value,
		/// and only on a difference store it and call AjouteHistoriqueModification. Assigning an
		/// equal value leaves the field alone and makes no call.
		/// </summary>
		public long idId {
			get { return private_idId; }
			// The string passed to AjouteHistoriqueModification repeats the backing field's name
			// exactly. If a field is renamed, this literal must change with it or the two names
			// stop matching.
			set { if (value != private_idId) { private_idId = value; AjouteHistoriqueModification("private_idId"); } }
		}
		/// <summary>
		/// Text setters run in a fixed order: null becomes "", the result is compared with the
		/// stored text, then it is cut to the column width, stored, and reported to
		/// AjouteHistoriqueModification.
		/// </summary>
		public string sNum {
			get { return private_sNum; }
			set {
				// Because null is turned into "" first, the field never holds null after a set.
				// Assigning null to a property that already holds "" counts as no change.
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sNum) {
					// Length and Substring count UTF-16 code units. A 45-unit number is cut to its
					// first 40, and a 40-unit one is kept whole because the test is strictly
					// greater than 40.
					if (!String.IsNullOrEmpty(value) && value.Length > 40) {value = value.Substring(0, 40);}
					private_sNum = value; 
					// Runs only on the branch where the incoming text differed from the stored
					// text, and only after the field has been updated.
					AjouteHistoriqueModification("private_sNum");
				}
			}
		}
		/// <summary>
		/// idNum is set on its own; no setter in this class derives it from sNum or sNum from it.
		/// </summary>
		public long idNum {
			get { return private_idNum; }
			set { if (value != private_idNum) { private_idNum = value; AjouteHistoriqueModification("private_idNum"); } }
		}
		/// <summary>
		/// idAdr holds ADR_ID and idAdrLivraison holds ADR_ID_LIVRAISON. Both are plain longs, and
		/// this class does not check that either id exists.
		/// </summary>
		public long idAdr {
			get { return private_idAdr; }
			set { if (value != private_idAdr) { private_idAdr = value; AjouteHistoriqueModification("private_idAdr"); } }
		}
		/// <summary>
		/// Callers pass and receive the date as AAAAMMJJ text, not as a DateTime, and the getter
		/// returns the stored string exactly.
		/// </summary>
		public string dDate {
			get { return private_dDate; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_dDate) {
					// The empty string skips validation, so clearing a date is always allowed. Any
					// other value must pass BRIDATODate.DateValide in the AAAAMMJJ format, eight
					// characters as the column width of 8 shows, or the setter throws.
					if (!String.IsNullOrEmpty(value) && !BRIDATODate.DateValide(value, BRIDATODate.Format.AAAAMMJJ)) {
						// The throw comes before the assignment, so after an invalid date the
						// field keeps its old value and AjouteHistoriqueModification is not
						// called.
						throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Date) ");
					}
					private_dDate = value; 
					AjouteHistoriqueModification("private_dDate");
				}
			}
		}
		/// <summary>
		/// sRef is cut to 50 characters. No trimming or case change is applied, so "ref" and "REF"
		/// count as different values and each one triggers a change.
		/// </summary>
		public string sRef {
			get { return private_sRef; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sRef) {
					if (!String.IsNullOrEmpty(value) && value.Length > 50) {value = value.Substring(0, 50);}
					private_sRef = value; 
					AjouteHistoriqueModification("private_sRef");
				}
			}
		}
		/// <summary>
		/// The property named s wraps CMDE_MEMO. The only limit applied is the 65536-character cut,
		/// so line breaks and any other content pass through unchanged.
		/// </summary>
		public string s {
			get { return private_s; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_s) {
					// Worked case: a 70000-character memo keeps its first 65536 characters and
					// silently drops the remaining 4464.
					if (!String.IsNullOrEmpty(value) && value.Length > 65536) {value = value.Substring(0, 65536);}
					private_s = value; 
					AjouteHistoriqueModification("private_s");
				}
			}
		}
		/// <summary>
		/// sExoCode and sRegCode are short codes cut to 10 characters. Leading and trailing spaces
		/// are kept as part of the value.
		/// </summary>
		public string sExoCode {
			get { return private_sExoCode; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sExoCode) {
					if (!String.IsNullOrEmpty(value) && value.Length > 10) {value = value.Substring(0, 10);}
					private_sExoCode = value; 
					AjouteHistoriqueModification("private_sExoCode");
				}
			}
		}
		public string sRegCode {
			get { return private_sRegCode; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sRegCode) {
					if (!String.IsNullOrEmpty(value) && value.Length > 10) {value = value.Substring(0, 10);}
					private_sRegCode = value; 
					AjouteHistoriqueModification("private_sRegCode");
				}
			}
		}
		public string dDateEch {
			get { return private_dDateEch; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_dDateEch) {
					// Same rule as the order date: empty clears the due date, anything else must
					// be a valid AAAAMMJJ date or the record is left untouched and BRIDATODate
					// throws.
					if (!String.IsNullOrEmpty(value) && !BRIDATODate.DateValide(value, BRIDATODate.Format.AAAAMMJJ)) {
						// All three date setters throw the same exception type and differ only in
						// the message text, so the message is what tells the failing field apart.
						throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Echéance de règlement) ");
					}
					private_dDateEch = value; 
					AjouteHistoriqueModification("private_dDateEch");
				}
			}
		}
		/// <summary>
		/// Decimal equality ignores scale, so setting 10.00 when 10.0 is stored compares equal, and
		/// nothing is stored or reported.
		/// </summary>
		public decimal rAcompte {
			get { return private_rAcompte; }
			set { if (value != private_rAcompte) { private_rAcompte = value; AjouteHistoriqueModification("private_rAcompte"); } }
		}
		/// <summary>
		/// rHt, rTtc and rTva are set independently, and nothing in this class recomputes one from
		/// the others or checks that they agree.
		/// </summary>
		public decimal rHt {
			get { return private_rHt; }
			set { if (value != private_rHt) { private_rHt = value; AjouteHistoriqueModification("private_rHt"); } }
		}
		public decimal rTtc {
			get { return private_rTtc; }
			set { if (value != private_rTtc) { private_rTtc = value; AjouteHistoriqueModification("private_rTtc"); } }
		}
		/// <summary>
		/// Boolean setters react only to a real flip; setting true on a record that is already true
		/// does nothing.
		/// </summary>
		public bool bRegle {
			get { return private_bRegle; }
			set { if (value != private_bRegle) { private_bRegle = value; AjouteHistoriqueModification("private_bRegle"); } }
		}
		public bool bEdite {
			get { return private_bEdite; }
			set { if (value != private_bEdite) { private_bEdite = value; AjouteHistoriqueModification("private_bEdite"); } }
		}
		/// <summary>
		/// bTransfere, bLettragetransfere and bTransfertHa are three separate columns, and setting
		/// one leaves the others unchanged.
		/// </summary>
		public bool bTransfere {
			get { return private_bTransfere; }
			set { if (value != private_bTransfere) { private_bTransfere = value; AjouteHistoriqueModification("private_bTransfere"); } }
		}

		public bool bLettragetransfere {
			get { return private_bLettragetransfere; }
			set { if (value != private_bLettragetransfere) { private_bLettragetransfere = value; AjouteHistoriqueModification("private_bLettragetransfere"); } }
		}

		/// <summary>
		/// sLettragecompta is cut to 10 characters like the other code columns.
		/// </summary>
		public string sLettragecompta {
			get { return private_sLettragecompta; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sLettragecompta) {
					if (!String.IsNullOrEmpty(value) && value.Length > 10) {value = value.Substring(0, 10);}
					private_sLettragecompta = value; 
					AjouteHistoriqueModification("private_sLettragecompta");
				}
			}
		}
		/// <summary>
		/// sSocCode is stored as given, cut to 10 characters, with no lookup against any list of
		/// codes.
		/// </summary>
		public string sSocCode {
			get { return private_sSocCode; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sSocCode) {
					if (!String.IsNullOrEmpty(value) && value.Length > 10) {value = value.Substring(0, 10);}
					private_sSocCode = value; 
					AjouteHistoriqueModification("private_sSocCode");
				}
			}
		}
		/// <summary>
		/// sNom is cut to 130 characters, the widest of the address-block columns.
		/// </summary>
		public string sNom {
			get { return private_sNom; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sNom) {
					if (!String.IsNullOrEmpty(value) && value.Length > 130) {value = value.Substring(0, 130);}
					private_sNom = value; 
					AjouteHistoriqueModification("private_sNom");
				}
			}
		}
		/// <summary>
		/// The three address lines are stored separately with 50 characters each, and no setter
		/// moves text that overflows one line into the next.
		/// </summary>
		public string sAd1 {
			get { return private_sAd1; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sAd1) {
					if (!String.IsNullOrEmpty(value) && value.Length > 50) {value = value.Substring(0, 50);}
					private_sAd1 = value; 
					AjouteHistoriqueModification("private_sAd1");
				}
			}
		}
		public string sAd2 {
			get { return private_sAd2; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sAd2) {
					if (!String.IsNullOrEmpty(value) && value.Length > 50) {value = value.Substring(0, 50);}
					private_sAd2 = value; 
					AjouteHistoriqueModification("private_sAd2");
				}
			}
		}
		public string sAd3 {
			get { return private_sAd3; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sAd3) {
					if (!String.IsNullOrEmpty(value) && value.Length > 50) {value = value.Substring(0, 50);}
					private_sAd3 = value; 
					AjouteHistoriqueModification("private_sAd3");
				}
			}
		}
		/// <summary>
		/// The postal code is held as text, so leading zeros are kept as entered, and it is cut at
		/// 10 characters.
		/// </summary>
		public string sPostalCode {
			get { return private_sPostalCode; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sPostalCode) {
					if (!String.IsNullOrEmpty(value) && value.Length > 10) {value = value.Substring(0, 10);}
					private_sPostalCode = value; 
					AjouteHistoriqueModification("private_sPostalCode");
				}
			}
		}
		public string sVille {
			get { return private_sVille; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sVille) {
					if (!String.IsNullOrEmpty(value) && value.Length > 50) {value = value.Substring(0, 50);}
					private_sVille = value; 
					AjouteHistoriqueModification("private_sVille");
				}
			}
		}
		/// <summary>
		/// sPays is cut to 100 characters.
		/// </summary>
		public string sPays {
			get { return private_sPays; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sPays) {
					if (!String.IsNullOrEmpty(value) && value.Length > 100) {value = value.Substring(0, 100);}
					private_sPays = value; 
					AjouteHistoriqueModification("private_sPays");
				}
			}
		}
		public bool bVise {
			get { return private_bVise; }
			set { if (value != private_bVise) { private_bVise = value; AjouteHistoriqueModification("private_bVise"); } }
		}
		/// <summary>
		/// Any int is accepted, including negative values.
		/// </summary>
		public int iOrigine {
			get { return private_iOrigine; }
			set { if (value != private_iOrigine) { private_iOrigine = value; AjouteHistoriqueModification("private_iOrigine"); } }
		}
		/// <summary>
		/// sTvacliCode and sVentcliCode are independent 10-character codes.
		/// </summary>
		public string sTvacliCode {
			get { return private_sTvacliCode; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sTvacliCode) {
					if (!String.IsNullOrEmpty(value) && value.Length > 10) {value = value.Substring(0, 10);}
					private_sTvacliCode = value; 
					AjouteHistoriqueModification("private_sTvacliCode");
				}
			}
		}
		public string sVentcliCode {
			get { return private_sVentcliCode; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sVentcliCode) {
					if (!String.IsNullOrEmpty(value) && value.Length > 10) {value = value.Substring(0, 10);}
					private_sVentcliCode = value; 
					AjouteHistoriqueModification("private_sVentcliCode");
				}
			}
		}
		/// <summary>
		/// idDaa is a plain long with no check that it refers to anything.
		/// </summary>
		public long idDaa {
			get { return private_idDaa; }
			set { if (value != private_idDaa) { private_idDaa = value; AjouteHistoriqueModification("private_idDaa"); } }
		}
		/// <summary>
		/// Uses the same setter pattern with the 16777216 limit, so only an extremely long value is
		/// cut.
		/// </summary>
		public string sProvisions {
			get { return private_sProvisions; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sProvisions) {
					if (!String.IsNullOrEmpty(value) && value.Length > 16777216) {value = value.Substring(0, 16777216);}
					private_sProvisions = value; 
					AjouteHistoriqueModification("private_sProvisions");
				}
			}
		}
		/// <summary>
		/// Neither sColCodeModif nor dhDateheureModif is filled in automatically; changing another
		/// property here does not update them.
		/// </summary>
		public string sColCodeModif {
			get { return private_sColCodeModif; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sColCodeModif) {
					if (!String.IsNullOrEmpty(value) && value.Length > 10) {value = value.Substring(0, 10);}
					private_sColCodeModif = value; 
					AjouteHistoriqueModification("private_sColCodeModif");
				}
			}
		}
		/// <summary>
		/// The value is only cut to 14 characters, never validated, so a 16-character timestamp
		/// keeps just its first 14.
		/// </summary>
		public string dhDateheureModif {
			get { return private_dhDateheureModif; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_dhDateheureModif) {
					if (!String.IsNullOrEmpty(value) && value.Length > 14) {value = value.Substring(0, 14);}
					private_dhDateheureModif = value; 
					AjouteHistoriqueModification("private_dhDateheureModif");
				}
			}
		}
		/// <summary>
		/// DateTime equality compares Ticks only and ignores Kind. A value with the same ticks but
		/// a different Kind counts as unchanged, and the stored Kind is kept.
		/// </summary>
		public DateTime timestpPsync {
			get { return private_timestpPsync; }
			set { if (value != private_timestpPsync) { private_timestpPsync = value; AjouteHistoriqueModification("private_timestpPsync"); } }
		}
		/// <summary>
		/// sNumtva is cut to 20 characters with no format check.
		/// </summary>
		public string sNumtva {
			get { return private_sNumtva; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sNumtva) {
					if (!String.IsNullOrEmpty(value) && value.Length > 20) {value = value.Substring(0, 20);}
					private_sNumtva = value; 
					AjouteHistoriqueModification("private_sNumtva");
				}
			}
		}
		public bool bTransfertHa {
			get { return private_bTransfertHa; }
			set { if (value != private_bTransfertHa) { private_bTransfertHa = value; AjouteHistoriqueModification("private_bTransfertHa"); } }
		}
		/// <summary>
		/// bEnvoi and dhDateEnvoi are set independently; setting the flag does not stamp the
		/// date-time.
		/// </summary>
		public bool bEnvoi {
			get { return private_bEnvoi; }
			set { if (value != private_bEnvoi) { private_bEnvoi = value; AjouteHistoriqueModification("private_bEnvoi"); } }
		}
		public string sNumcompte {
			get { return private_sNumcompte; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sNumcompte) {
					if (!String.IsNullOrEmpty(value) && value.Length > 100) {value = value.Substring(0, 100);}
					private_sNumcompte = value; 
					AjouteHistoriqueModification("private_sNumcompte");
				}
			}
		}
		/// <summary>
		/// A hash longer than 128 characters keeps only its first 128.
		/// </summary>
		public string sHash {
			get { return private_sHash; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sHash) {
					if (!String.IsNullOrEmpty(value) && value.Length > 128) {value = value.Substring(0, 128);}
					private_sHash = value; 
					AjouteHistoriqueModification("private_sHash");
				}
			}
		}
		/// <summary>
		/// The attribute's literal default is "0", while the setter itself accepts any long.
		/// </summary>
		public long idKey {
			get { return private_idKey; }
			set { if (value != private_idKey) { private_idKey = value; AjouteHistoriqueModification("private_idKey"); } }
		}
		public string sNumcompteCollectif {
			get { return private_sNumcompteCollectif; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sNumcompteCollectif) {
					if (!String.IsNullOrEmpty(value) && value.Length > 100) {value = value.Substring(0, 100);}
					private_sNumcompteCollectif = value; 
					AjouteHistoriqueModification("private_sNumcompteCollectif");
				}
			}
		}
		public decimal rTva {
			get { return private_rTva; }
			set { if (value != private_rTva) { private_rTva = value; AjouteHistoriqueModification("private_rTva"); } }
		}
		/// <summary>
		/// Like dhDateheureModif, this is cut at 14 characters without validation.
		/// </summary>
		public string dhDateEnvoi {
			get { return private_dhDateEnvoi; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_dhDateEnvoi) {
					if (!String.IsNullOrEmpty(value) && value.Length > 14) {value = value.Substring(0, 14);}
					private_dhDateEnvoi = value; 
					AjouteHistoriqueModification("private_dhDateEnvoi");
				}
			}
		}
		/// <summary>
		/// This is the third validated date and follows the same rule as dDate and dDateEch: ""
		/// clears it, and anything else must pass the AAAAMMJJ check.
		/// </summary>
		public string dDateChorus {
			get { return private_dDateChorus; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_dDateChorus) {
					if (!String.IsNullOrEmpty(value) && !BRIDATODate.DateValide(value, BRIDATODate.Format.AAAAMMJJ)) {
						// The throw happens before the assignment, so an invalid value leaves the
						// stored date and the change tracking untouched.
						throw new BRIDATOEnrExceptionDateInvalide("Date invalide (date de l'envoi à Chorus Pro) ");
					}
					private_dDateChorus = value; 
					AjouteHistoriqueModification("private_dDateChorus");
				}
			}
		}
		/// <summary>
		/// sChorusEngagement is cut to 20 characters.
		/// </summary>
		public string sChorusEngagement {
			get { return private_sChorusEngagement; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sChorusEngagement) {
					if (!String.IsNullOrEmpty(value) && value.Length > 20) {value = value.Substring(0, 20);}
					private_sChorusEngagement = value; 
					AjouteHistoriqueModification("private_sChorusEngagement");
				}
			}
		}
		/// <summary>
		/// iEtatChorus is a plain int with no range check.
		/// </summary>
		public int iEtatChorus {
			get { return private_iEtatChorus; }
			set { if (value != private_iEtatChorus) { private_iEtatChorus = value; AjouteHistoriqueModification("private_iEtatChorus"); } }
		}
		/// <summary>
		/// sChorusService is cut to 100 characters.
		/// </summary>
		public string sChorusService {
			get { return private_sChorusService; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sChorusService) {
					if (!String.IsNullOrEmpty(value) && value.Length > 100) {value = value.Substring(0, 100);}
					private_sChorusService = value; 
					AjouteHistoriqueModification("private_sChorusService");
				}
			}
		}
		/// <summary>
		/// The *dossier fields mirror the main address fields with the same widths (130, 50, 50,
		/// 50, 10, 50, 100), and no setter copies values between the two sets.
		/// </summary>
		public string sNomdossier {
			get { return private_sNomdossier; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sNomdossier) {
					if (!String.IsNullOrEmpty(value) && value.Length > 130) {value = value.Substring(0, 130);}
					private_sNomdossier = value; 
					AjouteHistoriqueModification("private_sNomdossier");
				}
			}
		}
		public string sAd1dossier {
			get { return private_sAd1dossier; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sAd1dossier) {
					if (!String.IsNullOrEmpty(value) && value.Length > 50) {value = value.Substring(0, 50);}
					private_sAd1dossier = value; 
					AjouteHistoriqueModification("private_sAd1dossier");
				}
			}
		}
		public string sAd2dossier {
			get { return private_sAd2dossier; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sAd2dossier) {
					if (!String.IsNullOrEmpty(value) && value.Length > 50) {value = value.Substring(0, 50);}
					private_sAd2dossier = value; 
					AjouteHistoriqueModification("private_sAd2dossier");
				}
			}
		}
		public string sAd3dossier {
			get { return private_sAd3dossier; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sAd3dossier) {
					if (!String.IsNullOrEmpty(value) && value.Length > 50) {value = value.Substring(0, 50);}
					private_sAd3dossier = value; 
					AjouteHistoriqueModification("private_sAd3dossier");
				}
			}
		}
		/// <summary>
		/// The *dossier postal code is also text cut at 10 characters, so leading zeros are kept.
		/// </summary>
		public string sCpostaldossier {
			get { return private_sCpostaldossier; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sCpostaldossier) {
					if (!String.IsNullOrEmpty(value) && value.Length > 10) {value = value.Substring(0, 10);}
					private_sCpostaldossier = value; 
					AjouteHistoriqueModification("private_sCpostaldossier");
				}
			}
		}
		public string sVilledossier {
			get { return private_sVilledossier; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sVilledossier) {
					if (!String.IsNullOrEmpty(value) && value.Length > 50) {value = value.Substring(0, 50);}
					private_sVilledossier = value; 
					AjouteHistoriqueModification("private_sVilledossier");
				}
			}
		}
		public string sPaysdossier {
			get { return private_sPaysdossier; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sPaysdossier) {
					if (!String.IsNullOrEmpty(value) && value.Length > 100) {value = value.Substring(0, 100);}
					private_sPaysdossier = value; 
					AjouteHistoriqueModification("private_sPaysdossier");
				}
			}
		}
		public long idAdrLivraison {
			get { return private_idAdrLivraison; }
			set { if (value != private_idAdrLivraison) { private_idAdrLivraison = value; AjouteHistoriqueModification("private_idAdrLivraison"); } }
		}
		/// <summary>
		/// The attribute declares "1" as CMDE_ETAT's default, while this setter accepts any int
		/// with the usual change check.
		/// </summary>
		public int iEtat {
			get { return private_iEtat; }
			set { if (value != private_iEtat) { private_iEtat = value; AjouteHistoriqueModification("private_iEtat"); } }
		}
		/// <summary>
		/// rReliquat and rPr follow the same decimal rule as the other amounts: a change only of
		/// scale is not treated as a change.
		/// </summary>
		public decimal rReliquat {
			get { return private_rReliquat; }
			set { if (value != private_rReliquat) { private_rReliquat = value; AjouteHistoriqueModification("private_rReliquat"); } }
		}
		public decimal rPr {
			get { return private_rPr; }
			set { if (value != private_rPr) { private_rPr = value; AjouteHistoriqueModification("private_rPr"); } }
		}
		/// <summary>
		/// sTypeVente, the last column, is cut to 10 characters like the other codes.
		/// </summary>
		public string sTypeVente {
			get { return private_sTypeVente; }
			set {
				if (String.IsNullOrEmpty(value)){ value = ""; }
				if (value != private_sTypeVente) {
					if (!String.IsNullOrEmpty(value) && value.Length > 10) {value = value.Substring(0, 10);}
					private_sTypeVente = value; 
					AjouteHistoriqueModification("private_sTypeVente");
				}
			}
		}
	}
}
