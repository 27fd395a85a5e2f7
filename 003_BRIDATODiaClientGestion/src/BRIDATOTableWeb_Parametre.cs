/*
 * Reads, saves and deletes web parameters stored per section and entry at three levels: general
 * rows with empty COL_CODE and SOC_CODE, rows for a collaborator code, and rows for a company
 * code. Single lookups fall back from a specific level to the general row. Each read logs, builds
 * a condition with values quoted through outilSQL, runs the inherited select and returns the
 * enregistrements member, so a later call replaces the previous result. The memo column is read
 * and written with direct SQL through ACDSQL on the table's connection.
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
    //Table web_parametre
    internal class BRIDATOTableWeb_parametre : BRIDATOTable<BRIDATOEnrWeb_parametre>, IACDTableParametres
    {
        #region Methodes Publiques
        public IACDEnrParametre RecupererParametre(string sSection, string sCle, string sCodeCollab = null, string sCodeCabinet = null)
        {
            // Null codes become empty strings, so omitting both codes asks for the general
            // parameter.
            BRIDATOEnrWeb_parametre enrChercheParam = new BRIDATOEnrWeb_parametre
            {
                sSection = sSection,
                sEntree = sCle,
                sColCode = sCodeCollab ?? string.Empty,
                sSocCode = sCodeCabinet ?? string.Empty
            };

            BRIDATOLog.Log("PARAMETRES : Récupération en BDD du paramètre web " + sSection +
                " - " + sCle + " - " + (sCodeCollab ?? string.Empty) +
                " - " + (sCodeCabinet ?? string.Empty));

            base.SQLSelectEnregistrements(new BRIDATOEnrWeb_parametre[] { enrChercheParam }, string.Empty, "LIMIT 1", "COL_CODE", "SOC_CODE");

            if (this.premierEnregistrementExist())
            {
                return enregistrements[0];
            }
            else if (enrChercheParam.sColCode == string.Empty && enrChercheParam.sSocCode == string.Empty)
            {
                // When both codes are already empty, the general query itself found nothing, so
                // null is returned without a second query.
                return null;
            }
            else
            {
                // Cas du paramètre absent => recherche du paramètre général
                enrChercheParam.sColCode = string.Empty;
                enrChercheParam.sSocCode = string.Empty;

                // Both codes are cleared even when only one was given, so a collaborator miss goes
                // straight to the general row and never to a company row. For example,
                // collaborator X with company Y not found retries with empty strings for both
                // codes.
                base.SQLSelectEnregistrements(new BRIDATOEnrWeb_parametre[] { enrChercheParam }, string.Empty, "LIMIT 1", "COL_CODE", "SOC_CODE");

                return this.PremierEnregistrementOuNull();
            }
        }

        public IACDEnrParametre[] RecupererParametres(string section, string cle, string codeCollab = null, string codeSociete = null)
        {
            BRIDATOLog.Log("PARAMETRES : Récupération en BDD des paramètres web " + section +
                " - " + cle + " - " + (codeCollab ?? "[null]") +
                " - " + (codeSociete ?? "[null]"));

            // The condition opens with "(1" so that every clause can start with AND; when no
            // argument is set it stays "(1)" and matches every row.
            StringBuilder sbCond = new StringBuilder("(1");
            
            // An empty section or entry adds no filter, whereas a code filters whenever it is not
            // null. An empty code therefore matches only rows where that code is empty, as in (1
            // AND WPAR_SECTION = quoted S AND COL_CODE = quoted empty).
            if (!String.IsNullOrEmpty(section))
            {
                sbCond.AppendFormat(" AND WPAR_SECTION = {0}", outilSQL.Quote(section));
            }
            if (!String.IsNullOrEmpty(cle))
            {
                sbCond.AppendFormat(" AND WPAR_ENTREE = {0}", outilSQL.Quote(cle));
            }
            if (codeCollab != null)
            {
                sbCond.AppendFormat(" AND COL_CODE = {0}", outilSQL.Quote(codeCollab));
            }
            if (codeSociete != null)
            {
                sbCond.AppendFormat(" AND SOC_CODE = {0}", outilSQL.Quote(codeSociete));
            }
            sbCond.Append(")");

            SQLSelectEnregistrements(sbCond.ToString());

            IACDEnrParametre[] enrs = this.enregistrements;
            return enrs;
        }

        public IACDEnrParametre[] RecupererParametresSysteme()
        {
            BRIDATOLog.Log("PARAMETRES : Récupération en BDD des paramètres web système");
            
            // Returns general parameters only, meaning rows where both codes are empty.
            base.SQLSelectEnregistrements("COL_CODE='' AND SOC_CODE=''");
            
            IACDEnrParametre[] enrs = this.enregistrements;
            
            return enrs;
        }
        
        public IACDEnrParametre[] RecupererParametresCollaborateur(string codeCollaborateur)
        {
            // A null or empty code returns null without querying, so a missing code never loads
            // the general rows.
            if (String.IsNullOrEmpty(codeCollaborateur))
            {
                return null;
            }

            BRIDATOLog.Log("PARAMETRES : Récupération en BDD des paramètres web du collaborateur " + codeCollaborateur);
            
            // Only COL_CODE is filtered, so this collaborator's rows are returned under any
            // company code.
            base.SQLSelectEnregistrements("COL_CODE = " + outilSQL.Quote(codeCollaborateur));
            
            IACDEnrParametre[] enrs = this.enregistrements;
            
            return enrs;
        }
        
        public IACDEnrParametre[] RecupererParametresSociete(string codeSociete)
        {
            if (String.IsNullOrEmpty(codeSociete))
            {
                return null;
            }

            BRIDATOLog.Log("PARAMETRES : Récupération en BDD des paramètres web du cabinet " + codeSociete);
            
            // Only SOC_CODE is filtered, so this company's rows are returned under any
            // collaborator code.
            base.SQLSelectEnregistrements("SOC_CODE = " + outilSQL.Quote(codeSociete));
            
            IACDEnrParametre[] enrs = this.enregistrements;
            
            return enrs;
        }

        public IACDEnrParametre SauvegarderParametre(IACDEnrParametre enrParametre)
        {
            // A null argument, or any other implementation of the interface, throws a
            // BRIDATOException before anything is logged or saved.
            BRIDATOEnrWeb_parametre enr = enrParametre as BRIDATOEnrWeb_parametre ??
                throw new BRIDATOException("Le paramètre enrParametre est null ou n'est pas de type " + typeof(BRIDATOEnrWeb_parametre).FullName + ".");

            BRIDATOLog.Log("PARAMETRES : Sauvegarde en BDD du paramètre web " + enr.sSection + 
                " - " + enr.sEntree + " - " + (enr.sColCode ?? string.Empty) + 
                " - " + (enr.sSocCode ?? string.Empty) + ".");
            
            return this.SauvegardeEnregistrement(enr);
        }

        public string RecupererParametreMemo(string section, string cle, string codeCollab = "", string codeSociete = "")
        {
            BRIDATOLog.Log("PARAMETRES : Récuépration en BDD du paramètre web mémo " + section +
                " - " + cle + " - " + (codeCollab ?? string.Empty) +
                " - " + (codeSociete ?? string.Empty));
            
            using (ACDSQL sql = new ACDSQL(cnx))
            {
                // The empty default codes target the general row. Values are matched exactly, with
                // no fallback to the general level.
                sql.Exec(
                    "SELECT WPAR_MEMO " +
                    "FROM WEB_PARAMETRE " +
                    "WHERE COL_CODE=" + outilSQL.Quote(codeCollab) +
                            " AND SOC_CODE=" + outilSQL.Quote(codeSociete) +
                            " AND WPAR_SECTION=" + outilSQL.Quote(section) +
                            " AND WPAR_ENTREE=" + outilSQL.Quote(cle)
                );

                // No row gives null, while a found row whose memo reads null gives an empty
                // string, so callers can tell a missing parameter from an empty memo.
                return sql.Suivant() ? sql.Col(0) ?? string.Empty : null;
            }
        }

        public IACDEnrParametre SauvegarderParametreMemo(string section, string cle, string memo, string codeCollab, string codeSociete)
        {
            BRIDATOLog.Log("PARAMETRES : Sauvegarde du paramètre web mémo " + section + 
                " - " + cle + " - " + (codeCollab ?? string.Empty) + 
                " - " + (codeSociete ?? string.Empty));
            
            string sQuery = "COL_CODE="+outilSQL.Quote(codeCollab)+
                            " AND SOC_CODE="+outilSQL.Quote(codeSociete)+
                            " AND WPAR_SECTION="+outilSQL.Quote(section)+
                            " AND WPAR_ENTREE="+outilSQL.Quote(cle);
            
            // Uses the same condition as the UPDATE below; this select makes sure a row exists
            // before the memo is written.
            this.SQLSelectEnregistrements(sQuery);

            BRIDATOEnrWeb_parametre enrParametre;
            
            if (!this.premierEnregistrementExist())
            {
                // A missing row is first created with an empty value, so the UPDATE has a row to
                // change.
                enrParametre = new BRIDATOEnrWeb_parametre
                {
                    sSection = section,
                    sEntree = cle,
                    sVal = String.Empty,
                    sColCode = codeCollab,
                    sSocCode = codeSociete
                };

                this.SauvegardeEnregistrement(enrParametre);
            }
            else
            {
                enrParametre = enregistrements[0];
            }

            using (ACDSQL sql = new ACDSQL(cnx))
            {
                // The memo is written by a separate UPDATE on the same condition, so every row
                // matching the section, entry and both codes receives it.
                sql.ExecClose(cnx.construitRequeteUpdate("WPAR_MEMO", outilSQL.Quote(memo), sQuery, this.shema));
            }

            // The returned record is updated in memory to match what was written.
            enrParametre.sMemo = memo;
            
            return enrParametre;
        }
        public void SupprimerParametreSysteme(string section, string cle)
        {
            BRIDATOLog.Log("PARAMETRES : Suppression du paramètre web système " + section +
                " - " + cle);
            // Only the general row is deleted; collaborator and company rows with the same key
            // stay.
            DeleteEnregistrements("WPAR_SECTION=" + outilSQL.Quote(section) +
                " AND WPAR_ENTREE=" + outilSQL.Quote(cle) +
                " AND COL_CODE='' AND SOC_CODE=''");
        }
        public void SupprimerParametreCollab(string section, string cle, string codeCollaborateur)
        {
            BRIDATOLog.Log("PARAMETRES : Suppression du paramètre web collaborateur " + section +
                " - " + cle + " - " + codeCollaborateur);
            // SOC_CODE is not filtered, so every row of this collaborator for the key is deleted,
            // whatever its company code.
            DeleteEnregistrements("WPAR_SECTION=" + outilSQL.Quote(section) +
                " AND WPAR_ENTREE=" + outilSQL.Quote(cle) +
                " AND COL_CODE=" + outilSQL.Quote(codeCollaborateur));
        }
        public void SupprimerParametreSociete(string section, string cle, string codeSociete)
        {
            BRIDATOLog.Log("PARAMETRES : Suppression du paramètre web cabinet " + section + 
                " - " + cle + " - " + codeSociete);
            // COL_CODE is not filtered, so every row of this company for the key is deleted,
            // whatever its collaborator code.
            DeleteEnregistrements("WPAR_SECTION=" + outilSQL.Quote(section) + 
                " AND WPAR_ENTREE=" + outilSQL.Quote(cle) +
                " AND SOC_CODE=" + outilSQL.Quote(codeSociete));
        }
        #endregion

        #region Constructor / Destructor
        public BRIDATOTableWeb_parametre(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
        }
        internal BRIDATOTableWeb_parametre(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }
        #endregion

        #region  Méthodes Protégées
        /// <summary>
        /// Gives the base class the record type this table maps.
        /// </summary>
        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrWeb_parametre);
        }
        #endregion

    }

}
