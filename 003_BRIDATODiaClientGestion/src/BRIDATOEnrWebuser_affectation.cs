/*
 * Maps WEBUSER_AFFECTATION rows: a key WUSER_AFFECT_ID, the WUSER_ADRESSE_ID of an address row
 * held as a plain Int64 rather than a linked record, and an integer option value, with
 * BRIDATOTableWebuser_affectation as its table class. Setters store and record a value only when
 * it differs from the current one.
 */
using System;

using BRIDATO.SQL;
using BRIDATO.Util;


namespace BRIDATO.DiaClient.Gestion
{
	[BRIDATOAttributTableBdd("WEBUSER_AFFECTATION", false, false)]
	public class BRIDATOEnrWebuser_affectation : BRIDATOEnr
	{
		public BRIDATOEnrWebuser_affectation():base() {}
		public override Type getTypeBRIDATOTable() { return typeof(BRIDATOTableWebuser_affectation); }
		public override string ToString() { return private_id.ToString();  }

		/* 
		 *  privates fields
		 */ 
		[BRIDATOAttributRubriqueBdd("WUSER_AFFECT_ID", isKey: true, iSize: 500)]
		private Int64 private_id;
		[BRIDATOAttributRubriqueBdd("WUSER_ADRESSE_ID", iSize: 500)]
		private Int64 private_idWuserAdresse;
		[BRIDATOAttributRubriqueBdd("WUSER_AFFECT_I_OPTION", iSize: 500)]
		private int private_iOption;

		/*
		 *	Properties
		 */
		public Int64 id
		{
			get { return private_id; }
			set
			{
				if (value != private_id)
				{
					private_id = value;
					AjouteHistoriqueModification("private_id");
				}
			}
		}
		public Int64 idWuserAdresse
		{
			get { return private_idWuserAdresse; }
			set
			{
				if (value != private_idWuserAdresse)
				{
					private_idWuserAdresse = value;
					AjouteHistoriqueModification("private_idWuserAdresse");
				}
			}
		}
		public int iOption
		{
			get { return private_iOption; }
			set
			{
				// iOption is an unrestricted int, with no bit helpers in this class.
				if (value != private_iOption)
				{
					private_iOption = value;
					AjouteHistoriqueModification("private_iOption");
				}
			}
		}
	}
}
