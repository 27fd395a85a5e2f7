using System.Collections.Generic;
using BRIDATO.DiaClient.Gestion;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Objet métier des dépôts de documents (paniers i-Dépôt)
    /// </summary>
    public partial class BRIDATOMetierIDepot
    {
        private readonly BRIDATOBddDiaClientCnx cnx;

        public BRIDATOMetierIDepot(BRIDATOBddDiaClientCnx cnx)
        {
            this.cnx = cnx;
        }

        /// <summary>
        /// Nombre de documents déposés par type de dépôt, selon le filtre
        /// </summary>
        public Dictionary<BRIDATOEnrType_idepot, int> recupNbDocdandDossierParType(BRIDATOFiltrePaniere_doc filtre)
        {
            return new BRIDATOTablePaniere_doc(cnx).recupNbDocuments(filtre);
        }
    }
}
