/*
 * Collaborator connection modes with explicit values 0 to 3.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumModeConnexionCollaborateur
    {
        MotDePasseDiaclient = 0
        , AccesWebBloque = 1
        , MotDePasseChangementRequis = 2
        , MotDePasseWeb = 3
    }
}
