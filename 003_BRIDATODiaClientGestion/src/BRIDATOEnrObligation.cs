/*
 * Maps one row of the OBLIGATION table onto an in-memory record. Each private field carries a
 * BRIDATOAttributRubriqueBdd attribute that names its column, and each public property guards
 * writes to that field. Every setter follows the same order: normalize the input, compare it with
 * the stored value, adjust or check it, assign it, then call AjouteHistoriqueModification with the
 * backing field's name. A write that matches the stored value therefore leaves both the field and
 * the history call untouched. Text setters cut input to the last number in the column's attribute,
 * while the two end-date setters reject input that fails BRIDATODate.DateValide.
 */
using System;
using System.Net.Http;
using BRIDATO.SQL;
using System.Windows.Forms;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
	[BRIDATOAttributTableBdd("OBLIGATION", false, false)]
	public class BRIDATOEnrObligation : BRIDATOEnr
	{
		/// <summary>
		/// OBLIG_ID is the only column in this class whose second attribute argument is true; idId
		/// exposes it and ToString prints it.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("OBLIG_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 6, 0)]
		private Int64 private_idId;

		/// <summary>
		/// Id fields start at 0, so a new record whose linked ids are never assigned keeps 0 in
		/// ADR_ID and the other id columns below.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("ADR_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 6, 0)]
		private Int64 private_idAdr = 0;

		[BRIDATOAttributRubriqueBdd("MISS_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 6, 0)]
		private Int64 private_idMiss = 0;

		[BRIDATOAttributRubriqueBdd("ECHARGE_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 6, 0)]
		private Int64 private_idEcharge = 0;

		[BRIDATOAttributRubriqueBdd("ALARME_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 6, 0)]
		private Int64 private_idAlarme = 0;

		[BRIDATOAttributRubriqueBdd("LCHARGE_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 302, 0)]
		private Int64 private_idLcharge = 0;

		/// <summary>
		/// String fields start as "" rather than null, matching what the setters store; the
		/// attribute's last number, 10 here, is the length the sExoCode setter truncates to.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("EXO_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 6, 10)]
		private string private_sExoCode = "";

		[BRIDATOAttributRubriqueBdd("MISS_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 6, 10)]
		private string private_sMissCode = "";

		[BRIDATOAttributRubriqueBdd("PREST_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 7, 10)]
		private string private_sPrestCode = "";

		[BRIDATOAttributRubriqueBdd("OBLIG_LIBELLE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 6, 50)]
		private string private_sLibelle = "";

		[BRIDATOAttributRubriqueBdd("COL_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 6, 10)]
		private string private_sColCode = "";

		/// <summary>
		/// Both end dates are held as strings with 8 as the attribute's last number; their setters
		/// validate them instead of truncating.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("OBLIG_DATE_FIN", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 6, 8)]
		private string private_dDateFin = "";

		[BRIDATOAttributRubriqueBdd("OBLIG_DATE_FIN_REAL", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 6, 8)]
		private string private_dDateFinReal = "";

		[BRIDATOAttributRubriqueBdd("COL_CODE_REAL", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 6, 10)]
		private string private_sColCodeReal = "";

		/// <summary>
		/// The modification timestamp keeps up to 14 characters; its setter truncates like the code
		/// fields and does not validate like the dates above.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("OBLIG_DATEHEURE_MODIF", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 19, 14)]
		private string private_dhDateheureModif = "";

		[BRIDATOAttributRubriqueBdd("COL_CODE_MODIF", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 19, 10)]
		private string private_sColModif = "";

		/// <summary>
		/// Comment text, capped at 65536 characters by the sCommentaire setter.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("OBLIG_COMMENTAIRE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 350, 65536)]
		private string private_sCommentaire = "";

		/// <summary>
		/// Ties this record type to the table class BRIDATOTableObligation through the base class
		/// override.
		/// </summary>
		public override Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTableObligation);
		}

		/// <summary>
		/// The text form is only the numeric id, e.g. an id of 1234 gives "1234".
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
				// Only a real change is stored and passed to AjouteHistoriqueModification;
				// assigning the current id again does nothing.
				if (value != private_idId)
				{
					private_idId = value;
					AjouteHistoriqueModification("private_idId");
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
		public string sExoCode
		{
			get { return private_sExoCode; }
			set
			{
				// null becomes "", so the setter never stores null and assigning null over "" is
				// not seen as a change.
				if (string.IsNullOrEmpty(value)) value = "";

				// The comparison runs before truncation: with "ABCDEFGHIJ" stored, setting
				// "ABCDEFGHIJK" passes this test, is cut back to "ABCDEFGHIJ" and still calls
				// AjouteHistoriqueModification.
				if (value != private_sExoCode)
				{
						// limiter la longueur de la chaine a la longueur du champ
					if (!string.IsNullOrEmpty(value) && (value.Length > 10)) value = value.Substring(0, 10);
					private_sExoCode = value;
					AjouteHistoriqueModification("private_sExoCode");
				}
			}
		}
		public Int64 idMiss
		{
			get { return private_idMiss; }
			set
			{
				if (value != private_idMiss)
				{
					private_idMiss = value;
					AjouteHistoriqueModification("private_idMiss");
				}
			}
		}
		public string sMissCode
		{
			get { return private_sMissCode; }
			set
			{
				if (string.IsNullOrEmpty(value)) value = "";

				if (value != private_sMissCode)
				{
						// limiter la longueur de la chaine a la longueur du champ
					if (!string.IsNullOrEmpty(value) && (value.Length > 10)) value = value.Substring(0, 10);
					private_sMissCode = value;
					AjouteHistoriqueModification("private_sMissCode");
				}
			}
		}
		public Int64 idEcharge
		{
			get { return private_idEcharge; }
			set
			{
				if (value != private_idEcharge)
				{
					private_idEcharge = value;
					AjouteHistoriqueModification("private_idEcharge");
				}
			}
		}
		public string sPrestCode
		{
			get { return private_sPrestCode; }
			set
			{
				if (string.IsNullOrEmpty(value)) value = "";

				if (value != private_sPrestCode)
				{
						// limiter la longueur de la chaine a la longueur du champ
					if (!string.IsNullOrEmpty(value) && (value.Length > 10)) value = value.Substring(0, 10);
					private_sPrestCode = value;
					AjouteHistoriqueModification("private_sPrestCode");
				}
			}
		}
		public string sLibelle
		{
			get { return private_sLibelle; }
			set
			{
				if (string.IsNullOrEmpty(value)) value = "";

				// Same pattern with a 50-character limit: a 60-character label keeps its first 50
				// characters.
				if (value != private_sLibelle)
				{
						// limiter la longueur de la chaine a la longueur du champ
					if (!string.IsNullOrEmpty(value) && (value.Length > 50)) value = value.Substring(0, 50);
					private_sLibelle = value;
					AjouteHistoriqueModification("private_sLibelle");
				}
			}
		}
		public string sColCode
		{
			get { return private_sColCode; }
			set
			{
				if (string.IsNullOrEmpty(value)) value = "";

				if (value != private_sColCode)
				{
						// limiter la longueur de la chaine a la longueur du champ
					if (!string.IsNullOrEmpty(value) && (value.Length > 10)) value = value.Substring(0, 10);
					private_sColCode = value;
					AjouteHistoriqueModification("private_sColCode");
				}
			}
		}
		public string dDateFin
		{
			get { return private_dDateFin; }
			set
			{
				if (string.IsNullOrEmpty(value)) value = "";

				if (value != private_dDateFin)
				{
					// An empty value skips validation, so "" clears the date; any other value must
					// pass DateValide with Format.AAAAMMJJ, otherwise
					// BRIDATOEnrExceptionDateInvalide is thrown before the field or the history
					// changes.
					if (!string.IsNullOrEmpty(value) && !BRIDATODate.DateValide(value, BRIDATODate.Format.AAAAMMJJ))
						throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Date limite de l'obligation) ");
					private_dDateFin = value;
					AjouteHistoriqueModification("private_dDateFin");
				}
			}
		}
		public string dDateFinReal
		{
			get { return private_dDateFinReal; }
			set
			{
				if (string.IsNullOrEmpty(value)) value = "";

				if (value != private_dDateFinReal)
				{
					// Same check as dDateFin, with its own message so the caller can tell which of
					// the two dates failed.
					if (!string.IsNullOrEmpty(value) && !BRIDATODate.DateValide(value, BRIDATODate.Format.AAAAMMJJ))
						throw new BRIDATOEnrExceptionDateInvalide("Date invalide (Date de fin effective de l'obligation) ");
					private_dDateFinReal = value;
					AjouteHistoriqueModification("private_dDateFinReal");
				}
			}
		}
		public string sColCodeReal
		{
			get { return private_sColCodeReal; }
			set
			{
				if (string.IsNullOrEmpty(value)) value = "";

				if (value != private_sColCodeReal)
				{
						// limiter la longueur de la chaine a la longueur du champ
					if (!string.IsNullOrEmpty(value) && (value.Length > 10)) value = value.Substring(0, 10);
					private_sColCodeReal = value;
					AjouteHistoriqueModification("private_sColCodeReal");
				}
			}
		}
		public Int64 idAlarme
		{
			get { return private_idAlarme; }
			set
			{
				if (value != private_idAlarme)
				{
					private_idAlarme = value;
					AjouteHistoriqueModification("private_idAlarme");
				}
			}
		}
		public string dhDateheureModif
		{
			get { return private_dhDateheureModif; }
			set
			{
				if (string.IsNullOrEmpty(value)) value = "";

				// Unlike the dates, this value is truncated and never validated, so a 16-character
				// value keeps its first 14 characters.
				if (value != private_dhDateheureModif)
				{
						// limiter la longueur de la chaine a la longueur du champ
					if (!string.IsNullOrEmpty(value) && (value.Length > 14)) value = value.Substring(0, 14);
					private_dhDateheureModif = value;
					AjouteHistoriqueModification("private_dhDateheureModif");
				}
			}
		}
		public string sColModif
		{
			get { return private_sColModif; }
			set
			{
				if (string.IsNullOrEmpty(value)) value = "";

				if (value != private_sColModif)
				{
						// limiter la longueur de la chaine a la longueur du champ
					if (!string.IsNullOrEmpty(value) && (value.Length > 10)) value = value.Substring(0, 10);
					private_sColModif = value;
					AjouteHistoriqueModification("private_sColModif");
				}
			}
		}
		public Int64 idLcharge
		{
			get { return private_idLcharge; }
			set
			{
				if (value != private_idLcharge)
				{
					private_idLcharge = value;
					AjouteHistoriqueModification("private_idLcharge");
				}
			}
		}
		public string sCommentaire
		{
			get { return private_sCommentaire; }
			set
			{
				if (string.IsNullOrEmpty(value)) value = "";

				// With the 65536 limit, a 70000-character comment is stored as its first 65536
				// characters.
				if (value != private_sCommentaire)
				{
						// limiter la longueur de la chaine a la longueur du champ
					if (!string.IsNullOrEmpty(value) && (value.Length > 65536)) value = value.Substring(0, 65536);
					private_sCommentaire = value;
					AjouteHistoriqueModification("private_sCommentaire");
				}
			}
		}
	}
}
