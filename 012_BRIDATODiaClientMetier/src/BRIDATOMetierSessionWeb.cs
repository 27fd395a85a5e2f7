using System.Collections.Generic;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Gestion.Connexion.Enum;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Sessions web du portail iSuiteExpert : jetons d'identification (WEB_IDENTITY) remis au navigateur
    /// </summary>
    public class BRIDATOMetierSessionWeb
    {
        private readonly BRIDATOBddDiaClientCnx cnx;

        public BRIDATOMetierSessionWeb(BRIDATOBddDiaClientCnx cnx)
        {
            this.cnx = cnx;
        }

        /// <summary>
        /// Jeton web (UUID) pour un collaborateur, un dossier ou un utilisateur web, portant les variables de
        /// session données (recopiées : le dictionnaire de l'appelant n'est pas modifié) ; null sans identité
        /// </summary>
        public string GenererJetonIdentification(object identite, Dictionary<string, string> variables)
        {
            if (identite == null)
                return null;
            Dictionary<string, string> vars = variables == null ? new Dictionary<string, string>() : new Dictionary<string, string>(variables);
            return new BRIDATOTableWeb_identity(cnx).GenererJetonIdentification(identite, BRIDATOEnumModeJeton.Web, vars)?.sUuid;
        }

        /// <summary>
        /// Supprime les jetons expirés
        /// </summary>
        public void EpurerJetonsIdentification()
        {
            new BRIDATOTableWeb_identity(cnx).EpurerJetonsIdentification();
        }
    }
}
