/*
 * Maps VUEIGED rows with a long key VUEIGED_ID, an ARBOIGED_ID_ROOT value, a default flag and a
 * name of up to 100 characters, tied to BRIDATOTableVueiged. The numeric and boolean setters only
 * compare and record, while sNom also normalises null to empty and truncates before recording.
 */
using System;

using BRIDATO.SQL;
using BRIDATO.Util;


namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Objet BDD gérant la table VUEIGED
    /// </summary>

    [BRIDATOAttributTableBdd("VUEIGED", false, false)]
    public class BRIDATOEnrVueiged : BRIDATOEnr
    {
		/* 
		 *  privates fields
		 */ 
		[BRIDATOAttributRubriqueBdd("VUEIGED_ID", isKey: true, iSize: 550)]
		private long private_idId;
		[BRIDATOAttributRubriqueBdd("ARBOIGED_ID_ROOT", iSize: 550)]
		private long private_idArboigedRoot;
		[BRIDATOAttributRubriqueBdd("VUEIGED_B_DEFAUT", iSize: 550)]
		private bool private_bDefaut;
		[BRIDATOAttributRubriqueBdd("VUEIGED_NOM", iSize: 550, iSizeMax: 100)]
		private string private_sNom = "";

		/* 
		 *	Constructor
		 */
		public BRIDATOEnrVueiged():base()
        {

        }

        /* 
         *	Methods
         */
        public override Type getTypeBRIDATOTable() { return typeof(BRIDATOTableVueiged); }
        /// <summary>
        /// The key gives the text form, so a new record whose id was never set shows as 0.
        /// </summary>
        public override string ToString() { return private_idId.ToString();  }

		/* 
		 *	Properties
		 */
		public long idId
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
		public string sNom
		{
			get { return private_sNom; }
			set
			{
				if (string.IsNullOrEmpty(value)) value = "";
				if (value != private_sNom)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 100) value = value.Substring(0, 100);
					private_sNom = value;
					AjouteHistoriqueModification("private_sNom");
				}
			}
		}
		public long idArboigedRoot
		{
			get { return private_idArboigedRoot; }
			set
			{
				if (value != private_idArboigedRoot)
				{
					private_idArboigedRoot = value;
					AjouteHistoriqueModification("private_idArboigedRoot");
				}
			}
		}
		public bool bDefaut
		{
			get { return private_bDefaut; }
			set
			{
				// The field starts as false, so setting bDefaut to false on a new record is not
				// counted as a change.
				if (value != private_bDefaut)
				{
					private_bDefaut = value;
					AjouteHistoriqueModification("private_bDefaut");
				}
			}
		}

	}
}
