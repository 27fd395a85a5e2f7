/*
 * Maps WEBLOG rows holding a key, a WLOG_TIMESTP timestamp, two integer codes WLOG_METIER and
 * WLOG_CLASSE, a UUID string of up to 100 characters and a message of up to 65536, with
 * BRIDATOTableWeblog as its table class. Setters follow the same pattern as the other records:
 * compare, normalise and cut strings, then record the private field name.
 */
using System;

using BRIDATO.SQL;
using BRIDATO.Util;


namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Objet BDD gérant la table WEBLOG
    /// </summary>

    [BRIDATOAttributTableBdd("WEBLOG", false, true)]
    public class BRIDATOEnrWeblog : BRIDATOEnr
    {
		/* 
		 *  privates fields
		 */ 
		[BRIDATOAttributRubriqueBdd("WLOG_ID", isKey: true, iSize: 457)]
		private long private_idId;
		/// <summary>
		/// Unlike the other columns, this attribute is built from positional arguments and carries
		/// ACDSQLConst.CURRENT_TIMESTAMP.
		/// </summary>
		[BRIDATOAttributRubriqueBdd("WLOG_TIMESTP", false, BRIDATOAttributRubriqueBdd.ACDSQLConst.CURRENT_TIMESTAMP, true, false, 457, 0)]
		private System.DateTime private_timestpTimestp;
		[BRIDATOAttributRubriqueBdd("WLOG_METIER", iSize: 457)]
		private int private_iMetier;
		[BRIDATOAttributRubriqueBdd("WLOG_CLASSE", iSize: 457)]
		private int private_iClasse;
		[BRIDATOAttributRubriqueBdd("WLOG_UUID", iSize: 457, iSizeMax: 100)]
		private string private_sUuid = "";
		[BRIDATOAttributRubriqueBdd("WLOG_MSG", iSize: 457, iSizeMax: 65536)]
		private string private_sMsg = "";

		/* 
		 *	Constructor
		 */
		public BRIDATOEnrWeblog():base()
        {

        }

        /* 
         *	Methods
         */
        public override Type getTypeBRIDATOTable() { return typeof(BRIDATOTableWeblog); }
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
		public System.DateTime timestpTimestp
		{
			get { return private_timestpTimestp; }
			set
			{
				// DateTime compares by value, so assigning the same instant again records nothing;
				// a field never set holds DateTime.MinValue.
				if (value != private_timestpTimestp)
				{
					private_timestpTimestp = value;
					AjouteHistoriqueModification("private_timestpTimestp");
				}
			}
		}
		public string sUuid
		{
			get { return private_sUuid; }
			set
			{
				if (string.IsNullOrEmpty(value)) value = "";
				if (value != private_sUuid)
				{
					if (!string.IsNullOrEmpty(value) && value.Length > 100) value = value.Substring(0, 100);
					private_sUuid = value;
					AjouteHistoriqueModification("private_sUuid");
				}
			}
		}
		public int iMetier
		{
			get { return private_iMetier; }
			set
			{
				if (value != private_iMetier)
				{
					private_iMetier = value;
					AjouteHistoriqueModification("private_iMetier");
				}
			}
		}
		public int iClasse
		{
			get { return private_iClasse; }
			set
			{
				if (value != private_iClasse)
				{
					private_iClasse = value;
					AjouteHistoriqueModification("private_iClasse");
				}
			}
		}
		public string sMsg
		{
			get { return private_sMsg; }
			set
			{
				if (string.IsNullOrEmpty(value)) value = "";
				if (value != private_sMsg)
				{
					// Example: a 70000-character message keeps its first 65536 characters, and a
					// null message is stored as an empty string.
					if (!string.IsNullOrEmpty(value) && value.Length > 65536) value = value.Substring(0, 65536);
					private_sMsg = value;
					AjouteHistoriqueModification("private_sMsg");
				}
			}
		}

	}
}
