/*
 * Four web connection modes numbered 0 to 3, including blocked access.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumCollabModeCnxWeb
    {
        _MDP_DIACLIENT = 0,
        _ACCES_WEB_BLOQUE = 1,
        _CHANGEMENT_REQUIS = 2,
        _MDP_WEB = 3
    }
}
