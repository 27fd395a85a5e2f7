using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion.Dossier.Filtre
{
    /// <summary>
    /// Filter for the API keys of the dossiers (table ADRESSE_CLE_API), used by
    /// BRIDATOTableAdresse_cle_api.RecupererClefsApi(filtre). No caller sets a criterion yet, so it
    /// has none and matches every key (the table's security on ADR_ID still applies).
    /// </summary>
    public class BRIDATOFiltreAdrCleApi
    {
        /// <summary>
        /// Converts the filter to an SQL condition.
        /// </summary>
        /// <param name="cnx">Database connection.</param>
        /// <returns>The condition, "1" when no criterion applies.</returns>
        public string ToSqlQuery(BRIDATOBddCnx cnx)
        {
            return "1";
        }
    }
}
