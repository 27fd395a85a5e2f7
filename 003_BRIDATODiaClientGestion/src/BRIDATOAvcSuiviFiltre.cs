/*
 * Builds the WHERE condition used to read follow-up records, with one optional criterion per
 * field. The condition starts as "1" and each field that is set appends an " AND " equality
 * clause, so a filter with nothing set matches every row.
 */
using System;
using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{
    [Serializable]
    public class BRIDATOAvcSuiviFiltre
    {
        public long iAdrId;
        public string Nic;
        public string idInfent;
        public BRIDATOEnumAvcTypeSuivi? TypeSuivi;
        public BRIDATOEnumAvcEtatSuivi? EtatSuivi;


        public string Destinataire;

        public BRIDATOAvcSuiviFiltre()
        {
        }


        #region méthodes (internal)

        /// <summary>
        /// Méthode qui retourne une chaine de caractère que l'on transmet au SQL lors de La récupération des données dans la table AVCPRODUCTIONSUIVI
        /// </summary>
        internal string getConditionSQL(BRIDATOBddCnx cnx)
        {
            var outilSql = new BRIDATOChaineSQL(cnx);
            var cndWhere = "1";

            // Only a positive iAdrId filters; 0 or a negative value adds nothing, and the id is
            // passed as a decimal.
            if (iAdrId > 0)
            {
                cndWhere += @" AND " + outilSql.construitConditionEgal((decimal)iAdrId, "ADR_ID");
            }
            // A null or empty idInfent adds no condition.
            if (!string.IsNullOrEmpty(idInfent))
            {
                cndWhere += @" AND " + outilSql.construitConditionEgal(idInfent, "AVCPRODSUIVI_INFENT");
            }

            if (!string.IsNullOrEmpty(Nic))
                cndWhere += @" AND " + outilSql.construitConditionEgal(Nic, "AVCPRODADR_REGROUP");

            if (!string.IsNullOrEmpty(Destinataire))
                cndWhere += @" AND " + outilSql.construitConditionEgal(Destinataire, "AVCPRODSUIVI_DESTINATAIRE");

            // A value is used only if present and defined in its enum, so an undefined value cast
            // into the field adds no clause.
            if (TypeSuivi.HasValue && Enum.IsDefined(typeof(BRIDATOEnumAvcTypeSuivi), TypeSuivi))
                cndWhere += @" AND " + outilSql.construitConditionEgal((int)TypeSuivi.Value, "AVCPRODSUIVILOG_TYPE_SUIVI");


            if (EtatSuivi.HasValue && Enum.IsDefined(typeof(BRIDATOEnumAvcEtatSuivi), EtatSuivi))
                cndWhere += @" AND " + outilSql.construitConditionEgal((int)EtatSuivi.Value, "AVCPRODSUIVILOG_ETAT_SUIVI");

            return cndWhere;
        }

        #endregion méthodes (internal)
    }
}
