/*
 * Maps WEBHOOK_ATTENTE rows, each holding its own key WHA_ID plus WHA_CONFIG_ID and WHA_TABLE_ID
 * values, with BRIDATOTableWebhook_attente as its table class. WHA_CONFIG_ID is the column that
 * table class filters on to fetch or delete every row for one configuration id.
 */
using System;

using BRIDATO.SQL;
using BRIDATO.Util;


namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Objet BDD gérant la table WEBHOOK_ATTENTE
    /// </summary>

    [BRIDATOAttributTableBdd("WEBHOOK_ATTENTE", false, true)]
    public class BRIDATOEnrWebhook_attente : BRIDATOEnr
    {
		/* 
		 *  privates fields
		 */ 
		[BRIDATOAttributRubriqueBdd("WHA_ID", isKey: true, iSize: 900)]
		private long private_idId;
		[BRIDATOAttributRubriqueBdd("WHA_CONFIG_ID", iSize: 900)]
		private long private_idConfigId;
		[BRIDATOAttributRubriqueBdd("WHA_TABLE_ID", iSize: 900)]
		private long private_idTableId;

		/* 
		 *	Constructor
		 */
		public BRIDATOEnrWebhook_attente():base()
        {

        }

        /* 
         *	Methods
         */
        public override Type getTypeBRIDATOTable() { return typeof(BRIDATOTableWebhook_attente); }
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
		public long idConfigId
		{
			get { return private_idConfigId; }
			set
			{
				// Setters record a change only when the new value differs, so assigning 0 to a
				// fresh record leaves the modification history untouched.
				if (value != private_idConfigId)
				{
					private_idConfigId = value;
					AjouteHistoriqueModification("private_idConfigId");
				}
			}
		}
		public long idTableId
		{
			get { return private_idTableId; }
			set
			{
				if (value != private_idTableId)
				{
					private_idTableId = value;
					AjouteHistoriqueModification("private_idTableId");
				}
			}
		}

	}
}
