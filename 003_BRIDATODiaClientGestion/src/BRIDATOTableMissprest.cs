using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.SQL;
using BRIDATO.Util;
using System;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    #region SQL
   
    /// <summary>
    /// Selections go through the same client-file security rule on ADR_ID as missions.
    /// </summary>
    [BRIDATOAttributSecuriteDiaClient(BRIDATOSecuriteDiaClient.Adresse, "ADR_ID")]
    internal class BRIDATOTableMissprest : BRIDATO.SQL.BRIDATOTable<BRIDATOEnrMissprest>
    {
        #region Constructeurs
        public BRIDATOTableMissprest(BRIDATOBddCnx bddcnx)
            : base(bddcnx, false)
        {
        }
        internal BRIDATOTableMissprest(BRIDATOBddCnx bddcnx, bool barchive = false)
            : base(bddcnx, barchive)
        {
        }
        #endregion
        #region implementations methodes et 
        protected override Type getTypeEnregistrement()
        {
            return (typeof(BRIDATOEnrMissprest));
        }
        #endregion
        #region proprietes
        public BRIDATOEnrPrestation[] prestations
        {
            get
            {
                // Reads the "prestations" link and casts each element to a service record.
                return (getArrayTableLie("prestations").Cast<BRIDATOEnrPrestation>().ToArray());
            }
        }
        #endregion
        #region methodes

        /// <summary>
        /// Récupérer les prestations d'une mission.
        /// </summary>
        /// <param name="missid">identifiant de la mission.</param>
        /// <returns>Liste de prestations</returns>
        public BRIDATOEnrPrestation[] recupPrestations(Int64 missid)
        {
            // Returns one service per link row of the mission, and an empty array when none exist.
            SQLSelectEnregistrementsAvecSecurite("MISSPREST.MISS_ID=" + missid, "", "");
            return (enregistrements.Select(T=>T.oPrestation).ToArray());
        }


        /// <summary>
        /// récupère les paramètres pour la prestation.
        /// </summary>
        /// <param name="codePrestation">code de la prestation à affecter.</param>
        /// <param name="adrid">identifiant du dossier.</param>
        /// <param name="exocode">code de l'exercice.</param>
        /// <param name="misscode">code de la mission.</param>
        /// <returns>l'enregistrement.</returns>
        public BRIDATOEnrPrestation RecupererPrestation(string codePrestation,
                                                          Int64 adrid,
                                                          string exocode,
                                                          string misscode)
        {
            // All four criteria are always applied; null or empty codes are quoted as they are.
            string condition = "MISSPREST.ADR_ID=" + adrid;
            condition += " AND MISSPREST.PREST_CODE=" + outilSQL.Quote(codePrestation);
            condition += " AND MISSPREST.EXO_CODE=" + outilSQL.Quote(exocode);
            condition += " AND MISSPREST.MISS_CODE=" + outilSQL.Quote(misscode);
            SQLSelectEnregistrementsAvecSecurite(condition, "", "");
            // Takes the service from the first matching link row, or null when no row matches.
            return (enregistrements.FirstOrDefault())?.oPrestation;
        }

        /// <summary>
        /// Récupère l'ordre max des prestations sur la mission.
        /// </summary>
        /// <param name="missId">identifiant de la mission</param>
        /// <returns>l'ordre le plus élevé.</returns>
        public int recupMaxOrdre(Int64 missId)
        {
            // The highest order among the mission's services; the next one takes that value plus
            // one.
            return (Convert.ToInt16(SQLMaximum("MISSP_I_ORDRE", "MISSPREST.MISS_ID=" + missId)));
        }


        /// <summary>
        /// récupérer les prestations d'un dossier avec le console (paramétrage à l'enseigne.
        /// </summary>
        /// <param name="filtre">les conditions de récupération</param>
        /// <returns></returns>
        public BRIDATOEnrMissprest[] RecupererPrestations(BRIDATOFiltreMissionPrestation filtre)
        {
            // The whole condition comes from the filter, built against this connection, and the
            // result replaces the current record set.
            SQLSelectEnregistrementsAvecSecurite(filtre.ToSqlQuery(cnx), "", "");
            return (enregistrements);
        }
        #endregion
    }
    #endregion
}
