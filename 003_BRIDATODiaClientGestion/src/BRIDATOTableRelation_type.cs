using System;
using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Read access to the relation type table.
    /// </summary>
    internal class BRIDATOTableRelation_type : BRIDATOTable<BRIDATOEnrRelation_type>
    {
        /// <summary>
        /// Récupère les types de relations
        /// </summary>
        /// <returns></returns>
        public BRIDATOEnrRelation_type[] RecupererRelationTypes()
        {
            // Loads every relation type without a condition.
            this.SelectEnregistrements();
            return this.enregistrements;
        }

        /// <summary>
        /// Récupère un type de relation
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public BRIDATOEnrRelation_type RecupererRelationType(string code)
        {
            // Looks up a single relation type by its code.
            return this.SelectUnEnregistrement(code);
        }

        public BRIDATOTableRelation_type(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
            // !!!! RELATION_TYPE NON ARCHIVABLE
        }

        internal BRIDATOTableRelation_type(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
            // !!!! RELATION_TYPE NON ARCHIVABLE
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrRelation_type);
        }
    }
}
