using System;
using BRIDATO.SQL;
using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.Secu;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableTaux_tva : BRIDATO.SQL.BRIDATOTable<BRIDATOEnrTaux_tva>
    {
        #region méthodes d'instances

        /// <summary>
        /// An empty condition returns every rate, with the most recent validity date first.
        /// </summary>
        public BRIDATOEnrTaux_tva[] RecupererTous()
        {
            base.SQLSelectEnregistrements(string.Empty, "TVA_DATE_VALID DESC");
            return enregistrements;
        }

        #endregion

        #region constructeurs
        /// <remarks>
        /// Actions effectuées lors de la création d'un objet de type BRIDATOTableTaux_tva
        /// </remarks>
        /// <param name="bddcnx">
        /// liaison a la base de donnée
        /// </param>
        public BRIDATOTableTaux_tva(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
        }

        internal BRIDATOTableTaux_tva(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }


        #endregion

        #region Méthodes abstraites implémentées

        /// <summary> 
        /// Renvoie le type d'un enregistrement couplé.
        /// </summary>
        /// <returns> 
        /// Un objet type de classe dérivée de BRIDATOEnr
        /// </returns>
        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrTaux_tva);
        }



        #endregion
    }
}
