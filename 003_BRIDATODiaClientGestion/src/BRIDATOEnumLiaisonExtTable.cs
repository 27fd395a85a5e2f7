/*
 * Link target tables with implicit values 0 to 7, where SANS_LIAISON is 0.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumLiaisonExtTable
    {
        SANS_LIAISON,
        ADRESSE,
        SOCIETE,
        COLLAB,
        CORRESP,
        WEBUSER,
        DOC_ARBO_ADR,
        PANIERE_DOC
    }
}
