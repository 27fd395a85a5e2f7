/*
 * Maps DOC_FACTUREX rows, each tied to a document id, to a record with one long text column. An
 * internal table class sits alongside, and the record names it through getTypeBRIDATOTable.
 * Setters call AjouteHistoriqueModification only when the new value differs from the stored one.
 */
using BRIDATO.SQL;


namespace BRIDATO.DiaClient.Gestion
{
	internal class BRIDATOTableDoc_facturex : BRIDATOTable<BRIDATOEnrDoc_facturex>
	{
		public BRIDATOTableDoc_facturex(BRIDATOBddCnx bddcnx)
			: base(bddcnx)
		{
		}

		/// <summary>
		/// A call with only the connection binds to the public constructor, because C# prefers the
		/// overload that needs no default argument. This overload is reached only when barchive is
		/// passed explicitly.
		/// </summary>
		internal BRIDATOTableDoc_facturex(BRIDATOBddCnx bddcnx, bool barchive = false)
			: base(bddcnx, barchive)
		{
		}

		protected override System.Type getTypeEnregistrement()
		{
			return typeof(BRIDATOEnrDoc_facturex);
		}
	}

	[BRIDATOAttributTableBdd("DOC_FACTUREX")]
	public class BRIDATOEnrDoc_facturex : BRIDATOEnr
	{

		[BRIDATOAttributRubriqueBdd("DOCFACTX_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.Default, true, false, 1326)]
		private long private_idId;


		[BRIDATOAttributRubriqueBdd("DOC_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Default, true, false, 1326)]
		private long private_idDoc;


		[BRIDATOAttributRubriqueBdd("DOCFACTX_MEMO", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Default, true, false, 1326, 16777216)]
		private string private_s = "";

		public BRIDATOEnrDoc_facturex()
			: base()
		{
		}

		public override System.Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTableDoc_facturex);
		}

		public override string ToString()
		{
			return private_idId.ToString();
		}

		public long idId
		{
			get
			{
				return this.private_idId;
			}
			set
			{
				if (value != this.private_idId)
				{
					this.private_idId = value;
					this.AjouteHistoriqueModification("private_idId");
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

		public string s
		{
			get
			{
				return this.private_s;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}

				// Null is normalised to "" before this comparison, so assigning null to an empty
				// text records nothing.
				if (value != this.private_s)
				{
					// Values longer than 16777216 characters, the column attribute's last
					// argument, keep only that many leading characters.
					if (!string.IsNullOrEmpty(value) && value.Length > 16777216) {
                        value = value.Substring(0, 16777216);
                    }
					this.private_s = value;
					this.AjouteHistoriqueModification("private_s");
				}
			}
		}

	}


}
