/*
 * Maps DOC_MEMO rows, each a text linked to a document id, to a record, and provides two table
 * classes for it: the plain one and an archive variant that only fixes barchive to true.
 * getTypeBRIDATOTable returns the plain table type even for records used through the archive
 * variant. Each setter records a change through AjouteHistoriqueModification only when the value
 * differs.
 */
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Same mapping as BRIDATOTableDoc_memo, but always opened with barchive set to true.
	/// </summary>
	internal class BRIDATOTableDoc_memo_Archive : BRIDATOTableDoc_memo
	{
		public BRIDATOTableDoc_memo_Archive(BRIDATOBddCnx bddcnx) : base(bddcnx, true)
		{

		}

	}
	internal class BRIDATOTableDoc_memo : BRIDATOTable<BRIDATOEnrDoc_memo>
	{
		public BRIDATOTableDoc_memo(BRIDATOBddCnx bddcnx) : base(bddcnx)
		{
		}

		/// <summary>
		/// Reached by the archive subclass and by calls that pass barchive explicitly. A call with
		/// the connection alone binds to the public constructor above.
		/// </summary>
		internal BRIDATOTableDoc_memo(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
		{
		}

		protected override System.Type getTypeEnregistrement()
		{
			return typeof(BRIDATOEnrDoc_memo);
		}
	}

	[BRIDATOAttributTableBdd("DOC_MEMO", true, false)]
	public class BRIDATOEnrDoc_memo : BRIDATOEnr
	{

		[BRIDATOAttributRubriqueBdd("DOC_MEMO_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.Default, true, false, 515, 0)]
		private long private_idDocMemo;


		[BRIDATOAttributRubriqueBdd("DOC_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Default, true, false, 515, 0)]
		private long private_idDoc;


		[BRIDATOAttributRubriqueBdd("DOC_MEMO_TEXT", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Default, true, false, 515, 65536)]
		private string private_sDocText = "";

		public BRIDATOEnrDoc_memo()
			: base()
		{
		}
		

		public override System.Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTableDoc_memo);
		}

		public override string ToString()
		{
			return private_idDocMemo.ToString();
		}

		public long idDocMemo
		{
			get
			{
				return this.private_idDocMemo;
			}
			set
			{
				if (value != this.private_idDocMemo)
				{
					this.private_idDocMemo = value;
					this.AjouteHistoriqueModification("private_idDocMemo");
				}
			}
		}

		public long idDoc
		{
			get
			{
				return this.private_idDoc;
			}
			set
			{
				if (value != this.private_idDoc)
				{
					this.private_idDoc = value;
					this.AjouteHistoriqueModification("private_idDoc");
				}
			}
		}

		public string sDocText
		{
			get
			{
				return this.private_sDocText;
			}
			set
			{
				// Null becomes "" before the comparison, so setting null on an empty memo records
				// nothing.
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}

				if (value != this.private_sDocText)
				{
					// Texts beyond 65536 characters, the column attribute's last argument, are cut
					// to their first 65536. This happens after the comparison.
					if (!string.IsNullOrEmpty(value) && value.Length > 65536) {
                        value = value.Substring(0, 65536);
                    }
					this.private_sDocText = value;
					this.AjouteHistoriqueModification("private_sDocText");
				}
			}
		}
	}

}
