/*
 * Correspondent types with implicit values 0 to 4.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumTypeCorrespondant
    {
        MonCorresp = 0,
        Responsable,
        Regulier,
        Niveau3,
        Facturation
    }
}
