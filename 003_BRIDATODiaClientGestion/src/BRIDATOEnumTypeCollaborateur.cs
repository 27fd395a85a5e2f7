/*
 * Standard is 0 and API is implicitly 1.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumTypeCollaborateur
    {
        Standard = 0,
        API
    }
}
