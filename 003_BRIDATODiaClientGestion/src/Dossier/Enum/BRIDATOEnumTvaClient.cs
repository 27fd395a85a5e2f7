/*
 * Client VAT cases; ClientExonere is zero, so it is the default value.
 */
namespace BRIDATO.DiaClient.Gestion.Dossier.Enum
{
    public enum BRIDATOEnumTvaClient
    {
        ClientExonere = 0,

        ClientFrance = 1,

        ClientTaux2013 = 2
    }
}
