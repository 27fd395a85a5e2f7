using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.DiaClient.Gestion.Divers.Enum;
using BRIDATO.SQL;
using BRIDATO.Util;
using System;
using BRIDATO.Secu;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableEchec_telechargement : BRIDATO.SQL.BRIDATOTable<BRIDATOEnrEchec_telechargement>
    {

        #region méthodes d'instances

        /// <summary>
        /// Returns the failures of one dossier and one origin since the start date, inclusive, in
        /// chronological order.
        /// </summary>
        public BRIDATOEnrEchec_telechargement[] RecupererDepuis(long idDossier, BRIDATOEnumOrigineTelechargement origineTelechargement, DateTime debut)
        {
            base.SQLSelectEnregistrements(outilSQL.OperationEt(
                string.Format("ADR_ID = {0}", idDossier),
                string.Format("ETEL_I_ORIGINE = {0}", (int)origineTelechargement),
                string.Format("ETEL_TIMESTP >= '{0:yyyy-MM-dd HH:mm:ss}'", debut)),
                "ETEL_TIMESTP"
            );
            return enregistrements;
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
        public BRIDATOTableEchec_telechargement(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
        }

        internal BRIDATOTableEchec_telechargement(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive) { }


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
            return typeof(BRIDATOEnrEchec_telechargement);
        }


        #endregion


    }
}
