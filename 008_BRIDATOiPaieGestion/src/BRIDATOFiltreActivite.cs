/*
 * Holds the activity filter criteria chosen by a user and turns them into two outputs. One is a
 * SQL fragment of AND conditions on ACTIVITE rows for an AAAAMM pay period; the other is a
 * readable label listing the active criteria. ToSqlQuery must run before ajouteCondition, because
 * it creates the quoting helper that ajouteCondition uses. calculLibelleFiltre looks up labels for
 * code filters through the connection it receives. With all flags at their false defaults, only
 * present employees are kept and future entries are excluded.
 */
using BRIDATO.Util;
using BRIDATO.SQL;
using System.Data.Odbc;

namespace BRIDATO.iPaie.Gestion
{
    /// <summary>
/// Class représentant les critères de filtrage sur les activités.
/// </summary>
    public class BRIDATOFiltreActivite
    {
        /// <summary>
        /// Created anew on each ToSqlQuery call from the connection passed in. It is null until
        /// ToSqlQuery has run, so ajouteCondition depends on that order.
        /// </summary>
        private BRIDATOChaineSQL outilSQL;

        /// <summary>
        /// Zero or negative means no single-activity filter. A positive value also makes
        /// calculLibelleFiltre replace every other criterion in its label.
        /// </summary>
        public long actId { get; set; }
        /// <summary>
        /// When non-null, restricts ACTIVITE.ACT_ID to the listed ids through an IN condition;
        /// tabActIdPaie does the same on ACT_ID_PAIE.
        /// </summary>
        public long[] tabActId { get; set; }
        public long[] tabActIdPaie { get; set; }

        public long empId { get; set; }

        public string sEtabCode { get; set; }
        public string sServiceCode { get; set; }
        public string sTypeContratCode { get; set; }
        public string sCondEmpCode { get; set; }
        public string sCategorieCode { get; set; }
        public string sContratCode { get; set; }
        public string sNatEmpCode { get; set; }
        public string sNomEmployeContient { get; set; }
        public string sPrenomEmployeContient { get; set; }

        /// <summary>
        /// Left false, the query keeps only activities with ACT_DATE_SORTIE equal to '' or on or
        /// after the first day of the period.
        /// </summary>
        public bool bEmployeSortie { get; set; } = false;
        public bool bEmployeFutur { get; set; } = false;
        public bool bEmployeModifie { get; set; } = false;

        public bool bActiviteEntrees { get; set; } = false;
        public bool bEmployeSortieSurPeriode { get; set; } = false;

        public bool bActivitesAValider { get; set; } = false;

        public bool bActivitesADevalider { get; set; } = false;

        public BRIDATOFiltreActivite()
        {
            
        }

        public override string ToString()
        {
            return base.ToString();
        }
    
        public string ToSqlQuery(string periodeEnCoursAAAAMM, BRIDATOBddCnx cnx)
        {
            this.outilSQL = new BRIDATOChaineSQL(cnx);
            // Seeded with an always-true ' AND 1' so every later condition can be appended with a
            // leading AND. Callers prefix '1', giving '1 AND 1 AND ...'.
            string ret = " AND 1";
            // Each code filter adds an equality on its ACTIVITE column only when the code is
            // non-empty, with the value passed through Quote.
            ret += ajouteCondition("ACTIVITE.CONDIEMP_CODE", sCondEmpCode);
            ret += ajouteCondition("ACTIVITE.CATEG_CODE", sCategorieCode);
            ret += ajouteCondition("ACTIVITE.TYPECONTRAT_CODE", sTypeContratCode);
            ret += ajouteCondition("ACTIVITE.SERVICE_CODE", sServiceCode);
            ret += ajouteCondition("ACTIVITE.NATUREEMPLOI_CODE", sNatEmpCode);
            ret += ajouteCondition("ACTIVITE.CONTRAT_CODE", sContratCode);
            ret += ajouteCondition("ACTIVITE.ETAB_CODE", sEtabCode);
            // The name filters match anywhere in the text, since the value is wrapped in % on both
            // sides before quoting.
            if (!string.IsNullOrEmpty(sNomEmployeContient))
            {
                ret += " AND EMP_NOM like " + this.outilSQL.Quote("%" + sNomEmployeContient + "%");
            }
            if (!string.IsNullOrEmpty(sPrenomEmployeContient))
            {
                ret += " AND EMP_PRENOM like " + this.outilSQL.Quote("%" + sPrenomEmployeContient + "%");
            }
            if (actId > 0)
            {
                ret += " AND ACTIVITE.ACT_ID=" + actId.ToString();
            }
            if (empId > 0)
            {
                ret += " AND ACTIVITE.EMP_ID=" + empId.ToString();
            }
            if(tabActId != null)
            {
                ret += " AND " + this.outilSQL.construitConditionIn(this.tabActId, "ACTIVITE.ACT_ID");
            }   
            if(tabActIdPaie != null)     
            {           
                ret += " AND " + this.outilSQL.construitConditionIn(this.tabActIdPaie, "ACTIVITE.ACT_ID_PAIE");
            }

            // Period bounds are built by appending '01' and '31' to the period. For '202402' the
            // range is '20240201' to '20240231', built the same way for every month.
            if (bEmployeSortie == false)
            {
                ret += " AND (ACT_DATE_SORTIE >=  " + this.outilSQL.Quote(periodeEnCoursAAAAMM + "01") + " OR ACT_DATE_SORTIE='')";
            }
            if (bEmployeFutur == false)
            {
                ret += " AND ACT_DATE_ENTREE <= " + this.outilSQL.Quote(periodeEnCoursAAAAMM + "31");
            }
            if (bEmployeModifie == true)
            {
                // Keeps activities linked to a pay record (act_id_paie > 0) in state 1, or whose
                // employee is flagged modified.
                ret += " AND ((act_id_paie > 0 and act_i_etat = 1) or emp_b_modifie)"; 
            }
            if (bActiviteEntrees == true)
            {
                // Entries within the period: ACT_DATE_ENTREE between the '01' and '31' bounds,
                // both inclusive. The next block applies the same range to ACT_DATE_SORTIE.
                ret += " AND ( "  + 
                    this.outilSQL.Quote(periodeEnCoursAAAAMM + "01") + "<= ACT_DATE_ENTREE " + 
                    " AND ACT_DATE_ENTREE <= " + this.outilSQL.Quote(periodeEnCoursAAAAMM + "31") + ")";  
            }
            if (bEmployeSortieSurPeriode == true)
            {
                ret += " AND (" + 
                    this.outilSQL.Quote(periodeEnCoursAAAAMM + "01") + " <= ACT_DATE_SORTIE " + 
                    " AND ACT_DATE_SORTIE <= " + this.outilSQL.Quote(periodeEnCoursAAAAMM + "31") + ")";                
            }
            if (bActivitesAValider == true)
            {
                // ACT_I_ETAT <= 2: on veut les employés entre SAISIE et VALIDATION LIGNE-BULL (inclus)
                ret += " AND ACT_I_ETAT <= 2 AND ACT_DATE_ENTREE <= " + this.outilSQL.Quote(periodeEnCoursAAAAMM + "31");
            }
            if (bActivitesADevalider == true)
            {
                // Any state below 3, with no bound on the entry date, unlike the to-validate
                // filter.
                ret += " AND ACT_I_ETAT < 3" ;
            }
            
            return ret;
        }

        /// <summary>
        /// Returns an empty string for a null or empty value, so unused criteria add nothing to the
        /// query.
        /// </summary>
        private string ajouteCondition(string sRub, string sVal)
        {
            string ret = "";
            if (!string.IsNullOrEmpty(sVal))
            {
                ret = " AND " + sRub + "=" + outilSQL.Quote(sVal);
            }
            return ret;
        }

        /// <summary>
        /// Builds the label by appending each active criterion followed by '; '. For example, with
        /// no flag set it gives 'présent uniquement; sans les futures entrées; '. Code filters are
        /// tested against null only, so an empty code still triggers a label lookup here, while
        /// ToSqlQuery ignores it.
        /// </summary>
        public string calculLibelleFiltre(BRIDATOBddCnx cnx)
        {
            string ret = "";
            if (bEmployeModifie)
            {
                ret = this.AjouteCritere(ret, "employés modifiés uniquement");
            }
            if (bEmployeSortieSurPeriode)
            {
                ret = this.AjouteCritere(ret, "employés sortis sur période");
            }
            if (!string.IsNullOrEmpty(sNomEmployeContient))
            {
                ret = this.AjouteCritere(ret, "nom commence par " + sNomEmployeContient);
            }
            if (!string.IsNullOrEmpty(sPrenomEmployeContient))
            {
                ret = this.AjouteCritere(ret, "prénom commence par " + sPrenomEmployeContient);
            }
            if (sCondEmpCode != null)
            {
                // Each code filter costs one database lookup to show its sLibelle. The
                // establishment is shown by its code, with no lookup.
                var au = new BRIDATOTableCondition_emploi(cnx);
                string libelle = au.SelectUnEnregistrement(sCondEmpCode).sLibelle;
                ret = this.AjouteCritere(ret, "condition=" + libelle);
            }
            if (sCategorieCode != null)
            {
                var au = new BRIDATOTableCateg_emploi(cnx);
                string libelle = au.SelectUnEnregistrement(sCategorieCode).sLibelle;
                ret = this.AjouteCritere(ret, "catégorie=" + libelle);
            }
            if (sTypeContratCode != null)
            {
                var au = new BRIDATOTableType_contrat(cnx);
                string libelle = au.SelectUnEnregistrement(sTypeContratCode).sLibelle;
                ret = this.AjouteCritere(ret, "type contrat=" + libelle);
            }
            if (sServiceCode != null)
            {
                var au = new BRIDATOTableService(cnx);
                string libelle = au.SelectUnEnregistrement(sServiceCode).sLibelle;
                ret = this.AjouteCritere(ret, "service = " + libelle);
            }
            if (sNatEmpCode != null)
            {
                var au = new BRIDATOTableNature_emploi(cnx);
                string libelle = au.SelectUnEnregistrement(sNatEmpCode).sLibelle;
                ret = this.AjouteCritere(ret, "nature emploi = " + libelle);
            }
            if (sContratCode != null)
            {
                var au = new BRIDATOTableContrat(cnx);
                string libelle = au.SelectUnEnregistrement(sContratCode).sLibelle;
                ret = this.AjouteCritere(ret, "contrat = " + libelle);
            }
            if (sEtabCode != null)
            {
                ret = this.AjouteCritere(ret, "établissement = " + sEtabCode);
            }
            if (bEmployeSortie == false)
            {
                ret = this.AjouteCritere(ret, "présent uniquement");
            }
            if (bEmployeFutur == false)
            {
                ret = this.AjouteCritere(ret, "sans les futures entrées");
            }
            if (actId > 0)
            {
                // Assigns rather than appends, so a selected activity replaces every criterion
                // gathered above.
                ret = "activité sélectionnée uniquement";
            }

            if (ret == "")
            {
                // Only reached when bEmployeSortie and bEmployeFutur are both true and no other
                // criterion is set.
                ret = "Aucun filtre";
            }


            return ret;
        }

        private string AjouteCritere(string libelle, string critere)
        {
            return libelle += critere + "; ";
        }
    }
}
