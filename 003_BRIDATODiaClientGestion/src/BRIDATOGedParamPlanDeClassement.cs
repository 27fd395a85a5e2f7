/*
 * Holds display and content options for building a classification plan: flags that choose which
 * kinds of item are included or hidden and which application mode applies, plus an optional
 * BRIDATOGedFiltre. All members are auto-properties with no logic. Every flag defaults to false,
 * and filtreGed stays null unless the second constructor is used.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public class BRIDATOGedParamPlanDeClassement
    {
        public bool bAvecDocuments
        {
            get;
            set;
        }

        public bool bCachePlanDeClassementTypeInvisible
        {
            get;
            set;
        }

        public bool CachePlanDeClassementDocumentsPerdus
        {
            get;
            set;
        }

        public bool bAvecEmails
        {
            get;
            set;
        }

        public bool bAffichePlanDeClassementVide
        {
            get;
            set;
        }

        public bool bAvecIDepot
        {
            get;
            set;
        }

        public bool bArchive
        {
            get;
            set;
        }

        public bool bAvecSysteme
        {
            get;
            set;
        }

        public bool bModeIPaie
        {
            get;
            set;
        }

        public bool ModeISalarie
        {
            get;
            set;
        }

        public bool bModeICompta
        {
            get;
            set;
        }

        public BRIDATOGedFiltre filtreGed
        {
            get;
            set;
        }

        public BRIDATOGedParamPlanDeClassement()
        {
        }

        public BRIDATOGedParamPlanDeClassement(BRIDATOGedFiltre pFiltreGed)
        {
            filtreGed = pFiltreGed;
        }
    }
}
