/*
 * Microsoft application credentials: client id, client secret and tenant id, stored in public
 * fields by the constructor, whose identifiantTenant fills IdentifiantLocataire.
 */
namespace BRIDATO.DiaClient.Gestion.OAuth.Modeles
{
    public class BRIDATOIdentifiantsMicrosoft
    {
        public string IdentifiantClient;
        public string SecretClient;
        public string IdentifiantLocataire;

        public BRIDATOIdentifiantsMicrosoft(string identifiantClient, string secretClient, string identifiantTenant)
        {
            IdentifiantClient = identifiantClient;
            SecretClient = secretClient;
            IdentifiantLocataire = identifiantTenant;
        }
    }
}
