using BRIDATO.SQL;
using System.Diagnostics.CodeAnalysis;

namespace BRIDATO.DiaClient.Gestion
{

    /// <summary>
    ///
	/// Fichier ACTIVITE
    /// </summary>
	[BRIDATOAttributTableBdd("ACTIVITE", false, false)]
    public class BRIDATOEnrActivite : BRIDATOEnr
    {

    #region Variables privées

	[BRIDATOAttributRubriqueBdd("ACT_CODE", true, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 450, 10)]
	private string private_sCode = "";

	[BRIDATOAttributRubriqueBdd("ACT_LIBELLE", false, default(BRIDATOAttributRubriqueBdd.ACDSQLConst), true, false, 450, 50)]
	private string private_sLibelle = "";
    #endregion

    #region Méthodes

    #region méthodes publiques
        public override System.Type getTypeBRIDATOTable()
        {
            return typeof(BRIDATOTableActivite);
        }

		public override string ToString()
		{
			return this.private_sCode.ToString();
		}
	#endregion

	#region Constructeurs
	public BRIDATOEnrActivite() : base()
	{
		// NOP 
	} //BRIDATOEnrActivite()
	#endregion
	#endregion

	#region Propriétés publiques

	/// <summary>
	/// Propriété qui retourne ou fixe la valeur du champ ACT_CODE et qui lève si besoin l'événement ModificationRubrique
	/// </summary>
	public string sCode
	{
		get
		{
			return private_sCode;
		}
		set
		{
			if (value == null)
			{
				value = "";
			}
			// History is recorded only when the value actually changes; null is stored as "".
			if (value != this.private_sCode)
			{
				// Values longer than the 10-character column are truncated rather than rejected.
				if (value != null && value.Length > 10)
				{
					value = value.Substring(0, 10);
				}

				this.private_sCode = value;
				this.AjouteHistoriqueModification("private_sCode");
			}
		}
	}


	/// <summary>
	/// Propriété qui retourne ou fixe la valeur du champ ACT_LIBELLE et qui lève si besoin l'événement ModificationRubrique
	/// </summary>
	public string sLibelle
	{
		get
		{
			return private_sLibelle;
		}
		set
		{
			if (value == null)
			{
				value = "";
			}
			if (value != this.private_sLibelle)
			{
				// Truncated to the 50-character column width.
				if (value != null && value.Length > 50)
				{
					value = value.Substring(0, 50);
				}

				this.private_sLibelle = value;
				this.AjouteHistoriqueModification("private_sLibelle");
			}
		}
	}
	#endregion
    } //BRIDATOEnrActivite
}
