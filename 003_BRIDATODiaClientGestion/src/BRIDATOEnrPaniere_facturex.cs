/*
 * Maps a PANIERE_FACTUREX row holding its own id, the PDOC_ID it belongs to and a large text
 * column, PFACTX_MEMO, exposed through the property s. Setters skip values equal to the stored
 * one; otherwise they assign and call AjouteHistoriqueModification. getTypeBRIDATOTable names
 * BRIDATOTablePaniere_facturex.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Classe d'enregistrement Facturex de la panière
	/// </summary>
	[BRIDATOAttributTableBdd("PANIERE_FACTUREX", false, false)]
	public class BRIDATOEnrPaniere_facturex : BRIDATOEnr
	{
		[BRIDATOAttributRubriqueBdd("PFACTX_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 1325, 0)]
		private Int64 private_idId;

		[BRIDATOAttributRubriqueBdd("PDOC_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 1325, 0)]
		private Int64 private_idPdoc;

		/// <summary>
		/// The attribute's last number, 16777216, is also the length the setter of s truncates to.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("PFACTX_MEMO", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 1325, 16777216)]
		private string private_s = "";

		public override Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTablePaniere_facturex);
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
		public Int64 idPdoc
		{
			get { return private_idPdoc; }
			set
			{
				if (value != private_idPdoc)
				{
					private_idPdoc = value;
					AjouteHistoriqueModification("private_idPdoc");
				}
			}
		}
		public string s
		{
			get { return private_s; }
			set
			{
				// null becomes "", so s never returns null after a write; a longer value keeps its
				// first 16777216 characters.
				if (string.IsNullOrEmpty(value)) value = "";

				if (value != private_s)
				{
						// limiter la longueur de la chaine a la longueur du champ
					if (!string.IsNullOrEmpty(value) && (value.Length > 16777216)) value = value.Substring(0, 16777216);
					private_s = value;
					AjouteHistoriqueModification("private_s");
				}
			}
		}

	}

}
