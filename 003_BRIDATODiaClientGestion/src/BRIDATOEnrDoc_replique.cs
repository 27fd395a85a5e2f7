/*
 * Maps DOC_REPLIQUE rows to a record holding an id, optional DOC_ID and REP_ID values, an optional
 * mode and a timestamp, with its table class alongside. The optional columns are Nullable fields
 * marked DefaultIsNull, while the timestamp column uses DefaultIsDate. Each setter calls
 * AjouteHistoriqueModification with the private field name only when the value actually changes.
 */
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
	internal class BRIDATOTableDoc_replique : BRIDATOTable<BRIDATOEnrDoc_replique>
	{
		public BRIDATOTableDoc_replique(BRIDATOBddCnx bddcnx) : base(bddcnx)
		{
		}

		internal BRIDATOTableDoc_replique(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
		{
		}

		protected override System.Type getTypeEnregistrement()
		{
			return typeof(BRIDATOEnrDoc_replique);
		}
	}

	[BRIDATOAttributTableBdd("DOC_REPLIQUE", false, true)]
	public class BRIDATOEnrDoc_replique : BRIDATOEnr
	{

		[BRIDATOAttributRubriqueBdd("DOC_REP_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.Default, true, false, 515, 0)]
		private long private_id;


		/// <summary>
		/// Nullable, so a new record starts with no document id (null) rather than 0.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("DOC_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.DefaultIsNull, true, true, 515, 0)]
		private System.Nullable<long> private_idDoc;


		[BRIDATOAttributRubriqueBdd("REP_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.DefaultIsNull, true, true, 515, 0)]
		private System.Nullable<long> private_idRep;


		[BRIDATOAttributRubriqueBdd("DOC_REP_I_MODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.DefaultIsNull, true, true, 515, 0)]
		private System.Nullable<int> private_iMode;


		/// <summary>
		/// Starts at DateTime.MinValue until it is set or loaded.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("DOC_REP_TIMESTP", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.DefaultIsDate, true, false, 515, 0)]
		private System.DateTime private_timestpTimestp;

		public BRIDATOEnrDoc_replique()
			: base()
		{
		}

		public override System.Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTableDoc_replique);
		}

		public override string ToString()
		{
			return private_id.ToString();
		}

		public long id
		{
			get
			{
				return this.private_id;
			}
			set
			{
				if (value != this.private_id)
				{
					this.private_id = value;
					this.AjouteHistoriqueModification("private_id");
				}
			}
		}

		public System.Nullable<long> idDoc
		{
			get
			{
				return this.private_idDoc;
			}
			set
			{
				// The lifted != treats two nulls as equal, and null against any value as
				// different. So changing null to 0 is recorded as a change.
				if (value != this.private_idDoc)
				{
					this.private_idDoc = value;
					this.AjouteHistoriqueModification("private_idDoc");
				}
			}
		}

		public System.Nullable<long> idRep
		{
			get
			{
				return this.private_idRep;
			}
			set
			{
				if (value != this.private_idRep)
				{
					this.private_idRep = value;
					this.AjouteHistoriqueModification("private_idRep");
				}
			}
		}

		public System.Nullable<int> iMode
		{
			get
			{
				return this.private_iMode;
			}
			set
			{
				if (value != this.private_iMode)
				{
					this.private_iMode = value;
					this.AjouteHistoriqueModification("private_iMode");
				}
			}
		}

		public System.DateTime timestpTimestp
		{
			get
			{
				return this.private_timestpTimestp;
			}
			set
			{
				// DateTime comparison looks at ticks only, so a value with the same ticks but a
				// different Kind is not a change.
				if (value != this.private_timestpTimestp)
				{
					this.private_timestpTimestp = value;
					this.AjouteHistoriqueModification("private_timestpTimestp");
				}
			}
		}

	}
}
