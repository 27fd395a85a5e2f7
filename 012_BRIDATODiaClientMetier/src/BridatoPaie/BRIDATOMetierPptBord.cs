using BRIDATO.DiaClient.Gestion;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Tableau de bord de paie (table PP_TBORD) : une ligne par dossier et par origine (BRIDATOEnumiOriginePp_tbord)
    /// </summary>
    public class BRIDATOMetierPptBord
    {
        private readonly BRIDATOBddDiaClientCnx cnx;

        public BRIDATOMetierPptBord(BRIDATOBddDiaClientCnx cnx)
        {
            this.cnx = cnx;
        }

        /// <summary>Lignes correspondant au filtre par l'exemple (rubriques renseignées des enregistrements)</summary>
        public BRIDATOEnrPp_tbord[] recupPp_tbord(BRIDATOEnrPp_tbord[] filtre)
        {
            return new BRIDATOTablePp_tbord(cnx).getPp_tbord(filtre) ?? new BRIDATOEnrPp_tbord[0];
        }

        /// <summary>Enregistre la ligne (création si son id est 0) et la renvoie relue</summary>
        public BRIDATOEnrPp_tbord SauvegardePp_tbord(BRIDATOEnrPp_tbord ligne)
        {
            return new BRIDATOTablePp_tbord(cnx).SauvegardeEnregistrement(ligne);
        }

        public bool SupprimePp_tbord(long id)
        {
            return new BRIDATOTablePp_tbord(cnx).supprime(id);
        }
    }
}
