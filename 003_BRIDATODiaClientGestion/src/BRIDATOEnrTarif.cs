using BRIDATO.SQL;

using System;
using System.Data.SqlClient;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Table accessor for tariff codes; the archive flag selects the archive table instead of the
	/// live one.
	/// </summary>
	internal class BRIDATOTableTarif : BRIDATOTable<BRIDATOEnrTarif>
	{
		/// <summary>Creation de la table Tarif qui stocke les tarifs</summary>
		/// <param name="bddcnx">Connexion à la base de données</param>
		public BRIDATOTableTarif(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
		{
		}
		/// <summary>Creation de la table Tarif qui stocke les tarifs</summary>
		/// <param name="bddcnx">Connexion à la base de données</param>
		/// <param name="barchive">indique si on souhaite travailler sur la table des archives</param>
		internal BRIDATOTableTarif(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
		{
		}
		protected override Type getTypeEnregistrement()
		{
			return typeof(BRIDATOEnrTarif);
		}
	}
	/// <summary>
	/// Classe pour la table TARIF
	/// </summary>
	[BRIDATOAttributTableBdd(sNomTableBase : "TARIF", bAnalytique : false, bArchivage: false)]
	public partial class BRIDATOEnrTarif : BRIDATOEnr
	{

		/// <summary>
		/// The code is the primary key and is cut to 10 characters; two codes sharing their first
		/// 10 characters become the same key.
		/// </summary>
		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "TARIF_CODE", bCleprimaire: true, iLong : 94, iLongMemo : 10)]
		private string private_sCode = "";

		[BRIDATOAttributRubriqueBdd(sNomRubriqueBase: "TARIF_LIBELLE", iLong : 94, iLongMemo : 50)]
		private string private_sLibelle = "";

		public BRIDATOEnrTarif() : base()
		{
		}

		public override Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTableTarif);
		}

		public override string ToString()
		{
			// Returns the code, which is what lists and logs show for a tariff.
			return private_sCode.ToString();
		}

		public string sCode
		{
			get { return private_sCode; }
			// An empty code is stored as an empty string, never null.
			set { if(string.IsNullOrEmpty(value)){value = "";} if(value != private_sCode) { if(!string.IsNullOrEmpty(value) && value.Length > 10) {value = value.Substring(0,10);} private_sCode = value; AjouteHistoriqueModification(nameof(private_sCode)); } }
		}

		public string sLibelle
		{
			get { return private_sLibelle; }
			// Labels longer than 50 characters keep their first 50 only.
			set { if(string.IsNullOrEmpty(value)){value = "";} if(value != private_sLibelle) { if(!string.IsNullOrEmpty(value) && value.Length > 50) {value = value.Substring(0,50);} private_sLibelle = value; AjouteHistoriqueModification(nameof(private_sLibelle)); } }
		}

	} // class BRIDATOEnrTarif
} // namespace BRIDATO.DiaClient.Gestion
