/*
 * Table class for BRIDATOEnrCommande records, built on the generic BRIDATOTable and naming that
 * record type through getTypeEnregistrement.
 */
using System;
using BRIDATO;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableCommande : BRIDATOTable<BRIDATOEnrCommande>
    {
        #region Constructeur	
        public BRIDATOTableCommande(BRIDATO.SQL.BRIDATOBddCnx bddcnx) 
            : base(bddcnx, false) { }
        #endregion

        #region Constructeur
        /// <summary>
        /// A call with only the connection binds to the public constructor, so barchive here
        /// applies only when passed explicitly.
        /// </summary>
        internal BRIDATOTableCommande(BRIDATOBddCnx bddcnx, bool barchive = false) 
            : base(bddcnx, barchive) { }
        #endregion

        #region Methodes interface

        protected override System.Type getTypeEnregistrement()
        {
                return (typeof(BRIDATOEnrCommande));
        }

        #endregion
    }
}
