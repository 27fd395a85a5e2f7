using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.SQL;
using System;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.Secu;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTablePays : BRIDATO.SQL.BRIDATOTable<BRIDATOEnrPays>
    {
        #region méthodes d'instances

        /// <summary>
        /// A null label is looked up as an empty string. Returns the first match, or null if there
        /// is none.
        /// </summary>
        public BRIDATOEnrPays RecupererParLibelle(string libelle)
        {
            SQLSelectEnregistrements("PAYS.PAYS_LIBELLE=" + outilSQL.Quote(libelle ?? string.Empty));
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
        public BRIDATOTablePays(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
        }

        internal BRIDATOTablePays(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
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
            return typeof(BRIDATOEnrPays);
        }

        #endregion
    }
}
