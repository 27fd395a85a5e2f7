/*
 * Maps DROIT_FONCTIONNEL rows to a record keyed by a text code of at most 10 characters, with a
 * title, a label, an optional type, an option value and four flags. The table class alongside ties
 * the record type to its storage. Unlike the id-keyed records nearby, ToString returns the code.
 * The three string setters normalise null to "" and cut to 10, 100 and 100 characters. Every
 * setter calls AjouteHistoriqueModification with the private field name only when the value
 * differs, so assigning the same value again leaves no history entry.
 */
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
	internal class BRIDATOTableDroit_fonctionnel : BRIDATOTable<BRIDATOEnrDroit_fonctionnel>
	{
		public BRIDATOTableDroit_fonctionnel(BRIDATOBddCnx bddcnx) : base(bddcnx)
		{
		}

		/// <summary>
		/// A call with the connection alone binds to the public constructor; this overload is
		/// chosen only when barchive is passed.
		/// </summary>
		internal BRIDATOTableDroit_fonctionnel(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
		{
		}

		protected override System.Type getTypeEnregistrement()
		{
			return typeof(BRIDATOEnrDroit_fonctionnel);
		}
	}

	[BRIDATOAttributTableBdd("DROIT_FONCTIONNEL")]
	public class BRIDATOEnrDroit_fonctionnel : BRIDATOEnr
	{

		[BRIDATOAttributRubriqueBdd("DROITFCT_CODE", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.Default, true, false, 7, 10)]
		private string private_sCode = "";


		[BRIDATOAttributRubriqueBdd("DROITFCT_TITRE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Default, true, false, 7, 100)]
		private string private_sTitre = "";


		[BRIDATOAttributRubriqueBdd("DROITFCT_LIB", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Default, true, false, 7, 100)]
		private string private_sLib = "";


		/// <summary>
		/// DefaultIsNull on a nullable field: a new record has no type value rather than 0.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("DROITFCT_I_TYPE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.DefaultIsNull, true, true, 7)]
		private System.Nullable<int> private_iType;


		/// <summary>
		/// Held in a long; a new record starts at 0.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("DROITFCT_I_OPTION", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Default, true, false, 7)]
		private long private_idIOption;


		[BRIDATOAttributRubriqueBdd("DROITFCT_B_NOMADE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Default, true, false, 7)]
		private bool private_bNomade;


		[BRIDATOAttributRubriqueBdd("DROITFCT_B_DEFAULT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Default, true, false, 7)]
		private bool private_bDefault;


		/// <summary>
		/// These two flags carry a different number in their attribute than the other columns of
		/// this record. Their setters behave the same way.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("DROITFCT_B_GESTION_INTERDIT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Default, true, false, 1307)]
		private bool private_bGestionInterdit;


		[BRIDATOAttributRubriqueBdd("DROITFCT_B_SYSTEME_INTERDIT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Default, true, false, 1307)]
		private bool private_bSystemeInterdit;

        public BRIDATOEnrDroit_fonctionnel()
			: base()
		{
		}

		public override System.Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTableDroit_fonctionnel);
		}

		/// <summary>
		/// ToString on a string returns that same string, so this yields the code, or "" for a new
		/// record.
		/// </summary>
		public override string ToString()
		{
			return private_sCode.ToString();
		}

		public string sCode
		{
			get
			{
				return this.private_sCode;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}

				if (value != this.private_sCode)
				{
					// Truncation happens after the comparison. With "ABCDEFGHIJ" stored, assigning
					// "ABCDEFGHIJK" passes the check and is cut back to "ABCDEFGHIJ", yet a
					// modification is still recorded.
					if (!string.IsNullOrEmpty(value) && value.Length > 10)
					{
						value = value.Substring(0, 10);

					}
					this.private_sCode = value;
					this.AjouteHistoriqueModification("private_sCode");
				}
			}
		}

		public string sTitre
		{
			get
			{
				return this.private_sTitre;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}

				if (value != this.private_sTitre)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 100)
					{
						value = value.Substring(0, 100);

					}
					this.private_sTitre = value;
					this.AjouteHistoriqueModification("private_sTitre");
				}
			}
		}

		public string sLib
		{
			get
			{
				return this.private_sLib;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}

				if (value != this.private_sLib)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 100)
					{
						value = value.Substring(0, 100);

					}
					this.private_sLib = value;
					this.AjouteHistoriqueModification("private_sLib");
				}
			}
		}

		public System.Nullable<int> iType
		{
			get
			{
				return this.private_iType;
			}
			set
			{
				// Nullable comparison: assigning null over a value, or a value over null, records
				// a change; null over null does not.
				if (value != this.private_iType)
				{
					this.private_iType = value;
					this.AjouteHistoriqueModification("private_iType");
				}
			}
		}

		public long idIOption
		{
			get
			{
				return this.private_idIOption;
			}
			set
			{
				if (value != this.private_idIOption)
				{
					this.private_idIOption = value;
					this.AjouteHistoriqueModification("private_idIOption");
				}
			}
		}

		public bool bNomade
		{
			get
			{
				return this.private_bNomade;
			}
			set
			{
				// bool fields start false, so setting false on a new record records nothing.
				if (value != this.private_bNomade)
				{
					this.private_bNomade = value;
					this.AjouteHistoriqueModification("private_bNomade");
				}
			}
		}

		public bool bDefault
		{
			get
			{
				return this.private_bDefault;
			}
			set
			{
				if (value != this.private_bDefault)
				{
					this.private_bDefault = value;
					this.AjouteHistoriqueModification("private_bDefault");
				}
			}
		}

		public bool bGestionInterdit
		{
			get
			{
				return this.private_bGestionInterdit;
			}
			set
			{
				if (value != this.private_bGestionInterdit)
				{
					this.private_bGestionInterdit = value;
					this.AjouteHistoriqueModification("private_bGestionInterdit");
				}
			}
		}

		public bool bSystemeInterdit
		{
			get
			{
				return this.private_bSystemeInterdit;
			}
			set
			{
				if (value != this.private_bSystemeInterdit)
				{
					this.private_bSystemeInterdit = value;
					this.AjouteHistoriqueModification("private_bSystemeInterdit");
				}
			}
		}
	}


}
