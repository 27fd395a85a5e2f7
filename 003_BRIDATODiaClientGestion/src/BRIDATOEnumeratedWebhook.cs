/*
 * Webhook action, state and event enums, each starting at 1 so that 0 is never a named value.
 */
using System.ComponentModel;

namespace BRIDATO.DiaClient.Gestion
{
	public enum BRIDATOEnumWebhookAction
	{
		Inserer = 1,
		Modifier = 2,
		Supprimer = 3
	}

	public enum BRIDATOEnumWebhookEtat
	{
		NonActive = 1,
		Active = 2,
		Erreur = 3
	}

	/// <summary>
	/// Each event carries a Description text that can be read through reflection.
	/// </summary>
	public enum BRIDATOEnumWebhookEvenement
	{
        [Description("doc_arbo_adr")]
        DocumentGED = 1,

		[Description("adresse")]
		Adresse = 2,
		
		[Description("corresp")]
		Correspondant = 3,
	}
}
