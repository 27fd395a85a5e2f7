/*
 * Origins 0 to 4, where _ORIGINE_DIACLIENT is the default 0.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumOrigine
    {
        _ORIGINE_DIACLIENT = 0,
        _ORIGINE_WEB = 1,
        _ORIGNE_ICOLLECTE = 2,
        _ORIGINE_DEMATBOX = 3,
        _QONTO = 4
    }
}
