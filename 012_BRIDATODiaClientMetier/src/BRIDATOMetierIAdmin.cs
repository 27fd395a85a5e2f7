using BRIDATO.DiaClient.Gestion;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Administration iSuite : utilisateurs web (table WEBUSER_ISUITE)
    /// </summary>
    public partial class BRIDATOMetierIAdmin
    {
        private readonly BRIDATOBddDiaClientCnx cnx;

        public BRIDATOMetierIAdmin(BRIDATOBddDiaClientCnx cnx)
        {
            this.cnx = cnx ?? throw new BRIDATOException("La connexion n'est pas ouverte");
        }

        /// <summary>
        /// Utilisateur web identifié par son email (son identifiant de connexion), null s'il n'existe pas
        /// </summary>
        public BRIDATOEnrWebuser_isuite RecupererUtilisateur(string email)
        {
            if (string.IsNullOrWhiteSpace(email))
                return null;
            return new BRIDATOTableWebuser_isuite(cnx).RecupererUtilisateur(email.Trim());
        }
    }
}
