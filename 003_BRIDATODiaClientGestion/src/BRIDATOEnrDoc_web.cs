/*
 * Maps DOC_WEB rows to a record holding an id, an optional DAA_ID value, a key string, a validity
 * date and time kept as text, and a sharing-type integer. The record names BRIDATOTableDoc_web as
 * its table through getTypeBRIDATOTable. String setters turn null into "" and cut the value to the
 * column length given as the attribute's last argument. Like the other setters, they call
 * AjouteHistoriqueModification only when the value differs.
 */
using BRIDATO.SQL;


namespace BRIDATO.DiaClient.Gestion
{

	[BRIDATOAttributTableBdd("DOC_WEB")]
	public class BRIDATOEnrDoc_web : BRIDATOEnr
	{

		[BRIDATOAttributRubriqueBdd("DOCW_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.Default, true, false, 470, 0)]
		private long private_id;


		/// <summary>
		/// A nullable id rather than a linked record object; null means no DAA_ID value.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("DAA_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.DefaultIsNull, true, true, 470)]
		private System.Nullable<long> private_idDaaId;


		[BRIDATOAttributRubriqueBdd("DOCW_PKEY", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Default, true, false, 470, 150)]
		private string private_sPkey = "";

		/// <summary>
		/// Date/heure au format texte
		/// </summary>
		[BRIDATOAttributRubriqueBdd("DOCW_VALIDITE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Default, true, false, 800, 14)]
		private string private_dhValidite = "";


		[BRIDATOAttributRubriqueBdd("DOCW_I_TYPE_PARTAGE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Default, true, false, 800)]
		private int private_iTypePartage;

		public BRIDATOEnrDoc_web()
			: base()
		{
		}

		public override System.Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTableDoc_web);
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

		public System.Nullable<long> idDaaId
		{
			get
			{
				return this.private_idDaaId;
			}
			set
			{
				if (value != this.private_idDaaId)
				{
					this.private_idDaaId = value;
					this.AjouteHistoriqueModification("private_idDaaId");
				}
			}
		}

		public string sPkey
		{
			get
			{
				return this.private_sPkey;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}

				if (value != this.private_sPkey)
				{
					// A 200-character key is stored as its first 150 characters. The comparison
					// runs on the uncut value.
					if (!string.IsNullOrEmpty(value) && value.Length > 150)
					{
						value = value.Substring(0, 150);

					}
					this.private_sPkey = value;
					this.AjouteHistoriqueModification("private_sPkey");
				}
			}
		}

		public string dhValidite
		{
			get
			{
				return this.private_dhValidite;
			}
			set
			{
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}

				if (value != this.private_dhValidite)
				{
					// A 20-character value keeps its first 14 characters. No check is made that
					// the text forms a valid date or time.
					if (!string.IsNullOrEmpty(value) && value.Length > 14)
					{
						value = value.Substring(0, 14);

					}
					this.private_dhValidite = value;
					this.AjouteHistoriqueModification("private_dhValidite");
				}
			}
		}

		public int iTypePartage
		{
			get
			{
				return this.private_iTypePartage;
			}
			set
			{
				// Starts at 0 on a new record, so assigning 0 there records nothing.
				if (value != this.private_iTypePartage)
				{
					this.private_iTypePartage = value;
					this.AjouteHistoriqueModification("private_iTypePartage");
				}
			}
		}

	}


}
