using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.SQL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BRIDATO.Secu;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTablePaniere_facturex : BRIDATO.SQL.BRIDATOTable<BRIDATOEnrPaniere_facturex>
    {
        #region méthodes d'instances

        /// <summary>
        /// Returns null for ids of zero or less without querying.
        /// </summary>
        public BRIDATOEnrPaniere_facturex RecupererParDocument(long pDocId)
        {
            if (pDocId <= 0)
            {
                return null;
            }

            SQLSelectEnregistrements("PANIERE_FACTUREX.PDOC_ID=" + pDocId);
            if (!premierEnregistrementExist())
            {
                return null;
            }

            // When several rows point to the same document, the one with the highest id is
            // returned.
            return enregistrements.OrderByDescending(memo => memo.idId).FirstOrDefault();
        }

        public BRIDATOEnrPaniere_facturex[] RecupererParDocuments(IEnumerable<long> pDocIds)
        {
            // A null input counts as empty. Ids of zero or less and duplicates are dropped before
            // the IN clause is built.
            var ids = (pDocIds ?? Enumerable.Empty<long>())
                .Where(id => id > 0)
                .Distinct()
                .ToArray();

            // Returns an empty array instead of running a query with an empty IN list.
            if (ids.Length == 0)
            {
                return Array.Empty<BRIDATOEnrPaniere_facturex>();
            }

            string condition = outilSQL.construitConditionIn(ids, "PANIERE_FACTUREX.PDOC_ID");
            SQLSelectEnregistrements(condition);

            if (!premierEnregistrementExist())
            {
                return Array.Empty<BRIDATOEnrPaniere_facturex>();
            }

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
        public BRIDATOTablePaniere_facturex(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
        }

        internal BRIDATOTablePaniere_facturex(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive) { }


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
            return typeof(BRIDATOEnrPaniere_facturex);
        }

        #endregion


    }
}
