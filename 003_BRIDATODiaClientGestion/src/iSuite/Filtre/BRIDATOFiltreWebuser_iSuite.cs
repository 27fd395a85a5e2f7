/*
 * Builds a SQL condition on WEBUSER_ISUITE columns from whichever filter properties are set. It
 * starts from "1" and appends one " AND column=value" equality for each set property, with every
 * value passed through BRIDATOChaineSQL.Quote. Properties left unset add nothing.
 */
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion.iSuite.Filtre
{
    /// <summary>
    /// Correspond aux colonnes de la table WEBUSER_ISUITE 
    /// </summary>
    public class BRIDATOFiltreWebuser_isuite
    {
        /// <summary>
        /// The nullable properties mean that null leaves the matching column out of the condition.
        /// </summary>
        public int? Id { get; set; }
        public int? AdrId { get; set; }
        public string NomPrenom { get; set; }
        public string Email { get; set; }
        public bool? IDepot { get; set; }
        public bool? IGed { get; set; }
        public bool? IPaie { get; set; }
        public bool? ICompta { get; set; }
        public string Nom { get; set; }
        public string Prenom { get; set; }

        /// <summary>
        /// Convertit le filtre en requête SQL
        /// </summary>
        public string ToSqlQuery(BRIDATO.SQL.BRIDATOBddCnx cnx)
        {
            BRIDATOChaineSQL chainesql = new BRIDATOChaineSQL(cnx);

            // With no property set, the returned condition is "1" alone.
            string sql = "1";

            if (Id.HasValue)
                sql += " AND WUSER_ID=" + chainesql.Quote(Id);

            if (AdrId.HasValue)
                sql += " AND ADR_ID=" + chainesql.Quote(AdrId);

            // Null and empty strings are both skipped, so this filter cannot test for an empty
            // name, first name or email.
            if (!string.IsNullOrEmpty(NomPrenom))
                sql += " AND WUSER_NOMPRENOM=" + chainesql.Quote(NomPrenom);

            if (!string.IsNullOrEmpty(Prenom))
                sql += " AND WUSER_PRENOM=" + chainesql.Quote(Prenom);

            if (!string.IsNullOrEmpty(Nom))
                sql += " AND WUSER_NOM=" + chainesql.Quote(Nom);

            if (!string.IsNullOrEmpty(Email))
                sql += " AND WUSER_EMAIL=" + chainesql.Quote(Email);

            // The boolean flags are compared as the quoted strings "1" or "0"; for example, IGed =
            // false adds WUSER_B_IGED compared with the quoted "0".
            if (IDepot.HasValue)
                sql += " AND WUSER_B_IDEPOT=" + chainesql.Quote(IDepot.Value ? "1" : "0");

            if (IGed.HasValue)
                sql += " AND WUSER_B_IGED=" + chainesql.Quote(IGed.Value ? "1" : "0");

            if (IPaie.HasValue)
                sql += " AND WUSER_B_IPAIE=" + chainesql.Quote(IPaie.Value ? "1" : "0");

            if (ICompta.HasValue)
                sql += " AND WUSER_B_ICOMPTA=" + chainesql.Quote(ICompta.Value ? "1" : "0");

            return sql;
        }
    }
}
