/*
 * Connection types with System at 0 and the other members implicit up to 4.
 */
namespace BRIDATO.DiaClient.Gestion
{
	public enum BRIDATOEnumTypeConnexion
    {
		System = 0,
        Collaborateur,
        Client,
        Utilisateur,
        CollaborateurExterieur
    }
}
