/*
 * External link types numbered from 1 up to 16 for the last member. Inserting a member renumbers
 * every member after it.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumLiaisonExtType
    {
        MEG = 1,
        SYCOMORE,
        XAMANCE,
        DLLCOM,
        OAUTH_ACCESS,
        OAUTH_REFRESH,
        OAUTH_EXPIRATION,
        OAUTH_SCOPE,
        CECURITY,
        JSE,
        DEMATCOLLECT,
        JEFACTURE,
        NET_ENTREPRISE,
        JEDECLARE,
        ZENDESK,
        QONTO
    }
}
