using System;
using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Filtre des collaborateurs : sans critère, tous les collaborateurs sont retenus
    /// </summary>
    public class BRIDATOFiltreCollaborateur
    {
        /// <summary>
        /// Service (COLLAB.SERV_CODE), when set.
        /// </summary>
        public string CodeService { get; set; }

        /// <summary>
        /// Function (COLLAB.FONC_CODE), when set.
        /// </summary>
        public string CodeFonction { get; set; }

        /// <summary>
        /// Firm (COLLAB.SOC_CODE), when set.
        /// </summary>
        public string CodeSociete { get; set; }

        /// <summary>
        /// Present or left collaborators (left: a leaving date before today, as
        /// BRIDATOEnrCollab.isSorti); null or Tous keeps both.
        /// </summary>
        public BRIDATOEnumPresenceCollaborateur? Presence { get; set; }

        public string ToSqlQuery(BRIDATOBddCnx cnx)
        {
            var outilSQL = new BRIDATOChaineSQL(cnx);
            string sql = "1";

            if (!string.IsNullOrEmpty(CodeService))
                sql += " AND COLLAB.SERV_CODE = " + outilSQL.Quote(CodeService);
            if (!string.IsNullOrEmpty(CodeFonction))
                sql += " AND COLLAB.FONC_CODE = " + outilSQL.Quote(CodeFonction);
            if (!string.IsNullOrEmpty(CodeSociete))
                sql += " AND COLLAB.SOC_CODE = " + outilSQL.Quote(CodeSociete);

            string aujourdhui = outilSQL.Quote(BRIDATODate.DateTimeVersDateChaine(DateTime.Today, BRIDATODate.Format.DATE));
            if (Presence == BRIDATOEnumPresenceCollaborateur.Present)
                sql += " AND (COLLAB.COL_DATE_SORTIE = '' OR COLLAB.COL_DATE_SORTIE >= " + aujourdhui + ")";
            else if (Presence == BRIDATOEnumPresenceCollaborateur.Sorti)
                sql += " AND COLLAB.COL_DATE_SORTIE <> '' AND COLLAB.COL_DATE_SORTIE < " + aujourdhui;

            return sql;
        }
    }
}
