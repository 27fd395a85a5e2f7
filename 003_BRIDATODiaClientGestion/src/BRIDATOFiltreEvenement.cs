/*
 * Holds optional event criteria and turns them into the condition of a SQL WHERE clause. A field
 * that is null, or an idEve of zero, adds nothing. Each criterion that is set is joined to the
 * others with AND.
 */
using System;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{

    /// <summary>
    /// Filtre des événements
    /// </summary>
    public class BRIDATOFiltreEvenement
    {
        public long idEve;
        public String Collaborateur;
        public int[] Etats;
        public int[] CategoriesN1;
        public String DateDebut;
        public String DateFin;
        public long[] Dossiers;

        /// <summary>
        /// Convertie un filtre en requete SQL
        /// </summary>
        /// <param name="cnx">Connection à la bdd</param>
        /// <returns></returns>
        public string ToSqlQuery(BRIDATO.SQL.BRIDATOBddCnx cnx)
        {
            BRIDATO.SQL.BRIDATOChaineSQL outilSQL = new BRIDATO.SQL.BRIDATOChaineSQL(cnx);
            // The seed "1" lets every criterion start with " AND ", and it stays true when nothing
            // is set. With only idEve = 7, the result is "1 AND EVE_ID = 7".
            string req = "1";

            if (idEve != 0)
            {
                req += " AND EVE_ID = " + idEve;
            }

            if (Dossiers != null && Dossiers.Length > 0)
            {
                req += " AND " + outilSQL.construitConditionIn(Dossiers, "EVENEMENT.ADR_ID");
            }

            if (Collaborateur != null)
            {
                req += " AND EVENEMENT.COL_CODE = " + outilSQL.Quote(Collaborateur);
            }

            if (Etats != null)
            {
                // The int states are widened to long for construitConditionIn, which also takes
                // the long ids of Dossiers.
                req += " AND " + outilSQL.construitConditionIn(Etats.ToList().Select(T => (long)T).ToArray(), "EVE_I_ETAT");
            }

            if (CategoriesN1 != null)
            {
                req += " AND " + outilSQL.construitConditionIn(CategoriesN1.ToList().Select(T => (long)T).ToArray(), "QUALIFEVE_ID_N1");
            }

            if (DateDebut != null)
            {
                // Both date bounds are strict, so events dated exactly DateDebut or DateFin are
                // left out. The text is passed through Quote, not added raw.
                req += " AND EVE_DATE > " + outilSQL.Quote(DateDebut);
            }

            if (DateFin != null)
            {
                req += " AND EVE_DATE < " + outilSQL.Quote(DateFin);
            }

            return req;
        }
    }
}
