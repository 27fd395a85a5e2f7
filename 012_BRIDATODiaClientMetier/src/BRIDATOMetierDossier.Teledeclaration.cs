using BRIDATO.DiaClient.Gestion;

namespace BRIDATO.DiaClient.Metier
{
    public partial class BRIDATOMetierDossier
    {
        /// <summary>
        /// Le dossier (ADRESSE) de l'identifiant, null s'il n'existe pas ; avecSecurite : seulement s'il est
        /// accessible au collaborateur connecté.
        /// </summary>
        public BRIDATOEnrAdresse getDossier(long adrid, bool avecSecurite)
        {
            return new BRIDATOTableAdresse(cnx).getDossier(adrid, avecSecurite);
        }
    }
}
