using BRIDATO.DiaClient.Gestion;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Cabinets (table SOCIETE).
    /// </summary>
    public class BRIDATOMetierCabinet
    {
        private readonly BRIDATOBddDiaClientCnx connexion;

        private BRIDATOBddDiaClientCnx cnx => connexion ?? throw new BRIDATOException("La connexion n'est pas ouverte");

        public BRIDATOMetierCabinet(BRIDATOBddDiaClientCnx cnx)
        {
            connexion = cnx;
        }

        /// <summary>Le cabinet du code, null s'il n'existe pas ou si le code est vide.</summary>
        public BRIDATOEnrSociete RecupererCabinet(string codeCabinet)
        {
            if (string.IsNullOrEmpty(codeCabinet))
                return null;
            return new BRIDATOTableSociete(cnx).SelectUnEnregistrement(codeCabinet);
        }
    }
}
