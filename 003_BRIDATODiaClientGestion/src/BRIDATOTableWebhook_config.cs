/*
 * Table class for BRIDATOEnrWebhook_config that selects configurations by a list of ids and a
 * state, reads, writes and removes the WHC_BLOB_LOGO column of one row by its key, and looks for a
 * row clashing with a given configuration.
 */
using System;

using BRIDATO.SQL;


namespace BRIDATO.DiaClient.Gestion
{
	internal class BRIDATOTableWebhook_config: BRIDATOTable<BRIDATOEnrWebhook_config>
	{

		/// Constructeur pour les enregistrements
		public BRIDATOTableWebhook_config(BRIDATOBddCnx bddcnx)
			:base(bddcnx, false)
		{
		}

		/// Constructeur pour les enregistrements archives
		internal BRIDATOTableWebhook_config(BRIDATOBddCnx bddcnx, bool barchive = false)
			: base(bddcnx, barchive)
		{
		}

		protected override System.Type getTypeEnregistrement() { return typeof(BRIDATO.DiaClient.Gestion.BRIDATOEnrWebhook_config); }


		internal BRIDATOEnrWebhook_config[] Recuperer(long[] configIds, BRIDATOEnumWebhookEtat etat)
		{
			SQLSelectEnregistrements(outilSQL.construitConditionIn(configIds, "WHC_ID") 
				+ " AND WHC_I_ETAT = " + ((int)etat).ToString());
			return enregistrements;
		}


		internal byte[] RecupererImage(long configId)
		{
			return getBlob(configId, "WHC_BLOB_LOGO");
		}
		internal bool AjouterImage(long configId, byte[] image)
		{
			return setBlob(configId, "WHC_BLOB_LOGO", image);
		}
		internal void SupprimerImage(long configId)
		{
			delBlob(configId, "WHC_BLOB_LOGO");
		}


		internal BRIDATOEnrWebhook_config EnregistrementEstUnique(BRIDATOEnrWebhook_config config)
		{
			string sSql =
				$"(WHC_NOM={outilSQL.Quote(config.sNom)} OR (WHC_MEMO_URL={outilSQL.Quote(config.sUrl)} " +
				$"AND WHC_I_ENTITY={config.iEntity} AND WHC_I_ACTION={config.iAction}))";
			// A row already loaded from the database is excluded by its own WHC_ID so it does not
			// match itself, and the outer parentheses make this exclusion apply to both the name
			// and the URL branch.
			if (config.gestionEnr.bFromBDD)
			{
				sSql += $" AND WHC_ID <> {config.idId}";
			}

			SQLSelectEnregistrements(sSql, "", "");
			return PremierEnregistrementOuNull();
		}
	}
}
