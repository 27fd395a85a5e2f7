/*
 * Represents a PANIERE_BLOB row by its PDOCBLOB_ID alone: idId reads and writes it, calling
 * AjouteHistoriqueModification only on a change, and ToString returns it as text.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Classe d'enregistrement BLOB de la panière
	/// </summary>
	[BRIDATOAttributTableBdd("PANIERE_BLOB", false, false)]
	public class BRIDATOEnrPaniere_blob : BRIDATOEnr
	{
		[BRIDATOAttributRubriqueBdd("PDOCBLOB_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 34, 0)]
		private Int64 private_idId;

		/// <summary>
		/// Points the record at BRIDATOTablePaniere_blob.
		/// </summary>
		public override Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTablePaniere_blob);
		}

		public override string ToString()
		{
			return private_idId.ToString();
		}
		public Int64 idId
		{
			get { return private_idId; }
			set
			{
				if (value != private_idId)
				{
					private_idId = value;
					AjouteHistoriqueModification("private_idId");
				}
			}
		}
	}

}
