/*
 * Represents one node of a classification plan organised by criterion: it wraps a
 * BRIDATOEnrArboged, links to its parent and children, and carries a document count and its
 * documents. ajouteFils grows the tree and sets the back-links. deplaceFilsInvisible then moves
 * children whose arboged is flagged invisible into filsInvisible and folds their document counts
 * into this node, and isArboGedIdInclue relies on that split.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    [Serializable]
    public class BRIDATOGedPlanDeClassementCritere
    {
        public BRIDATOEnrArboged arboged;

        public BRIDATOGedPlanDeClassementCritere parent;

        public BRIDATOGedPlanDeClassementCritere[] fils;

        public BRIDATOGedPlanDeClassementCritere[] filsInvisible;

        public int iNbDoc;

        public BRIDATOEnrDoc_arbo_adr[] documents;

        public string sCodeCritere;

        public string sValeurCritere;

        public BRIDATOGedPlanDeClassementCritere(BRIDATOEnrArboged arbogedReference, string psCodeCritere, string psValeurCritere)
        {
            arboged = arbogedReference;
            sCodeCritere = psCodeCritere;
            sValeurCritere = psValeurCritere;
        }

        /// <summary>
        /// Copies the array into a list to append to it, so each call allocates a new array; the
        /// child's parent is overwritten with this node.
        /// </summary>
        internal void ajouteFils(BRIDATOGedPlanDeClassementCritere nouveauFils)
        {
            if (fils == null)
            {
                fils = new BRIDATOGedPlanDeClassementCritere[0];
            }
            List<BRIDATOGedPlanDeClassementCritere> list = new List<BRIDATOGedPlanDeClassementCritere>(fils);
            list.Add(nouveauFils);
            nouveauFils.parent = this;
            fils = list.ToArray();
        }

        /// <summary>
        /// The children's iNbDoc must be final before this call, because their counts are added to
        /// this node's count only once.
        /// </summary>
        internal void deplaceFilsInvisible()
        {
            if (fils != null)
            {
                try
                {
                    filsInvisible = fils.Where((BRIDATOGedPlanDeClassementCritere T) => T.arboged.bInvisiblevudossier).ToArray();
                    fils = fils.Where((BRIDATOGedPlanDeClassementCritere T) => !T.arboged.bInvisiblevudossier).ToArray();
                    iNbDoc += filsInvisible.Sum((BRIDATOGedPlanDeClassementCritere T) => T.iNbDoc);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// True when the id is this node's own arboged or that of a direct invisible child; visible
        /// children are not searched. First throws when nothing matches, and the catch turns that
        /// into false.
        /// </summary>
        internal bool isArboGedIdInclue(long iIdArboged)
        {
            if (iIdArboged == arboged.idId)
            {
                return true;
            }
            if (filsInvisible != null)
            {
                try
                {
                    filsInvisible.Where((BRIDATOGedPlanDeClassementCritere T) => T.arboged.idId == iIdArboged).First();
                    return true;
                }
                catch (Exception)
                {
                }
            }
            return false;
        }

        /// <summary>
        /// Falls back to the default type name when arboged is null.
        /// </summary>
        public override string ToString()
        {
            try
            {
                return arboged.sLibelle;
            }
            catch (Exception)
            {
                return base.ToString();
            }
        }
    }
}
