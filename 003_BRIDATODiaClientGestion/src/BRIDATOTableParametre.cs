/*
 * Reads, writes and deletes parameter rows keyed by section, entry, collaborator code and company
 * code, on top of a generic table base class. Each lookup builds a WHERE clause from values passed
 * through outilSQL.Quote, runs a select through the base class, then returns the inherited
 * enregistrements field as that select left it. An empty collaborator code together with an empty
 * company code marks a system-level parameter. Memo text is read and written with direct SQL on
 * PAR_MEMO rather than through the record fields.
 */
using BRIDATO.Log;
using BRIDATO.SQL;
using BRIDATO.Util;
using BRIDATO.Util.Parametres;
using System;
using System.Linq;
using System.Text;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableParametre : BRIDATOTable<BRIDATOEnrParametre>, BRIDATO.Util.Parametres.IACDTableParametres
    {
        public BRIDATOTableParametre(BRIDATOBddCnx bddcnx) : base(bddcnx) { }
        /// <summary>
        /// A call with only a connection binds to the public constructor above, because overload
        /// resolution prefers the candidate that needs no default argument; this one is reached
        /// only when barchive is passed.
        /// </summary>
        internal BRIDATOTableParametre(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive) { }

        /// <summary>
        /// Tells the base class which record type to build from fetched rows.
        /// </summary>
        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrParametre);
        }

        /// <summary>
        /// Looks up one parameter with a single fallback level. Example: section "A", key "K",
        /// collaborator "C1" and no company first matches COL_CODE='C1' AND SOC_CODE=''; if that
        /// finds nothing, it matches COL_CODE='' AND SOC_CODE=''. There is no intermediate step,
        /// such as a company-only match when both codes are given.
        /// </summary>
        public BRIDATO.Util.Parametres.IACDEnrParametre RecupererParametre(string section, string cle, string codeCollab = null, string codeSociete = null)
        {
            // Null codes become empty strings, so a call without codes targets the system-level
            // row directly.
            BRIDATOEnrParametre enr = new BRIDATOEnrParametre() { sSection = section, sEntree = cle, sColCode = codeCollab ?? string.Empty, sSocCode = codeSociete ?? string.Empty };

            BRIDATOLog.Log("PARAMETRES : Récupération en BDD du paramètre " + section + " - " + cle + " - " + enr.sColCode + " - " + enr.sSocCode + ".");

            SelectEnregistrements(outilSQL.OperationEt("PAR_SECTION = " + outilSQL.Quote(section), "PAR_ENTREE = " + outilSQL.Quote(cle), "COL_CODE = " + outilSQL.Quote(enr.sColCode), "SOC_CODE = " + outilSQL.Quote(enr.sSocCode)), "", "", "LIMIT 1");

            // When both codes are empty, the first query was already the system-level one, so
            // repeating it would give the same result and null is returned instead.
            if (premierEnregistrementExist())
                return enregistrements[0];
            else if (string.IsNullOrEmpty(codeCollab) && string.IsNullOrEmpty(codeSociete))
                return null;

            SelectEnregistrements(outilSQL.OperationEt("PAR_SECTION = " + outilSQL.Quote(section), "PAR_ENTREE = " + outilSQL.Quote(cle), "COL_CODE = " + outilSQL.Quote(string.Empty), "SOC_CODE = " + outilSQL.Quote(string.Empty)), "", "", "LIMIT 1");

            return PremierEnregistrementOuNull();
        }

        /// <summary>
        /// Filters are optional. An empty or null section or key adds no condition. For the codes,
        /// only null skips the filter, while an empty string restricts the result to rows whose
        /// code is ''.
        /// </summary>
        public BRIDATO.Util.Parametres.IACDEnrParametre[] RecupererParametres(string section, string cle, string codeCollab = null, string codeSociete = null)
        {
            BRIDATOLog.Log("PARAMETRES : Récupération en BDD des paramètres " + section + " - " + cle + " - " + (codeCollab ?? "[null]") + " - " + (codeSociete ?? "[null]") + ".");

            StringBuilder sbReq = new StringBuilder("(1");// Le 1 représente TRUE pour ne pas avoir à vérifier si on ajoute des contraintes ou non.
            
            if (!string.IsNullOrEmpty(section))
                sbReq.AppendFormat(" AND PAR_SECTION = {0}", outilSQL.Quote(section));

            if (!string.IsNullOrEmpty(cle))
                sbReq.AppendFormat(" AND PAR_ENTREE = {0}", outilSQL.Quote(cle));

            // Null is tested here rather than IsNullOrEmpty, so that "" can select system or
            // non-company rows.
            if(codeCollab != null)
                sbReq.AppendFormat(" AND COL_CODE = {0}", outilSQL.Quote(codeCollab));            

            if(codeSociete != null)
                sbReq.AppendFormat(" AND SOC_CODE = {0}", outilSQL.Quote(codeSociete));

            sbReq.Append(")");

            SQLSelectEnregistrements(sbReq.ToString());

            return enregistrements;
        }

        public BRIDATO.Util.Parametres.IACDEnrParametre[] RecupererParametresSysteme()
        {
            BRIDATOLog.Log("PARAMETRES : Récupération en BDD des paramètres système");

            SQLSelectEnregistrements("COL_CODE='' AND SOC_CODE=''");

            return enregistrements;
        }

        /// <summary>
        /// An empty or null code returns null rather than an empty array, so callers must check for
        /// null.
        /// </summary>
        public BRIDATO.Util.Parametres.IACDEnrParametre[] RecupererParametresCollaborateur(string codeCollaborateur)
        {
            if (string.IsNullOrEmpty(codeCollaborateur))
                return null;

            BRIDATOLog.Log("PARAMETRES : Récupération en BDD des paramètres du collaborateur " + codeCollaborateur + ".");

            SQLSelectEnregistrements("COL_CODE = " + outilSQL.Quote(codeCollaborateur));

            return enregistrements;
        }

        /// <summary>
        /// Matches on company code alone, so rows for every collaborator under that company are
        /// included.
        /// </summary>
        public BRIDATO.Util.Parametres.IACDEnrParametre[] RecupererParametresSociete(string codeSociete)
        {
            if (string.IsNullOrEmpty(codeSociete))
                return null;

            BRIDATOLog.Log("PARAMETRES : Récupération en BDD des paramètres du cabinet " + codeSociete + ".");

            SQLSelectEnregistrements("SOC_CODE = " + outilSQL.Quote(codeSociete));

            return enregistrements;
        }

        public IACDEnrParametre SauvegarderParametre(IACDEnrParametre enrParametre)
        {
            // Only the concrete record type can be saved; any other implementation, or null,
            // raises a BRIDATOException.
            BRIDATOEnrParametre enr = enrParametre as BRIDATOEnrParametre ?? throw new BRIDATOException("Le paramètre enrParametre est null ou n'est pas de type " + typeof(BRIDATOEnrParametre).FullName + ".");

            BRIDATOLog.Log("PARAMETRES : Sauvegarde en BDD du paramètre " + enr.sSection + "-" + enr.sEntree + "-" + (enr.sColCode ?? string.Empty) + "-" + (enr.sSocCode ?? string.Empty) + ".");

            return SauvegardeEnregistrement(enr);
        }

        /// <summary>
        /// Returns null when no row matches, and an empty string when a row exists but the column
        /// value is null. The default "" codes target the system-level row.
        /// </summary>
        public string RecupererParametreMemo(string sSection, string sCle, string sCodeCollab = "", string sCodeSociete = "")
        {
            BRIDATOLog.Log("PARAMETRES : Récuépration en BDD du paramètre mémo " + sSection + " - " + sCle + " - " + (sCodeCollab ?? string.Empty) + " - " + (sCodeSociete ?? string.Empty));

            using (ACDSQL sql = new ACDSQL(cnx))
            {
                sql.Exec("SELECT PAR_MEMO FROM PARAMETRE WHERE COL_CODE=" + outilSQL.Quote(sCodeCollab) + " AND SOC_CODE=" + outilSQL.Quote(sCodeSociete) + " AND PAR_SECTION=" + outilSQL.Quote(sSection) + " AND PAR_ENTREE=" + outilSQL.Quote(sCle));

                if (sql.Suivant())
                    return sql.Col(0) ?? string.Empty;
                else
                    return null;
            }
        }

        /// <summary>
        /// Upserts only the memo column. A missing row is first inserted with an empty value, and
        /// then PAR_MEMO is updated with the same WHERE clause. The insert must come first, because
        /// the update touches only rows that already exist.
        /// </summary>
        public IACDEnrParametre SauvegarderParametreMemo(string section, string cle, string memo, string codeCollab = "", string codeSociete = "")
        {
            BRIDATOLog.Log("PARAMETRES : Sauvegarde du paramètre mémo " + section + "-" + cle + "-" + (codeCollab ?? string.Empty) + "-" + (codeSociete ?? string.Empty) + ".");

            string req = "COL_CODE=" + outilSQL.Quote(codeCollab) + " AND SOC_CODE=" + outilSQL.Quote(codeSociete) + " AND PAR_SECTION=" + outilSQL.Quote(section) + " AND PAR_ENTREE=" + outilSQL.Quote(cle);

            SQLSelectEnregistrements(req);

            BRIDATOEnrParametre enr;

            if(!premierEnregistrementExist())
            {
                enr = new BRIDATOEnrParametre() { sSection = section, sEntree = cle, sVal = string.Empty, sColCode = codeCollab, sSocCode = codeSociete };

                BRIDATOLog.Log("PARAMETRES : Insertion du paramètre mémo.");

                SauvegardeEnregistrement(enr);
            }
            else
                enr = enregistrements[0];

            using (ACDSQL sql = new ACDSQL(cnx))
            {
                // The memo is written by a separate UPDATE, not through SauvegardeEnregistrement.
                sql.ExecClose(cnx.construitRequeteUpdate("PAR_MEMO", outilSQL.Quote(memo), req, shema: shema));
            }
            // Keeps the returned record consistent with what was just written to the database.
            enr.sMemo = memo;

            return enr;
        }

        public void SupprimerParametreSysteme(string section, string cle)
        {
            BRIDATOLog.Log("PARAMETRES : Suppression du paramètre système " + section + "-" + cle + ".");

            // Both codes must be empty, so only the system-level row is removed and no
            // collaborator or company overrides are touched.
            DeleteEnregistrements("PAR_SECTION=" + outilSQL.Quote(section) + " AND PAR_ENTREE=" + outilSQL.Quote(cle) + " AND COL_CODE='' AND SOC_CODE=''");
        }

        public void SupprimerParametreCollab(string section, string cle, string codeCollaborateur)
        {
            BRIDATOLog.Log("PARAMETRES : Suppression du paramètre collaborateur " + section + "-" + cle + "-" + codeCollaborateur + ".");

            // SOC_CODE is not constrained here, so matching rows for this collaborator are deleted
            // under every company code.
            DeleteEnregistrements("PAR_SECTION=" + outilSQL.Quote(section) + " AND PAR_ENTREE=" + outilSQL.Quote(cle) + " AND COL_CODE=" + outilSQL.Quote(codeCollaborateur));
        }

        public void SupprimerParametreSociete(string section, string cle, string codeSociete)
        {
            BRIDATOLog.Log("PARAMETRES : Suppression du paramètre cabinet " + section + "-" + cle + "-" + codeSociete + ".");

            // COL_CODE is not constrained here, so matching rows for every collaborator under this
            // company are deleted.
            DeleteEnregistrements("PAR_SECTION=" + outilSQL.Quote(section) + " AND PAR_ENTREE=" + outilSQL.Quote(cle) + " AND SOC_CODE=" + outilSQL.Quote(codeSociete));
        }
    }
}
