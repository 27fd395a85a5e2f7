using BRIDATO.DiaClient.Gestion;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Collaborateurs du cabinet (table COLLAB)
    /// </summary>
    public partial class BRIDATOMetierCollab
    {
        private readonly BRIDATOBddDiaClientCnx cnx;

        public BRIDATOMetierCollab(BRIDATOBddDiaClientCnx cnx)
        {
            this.cnx = cnx;
        }

        /// <summary>
        /// Collaborateur de code donné ("root" désigne ADMIN), restreint par la sécurité du collaborateur connecté
        /// si demandé ; null s'il n'existe pas ou n'est pas visible
        /// </summary>
        public BRIDATOEnrCollab RecupererCollaborateur(string code, bool bavecSecurite)
        {
            return new BRIDATOTableCollab(cnx).RecupererCollaborateur(code, bavecSecurite);
        }
    }
}
