using BRIDATO.DiaClient.Gestion;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Objet métier des dossiers clients
    /// </summary>
    public partial class BRIDATOMetierDossier
    {
        private readonly BRIDATOBddDiaClientCnx cnx;

        public BRIDATOMetierDossier(BRIDATOBddDiaClientCnx cnx)
        {
            this.cnx = cnx;
        }

        /// <summary>
        /// Liste de référence des formes juridiques, par code
        /// </summary>
        public BRIDATOEnrForme_juridique[] RecupererFormesJuridiques()
        {
            BRIDATOTableForme_juridique table = new BRIDATOTableForme_juridique(cnx);
            table.SQLSelectEnregistrements("", "FORME_JURIDIQUE.JUR_CODE");
            return table.enregistrements;
        }
    }
}
