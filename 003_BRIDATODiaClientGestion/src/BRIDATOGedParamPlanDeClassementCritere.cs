/*
 * Bundles the options for a criterion-based classification plan: an optional code/value pair, a
 * flag for showing items without the criterion, a flag for hiding invisible types, and a nested
 * BRIDATOGedParamPlanDeClassement.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public class BRIDATOGedParamPlanDeClassementCritere
    {
        public string sCodeCritere;

        public string sValeurCritere;

        public bool bAfficheSansCritere;

        public bool bCachePlanDeClassementTypeInvisible;

        public BRIDATOGedParamPlanDeClassement paramGed;

        /// <summary>
        /// Every constructor creates a fresh paramGed, so it is not null after construction;
        /// bCachePlanDeClassementTypeInvisible is set by none of them and stays false.
        /// </summary>
        public BRIDATOGedParamPlanDeClassementCritere()
        {
            bAfficheSansCritere = false;
            paramGed = new BRIDATOGedParamPlanDeClassement();
        }

        public BRIDATOGedParamPlanDeClassementCritere(bool pbAfficheSansCritere, bool pbAvecDocuments)
        {
            bAfficheSansCritere = pbAfficheSansCritere;
            paramGed = new BRIDATOGedParamPlanDeClassement();
            paramGed.bAvecDocuments = pbAvecDocuments;
        }

        public BRIDATOGedParamPlanDeClassementCritere(bool pbAfficheSansCritere, bool pbAvecDocuments, string psCodeCritere, string psValeurCritere)
        {
            bAfficheSansCritere = pbAfficheSansCritere;
            paramGed = new BRIDATOGedParamPlanDeClassement();
            paramGed.bAvecDocuments = pbAvecDocuments;
            sCodeCritere = psCodeCritere;
            sValeurCritere = psValeurCritere;
        }
    }
}
