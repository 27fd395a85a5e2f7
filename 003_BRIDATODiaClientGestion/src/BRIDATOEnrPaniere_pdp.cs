/*
 * Maps a PANIERE_PDP row that joins a PIC-side UUID, an address id, a PDOC_ID, an availability
 * timestamp and two status codes. Each property writes its field and calls
 * AjouteHistoriqueModification only when the new value differs. sUuidPic also turns null into ""
 * and keeps at most 100 characters. getTypeBRIDATOTable names BRIDATOTablePaniere_pdp, and the
 * table attribute here passes true as its third argument, where the other record classes shown
 * pass false.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Classe d'enregistrement des factures recues par le PeppolID
	/// </summary>
	[BRIDATOAttributTableBdd("PANIERE_PDP", false, true)]
	public class BRIDATOEnrPaniere_pdp : BRIDATOEnr
	{
		[BRIDATOAttributRubriqueBdd("PPDP_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 1320, 0)]
		private Int64 private_idId;

		[BRIDATOAttributRubriqueBdd("PPDP_UUID_PIC", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 1320, 100)]
		private string private_sUuidPic = "";

		[BRIDATOAttributRubriqueBdd("ADR_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 1320, 0)]
		private Int64 private_idAdr = 0;

		[BRIDATOAttributRubriqueBdd("PDOC_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 1320, 0)]
		private Int64 private_idPdoc;

		/// <summary>
		/// This is the only column in these records flagged ACDSQLConst.Date rather than Aucun. The
		/// DateTime field has no initializer, so it holds DateTime.MinValue until assigned.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("PPDP_TIMESTP_DISPO", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Date, true, false, 1320, 0)]
		private DateTime private_timestpDispo;

		/// <summary>
		/// Two separate integer status codes are stored, one for the PIC side and one for BRIDATO,
		/// and each is updated independently.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("PPDP_I_STATUT_CODE_PIC", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 1320, 0)]
		private int private_iStatutCodePic;

		[BRIDATOAttributRubriqueBdd("PPDP_I_STATUT_CODE_BRIDATO", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 1320, 0)]
		private int private_iStatutCodeBridato;

		public override Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTablePaniere_pdp);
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
		public string sUuidPic
		{
			get { return private_sUuidPic; }
			set
			{
				if (string.IsNullOrEmpty(value)) value = "";

				// The comparison runs before truncation; a 120-character UUID string is stored as
				// its first 100 characters.
				if (value != private_sUuidPic)
				{
						// limiter la longueur de la chaine a la longueur du champ
					if (!string.IsNullOrEmpty(value) && (value.Length > 100)) value = value.Substring(0, 100);
					private_sUuidPic = value;
					AjouteHistoriqueModification("private_sUuidPic");
				}
			}
		}
		public Int64 idAdr
		{
			get { return private_idAdr; }
			set
			{
				if (value != private_idAdr)
				{
					private_idAdr = value;
					AjouteHistoriqueModification("private_idAdr");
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
		public DateTime timestpDispo
		{
			get
			{
				return private_timestpDispo;
			}
			set
			{
				// DateTime equality compares ticks only, so a value that differs from the stored
				// one only in Kind counts as no change and is not logged.
				if (value != private_timestpDispo)
				{
					private_timestpDispo = value;
					AjouteHistoriqueModification("private_timestpDispo");
				}
			}
		}
		public int iStatutCodePic
		{
			get { return private_iStatutCodePic; }
			set
			{
				// Both status codes start at 0 and change only when a setter receives a different
				// value.
				if (value != private_iStatutCodePic)
				{
					private_iStatutCodePic = value;
					AjouteHistoriqueModification("private_iStatutCodePic");
				}
			}
		}
		public int iStatutCodeBridato
		{
			get { return private_iStatutCodeBridato; }
			set
			{
				if (value != private_iStatutCodeBridato)
				{
					private_iStatutCodeBridato = value;
					AjouteHistoriqueModification("private_iStatutCodeBridato");
				}
			}
		}
	}
}
