using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.SQL;
using System;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.Secu;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableBanque : BRIDATO.SQL.BRIDATOTable<BRIDATOEnrBanque>
    {
        #region méthodes d'instances

        /// <summary>
        /// Returns null for a blank company code without querying.
        /// </summary>
        public BRIDATOEnrBanque RecupererParDefaut(string codeSociete)
        {
            if (string.IsNullOrWhiteSpace(codeSociete))
            {
                return null;
            }

            // If several banks are marked as default, the one with the smallest BANQUE_CODE is
            // returned.
            SQLSelectEnregistrements("BANQUE.SOC_CODE=" + outilSQL.Quote(codeSociete) + " AND BANQUE.BANQUE_B_DEFAUT=1", "BANQUE.BANQUE_CODE", "LIMIT 1");
            return PremierEnregistrementOuNull();
        }

        #endregion
        #region constructeurs
        /// <remarks> 
        /// A l'issue de cette méthode :
        /// la table peut être créée.
        /// A l'issue d'une création, l'appellant aura l'obligation de détruire la table 
        /// si la base globale est différente de la base du dossier. 
        /// </remarks>
        /// <param name="bddcnx"> 
        /// Connexion à la BDD. 
        /// </param>
        public BRIDATOTableBanque(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
        }

        internal BRIDATOTableBanque(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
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
            return typeof(BRIDATOEnrBanque);
        }

        #endregion
    }
}
