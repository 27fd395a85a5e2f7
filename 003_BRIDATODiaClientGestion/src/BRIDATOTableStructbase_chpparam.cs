using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Structure des rubriques paramétrables (STRUCTBASE_CHPPARAM), lue en entier à la construction
    /// </summary>
    internal class BRIDATOTableStructbase_chpparam : BRIDATOTable<BRIDATOEnrStructbase_chpparam>
    {
        public BRIDATOTableStructbase_chpparam(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
            recupAll();
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrStructbase_chpparam);
        }
    }
}
