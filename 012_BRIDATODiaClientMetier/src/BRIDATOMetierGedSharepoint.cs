using System;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.Util;
using BRIDATO.DiaClient.Gestion.GED.Enum;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Édition et partage en ligne des documents GED sur SharePoint (Microsoft Graph).
    /// État (issue 5) : seules la vérification d'une configuration et la lecture des codes d'erreur Graph sont
    /// branchées sur BRIDATOMoteurStockageSharepoint / BRIDATOMicrosoftGraph ; les opérations sur un document
    /// (G10-G12) lèvent une BRIDATOException que ProxyGed rend dans errDernierMessageErreur.
    /// </summary>
    public class BRIDATOMetierGedSharepoint
    {
        private readonly BRIDATOBddDiaClientCnx cnx;
        private const string NonBranche = "Partage SharePoint des documents non disponible dans cette version";

        public BRIDATOMetierGedSharepoint(BRIDATOBddDiaClientCnx cnx)
        {
            this.cnx = cnx;
        }

        /// <summary>
        /// Codes d'erreur Graph portés par l'exception (vide si ce n'est pas une erreur Graph)
        /// </summary>
        public string[] RecupererCodesErreurGraph(Exception e)
        {
            return new BRIDATOMoteurStockageSharepoint().RecupererCodesErreurGraph(e) ?? new string[0];
        }

        public BRIDATOGedConfigurationSharepoint VerifierConfiguration(string idClient, string cleSecrete, string idLocataire, string nomDomaine, string nomSite)
        {
            return new BRIDATOMoteurStockageSharepoint().VerifierConfiguration(idClient, cleSecrete, idLocataire, nomDomaine, nomSite);
        }

        public BRIDATOEnrDoc_arbo_adr EnvoyerDocument(long daaId) => throw new BRIDATOException(NonBranche);
        public void RecupererDocumentDepuisSharepoint(long daaId, bool force) => throw new BRIDATOException(NonBranche);
        public bool libereDocument(long daaId) => throw new BRIDATOException(NonBranche);
        public void SupprimerDossier() => throw new BRIDATOException(NonBranche);
        public string RecupererLienDocumentEnLigne(long daaId, BRIDATOEnumSharepointUrlAction action, out bool estUnBlob) { estUnBlob = false; throw new BRIDATOException(NonBranche); }
        public string RecupererLienLancementApplication(long daaId, out bool estUnBlob) { estUnBlob = false; throw new BRIDATOException(NonBranche); }
        public BRIDATOGedPermissionSharepoint[] RecupererPermissions(long daaId) => throw new BRIDATOException(NonBranche);
        public BRIDATOGedPermissionSharepoint[] AjouterPermissions(long daaId, string[] mails, BRIDATOEnumSharepointRole role, bool envoiMail, string message) => throw new BRIDATOException(NonBranche);
        public void SupprimerPermissions(long daaId, string permissionId) => throw new BRIDATOException(NonBranche);
        public BRIDATOGedPermissionSharepoint CreerLienPartage(long daaId, BRIDATOEnumSharepointUrlAction action, BRIDATOEnumSharepointScope scope, DateTime? dateExpiration) => throw new BRIDATOException(NonBranche);
    }
}
