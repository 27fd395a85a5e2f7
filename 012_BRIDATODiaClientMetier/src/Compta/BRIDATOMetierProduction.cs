using System.Linq;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Environnements de production (table ENVIRONNEMENT) déclarés dans DiaClient.
    /// </summary>
    public class BRIDATOMetierProduction
    {
        private readonly BRIDATOBddDiaClientCnx connexion;

        private BRIDATOBddDiaClientCnx cnx => connexion ?? throw new BRIDATOException("La connexion n'est pas ouverte");

        public BRIDATOMetierProduction(BRIDATOBddDiaClientCnx cnx)
        {
            connexion = cnx;
        }

        /// <summary>
        /// Tous les environnements, triés par code ; tableau propre (pas le tampon de la table).
        /// </summary>
        public BRIDATOEnrEnvironnement[] recupereEnvironnements()
        {
            BRIDATOEnrEnvironnement[] tous = new BRIDATOTableEnvironnement(cnx).RecupererEnvironnements();
            return (tous ?? new BRIDATOEnrEnvironnement[0]).OrderBy(e => e.sCode).ToArray();
        }

        /// <summary>
        /// L'environnement du code, null s'il n'existe pas (ou si le code est vide).
        /// </summary>
        public BRIDATOEnrEnvironnement recupereEnvironnement(string code)
        {
            if (string.IsNullOrEmpty(code))
                return null;
            return new BRIDATOTableEnvironnement(cnx).RecupererEnvironnement(code);
        }
    }
}
