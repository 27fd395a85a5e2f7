/*
 * Maps a PLANNING_CORRESP row that links a planning id to a correspondent and carries two flags.
 * The correspondent is held as a BRIDATOEnrCorresp object rather than a raw id, and its attribute
 * pairs PLANNING_CORRESP.COR_ID with CORRESP.COR_ID. Each setter assigns and calls
 * AjouteHistoriqueModification only when the value differs; getTypeBRIDATOTable names
 * BRIDATOTablePlanning_corresp.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
	/// <summary>
	/// Classe d'enregistrement de la liaison entre un planning et un correspondant
	/// </summary>
	[BRIDATOAttributTableBdd("PLANNING_CORRESP", false, false)]
	public class BRIDATOEnrPlanning_corresp : BRIDATOEnr
	{
		[BRIDATOAttributRubriqueBdd("PLACOR_ID", true, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 6, 0)]
		private Int64 private_idId;

		[BRIDATOAttributRubriqueBdd("PLA_ID", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 6, 0)]
		private Int64 private_idPla;

		/// <summary>
		/// Starts as null, so oCorresp returns null until a correspondent object is assigned.
		/// </summary>
		[BRIDATOAttributCleExterneBdd("corresps", "PLANNING_CORRESP.COR_ID", "CORRESP.COR_ID", 0, 6)]
		private BRIDATOEnrCorresp private_oCorresp = null;

		[BRIDATOAttributRubriqueBdd("PLACOR_B_EMAIL", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 6, 0)]
		private bool private_bEmail;

		[BRIDATOAttributRubriqueBdd("PLACOR_B_CONFIRME", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.Aucun, true, false, 6, 0)]
		private bool private_bConfirme;

		public override Type getTypeBRIDATOTable()
		{
			return typeof(BRIDATOTablePlanning_corresp);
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
		public Int64 idPla
		{
			get { return private_idPla; }
			set
			{
				if (value != private_idPla)
				{
					private_idPla = value;
					AjouteHistoriqueModification("private_idPla");
				}
			}
		}
		public BRIDATOEnrCorresp oCorresp
		{
			get
			{
				return private_oCorresp;
			}
			set
			{
				// The != test decides whether anything is recorded; assigning null while the field
				// is already null does nothing.
				if (value != private_oCorresp)
				{
					private_oCorresp = value;
					AjouteHistoriqueModification("private_oCorresp");
				}
			}
		}
		public bool bEmail
		{
			get { return private_bEmail; }
			set
			{
				// Both flags start false; switching one to true and back to false calls
				// AjouteHistoriqueModification twice.
				if (value != private_bEmail)
				{
					private_bEmail = value;
					AjouteHistoriqueModification("private_bEmail");
				}
			}
		}
		public bool bConfirme
		{
			get { return private_bConfirme; }
			set
			{
				if (value != private_bConfirme)
				{
					private_bConfirme = value;
					AjouteHistoriqueModification("private_bConfirme");
				}
			}
		}
	}
}
