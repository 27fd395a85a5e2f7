/*
 * Holds optional criteria for correspondents and turns them into one SQL condition on the COR_
 * columns. ToSqlQuery starts from the always-true "1", and each criterion that is set adds its own
 * " AND ..." term, so an empty filter matches every row. Values are quoted through
 * BRIDATOChaineSQL for the given connection. Phone criteria compare numbers with their formatting
 * characters removed inside SQL, using NormaliserTelephone to build the REPLACE expression. The
 * method also changes the filter itself, because a single AdresseCourriel is moved into Emails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIDATO;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Gestion.Dossier.Filtre;
using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Gestion
{

    public class BRIDATOFiltreCorresp {

        public string code { get; set; }
        public List<string> Emails { get; set; } = new List<string>();
        public string sRecherche { get; set; }

        public string sTel { get; set; }
        public string sTelCommencePar { get; set; }

        public string sNom { get; set; }

        public string sPrenom { get; set; }

        public string sNomMarital { get; set; }

        public string sDateNaissance { get; set; }
        public string AdresseCourriel {   get; set; }
         public bool AvecEmail {   get; set; } 
        public long[] IdsCorrespondants { get; set; }

        /// <summary>
        /// Corresps with with codes
        /// </summary>
        public List<string> Codes { get; set; }
        /// <summary>
        /// Corresps with with noms containing
        /// </summary>
        public List<string> NomsContient { get; set; }
        /// <summary>
        /// Corresps with with tels containing
        /// </summary>
        public List<string> TelephonesContient { get; set; }
        /// <summary>
        /// Corresps with with modified change since datetime
        /// </summary>
        public DateTime? DateHeureModificationDepuis { get; set; }

        public string ToSqlQuery(BRIDATO.SQL.BRIDATOBddCnx cnx) {
            BRIDATOChaineSQL outilSQL = new BRIDATOChaineSQL(cnx);
            // Every later criterion is prefixed with " AND ", so this seed keeps the clause valid
            // when one criterion, several criteria or none are set.
            string query = "1";

            if (!string.IsNullOrEmpty(sRecherche))
                query += " AND Concat(COR_NOM, ' ', COR_PRENOM)  Like " + outilSQL.Quote("%" + sRecherche + "%");
            
            if (IdsCorrespondants != null && IdsCorrespondants.Any())
                query += " AND " + outilSQL.construitConditionIn(IdsCorrespondants, "COR_ID");

            if (!string.IsNullOrEmpty(code))
                query += " AND COR_CODE = " + outilSQL.Quote(code);

            // Only the stored columns are stripped of '-', '.' and spaces. sTel itself is compared
            // as given, so "01 23-45" in COR_TEL1 matches sTel "012345" but not "01 2345".
            if (!string.IsNullOrEmpty(sTel))
                query += " AND (REPLACE(REPLACE(REPLACE(COR_TEL1, '-', ''), '.', ''), ' ', '') = " + outilSQL.Quote(sTel) +
                " OR REPLACE(REPLACE(REPLACE(COR_TEL2, '-', ''), '.', ''), ' ', '') = " + outilSQL.Quote(sTel) +
                " OR REPLACE(REPLACE(REPLACE(COR_GSM, '-', ''), '.', ''), ' ', '') = " + outilSQL.Quote(sTel) + ") ";

            if (!string.IsNullOrEmpty(sTelCommencePar))
                query += " AND (REPLACE(REPLACE(REPLACE(COR_TEL1, '-', ''), '.', ''), ' ', '') LIKE " + outilSQL.Quote(sTelCommencePar + "%") +
                " OR REPLACE(REPLACE(REPLACE(COR_TEL2, '-', ''), '.', ''), ' ', '') LIKE " + outilSQL.Quote(sTelCommencePar + "%") +
                " OR REPLACE(REPLACE(REPLACE(COR_GSM, '-', ''), '.', ''), ' ', '') LIKE " + outilSQL.Quote(sTelCommencePar + "%") + ") ";

            if (!string.IsNullOrEmpty(sNom))
                query += " AND COR_NOM = " + outilSQL.Quote(sNom);

            if (!string.IsNullOrEmpty(sPrenom))
                query += " AND COR_PRENOM = " + outilSQL.Quote(sPrenom);

            // This check is for null only, so an empty string still adds a condition and selects
            // rows whose COR_NOM_MARITAL equals the empty string.
            if (sNomMarital != null)
                query += " AND COR_NOM_MARITAL = " + outilSQL.Quote(sNomMarital);

            if (!string.IsNullOrEmpty(sDateNaissance))
                query += " AND COR_DATE_NAISSANCE = " + outilSQL.Quote(sDateNaissance);

            // The address is appended to Emails, which changes this filter object. From here it
            // takes part in both of the email conditions below.
            if (!string.IsNullOrEmpty(AdresseCourriel))
                Emails.Add(AdresseCourriel);

            if (Emails != null && Emails.Any())
                query += " AND " + outilSQL.construitConditionIn(Emails.ToArray(), "COR_EMAIL");

            if (AvecEmail)
                query += " AND (COR_EMAIL IS NOT NULL AND COR_EMAIL <> '')";

            if (Codes != null && Codes.Any())
                query += " AND " + outilSQL.construitConditionIn(Codes, "COR_CODE");

            if (NomsContient != null && NomsContient.Any()) {
                var conditions = new List<string>();
                foreach (var nom in NomsContient)
                    conditions.Add("COR_NOM LIKE " + outilSQL.Quote("%" + nom + "%"));
                query += " AND (" + string.Join(" OR ", conditions.ToArray()) + ")";
            }

            // Each email is required to match exactly through the IN list above, and also to
            // appear as a substring in this OR group.
            if (Emails != null && Emails.Any()) {
                var conditions = new List<string>();
                foreach (var email in Emails)
                    conditions.Add("COR_EMAIL LIKE " + outilSQL.Quote("%" + email + "%"));
                query += " AND (" + string.Join(" OR ", conditions.ToArray()) + ")";
            }

            // The search value and the columns are both stripped of '-', '.', spaces and
            // parentheses, and COR_FAX is searched as well. Two phone numbers therefore give eight
            // LIKE terms, all joined by OR in one group.
            if (TelephonesContient != null && TelephonesContient.Any()) {
                var conditions = new List<string>();
                foreach (var telephone in TelephonesContient) {
                    // Normalisation du téléphone pour la recherche
                    var telNormalise = telephone.Replace("-", "").Replace(".", "").Replace(" ", "").Replace("(", "").Replace(")", "");
                    
                    // Rechercher dans tous les champs téléphone
                    var champsTelephone = new[] { "COR_TEL1", "COR_TEL2", "COR_GSM", "COR_FAX" };
                    foreach (var champ in champsTelephone)
                        conditions.Add(NormaliserTelephone(champ) + " LIKE " + outilSQL.Quote("%" + telNormalise + "%"));
                }
                query += " AND (" + string.Join(" OR ", conditions.ToArray()) + ")";
            }

            // DateTime.MinValue counts as no filter. A UTC value is converted to local time before
            // formatting, while Local and Unspecified values are used as they are.
            if (DateHeureModificationDepuis != null && DateHeureModificationDepuis != DateTime.MinValue) {
                DateTime dateTime = DateHeureModificationDepuis.Value.Kind == DateTimeKind.Utc
                    ? DateHeureModificationDepuis.Value.ToLocalTime()
                    : DateHeureModificationDepuis.Value;
                query += " AND COR_DATEHEURE_MODIF >= " + outilSQL.Quote(BRIDATODate.DateTimeVersDateChaine(dateTime, BRIDATODate.Format.DateTime));
            }

            return query;
        }

        /// <summary>
        /// The column name is inserted into the expression without quoting, so the argument must be
        /// a plain column name. The five nested REPLACE calls remove '-', '.', space, '(' and ')'.
        /// </summary>
        private string NormaliserTelephone(string rubrique) {
            // Supprime les caractères de formatage courants dans les numéros de téléphone
            return $"REPLACE(REPLACE(REPLACE(REPLACE(REPLACE({rubrique}, '-', ''), '.', ''), ' ', ''), '(', ''), ')', '')";
        }
    }

}
