/*
 * Maps a PANIERE_MIRF row holding two Int64 columns, its id and a PDOC_ID; each setter assigns and
 * calls AjouteHistoriqueModification only when the value changes, and getTypeBRIDATOTable names
 * BRIDATOTablePaniere_mirf.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Classe d'enregistrement de la panière
	/// </summary>
	[BRIDATOAttributTableBdd("PANIERE_MIRF", false, false)]
	public class BRIDATOEnrPaniere_mirf : BRIDATOEnr
	{
		[BRIDATOAttributRubriqueBdd("PMIRF_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 150, 0)]
		private Int64 private_idId;

		[BRIDATOAttributRubriqueBdd("PDOC_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 150, 0)]
		private Int64 private_idPdoc;

		public override Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTablePaniere_mirf);
		}

		/// <summary>
		/// The text form is the PMIRF_ID value, e.g. 57 gives "57".
		/// </summary>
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
	}

}
