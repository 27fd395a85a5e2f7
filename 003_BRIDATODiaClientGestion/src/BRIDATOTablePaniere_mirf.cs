using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Table PANIERE_MIRF
    /// </summary>
    internal class BRIDATOTablePaniere_mirf : BRIDATOTable<BRIDATOEnrPaniere_mirf>
    {
        public BRIDATOTablePaniere_mirf(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrPaniere_mirf);
        }

        /// <summary>
        /// Supprime les lignes de découpage (MIRF) du document de panier
        /// </summary>
        public bool delBlob(BRIDATOEnrPaniere_doc document)
        {
            return DeleteEnregistrements(outilSQL.construitConditionEgal(document.idId, "PDOC_ID"));
        }
    }
}
