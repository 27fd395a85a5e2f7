/*
 * Holds one OUTLOOKSUPLOG row made of three Int64 columns and two text columns, each private field
 * tied to its column by BRIDATOAttributRubriqueBdd. The properties store a new value and call
 * AjouteHistoriqueModification only when it differs from the current one. The text setters turn
 * null into "" and truncate to 10 and 65536 characters. getTypeBRIDATOTable names
 * BRIDATOTableOutlooksuplog as the matching table class.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Classe de mémorisation de mouvement effectué dans Outlook
	/// </summary>
	[BRIDATOAttributTableBdd("OUTLOOKSUPLOG", false, false)]
	public class BRIDATOEnrOutlooksuplog : BRIDATOEnr
	{
		/// <summary>
		/// Only OSL_ID has true as its second attribute argument; ToString returns it as text.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("OSL_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 46, 0)]
		private Int64 private_idId;

		/// <summary>
		/// The Int64 fields have no initializer, so they hold 0 until assigned.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("OSL_ID_OBJET", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 46, 0)]
		private Int64 private_idObjet;

		[BRIDATOAttributRubriqueBdd("OSL_I_TYPE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 46, 0)]
		private Int64 private_idType;

		[BRIDATOAttributRubriqueBdd("COL_CODE", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 46, 10)]
		private string private_sCol = "";

		[BRIDATOAttributRubriqueBdd("OSL_MEMO_DESCRIPTION", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 46, 65536)]
		private string private_sDescription = "";

		public override Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTableOutlooksuplog);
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
		public Int64 idObjet
		{
			get { return private_idObjet; }
			set
			{
				if (value != private_idObjet)
				{
					private_idObjet = value;
					AjouteHistoriqueModification("private_idObjet");
				}
			}
		}
		public Int64 idType
		{
			get { return private_idType; }
			set
			{
				if (value != private_idType)
				{
					private_idType = value;
					AjouteHistoriqueModification("private_idType");
				}
			}
		}
		public string sCol
		{
			get { return private_sCol; }
			set
			{
				if (string.IsNullOrEmpty(value)) value = "";

				// The comparison runs before truncation, so a 12-character code whose first 10
				// characters equal the stored one still counts as a change.
				if (value != private_sCol)
				{
						// limiter la longueur de la chaine a la longueur du champ
					if (!string.IsNullOrEmpty(value) && (value.Length > 10)) value = value.Substring(0, 10);
					private_sCol = value;
					AjouteHistoriqueModification("private_sCol");
				}
			}
		}
		public string sDescription
		{
			get { return private_sDescription; }
			set
			{
				if (string.IsNullOrEmpty(value)) value = "";

				// A description longer than 65536 characters keeps only its first 65536.
				if (value != private_sDescription)
				{
						// limiter la longueur de la chaine a la longueur du champ
					if (!string.IsNullOrEmpty(value) && (value.Length > 65536)) value = value.Substring(0, 65536);
					private_sDescription = value;
					AjouteHistoriqueModification("private_sDescription");
				}
			}
		}
	}

}
