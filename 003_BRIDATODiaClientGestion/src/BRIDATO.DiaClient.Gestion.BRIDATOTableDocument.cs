using System;
using System.Linq;


namespace BRIDATO.DiaClient.Gestion
{
    #region EnrDocument


    class BRIDATOTableDocument : BRIDATO.SQL.BRIDATOTable<BRIDATOEnrDocument>
    {
        public BRIDATOTableDocument(BRIDATO.SQL.BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {

        }
        /// <summary>
        /// Internal so only archive subclasses choose the store; public callers get the live store
        /// through the other constructor.
        /// </summary>
        internal BRIDATOTableDocument(BRIDATO.SQL.BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {

        }
        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrDocument);
        }

        public BRIDATOEnrCollab[] collabs
        {
            get
            {
                // Each call rebuilds a new array from the linked table "collabs"; the cast throws
                // if a linked record is not a BRIDATOEnrCollab.
                return getArrayTableLie("collabs").Cast<BRIDATOEnrCollab>().ToArray();
            }
        }
        public BRIDATOEnrCollab[] collabsMODIF
        {
            get
            {
                return getArrayTableLie("collabsMODIF").Cast<BRIDATOEnrCollab>().ToArray();
            }
        }
    }
    #endregion
}
