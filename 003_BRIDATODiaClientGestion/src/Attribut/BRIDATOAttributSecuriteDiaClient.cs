/*
 * Class attribute that builds SQL fragments restricting rows by address or by collaborator,
 * depending on the connection mode. The security kind and the column name are fixed by the
 * constructor, and each method first finds which table alias carries ADR_ID or COL_CODE.
 * getTablesJointureSecurite names the per-collaborator view, and getJointureSecurite joins it. In
 * collaborator mode with address security, the condition from getWhereSecurite tests ADR_ID_SECU,
 * which exists only through that join, so both must be applied together.
 */
using System;
using System.Linq;
using BRIDATO.Util;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion.Attribut
{
    [AttributeUsage(AttributeTargets.Class)]
    class BRIDATOAttributSecuriteDiaClient : Attribute, IACDAttributSecurite
    {
        /// <summary>
        /// Security kind; it picks the key column to look for (COL_CODE for Collaborateur, ADR_ID
        /// otherwise) and the view to join.
        /// </summary>
        private BRIDATOSecuriteDiaClient iBridatoSecurite;
        /// <summary>
        /// Column of the secured table compared with the view's key, prefixed with the alias that
        /// was found.
        /// </summary>
        private string sRubriqueBdd;

        public BRIDATOAttributSecuriteDiaClient(BRIDATOSecuriteDiaClient piBridatoSecurite, string psRubriqueBdd)
            : base()
        {
            iBridatoSecurite = piBridatoSecurite;
            sRubriqueBdd = psRubriqueBdd;
        }

        /// <summary>
        /// A join is produced only in collaborator mode with a non-empty security code; every other
        /// case returns an empty string.
        /// </summary>
        public string getJointureSecurite(BRIDATOBddCnx cnx, BRIDATOAttributTableBdd tableASecuriser)
        {
            IACDConnexionDia connexionDia = cnx as IACDConnexionDia;

            if (connexionDia.Mode == BRIDATOEnumTypeConnexion.Collaborateur && !string.IsNullOrEmpty(connexionDia.CodeCollaborateurSecurite))
            {
                string sRubjointure = "ADR_ID";
                if (this.iBridatoSecurite == BRIDATOSecuriteDiaClient.Collaborateur) sRubjointure = "COL_CODE";

                string sTableJointureSecurite = string.Empty;
                // The column name is matched case-insensitively through ToUpper. If the main table
                // lacks it, the sub-tables are searched, and because the loop does not break, the
                // last matching sub-table wins.
                if (tableASecuriser.tabRubrique.Where(T => T.sNomRubrique.ToUpper() == sRubjointure).FirstOrDefault() != null) // rubrique dans la table courante
                {
                    sTableJointureSecurite = tableASecuriser.sNomAlias + ".";
                }
                else
                {
                    foreach (BRIDATOAttributTableBdd tableBdd in tableASecuriser.tabTables)  // test sur les tables
                    {
                        if (tableBdd.tabRubrique.Where(T => T.sNomRubrique.ToUpper() == sRubjointure).FirstOrDefault() != null)
                        {
                            sTableJointureSecurite = tableBdd.sNomAlias + ".";
                        }
                    }
                }
                // When no table carries the key column, no join is added and this attribute does
                // not restrict the query.
                if (string.IsNullOrEmpty(sTableJointureSecurite)) return string.Empty;

                switch (iBridatoSecurite)
                {
                    case BRIDATOSecuriteDiaClient.Adresse:
                        // A LEFT JOIN keeps unmatched rows with a null ADR_ID_SECU, which
                        // getWhereSecurite then filters; e.g. code ABC, alias t, column ADR_ID
                        // gives " LEFT JOIN v_adresse_ABC on (ADR_ID_SECU=t.ADR_ID) ".
                        return " LEFT JOIN v_adresse_" + connexionDia.CodeCollaborateurSecurite + " on (ADR_ID_SECU=" + sTableJointureSecurite + sRubriqueBdd + ") ";
                    case BRIDATOSecuriteDiaClient.Collaborateur:
                        // An inner join, so rows without a matching collaborator in the view are
                        // dropped.
                        return " JOIN v_collab_" + connexionDia.CodeCollaborateurSecurite + " on (COL_CODE_SECU=" + sTableJointureSecurite + sRubriqueBdd + ") ";
                    default:
                        throw new BRIDATOException("Securite d'accés " + iBridatoSecurite.ToString() + " non définit.");
                }
            }
            return string.Empty;

        }

        /// <summary>
        /// Returns null for any other mode, for an empty security code, or for an unhandled
        /// security kind.
        /// </summary>
        public string[] getTablesJointureSecurite(BRIDATOBddCnx cnx)
        {
            IACDConnexionDia connexionDia = cnx as IACDConnexionDia;

            if (connexionDia.Mode == BRIDATOEnumTypeConnexion.Collaborateur && !string.IsNullOrEmpty(connexionDia.CodeCollaborateurSecurite))
            {
                switch (iBridatoSecurite)
                {
                    case BRIDATOSecuriteDiaClient.Adresse:
                        return new string[] { "v_adresse_" + connexionDia.CodeCollaborateurSecurite };

                    case BRIDATOSecuriteDiaClient.Collaborateur:
                        return new string[] { "v_collab_" + connexionDia.CodeCollaborateurSecurite };
                }
            }
            return null;
        }

        /// <summary>
        /// The alias is resolved before the mode is checked, so a missing key column gives an empty
        /// condition in every mode.
        /// </summary>
        public string getWhereSecurite(BRIDATOBddCnx cnx, BRIDATOAttributTableBdd tableASecuriser)
        {
            string sRubjointure = "ADR_ID";
            if (this.iBridatoSecurite == BRIDATOSecuriteDiaClient.Collaborateur) sRubjointure = "COL_CODE";

            string sTableJointureSecurite = string.Empty;
            if (tableASecuriser.tabRubrique.Where(T => T.sNomRubrique.ToUpper() == sRubjointure).FirstOrDefault() != null) // rubrique dans la table courante
            {
                sTableJointureSecurite = tableASecuriser.sNomAlias + ".";
            }
            else
            {
                foreach (BRIDATOAttributTableBdd tableBdd in tableASecuriser.tabTables)  // test sur les tables
                {
                    if (tableBdd.tabRubrique.Where(T => T.sNomRubrique.ToUpper() == sRubjointure).FirstOrDefault() != null)
                    {
                        sTableJointureSecurite = tableBdd.sNomAlias + ".";
                    }
                }
            }
            if (string.IsNullOrEmpty(sTableJointureSecurite)) return string.Empty;

            IACDConnexionDia connexionDia = cnx as IACDConnexionDia;
            if (connexionDia.Mode == BRIDATOEnumTypeConnexion.Client || connexionDia.Mode == BRIDATOEnumTypeConnexion.Utilisateur)
            {
                switch (iBridatoSecurite)
                {
                    case BRIDATOSecuriteDiaClient.Adresse:

                        // A web user sees the addresses linked to it through webuser_adresse, and
                        // any other client sees only its current address id.
                        if (connexionDia.estUnUtilisateur)
                        {
                            return string.Format(" {0}{1} IN (SELECT ADR_ID FROM webuser_adresse JOIN adresse USING (ADR_ID) WHERE wuser_id={2}) ", sTableJointureSecurite, sRubriqueBdd, connexionDia.webuserEnCours.idId);
                        }
                        else
                        {
                            return string.Format(" {0}{1} IN (SELECT ADR_ID FROM adresse WHERE adr_id = {2}) ", sTableJointureSecurite, sRubriqueBdd, connexionDia.iAdrIdEnCours);
                        }

                    case BRIDATOSecuriteDiaClient.Collaborateur:
                        return "";

                    default:
                        throw new BRIDATOException(string.Format("Securite d'accés {0} non définit.", iBridatoSecurite.ToString()));
                }
            }
            if (connexionDia.Mode == BRIDATOEnumTypeConnexion.Collaborateur && !string.IsNullOrEmpty(connexionDia.CodeCollaborateurSecurite))
            {
                switch (iBridatoSecurite)
                {
                    case BRIDATOSecuriteDiaClient.Collaborateur:
                        break;  // Sécurité au niveau BRIDATOBddCnx.getWhereCollaborateurSecurite
                    case BRIDATOSecuriteDiaClient.Adresse:
                        // Keeps rows matched by the LEFT JOIN, or rows whose column equals 0.
                        return " (" + "ADR_ID_SECU" + " is not null OR " + sTableJointureSecurite + sRubriqueBdd + "=0) ";
                }
            }
            return string.Empty;
        }
    }
}
