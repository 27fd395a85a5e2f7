/*
 * Builds the body of a SQL WHERE clause over ADRESSE rows from optional criteria that callers set
 * as properties before calling ToSqlQuery. The method starts from the constant "1" and appends an
 * " AND ..." fragment for each criterion that is set, so a filter with nothing set yields just
 * "1". Quoting and IN lists go through a BRIDATOChaineSQL built on the same connection. The
 * connection must also implement IACDConnexionDia, and must be a BRIDATOBddMySQLCnx when it is a
 * client connection or Etat is nonzero, because it is cast to both. Extended searches can also OR
 * in a fragment produced by BRIDATOFiltreCorresp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BRIDATO.SQL;
using BRIDATO.Util;
using BRIDATO.DiaClient.Gestion.Dossier.Enum;
using BRIDATO;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Classe de création d'un filtre pour récupérée os dossiers
    /// </summary>
    public class BRIDATODossierFiltre
    {
        /// <summary>
        /// When true, keeps only addresses whose invoices go out by email or through the Chorus
        /// flag.
        /// </summary>
        public bool Dematerialise;
        public long? AdrId { get; set; }
        public long[] TabAdrId { get; set; }
        public string SocCode { get; set; }
        public string[] TabSocCode { get; set; }
        public string GenreCode { get; set; }
        public bool GenreClient { get; set; } = false;
        public bool Web { get; set; }
        public string AdrCode { get; set; }
        public List<string> AdrCodes { get; set; }
        public string AdrCodeCommencePar { get; set; }
        public long DaaidLettredeMission { get; set; }
        public long[] TabDaaidLettredeMission { get; set; }
        public string Siret { get; set; }
        public List<string> Sirets { get; set; }
        public string Telephone { get; set; }
        public List<string> Telephones { get; set; }
        public string TelCommencePar { get; set; }
        public string DossCompta { get; set; }
        public bool LienComptabilite { get; set; }
        public string DossPaie { get; set; }
        public bool LienPaie { get; set; }
        public string CabCompta { get; set; }
        public string CabPaie { get; set; }
        public string CodeGroupe { get; set; }
        public string[] CodesMissions { get; set; }
        public List<string> CollaborateursLies { get; set; }
        public Dictionary<string, List<string>> CollaborateursAffectes { get; set; }
        public string DateEntree { get; set; }
        public string DateSortie { get; set; }
        public DateTime? DateSortieLimite { get; set; }
        public DateTime? DateHeureModificationDepuis { get; set; }
        public List<string> Emails { get; set; }
        public bool AvacActif { get; set; }
        public string CabinetComptabiliteGI { get; set; }
        public List<string> Genres { get; set; }
        public List<BRIDATOEnumTypeGenre> TypesGenre { get; set; }
        /// <summary>
        /// 1 keeps addresses with no exit date or an exit date after today, 2 keeps addresses that
        /// exited on or before today, and 0 adds no state filter; it is ignored for client
        /// connections.
        /// </summary>
        public int Etat { get; set; }
        /// <summary>
        /// Free search text; RechercheEtendue chooses between a contains match over several columns
        /// and a prefix match on code and name.
        /// </summary>
        public string sRecherche { get; set; }
        public bool RechercheEtendue { get; set; }
        /// <summary>
        /// Recreated on each extended search with AvecCorresp, so it only holds the last search
        /// text.
        /// </summary>
        private BRIDATOFiltreCorresp filtrecorresp { get; set; }
        public BRIDATOEnumTypeCorrespondant TypeCorresp { get; set; }
        public bool AvecCorresp { get; set; }
        public int Limit { get; set; }
        public int Offset { get; set; }

        /// <summary>
        /// Constructeur
        /// </summary>
        public BRIDATODossierFiltre()
        {

        }

        /// <summary>
        /// Construit la requête de filtre sql
        /// </summary>
        public string ToSqlQuery(BRIDATOBddCnx cnx)
        {
            BRIDATOChaineSQL outilSQL = new BRIDATOChaineSQL(cnx);
            // The constant seed lets every later fragment start with " AND"; for example, AdrId =
            // 42 alone gives "1 AND ADRESSE.ADR_ID=42".
            string sql = "1";

            // The long value is inlined without quoting.
            if (AdrId != null) sql += $" AND ADRESSE.ADR_ID={AdrId}";
            if (TabAdrId != null && TabAdrId.Length > 0)
            {
                sql += " AND " + outilSQL.construitConditionIn(TabAdrId, "ADRESSE.ADR_ID");
            }
            // AjouterCondition returns an empty string for null or empty values, so it needs no
            // guard here.
            sql += AjouterCondition("ADRESSE.SOC_CODE", SocCode, outilSQL);
            if (TabSocCode != null && TabSocCode.Length > 0)
            {
                sql += " AND " + outilSQL.construitConditionIn(TabSocCode, "ADRESSE.SOC_CODE");
            }

            sql += AjouterCondition("ADRESSE.GENRE_CODE", GenreCode, outilSQL);
            if (GenreClient)
            {
                sql += " AND GENRE_B_CLIENT = 1 ";
            }

            if (Web)
                sql += " AND ADR_B_ACCDISTANT = 1";

            sql += AjouterCondition("ADR_CODE", AdrCode, outilSQL);
            // AdrCode and AdrCodes are combined with AND, so when both are set a row must satisfy
            // both.
            if (AdrCodes != null && AdrCodes.Any())
            {
                sql += " AND " + outilSQL.construitConditionIn(AdrCodes, "ADR_CODE");
            }

            if (!string.IsNullOrEmpty(AdrCodeCommencePar))
                sql += " AND ADRESSE.ADR_CODE like " + outilSQL.Quote(AdrCodeCommencePar + "%");
            // Zero or negative ids are treated as unset.
            if (DaaidLettredeMission > 0)
                sql += " AND DAA_ID_LM_PRINCIPALE = " + DaaidLettredeMission;
            if (TabDaaidLettredeMission?.Length > 0)
            {
                sql += " AND " + outilSQL.construitConditionIn(TabDaaidLettredeMission, "DAA_ID_LM_PRINCIPALE");
            }

            // The single SIRET is a prefix match, while the Sirets list below uses contains
            // matches joined by OR.
            if (!String.IsNullOrEmpty(Siret))
                sql += " AND ADR_SIRET like " + outilSQL.Quote(Siret + "%");
            if (Sirets != null && Sirets.Any())
            {
                List<string> tabSqlSiret = new List<string>();
                foreach (string sSiret in Sirets)
                {
                    tabSqlSiret.Add("ADR_SIRET like " + outilSQL.Quote("%" + sSiret + "%"));
                }
                sql += " AND (" + string.Join(" OR ", tabSqlSiret.ToArray()) + ")";
            }
            // The stored numbers are stripped of dashes, dots and spaces before an exact
            // comparison, but Telephone itself is quoted as given, so it must already be in
            // stripped form to match.
            if (!String.IsNullOrEmpty(Telephone))
                sql += " AND (REPLACE(REPLACE(REPLACE(ADR_TEL1, '-', ''), '.', ''), ' ', '') = " + outilSQL.Quote(Telephone)
                    + " OR REPLACE(REPLACE(REPLACE(ADR_TEL2, '-', ''), '.', ''), ' ', '') = " + outilSQL.Quote(Telephone) + ")";
            if (Telephones != null && Telephones.Any())
            {
                List<string> tabSqlTelephone = new List<string>();
                foreach (string sTelephone in Telephones)
                {
                    // Strips the input the same way as the column; for example "(01) 23-45.67"
                    // becomes "01234567". Each number then adds three OR terms on ADR_TEL1,
                    // ADR_TEL2 and ADR_FAX.
                    string numNormalise = sTelephone.Replace("-", "").Replace(".", "").Replace(" ", "").Replace("(", "").Replace(")", "");
                    tabSqlTelephone.Add(NormaliserTelephone("ADR_TEL1", numNormalise, outilSQL));
                    tabSqlTelephone.Add(NormaliserTelephone("ADR_TEL2", numNormalise, outilSQL));
                    tabSqlTelephone.Add(NormaliserTelephone("ADR_FAX", numNormalise, outilSQL));
                }
                sql += " AND (" + string.Join(" OR ", tabSqlTelephone.ToArray()) + ")";
            }
            // Prefix match on either normalised phone column; the fax column is not searched here.
            if (!String.IsNullOrEmpty(TelCommencePar))
                sql += " AND (REPLACE(REPLACE(REPLACE(ADR_TEL1, '-', ''), '.', ''), ' ', '') like " + outilSQL.Quote(TelCommencePar + "%")
                    + " OR REPLACE(REPLACE(REPLACE(ADR_TEL2, '-', ''), '.', ''), ' ', '') like " + outilSQL.Quote(TelCommencePar + "%") + ")";
            if (!string.IsNullOrEmpty(DossCompta))
                sql += AjouterCondition("ADRESSE.ADR_DOSSCPTA", DossCompta, outilSQL);
            // Requires a non-empty accounting folder code, independent of DossCompta.
            if (LienComptabilite)
                sql += " AND ADR_DOSSCPTA != " + outilSQL.Quote(string.Empty);
            if (!string.IsNullOrEmpty(DossPaie))
                sql += AjouterCondition("ADRESSE.ADR_DOSSPAIE", DossPaie, outilSQL);
            if (LienPaie)
                sql += " AND ADR_DOSSPAIE != " + outilSQL.Quote(string.Empty);
            if (!string.IsNullOrEmpty(CabCompta))
                sql += AjouterCondition("SOCIETE.SOC_PREFIXE_CPTA", CabCompta, outilSQL);
            if (!string.IsNullOrEmpty(CabPaie))
                sql += AjouterCondition("SOCIETE.SOC_PREFIXE_PAIE", CabPaie, outilSQL);

            sql += AjouterCondition("ADRESSE.GRP_CODE", CodeGroupe, outilSQL);
            // Keeps addresses that have at least one MISSION row whose code is in the list.
            if (CodesMissions != null && CodesMissions.Count() > 0)
                sql += string.Format(@" AND ADRESSE.ADR_ID IN (SELECT DISTINCT ADR_ID FROM MISSION WHERE {0})"
                    , outilSQL.construitConditionIn(CodesMissions, "MISS_CODE"));
            if (CollaborateursLies != null && CollaborateursLies.Any())
            {
                // The "0" seed lets each slot add " OR ..."; the loop covers COL_CODE_N1 to
                // COL_CODE_N15, so a match in any of the 15 collaborator slots keeps the row.
                sql += " AND (0";
                for (int i = 1; i < 16; i++)
                    sql += " OR " + outilSQL.construitConditionIn(CollaborateursLies.ToArray()
                        , string.Format(@"ADRESSE.COL_CODE_N{0}", i));
                sql += ")";
            }
            if (CollaborateursAffectes != null && CollaborateursAffectes.Any())
            {
                // Each key is used as a column name and each value list as its IN list; pairs are
                // joined with AND, so every pair must match.
                foreach (KeyValuePair<string, List<string>> cpl in CollaborateursAffectes)
                {
                    sql += " AND " + outilSQL.construitConditionIn(cpl.Value.ToArray(), cpl.Key);
                }
            }
            // Keeps entry dates strictly between the given date and today, both bounds excluded;
            // today is formatted with the DATE format of BRIDATODate.
            if (DateEntree != null)
                sql += " AND ADRESSE.ADR_DATE_ENTREE > " + outilSQL.Quote(DateEntree)
                    + "AND ADRESSE.ADR_DATE_ENTREE < " + outilSQL.Quote(BRIDATODate.DateTimeVersDateChaine(DateTime.Now, BRIDATODate.Format.DATE));
            if (DateSortie != null)
                sql += " AND ADRESSE.ADR_DATE_SORTIE > " + outilSQL.Quote(DateSortie)
                    + "AND ADRESSE.ADR_DATE_SORTIE < " + outilSQL.Quote(BRIDATODate.DateTimeVersDateChaine(DateTime.Now, BRIDATODate.Format.DATE));
            // Keeps rows with no exit date or an exit date on or after the limit;
            // DateTime.MinValue counts as unset.
            if (DateSortieLimite != null && DateSortieLimite != DateTime.MinValue)
                sql += " AND (ADRESSE.ADR_DATE_SORTIE = '' OR ADRESSE.ADR_DATE_SORTIE >= "
                    + outilSQL.Quote(BRIDATODate.DateTimeVersDateChaine(DateSortieLimite.Value, BRIDATODate.Format.DATE)) + ") ";
            // Keeps rows modified at or after the given date and time, formatted with the DATETIME
            // format.
            if (DateHeureModificationDepuis != null && DateHeureModificationDepuis != DateTime.MinValue)
                sql += " AND ADRESSE.ADR_DATEHEURE_MODIF >= "
                + outilSQL.Quote(BRIDATODate.DateTimeVersDateChaine(DateHeureModificationDepuis.Value, BRIDATODate.Format.DATETIME));
            if (Dematerialise)
                sql += " AND (ADR_I_ENVOIEMAILFACT=1 OR ADR_B_CHORUS=1)";
            if (Emails != null && Emails.Any())
            {
                sql += " AND " + outilSQL.construitConditionIn(Emails.ToArray(), "ADR_EMAIL");
            }

            // The address flag wins when set; when it is 0, the company flag decides.
            if (AvacActif)
                sql += " AND (ADRESSE.ADR_I_AVAC = 1 OR (ADRESSE.ADR_I_AVAC = 0  AND SOCIETE.SOC_I_AVAC = 1))";

            sql += AjouterCondition("SOCIETE.SOC_PREFIXE_GI", CabinetComptabiliteGI, outilSQL);

            if (Genres != null && Genres.Any())
            {
                sql += " AND " + outilSQL.construitConditionIn(Genres.ToArray(), "ADRESSE.GENRE_CODE");
            }

            // Each declared enum value becomes a "GENRE_B_<name> = 1" term, and the terms are
            // joined with OR.
            if (TypesGenre?.Any() == true)
            {
                List<string> sqlTypeGenre = new List<string>();
                foreach (var typeGenre in TypesGenre)
                {
                    // Skips values that are not declared members of the enum, such as integers
                    // cast to it.
                    if (System.Enum.IsDefined(typeof(BRIDATOEnumTypeGenre), typeGenre))
                    {
                        sqlTypeGenre.Add($"GENRE_B_{typeGenre.ToString()} = 1");
                    }
                }

                sql += " AND (" + string.Join(" OR ", sqlTypeGenre.ToArray()) + ")";
            }

            // For client connections a row stays visible if it has neither a web validity date nor
            // an exit date, or if its validity date is today or later, or if it has no validity
            // date and its exit date plus N months is after today. N comes from
            // RecupererExtensionAcces, so with N = 0 the exit date itself must be after today.
            if (((IACDConnexionDia)cnx).estUnClient)
            {
                sql += " AND ((ADR_DATE_VALIDITEWEB = '' AND ADRESSE.ADR_DATE_SORTIE = '') ";
                sql += " OR (ADR_DATE_VALIDITEWEB != '' AND ADR_DATE_VALIDITEWEB >= DATE_FORMAT(NOW(), '%Y%m%d')) ";
                sql += $" OR (ADR_DATE_VALIDITEWEB = '' AND ADRESSE.ADR_DATE_SORTIE != '' " +
                       $"AND DATE_ADD(ADRESSE.ADR_DATE_SORTIE, INTERVAL {RecupererExtensionAcces((BRIDATOBddMySQLCnx)cnx)} MONTH) > DATE_FORMAT(NOW(), '%Y-%m-%d'))) ";
            }
            else if (Etat != 0)
            {
                RecupererExtensionAcces((BRIDATOBddMySQLCnx)cnx);
                // Nonzero values other than 1 and 2 add no condition.
                if (Etat == 2)
                    sql += " AND ADRESSE.ADR_DATE_SORTIE != '' AND ADRESSE.ADR_DATE_SORTIE <= DATE_FORMAT(NOW(), '%Y%m%d') ";
                if (Etat == 1)
                    sql += " AND (ADRESSE.ADR_DATE_SORTIE = '' OR ADRESSE.ADR_DATE_SORTIE > DATE_FORMAT(NOW(), '%Y%m%d')) ";
            }

            if (!string.IsNullOrEmpty(sRecherche))
            {
                StringBuilder produit = new StringBuilder();

                // Contains match on name plus first name, code, city, postal code and
                // space-stripped SIRET; when AvecCorresp is set, the correspondent fragment is
                // ORed inside the same outer parentheses.
                if (RechercheEtendue)
                {
                    string sLike = outilSQL.Quote("%" + sRecherche + "%");
                    produit.Append(@" AND (( Concat(ADR_NOM, ' ', ADR_PRENOM) like ").Append(sLike);
                    produit.Append(" OR ADR_CODE like ").Append(sLike);
                    produit.Append(" OR ADR_VILLE like ").Append(sLike);
                    produit.Append(" OR ADRESSE.POSTAL_CODE like ").Append(sLike);
                    produit.Append(" OR replace(ADR_SIRET, ").Append(outilSQL.Quote(" ")).Append(",")
                        .Append(outilSQL.Quote("")).Append(") like ").Append(sLike).Append(" )");
                    if (AvecCorresp)
                    {
                        // Only the search text is passed on, and the returned fragment is appended
                        // after " OR ".
                        filtrecorresp = new BRIDATOFiltreCorresp();
                        filtrecorresp.sRecherche = sRecherche;
                        produit.Append(" OR ").Append(filtrecorresp.ToSqlQuery(cnx));
                    }

                    produit.Append(")");
                }
                else
                {
                    // The simple search is a prefix match on the address code or the name only.
                    string sLike = outilSQL.Quote(sRecherche + "%");
                    produit.Append(" AND (ADR_CODE like ").Append(sLike)
                        .Append(" OR ADR_NOM like ").Append(sLike).Append(" )");
                }

                sql += produit.ToString();
            }

            return sql;
        }

        /// <summary>
        /// Ajouter une condition AND sur un champ
        /// </summary>
        /// <param name="sRub"></param>
        /// <param name="sVal"></param>
        /// <param name="outilSQL"></param>
        /// <returns></returns>
        private string AjouterCondition(string sRub, string sVal, BRIDATOChaineSQL outilSQL)
        {
            string sCondition = "";
            if (!string.IsNullOrEmpty(sVal))
            {
                sCondition = $" AND {sRub}={outilSQL.Quote(sVal)}";
            }

            return sCondition;
        }

        /// <summary>
        /// Récupère le nb de mois à ajouter pour le filtre supplémentaire
        /// </summary>
        /// <param name="cnx">paramètre web</param>
        /// <returns></returns>
        private int RecupererExtensionAcces(BRIDATOBddMySQLCnx cnx)
        {
            // Reads the SECURITE / EXTENSION_ACCES_DISTANT web parameter; TryParse leaves 0 when
            // the value is missing or not numeric.
            int.TryParse(((IACDConnexionDia)cnx).parametresWeb.getParam("SECURITE", "EXTENSION_ACCES_DISTANT", false), out int nb);
            return nb;
        }

        /// <summary>
        /// Normalise le téléphone dans la réquête pour comparaison
        /// </summary>
        /// <param name="sRub"></param>
        /// <param name="sVal"></param>
        /// <param name="outilSQL"></param>
        /// <returns></returns>
        private string NormaliserTelephone(string sRub, string sVal, BRIDATOChaineSQL outilSQL)
        {
            // Spaces, dashes, dots and parentheses are stripped from the column before the
            // contains match.
            return @"REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(" + sRub + ", '-', ''), '.', ''), ' ', ''), '(', ''), ')', '') LIKE " + outilSQL.Quote("%" + sVal + "%");
        }
    }
}
