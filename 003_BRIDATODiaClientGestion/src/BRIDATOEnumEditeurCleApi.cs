namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Who issued a dossier's API key (ADRESSE_CLE_API.ADRCLEAPI_I_EDITEUR). Manuel, the column's
    /// default 0, is a key made by hand: without an expiry date it never expires, while a key of
    /// any other editor expires one month after its timestamp.
    /// </summary>
    public enum BRIDATOEnumEditeurCleApi
    {
        Manuel = 0,
    }
}
