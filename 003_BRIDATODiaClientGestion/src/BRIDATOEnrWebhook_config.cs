/*
 * Maps WEBHOOK_CONFIG rows: a key, an iEtat state, entity and action codes, a name, a description,
 * a URL, a secret and a message. BRIDATOTableWebhook_config filters on WHC_ID and WHC_I_ETAT when
 * fetching configurations, and compares WHC_NOM, WHC_MEMO_URL, WHC_I_ENTITY and WHC_I_ACTION when
 * looking for a clashing row, so changes to those columns change that test. String setters
 * normalise null to empty and cut to the column's iSizeMax before passing the private field name
 * to AjouteHistoriqueModification.
 */
using System;

using BRIDATO.SQL;
using BRIDATO.Util;


namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Objet BDD gérant la table WEBHOOK_CONFIG
    /// </summary>

    [BRIDATOAttributTableBdd("WEBHOOK_CONFIG", false, false)]
    public class BRIDATOEnrWebhook_config : BRIDATOEnr
    {
		/* 
		 *  privates fields
		 */ 
		[BRIDATOAttributRubriqueBdd("WHC_ID", isKey: true, iSize: 900)]
		private long private_idId;
		/// <summary>
		/// Holds the integer value of BRIDATOEnumWebhookEtat, matched by the Recuperer filter.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("WHC_I_ETAT", iSize: 900)]
		private int private_iEtat;
		/// <summary>
		/// Entity and action are plain ints; the clash test treats a URL as taken only when both of
		/// these also match.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("WHC_I_ENTITY", iSize: 900)]
		private int private_iEntity;
		[BRIDATOAttributRubriqueBdd("WHC_I_ACTION", iSize: 900)]
		private int private_iAction;
		[BRIDATOAttributRubriqueBdd("WHC_NOM", iSize: 900, iSizeMax: 50)]
		private string private_sNom = "";
		[BRIDATOAttributRubriqueBdd("WHC_DESCRIPTION", iSize: 900, iSizeMax: 100)]
		private string private_sDescription = "";
		/// <summary>
		/// The URL and message columns allow 65536 characters, the same limit their setters cut to.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("WHC_MEMO_URL", iSize: 900, iSizeMax: 65536)]
		private string private_sUrl = "";
		[BRIDATOAttributRubriqueBdd("WHC_SECRET", iSize: 900, iSizeMax: 100)]
		private string private_sSecret = "";
		[BRIDATOAttributRubriqueBdd("WHC_MEMO_MESSAGE", iSize: 900, iSizeMax: 65536)]
		private string private_sMessage = "";

		/* 
		 *	Constructor
		 */
		public BRIDATOEnrWebhook_config():base()
        {

        }

        /* 
         *	Methods
         */
        public override Type getTypeBRIDATOTable() { return typeof(BRIDATOTableWebhook_config); }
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
		public int iEtat
		{
			get { return private_iEtat; }
			set
			{
				if (value != private_iEtat)
				{
					private_iEtat = value;
					AjouteHistoriqueModification("private_iEtat");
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
					// EnregistrementEstUnique reports any other row with the same name, whatever
					// its URL, entity or action.
					if (!string.IsNullOrEmpty(value) && value.Length > 50) value = value.Substring(0, 50);
					private_sNom = value;
					AjouteHistoriqueModification("private_sNom");
				}
			}
		}
		public string sDescription
		{
			get { return private_sDescription; }
			set
			{
				if (string.IsNullOrEmpty(value)) value = "";
				if (value != private_sDescription)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 100) value = value.Substring(0, 100);
					private_sDescription = value;
					AjouteHistoriqueModification("private_sDescription");
				}
			}
		}
		public string sUrl
		{
			get { return private_sUrl; }
			set
			{
				if (string.IsNullOrEmpty(value)) value = "";
				if (value != private_sUrl)
				{
					// Example: a 70000-character URL keeps its first 65536 characters, and the
					// clash test then compares that shortened value.
					if (!string.IsNullOrEmpty(value) && value.Length > 65536) value = value.Substring(0, 65536);
					private_sUrl = value;
					AjouteHistoriqueModification("private_sUrl");
				}
			}
		}
		public string sSecret
		{
			get { return private_sSecret; }
			set
			{
				if (string.IsNullOrEmpty(value)) value = "";
				if (value != private_sSecret)
				{
					// A secret longer than 100 characters is stored shortened, with no error
					// reported to the caller.
					if (!string.IsNullOrEmpty(value) && value.Length > 100) value = value.Substring(0, 100);
					private_sSecret = value;
					AjouteHistoriqueModification("private_sSecret");
				}
			}
		}
		public int iEntity
		{
			get { return private_iEntity; }
			set
			{
				if (value != private_iEntity)
				{
					private_iEntity = value;
					AjouteHistoriqueModification("private_iEntity");
				}
			}
		}
		public int iAction
		{
			get { return private_iAction; }
			set
			{
				if (value != private_iAction)
				{
					private_iAction = value;
					AjouteHistoriqueModification("private_iAction");
				}
			}
		}
		public string sMessage
		{
			get { return private_sMessage; }
			set
			{
				if (string.IsNullOrEmpty(value)) value = "";
				if (value != private_sMessage)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 65536) value = value.Substring(0, 65536);
					private_sMessage = value;
					AjouteHistoriqueModification("private_sMessage");
				}
			}
		}

	}
}
