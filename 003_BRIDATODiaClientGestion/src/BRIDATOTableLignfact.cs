using System;
using BRIDATO.SQL;
using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.Secu;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Access to these rows is tied to the dossier through ADR_ID.
    /// </summary>
    [BRIDATOAttributSecuriteDiaClient(BRIDATOSecuriteDiaClient.Adresse, "ADR_ID")]
    internal class BRIDATOTableLignfact : BRIDATO.SQL.BRIDATOTable<BRIDATOEnrLignfact>
    {
        #region méthodes d'instances

        public BRIDATOEnrLignfact[] RecupererParFacture(long idFacture)
        {
            // Lines are returned in line-number order, which is the order of the invoice.
            base.SQLSelectEnregistrements(string.Format("LIGNFACT.FACT_ID={0}", idFacture), "LFACT_I_NUMLIGNE");
            return enregistrements;
        }

        #endregion

        #region constructeurs
        /// <remarks>
        /// Actions effectuées lors de la création d'un objet de type BRIDATOTableLignfact
        /// </remarks>
        /// <param name="bddcnx">
        /// liaison a la base de donnée
        /// </param>
        public BRIDATOTableLignfact(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
        }

        internal BRIDATOTableLignfact(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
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
            return typeof(BRIDATOEnrLignfact);
        }



        #endregion
    }
}
