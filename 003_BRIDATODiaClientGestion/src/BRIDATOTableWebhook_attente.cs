/*
 * Table class for BRIDATOEnrWebhook_attente that adds deletion and selection of all rows sharing
 * one WHA_CONFIG_ID, building the condition by writing the long id into the SQL text.
 */
using System;

using BRIDATO.SQL;


namespace BRIDATO.DiaClient.Gestion
{
	internal class BRIDATOTableWebhook_attente: BRIDATOTable<BRIDATOEnrWebhook_attente>
	{

		/// Constructeur pour les enregistrements
		public BRIDATOTableWebhook_attente(BRIDATOBddCnx bddcnx)
			:base(bddcnx, false)
		{
		}

		/// Constructeur pour les enregistrements archives
		internal BRIDATOTableWebhook_attente(BRIDATOBddCnx bddcnx, bool barchive = false)
			: base(bddcnx, barchive)
		{
		}

		protected override System.Type getTypeEnregistrement() { return typeof(BRIDATO.DiaClient.Gestion.BRIDATOEnrWebhook_attente); }


		internal bool SupprimerParConfigId(long configid)
		{
			return DeleteEnregistrements($"WHA_CONFIG_ID = {configid}");
		}
		internal BRIDATOEnrWebhook_attente[] RecupererParConfigId(long configid)
		{
			// The select fills the inherited enregistrements array, which is then returned as the
			// result.
			SQLSelectEnregistrements($"WHA_CONFIG_ID = {configid}", "", "");
			return enregistrements;
		}
		
	}
}
