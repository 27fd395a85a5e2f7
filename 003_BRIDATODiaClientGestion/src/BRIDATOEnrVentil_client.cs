/*
 * Maps VENTIL_CLIENT rows to an object with a string key VENTCLI_CODE of at most 10 characters and
 * a label of at most 50, paired with BRIDATOTableVentil_client through getTypeBRIDATOTable. Both
 * setters normalise null to empty, ignore unchanged values, truncate, and record the changed field
 * by its private name.
 */
using System;

using BRIDATO.SQL;
using BRIDATO.Util;


namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Objet BDD gérant la table VENTIL_CLIENT
    /// </summary>

    [BRIDATOAttributTableBdd("VENTIL_CLIENT", false, false)]
    public class BRIDATOEnrVentil_client : BRIDATOEnr
    {
		/* 
		 *  privates fields
		 */ 
		[BRIDATOAttributRubriqueBdd("VENTCLI_CODE", isKey: true, iSize: 1, iSizeMax: 10)]
		private string private_sCode = "";
		[BRIDATOAttributRubriqueBdd("VENTCLI_LIBELLE", iSize: 1, iSizeMax: 50)]
		private string private_sLibelle = "";

		/* 
		 *	Constructor
		 */
		public BRIDATOEnrVentil_client():base()
        {

        }

        /* 
         *	Methods
         */
        public override Type getTypeBRIDATOTable() { return typeof(BRIDATOTableVentil_client); }
        public override string ToString() { return private_sCode.ToString();  }

		/* 
		 *	Properties
		 */
		public string sCode
		{
			get { return private_sCode; }
			set
			{
				if (string.IsNullOrEmpty(value)) value = "";
				if (value != private_sCode)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 10) value = value.Substring(0, 10);
					private_sCode = value;
					AjouteHistoriqueModification("private_sCode");
				}
			}
		}
		public string sLibelle
		{
			get { return private_sLibelle; }
			set
			{
				if (string.IsNullOrEmpty(value)) value = "";
				if (value != private_sLibelle)
				{
					// Example: a 60-character label keeps its first 50 characters, the same limit
					// as iSizeMax on VENTCLI_LIBELLE, and no error is raised.
					if (!string.IsNullOrEmpty(value) && value.Length > 50) value = value.Substring(0, 50);
					private_sLibelle = value;
					AjouteHistoriqueModification("private_sLibelle");
				}
			}
		}

	}
}
