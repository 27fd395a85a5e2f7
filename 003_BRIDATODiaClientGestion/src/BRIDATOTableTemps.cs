/*
 * Reads TEMPS rows through the generic base table. RecupererTempsCollaborateur asks the
 * BRIDATOFiltreTemps for a SQL condition, selects with it and returns the loaded records.
 */
using System;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Table TEMPS : saisies de temps.
    /// </summary>
    internal class BRIDATOTableTemps : BRIDATOTable<BRIDATOEnrTemps>
    {
        /// <summary>
        /// Temps vérifiant le filtre (voir BRIDATOFiltreTemps.ToSqlQuery)
        /// </summary>
        public BRIDATOEnrTemps[] RecupererTempsCollaborateur(BRIDATOFiltreTemps filtre)
        {
            // The filter builds its own condition from the connection.
            SQLSelectEnregistrements(filtre.ToSqlQuery(cnx));
            // The returned array is the table's enregistrements field, filled by the select just
            // above.
            return enregistrements;
        }

        public BRIDATOTableTemps(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
        }

        internal BRIDATOTableTemps(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrTemps);
        }
    }
}
