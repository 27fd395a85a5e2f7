/*
 * Maps a DOC_CRIT row to a record whose setters call AjouteHistoriqueModification with the private
 * field's name only when the value really changes. The record links to a BRIDATOEnrDoc_arbo_adr
 * and a BRIDATOEnrCritged through foreign-key attributes. It exposes the linked criterion's label
 * and code, with a fixed placeholder when no criterion is set.
 */
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
	[BRIDATOAttributTableBdd("DOC_CRIT", true, false)]
	public class BRIDATOEnrDoc_crit : BRIDATOEnr
	{

		[BRIDATOAttributRubriqueBdd("DOC_CRIT_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.Default, true, false, 1, 0)]
		private long private_idId;


		[BRIDATOAttributCleExterneBdd("doc_arbo_adrs", "DOC_CRIT.DAA_ID", "DOC_ARBO_ADR.DAA_ID", 1, 301)]
		private BRIDATOEnrDoc_arbo_adr private_oDoc_arbo_adr;


		[BRIDATOAttributCleExterneBdd("critgeds", "DOC_CRIT.CRITGED_CODE", "CRITGED.CRITGED_CODE", 0, 1)]
		private BRIDATOEnrCritged private_oCritged;
		

		[BRIDATOAttributRubriqueBdd("DOC_CRIT_VALEUR", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Default, true, false, 1, 50)]
		private string private_sValeur = "";

		public BRIDATOEnrDoc_crit()
			: base()
		{
		}

		public override System.Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTableDoc_crit);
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

		public BRIDATOEnrDoc_arbo_adr oDoc_arbo_adr
		{
			get
			{
				return this.private_oDoc_arbo_adr;
			}
			set
			{
				// References are compared through object casts, so any overloaded equality on the
				// record type is bypassed. Another instance holding the same data still counts as
				// a change.
				if ((object)value != (object)this.private_oDoc_arbo_adr)
				{
					this.private_oDoc_arbo_adr = value;
					this.AjouteHistoriqueModification("private_oDoc_arbo_adr");
				}
			}
		}

		public BRIDATOEnrCritged oCritged
		{
			get
			{
				return this.private_oCritged;
			}
			set
			{
				if ((object)value != (object)this.private_oCritged)
				{
					this.private_oCritged = value;
					this.AjouteHistoriqueModification("private_oCritged");
				}
			}
		}

		public string sValeur
		{
			get
			{
				return this.private_sValeur;
			}
			set
			{
				// Null and empty both become "", so switching between them records no change.
				if (string.IsNullOrEmpty(value))
				{
					value = "";
				}

				if (value != this.private_sValeur)
				{
					// The 50-character cap matches the attribute's last argument. The cut happens
					// after the comparison, so a 60-character value is stored as its first 50
					// characters and is still recorded as a change.
					if (!string.IsNullOrEmpty(value) && value.Length > 50)
					{
						value = value.Substring(0, 50);

					}
					this.private_sValeur = value;
					this.AjouteHistoriqueModification("private_sValeur");
				}
			}
		}

		public string sLibelleCritere
		{
			get
			{
				// Without a linked criterion, both this and sCodeCritere return "<inexistant>"
				// instead of dereferencing null.
				if ((object)oCritged == null)
				{
					return "<inexistant>";
				}
				return oCritged.sLibelle;
			}
		}

		public string sCodeCritere
		{
			get
			{
				if ((object)oCritged == null)
				{
					return "<inexistant>";
				}
				return oCritged.sCode;
			}
		}

	}



}
