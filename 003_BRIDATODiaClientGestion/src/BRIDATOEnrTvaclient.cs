/*
 * Maps rows of the TVACLIENT table to an object with a string key TVACLI_CODE and a label
 * TVACLI_LIBELLE, and names BRIDATOTableTvaclient as the table class that loads and stores it.
 * Each setter turns null into an empty string, skips an unchanged value, cuts the text to the
 * column's iSizeMax and then passes the private field name to AjouteHistoriqueModification.
 */
using System;

using BRIDATO.SQL;
using BRIDATO.Util;


namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Objet BDD gérant la table TVACLIENT
    /// </summary>

    [BRIDATOAttributTableBdd("TVACLIENT", false, false)]
    public class BRIDATOEnrTvaclient : BRIDATOEnr
    {
		/* 
		 *  privates fields
		 */ 
		[BRIDATOAttributRubriqueBdd("TVACLI_CODE", isKey: true, iSize: 1, iSizeMax: 10)]
		private string private_sCode = "";
		[BRIDATOAttributRubriqueBdd("TVACLI_LIBELLE", iSize: 1, iSizeMax: 50)]
		private string private_sLibelle = "";

		/* 
		 *	Constructor
		 */
		public BRIDATOEnrTvaclient():base()
        {

        }

        /* 
         *	Methods
         */
        public override Type getTypeBRIDATOTable() { return typeof(BRIDATOTableTvaclient); }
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
					// The comparison above runs on the uncut value, so an 11-character input whose
					// first 10 characters equal the stored code still counts as a change and is
					// recorded.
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
					if (!string.IsNullOrEmpty(value) && value.Length > 50) value = value.Substring(0, 50);
					private_sLibelle = value;
					AjouteHistoriqueModification("private_sLibelle");
				}
			}
		}

	}
}
