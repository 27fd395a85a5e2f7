/*
 * Restricts document queries by connection type. For user-mode web connections, it builds SQL
 * joins on the DOC_CRIT table so that employees and salaried users only see documents flagged for
 * employee diffusion whose payroll criterion matches their own values. Client connections get a
 * WHERE filter on the diffusable flag instead. The join path depends on the IGED option and the
 * "GED_SALARIE" session variable.
 */
using BRIDATO.SQL;
using BRIDATO.DiaClient.Gestion.Connexion.Enum;
using System;

namespace BRIDATO.DiaClient.Gestion.Attribut
{
    class BRIDATOAttributSecuriteDocDiffusable : Attribute, IACDAttributSecurite
    {
        private const string _CRITERE_ACTPAIE = "ACTPAIE";
        private const string _CRITERE_CTTACDPAIE = "CTTACDPAIE";
        private const string _CRITERE_DIFFUSABLE_EMPLOYE = "DIFFUEMP";

        public string getJointureSecurite(BRIDATOBddCnx cnx, BRIDATOAttributTableBdd tableASecuriser)
        {

            IACDConnexionDia cnxDia = (IACDConnexionDia)cnx;
            if (cnxDia.Mode == BRIDATOEnumTypeConnexion.Utilisateur)
            {
                string strSalarie = cnxDia.getVariableSession("GED_SALARIE");

                // Joins apply when the IGED option is unavailable, or when a GED_SALARIE session
                // value is present even though IGED is available.
                if (!cnxDia.isOptionDisponible(BRIDATOEnumOptionWeb._OPTION_IGED) || !string.IsNullOrEmpty(strSalarie))
                {
                    // The Employe role is checked before Salarie, so a user holding both roles
                    // gets the ACTPAIE join. DOC_CRIT is joined twice under two aliases: one
                    // requires DIFFUEMP = 'OUI' and the other restricts the payroll criterion.
                    if (cnxDia.webuserEnCours.HasRole(BRIDATOEnrWebuser_adresse.EnumWuserType.Employe))
                    {
                        return BRIDATOBddCnx.transformeNomTableEnAlias(tableASecuriser, "JOIN DOC_CRIT AS DOC_CRIT_SECUD ON ( DOC_CRIT_SECUD.DAA_ID = DOC_ARBO_ADR.DAA_ID AND DOC_CRIT_SECUD.CRITGED_CODE = 'DIFFUEMP' AND  DOC_CRIT_SECUD.DOC_CRIT_VALEUR = 'OUI') "
                                                         + "JOIN DOC_CRIT AS DOC_CRIT_SECUE ON ( DOC_CRIT_SECUE.DAA_ID = DOC_ARBO_ADR.DAA_ID AND DOC_CRIT_SECUE.CRITGED_CODE = 'ACTPAIE' AND  DOC_CRIT_SECUE.DOC_CRIT_VALEUR IN (" + cnxDia.getValeurCritereEmploye + ") )");
                    }
                    if (cnxDia.webuserEnCours.HasRole(BRIDATOEnrWebuser_adresse.EnumWuserType.Salarie))
                    {
                        return BRIDATOBddCnx.transformeNomTableEnAlias(tableASecuriser, "JOIN DOC_CRIT AS DOC_CRIT_SECUD ON ( DOC_CRIT_SECUD.DAA_ID = DOC_ARBO_ADR.DAA_ID AND DOC_CRIT_SECUD.CRITGED_CODE = 'DIFFUEMP' AND  DOC_CRIT_SECUD.DOC_CRIT_VALEUR = 'OUI') "
                                                    + "JOIN DOC_CRIT AS DOC_CRIT_SECUE ON ( DOC_CRIT_SECUE.DAA_ID = DOC_ARBO_ADR.DAA_ID AND DOC_CRIT_SECUE.CRITGED_CODE = 'CTTACDPAIE' AND  DOC_CRIT_SECUE.DOC_CRIT_VALEUR IN (" + cnxDia.getValeurCritereSalarie + ") )");
                    }
                    // This is reached only when neither role matched, and it removes the session
                    // value so it is not reused.
                    if (!string.IsNullOrEmpty(strSalarie))
                    {
                        cnxDia.SupprimerVariableSession("GED_SALARIE");
                    }
                }
            }
            // An empty string adds no join.
            return "";
        }


        public string getWhereSecurite(BRIDATOBddCnx cnx, BRIDATOAttributTableBdd tableASecuriser)
        {
            //renvoyer le nom de la colonne a securiser en fonction du type de connexion au cas ou on ne porte pas le même nom
            if (((IACDConnexionDia)cnx).estUnClient)
            {
                // Only client connections are limited to documents with DOC_B_DIFFUSABLE set to 1.
                return "DOCUMENT.DOC_B_DIFFUSABLE=1";
            }
            return "";
        }

        public string[] getTablesJointureSecurite(BRIDATOBddCnx cnx)
        {
            return null;
        }
    }
}
