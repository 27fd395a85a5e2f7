using BRIDATO.SQL;
using System.Diagnostics.CodeAnalysis;

namespace BRIDATO.DiaClient.Gestion
{

    /// <summary>
    ///
	/// Fichier ADRCOLLAB
    /// </summary>
	[BRIDATOAttributTableBdd("ADRCOLLAB", false, false)]
    public class BRIDATOEnrAdrcollab : BRIDATOEnr
    {

    #region Variables privées

	[BRIDATOAttributRubriqueBdd("ADRCOLLAB_ID", true, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 72, 0)]
	private long private_idId = 0;

	[BRIDATOAttributRubriqueBdd("ADR_ID", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 72, 0)]
	private long private_idAdr = 0;

	[BRIDATOAttributRubriqueBdd("COL_CODE", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 72, 10)]
	private string private_sCol = "";
    #endregion

    #region Méthodes

    #region méthodes publiques
        public override System.Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableAdrcollab);
        }

		public override string ToString()
		{
			return this.private_idId.ToString();
		}
	#endregion

	#region Constructeurs
	public BRIDATOEnrAdrcollab() : base()
	{
		// NOP 
	} //BRIDATOEnrAdrcollab()
	#endregion
	#endregion

	#region Propriétés publiques

	/// <summary>
	/// Propriété qui retourne ou fixe la valeur du champ ADRCOLLAB_ID et qui lève si besoin l'événement ModificationRubrique
	/// </summary>
	public long idId
	{
		get
		{
			return private_idId;
		}
		set
		{
			// Only a real change is recorded in the modification history.
			if (value != this.private_idId)
			{
				this.private_idId = value;
				this.AjouteHistoriqueModification("private_idId");
			}
		}
	}


	/// <summary>
	/// Propriété qui retourne ou fixe la valeur du champ ADR_ID et qui lève si besoin l'événement ModificationRubrique
	/// </summary>
	public long idAdr
	{
		get
		{
			return private_idAdr;
		}
		set
		{
			if (value != this.private_idAdr)
			{
				this.private_idAdr = value;
				this.AjouteHistoriqueModification("private_idAdr");
			}
		}
	}


	/// <summary>
	/// Propriété qui retourne ou fixe la valeur du champ COL_CODE et qui lève si besoin l'événement ModificationRubrique
	/// </summary>
	public string sCol
	{
		get
		{
			return private_sCol;
		}
		set
		{
			if (value == null)
			{
				value = "";
			}
			if (value != this.private_sCol)
			{
				// Truncated to the 10-character COL_CODE width; null becomes "" before the
				// comparison.
				if (value != null && value.Length > 10)
				{
					value = value.Substring(0, 10);
				}

				this.private_sCol = value;
				this.AjouteHistoriqueModification("private_sCol");
			}
		}
	}
	#endregion
    } //BRIDATOEnrAdrcollab
}
