/*
 * Maps one row of the PRESTATION table onto typed private fields, each tagged with the column it
 * stores, and exposes every field through a property. String setters turn null into an empty
 * string and cut text to a fixed length. Every setter, whatever its type, stores a value only when
 * it differs from the current one, then passes the changed field's name to
 * AjouteHistoriqueModification, inherited from BRIDATOEnr. getTypeBRIDATOTable pairs this row type
 * with BRIDATOTablePrestation, and ToString shows the code.
 */
using System;
using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Binds the class to the PRESTATION table name; the column names in the field attributes below
	/// belong to that table.
	/// </summary>
	[BRIDATOAttributTableBdd("PRESTATION")]
	public class BRIDATOEnrPrestation : BRIDATOEnr
	{
		#region Déclaration des clés externes

		/// <summary>
		/// Links PRESTATION.FAM1_CODE to FAM_PREST1.FAM1_CODE; the field holds the related row
		/// object, not the code string.
		/// </summary>
		[BRIDATOAttributCleExterneBdd("fam_prest1s", "PRESTATION.FAM1_CODE", "FAM_PREST1.FAM1_CODE")]
		private BRIDATOEnrFam_prest1 private_oFam_prest1;
		/// <summary>
		/// Same kind of link as above, from PRESTATION.FAM2_CODE to FAM_PREST2.FAM2_CODE.
		/// </summary>
		[BRIDATOAttributCleExterneBdd("fam_prest2s", "PRESTATION.FAM2_CODE", "FAM_PREST2.FAM2_CODE")]
		private BRIDATOEnrFam_prest2 private_oFam_prest2;

		#endregion

		#region Déclaration des rubriques

		/// <summary>
		/// On each string column, the last attribute argument equals the length its setter
		/// truncates to, here 10; change both together when a column's size changes. String fields
		/// start as "" and their setters never store null.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("PREST_CODE", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,1,10)]
		private string private_sCode = "";
		[BRIDATOAttributRubriqueBdd("PREST_LIBELLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,1,50)]
		private string private_sLibelle = "";
		/// <summary>
		/// Memo columns carry a limit of 65536, so their setters cut only text longer than 65536
		/// characters.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("PREST_MEMO_LIBELLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,450,65536)]
		private string private_sLibelleLong = "";
		[BRIDATOAttributRubriqueBdd("PREST_MEMO_DESC", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,120,65536)]
		private string private_sDesc = "";
		/// <summary>
		/// Numeric and flag columns carry 0 as last argument, and their setters apply no range
		/// check.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("PREST_I_UNITE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,1,0)]
		private int private_iUnite= 0;
		[BRIDATOAttributRubriqueBdd("TVAPREST_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,1,10)]
		private string private_sTvaprestCode = "";
		[BRIDATOAttributRubriqueBdd("VENTPREST_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,1,10)]
		private string private_sVentprestCode = "";
		/// <summary>
		/// A limit of 1 keeps only the first character, so "XY" is stored as "X".
		/// </summary>
		[BRIDATOAttributRubriqueBdd("PREST_COLLABREF", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,1,1)]
		private string private_sCollabref = "";
		[BRIDATOAttributRubriqueBdd("PREST_MEMO_PRVCALCULLIBELLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,1,65536)]
		private string private_sPrvcalcullibelle = "";
		[BRIDATOAttributRubriqueBdd("PREST_MEMO_PARAMCALCULLIBELLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,1,65536)]
		private string private_sParamcalcullibelle = "";
		/// <summary>
		/// Here the third attribute argument is the text "false" instead of ACDSQLConst.zero; the
		/// C# initializer still gives false.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("PREST_B_CHANCELLERIE", false,  "false", true,false,8,0)]
		private bool private_bChancellerie= false;
		[BRIDATOAttributRubriqueBdd("QUALIF_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,8,10)]
		private string private_sQualifCode = "";
		[BRIDATOAttributRubriqueBdd("PREST_B_CLASSBUDGET", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,32,0)]
		private bool private_bClassbudget= false;
		[BRIDATOAttributRubriqueBdd("PREST_B_CLASSCHARGE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,32,0)]
		private bool private_bClasscharge= false;
		[BRIDATOAttributRubriqueBdd("PREST_B_CLASSDEBOURS", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,32,0)]
		private bool private_bClassdebours= false;
		[BRIDATOAttributRubriqueBdd("PREST_B_CLASSFACT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,32,0)]
		private bool private_bClassfact= false;
		[BRIDATOAttributRubriqueBdd("PREST_B_CLASSMISSION", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,32,0)]
		private bool private_bClassmission= false;
		[BRIDATOAttributRubriqueBdd("PREST_B_CLASSOBLIGATION", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,32,0)]
		private bool private_bClassobligation= false;
		[BRIDATOAttributRubriqueBdd("PREST_B_CLASSTEMPS", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,32,0)]
		private bool private_bClasstemps= false;
		[BRIDATOAttributRubriqueBdd("PREST_B_CLASSSTRAITANCE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,32,0)]
		private bool private_bClassstraitance= false;
		[BRIDATOAttributRubriqueBdd("PREST_B_CLASSFRAIS", false, "false", true,false,32,0)]
		private bool private_bClassfrais= false;
		[BRIDATOAttributRubriqueBdd("PREST_B_CLASSNONAFFECTABLE", false, "true", true,false,32,0)]
		private bool private_bClassnonaffectable= false;
		[BRIDATOAttributRubriqueBdd("PREST_B_CLASSAFFECTABLE", false, "true", true,false,32,0)]
		private bool private_bClassaffectable= false;
		[BRIDATOAttributRubriqueBdd("PREST_B_CLASSFRAISKM", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,32,0)]
		private bool private_bClassfraiskm= false;
		[BRIDATOAttributRubriqueBdd("PREST_CODE_FACTURE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,8,10)]
		private string private_sCodeFacture = "";
		/// <summary>
		/// This quantity is decimal, while rDef below is double; this changes how their setters
		/// decide that a value differs.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("PREST_M_QTE_DEF", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,8,0)]
		private decimal private_rQteDef= 0;
		[BRIDATOAttributRubriqueBdd("PREST_DUREE_DEF", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,8,0)]
		private double private_rDef= 0;
		[BRIDATOAttributRubriqueBdd("PREST_HONO_I_DEF", false, "1", true,false,26,0)]
		private int private_iHonoDef= 0;
		[BRIDATOAttributRubriqueBdd("TACHE_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,6,10)]
		private string private_sTache = "";
		[BRIDATOAttributRubriqueBdd("CATEG_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,6,10)]
		private string private_sCateg = "";
		[BRIDATOAttributRubriqueBdd("PREST_M_FRAIS_TAUX_TVA", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,32,0)]
		private decimal private_rFraisTauxTva= 0;
		/// <summary>
		/// These account-style text columns allow 100 characters, ten times the code columns.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("PREST_CPT_FRAIS_TVA", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,32,100)]
		private string private_sCptFraisTva = "";
		[BRIDATOAttributRubriqueBdd("PREST_CPT_FRAIS_VENTIL", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,32,100)]
		private string private_sCptFraisVentil = "";
		[BRIDATOAttributRubriqueBdd("PREST_RUB_PAIE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,32,100)]
		private string private_sRubPaie = "";
		[BRIDATOAttributRubriqueBdd("PREST_MEMO_AIDE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,180,65536)]
		private string private_sAide = "";
		[BRIDATOAttributRubriqueBdd("PREST_TEXTE1", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,221,100)]
		private string private_sTexte1 = "";
		/// <summary>
		/// This is the only nullable field and the only attribute whose fifth argument is true;
		/// null here means no value has been set.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("PREST_I_TYPE_UNITE_TPS", false, "4", true,true,270,0)]
		private int? private_iTypeUniteTps= null;
		[BRIDATOAttributRubriqueBdd("PREST_TYPE_VENTE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.zero, true,false,1309,10)]
		private string private_sTypeVente = "";

		#endregion

		#region Fonctions sur une instance

		/// <summary>
		/// Leaves every field at its initializer value: empty strings, zero, false and null
		/// references.
		/// </summary>
		public BRIDATOEnrPrestation()
		{
		}

		/// <summary>
		/// Lets base-class code find the table class that handles this row type, the counterpart of
		/// getTypeEnregistrement on the table side, as BRIDATOTableProfilacc_arbo shows.
		/// </summary>
		public override Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTablePrestation);
		}

		/// <summary>
		/// Returns the code itself, which the setter never leaves null.
		/// </summary>
		public override string ToString()
		{
			return private_sCode.ToString();
		}

		#endregion
		#region Getter/setter

		/// <summary>
		/// The string properties below all follow these steps: normalise null, compare, truncate,
		/// store, record.
		/// </summary>
		public string sCode
		{
			get
			{
				return private_sCode;
			}
			set
			{
				// Null and empty both become "", so assigning null to an empty code records
				// nothing.
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}
				// The comparison runs before truncation: assigning "ABCDEFGHIJKL" while
				// "ABCDEFGHIJ" is stored passes this test, stores the same ten characters and
				// still records a change.
				if (value != private_sCode)
				{
					// Cuts to 10 characters: "PRESTATION01", 12 characters long, becomes
					// "PRESTATION".
					if (!string.IsNullOrEmpty(value) && value.Length > 10)
					{
						value = value.Substring(0, 10);
					}
					private_sCode = value;
					// Records the private field's name, not the property's; nameof keeps the
					// recorded name in step if the field is renamed.
					AjouteHistoriqueModification(nameof(private_sCode));
				}
			}
		}
		/// <summary>
		/// Same rules as sCode with a 50-character limit; a 60-character label keeps its first 50.
		/// </summary>
		public string sLibelle
		{
			get
			{
				return private_sLibelle;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}
				if (value != private_sLibelle)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 50)
					{
						value = value.Substring(0, 50);
					}
					private_sLibelle = value;
					AjouteHistoriqueModification(nameof(private_sLibelle));
				}
			}
		}
		/// <summary>
		/// Memo text: only strings over 65536 characters are cut, so a 70000-character text loses
		/// its last 4464.
		/// </summary>
		public string sLibelleLong
		{
			get
			{
				return private_sLibelleLong;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}
				if (value != private_sLibelleLong)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 65536)
					{
						value = value.Substring(0, 65536);
					}
					private_sLibelleLong = value;
					AjouteHistoriqueModification(nameof(private_sLibelleLong));
				}
			}
		}
		/// <summary>
		/// Follows the same 65536-character memo rule as sLibelleLong.
		/// </summary>
		public string sDesc
		{
			get
			{
				return private_sDesc;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}
				if (value != private_sDesc)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 65536)
					{
						value = value.Substring(0, 65536);
					}
					private_sDesc = value;
					AjouteHistoriqueModification(nameof(private_sDesc));
				}
			}
		}
		/// <summary>
		/// Reference properties skip normalisation, so null is accepted and, when a row was set
		/// before, recorded as a change.
		/// </summary>
		public BRIDATOEnrFam_prest1 oFam_prest1
		{
			get
			{
				return private_oFam_prest1;
			}
			set
			{
				if (value != private_oFam_prest1)
				{
					private_oFam_prest1 = value;
					AjouteHistoriqueModification(nameof(private_oFam_prest1));
				}
			}
		}
		/// <summary>
		/// Works like oFam_prest1, for the second family link.
		/// </summary>
		public BRIDATOEnrFam_prest2 oFam_prest2
		{
			get
			{
				return private_oFam_prest2;
			}
			set
			{
				if (value != private_oFam_prest2)
				{
					private_oFam_prest2 = value;
					AjouteHistoriqueModification(nameof(private_oFam_prest2));
				}
			}
		}
		/// <summary>
		/// Any int is accepted; only a value different from the stored one is recorded.
		/// </summary>
		public int iUnite
		{
			get
			{
				return private_iUnite;
			}
			set
			{
				if (value != private_iUnite)
				{
					private_iUnite = value;
					AjouteHistoriqueModification(nameof(private_iUnite));
				}
			}
		}
		/// <summary>
		/// Code column truncated to 10 characters, like sCode.
		/// </summary>
		public string sTvaprestCode
		{
			get
			{
				return private_sTvaprestCode;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}
				if (value != private_sTvaprestCode)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 10)
					{
						value = value.Substring(0, 10);
					}
					private_sTvaprestCode = value;
					AjouteHistoriqueModification(nameof(private_sTvaprestCode));
				}
			}
		}
		/// <summary>
		/// Also a 10-character code; longer input keeps its first 10 characters.
		/// </summary>
		public string sVentprestCode
		{
			get
			{
				return private_sVentprestCode;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}
				if (value != private_sVentprestCode)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 10)
					{
						value = value.Substring(0, 10);
					}
					private_sVentprestCode = value;
					AjouteHistoriqueModification(nameof(private_sVentprestCode));
				}
			}
		}
		/// <summary>
		/// One-character column: "AB" becomes "A", and "A" then counts as unchanged when "A" is
		/// already stored.
		/// </summary>
		public string sCollabref
		{
			get
			{
				return private_sCollabref;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}
				if (value != private_sCollabref)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 1)
					{
						value = value.Substring(0, 1);
					}
					private_sCollabref = value;
					AjouteHistoriqueModification(nameof(private_sCollabref));
				}
			}
		}
		/// <summary>
		/// Memo text with the 65536-character cut.
		/// </summary>
		public string sPrvcalcullibelle
		{
			get
			{
				return private_sPrvcalcullibelle;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}
				if (value != private_sPrvcalcullibelle)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 65536)
					{
						value = value.Substring(0, 65536);
					}
					private_sPrvcalcullibelle = value;
					AjouteHistoriqueModification(nameof(private_sPrvcalcullibelle));
				}
			}
		}
		/// <summary>
		/// Memo text with the 65536-character cut, like sPrvcalcullibelle.
		/// </summary>
		public string sParamcalcullibelle
		{
			get
			{
				return private_sParamcalcullibelle;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}
				if (value != private_sParamcalcullibelle)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 65536)
					{
						value = value.Substring(0, 65536);
					}
					private_sParamcalcullibelle = value;
					AjouteHistoriqueModification(nameof(private_sParamcalcullibelle));
				}
			}
		}
		/// <summary>
		/// Flag setters record only when the value flips, so setting true twice records one change.
		/// </summary>
		public bool bChancellerie
		{
			get
			{
				return private_bChancellerie;
			}
			set
			{
				if (value != private_bChancellerie)
				{
					private_bChancellerie = value;
					AjouteHistoriqueModification(nameof(private_bChancellerie));
				}
			}
		}
		/// <summary>
		/// 10-character code; the attribute's last argument is also 10.
		/// </summary>
		public string sQualifCode
		{
			get
			{
				return private_sQualifCode;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}
				if (value != private_sQualifCode)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 10)
					{
						value = value.Substring(0, 10);
					}
					private_sQualifCode = value;
					AjouteHistoriqueModification(nameof(private_sQualifCode));
				}
			}
		}
		/// <summary>
		/// The class flags from here to bClassfraiskm are independent: no setter changes or checks
		/// any other flag.
		/// </summary>
		public bool bClassbudget
		{
			get
			{
				return private_bClassbudget;
			}
			set
			{
				if (value != private_bClassbudget)
				{
					private_bClassbudget = value;
					AjouteHistoriqueModification(nameof(private_bClassbudget));
				}
			}
		}
		public bool bClasscharge
		{
			get
			{
				return private_bClasscharge;
			}
			set
			{
				if (value != private_bClasscharge)
				{
					private_bClasscharge = value;
					AjouteHistoriqueModification(nameof(private_bClasscharge));
				}
			}
		}
		public bool bClassdebours
		{
			get
			{
				return private_bClassdebours;
			}
			set
			{
				if (value != private_bClassdebours)
				{
					private_bClassdebours = value;
					AjouteHistoriqueModification(nameof(private_bClassdebours));
				}
			}
		}
		public bool bClassfact
		{
			get
			{
				return private_bClassfact;
			}
			set
			{
				if (value != private_bClassfact)
				{
					private_bClassfact = value;
					AjouteHistoriqueModification(nameof(private_bClassfact));
				}
			}
		}
		public bool bClassmission
		{
			get
			{
				return private_bClassmission;
			}
			set
			{
				if (value != private_bClassmission)
				{
					private_bClassmission = value;
					AjouteHistoriqueModification(nameof(private_bClassmission));
				}
			}
		}
		public bool bClassobligation
		{
			get
			{
				return private_bClassobligation;
			}
			set
			{
				if (value != private_bClassobligation)
				{
					private_bClassobligation = value;
					AjouteHistoriqueModification(nameof(private_bClassobligation));
				}
			}
		}
		public bool bClasstemps
		{
			get
			{
				return private_bClasstemps;
			}
			set
			{
				if (value != private_bClasstemps)
				{
					private_bClasstemps = value;
					AjouteHistoriqueModification(nameof(private_bClasstemps));
				}
			}
		}
		public bool bClassstraitance
		{
			get
			{
				return private_bClassstraitance;
			}
			set
			{
				if (value != private_bClassstraitance)
				{
					private_bClassstraitance = value;
					AjouteHistoriqueModification(nameof(private_bClassstraitance));
				}
			}
		}
		public bool bClassfrais
		{
			get
			{
				return private_bClassfrais;
			}
			set
			{
				if (value != private_bClassfrais)
				{
					private_bClassfrais = value;
					AjouteHistoriqueModification(nameof(private_bClassfrais));
				}
			}
		}
		/// <summary>
		/// The class sets nothing between this flag and bClassaffectable, so both may be true or
		/// both false at the same time.
		/// </summary>
		public bool bClassnonaffectable
		{
			get
			{
				return private_bClassnonaffectable;
			}
			set
			{
				if (value != private_bClassnonaffectable)
				{
					private_bClassnonaffectable = value;
					AjouteHistoriqueModification(nameof(private_bClassnonaffectable));
				}
			}
		}
		/// <summary>
		/// Independent of bClassnonaffectable; see the note there.
		/// </summary>
		public bool bClassaffectable
		{
			get
			{
				return private_bClassaffectable;
			}
			set
			{
				if (value != private_bClassaffectable)
				{
					private_bClassaffectable = value;
					AjouteHistoriqueModification(nameof(private_bClassaffectable));
				}
			}
		}
		public bool bClassfraiskm
		{
			get
			{
				return private_bClassfraiskm;
			}
			set
			{
				if (value != private_bClassfraiskm)
				{
					private_bClassfraiskm = value;
					AjouteHistoriqueModification(nameof(private_bClassfraiskm));
				}
			}
		}
		/// <summary>
		/// 10-character code; "FACT-000001" (11 characters) is stored as "FACT-00000".
		/// </summary>
		public string sCodeFacture
		{
			get
			{
				return private_sCodeFacture;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}
				if (value != private_sCodeFacture)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 10)
					{
						value = value.Substring(0, 10);
					}
					private_sCodeFacture = value;
					AjouteHistoriqueModification(nameof(private_sCodeFacture));
				}
			}
		}
		/// <summary>
		/// Decimal equality ignores scale: with 1.0 stored, assigning 1.00 counts as equal, so
		/// nothing is recorded and 1.0 is kept.
		/// </summary>
		public decimal rQteDef
		{
			get
			{
				return private_rQteDef;
			}
			set
			{
				if (value != private_rQteDef)
				{
					private_rQteDef = value;
					AjouteHistoriqueModification(nameof(private_rQteDef));
				}
			}
		}
		/// <summary>
		/// Double comparison: NaN never equals itself, so assigning NaN records a change each time,
		/// even when NaN is already stored.
		/// </summary>
		public double rDef
		{
			get
			{
				return private_rDef;
			}
			set
			{
				if (value != private_rDef)
				{
					private_rDef = value;
					AjouteHistoriqueModification(nameof(private_rDef));
				}
			}
		}
		/// <summary>
		/// Any int is accepted, negative values included; there is no range check.
		/// </summary>
		public int iHonoDef
		{
			get
			{
				return private_iHonoDef;
			}
			set
			{
				if (value != private_iHonoDef)
				{
					private_iHonoDef = value;
					AjouteHistoriqueModification(nameof(private_iHonoDef));
				}
			}
		}
		/// <summary>
		/// 10-character code, matching the attribute's last argument.
		/// </summary>
		public string sTache
		{
			get
			{
				return private_sTache;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}
				if (value != private_sTache)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 10)
					{
						value = value.Substring(0, 10);
					}
					private_sTache = value;
					AjouteHistoriqueModification(nameof(private_sTache));
				}
			}
		}
		/// <summary>
		/// 10-character code, handled like sTache.
		/// </summary>
		public string sCateg
		{
			get
			{
				return private_sCateg;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}
				if (value != private_sCateg)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 10)
					{
						value = value.Substring(0, 10);
					}
					private_sCateg = value;
					AjouteHistoriqueModification(nameof(private_sCateg));
				}
			}
		}
		/// <summary>
		/// No range check, so negative or very large rates are stored as given.
		/// </summary>
		public decimal rFraisTauxTva
		{
			get
			{
				return private_rFraisTauxTva;
			}
			set
			{
				if (value != private_rFraisTauxTva)
				{
					private_rFraisTauxTva = value;
					AjouteHistoriqueModification(nameof(private_rFraisTauxTva));
				}
			}
		}
		/// <summary>
		/// 100-character text: a 120-character value keeps its first 100.
		/// </summary>
		public string sCptFraisTva
		{
			get
			{
				return private_sCptFraisTva;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}
				if (value != private_sCptFraisTva)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 100)
					{
						value = value.Substring(0, 100);
					}
					private_sCptFraisTva = value;
					AjouteHistoriqueModification(nameof(private_sCptFraisTva));
				}
			}
		}
		/// <summary>
		/// 100-character text, truncated like sCptFraisTva.
		/// </summary>
		public string sCptFraisVentil
		{
			get
			{
				return private_sCptFraisVentil;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}
				if (value != private_sCptFraisVentil)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 100)
					{
						value = value.Substring(0, 100);
					}
					private_sCptFraisVentil = value;
					AjouteHistoriqueModification(nameof(private_sCptFraisVentil));
				}
			}
		}
		/// <summary>
		/// 100-character text, truncated like the two account fields above.
		/// </summary>
		public string sRubPaie
		{
			get
			{
				return private_sRubPaie;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}
				if (value != private_sRubPaie)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 100)
					{
						value = value.Substring(0, 100);
					}
					private_sRubPaie = value;
					AjouteHistoriqueModification(nameof(private_sRubPaie));
				}
			}
		}
		/// <summary>
		/// Memo text with the 65536-character cut.
		/// </summary>
		public string sAide
		{
			get
			{
				return private_sAide;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}
				if (value != private_sAide)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 65536)
					{
						value = value.Substring(0, 65536);
					}
					private_sAide = value;
					AjouteHistoriqueModification(nameof(private_sAide));
				}
			}
		}
		/// <summary>
		/// 100-character text.
		/// </summary>
		public string sTexte1
		{
			get
			{
				return private_sTexte1;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}
				if (value != private_sTexte1)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 100)
					{
						value = value.Substring(0, 100);
					}
					private_sTexte1 = value;
					AjouteHistoriqueModification(nameof(private_sTexte1));
				}
			}
		}
		/// <summary>
		/// Lifted comparison: null against null is equal, so nothing is recorded; null against 4
		/// differs, as does 4 against null, so both are recorded.
		/// </summary>
		public int? iTypeUniteTps
		{
			get
			{
				return private_iTypeUniteTps;
			}
			set
			{
				if (value != private_iTypeUniteTps)
				{
					private_iTypeUniteTps = value;
					AjouteHistoriqueModification(nameof(private_iTypeUniteTps));
				}
			}
		}
		/// <summary>
		/// 10-character code, the last mapped column of the class.
		/// </summary>
		public string sTypeVente
		{
			get
			{
				return private_sTypeVente;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}
				if (value != private_sTypeVente)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 10)
					{
						value = value.Substring(0, 10);
					}
					private_sTypeVente = value;
					AjouteHistoriqueModification(nameof(private_sTypeVente));
				}
			}
		}

		#endregion
	}
}
