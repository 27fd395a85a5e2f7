/*
 * Filters a classification-plan tree by code/value criteria, combined with either AND or OR, and
 * produces a label describing the filter. filtreArborescence walks each top-level branch of a
 * BRIDATOGedRacine recursively, counts how many criteria match along the path, and keeps the
 * branches whose count satisfies the mode. It rewrites the fils arrays of the tree it receives in
 * place. Criteria are added one at a time through ajouteCritere, and the mode defaults to MODE_OR.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    [Serializable]
    public class BRIDATOGedFiltreCriterePlanDeClassement
    {
        public enum MODECRITERE
        {
            MODE_AND,
            MODE_OR
        }

        /// <summary>
        /// A criterion matches a node when sCode equals the code of the node's oCritarbo and
        /// sValeur equals the node's sLibelle.
        /// </summary>
        [Serializable]
        public class Critere
        {
            public string sCode;

            public string sValeur;
        }

        public MODECRITERE mode;

        public Critere[] criteres;

        /// <summary>
        /// Joins the criteria as "code=value" with " ET " in AND mode or " OU " otherwise, then
        /// trims the last four-character separator; for example, two criteria in AND mode give "A=1
        /// ET B=2".
        /// </summary>
        internal string calculLibelle()
        {
            if (criteres != null && Enumerable.Count(criteres) > 0)
            {
                string libelle = "";
                foreach (Critere critere in criteres)
                {
                    libelle = libelle + critere.sCode + "=" + critere.sValeur;
                    if (mode == MODECRITERE.MODE_AND)
                    {
                        libelle += " ET ";
                    }
                    else
                    {
                        libelle += " OU ";
                    }
                }
                return libelle.Substring(0, libelle.Length - 4);
            }
            return "aucun filtre";
        }

        public BRIDATOGedFiltreCriterePlanDeClassement(MODECRITERE pMode = MODECRITERE.MODE_OR)
        {
            mode = pMode;
        }

        /// <summary>
        /// Without criteria the root comes back untouched. Each top-level branch gets a fresh copy
        /// of the criteria list, because nbBranchesDansCritere removes matched entries from the
        /// list it receives.
        /// </summary>
        internal BRIDATOGedRacine filtreArborescence(BRIDATOGedRacine racine)
        {
            if (criteres != null && criteres.Length > 0)
            {
                List<BRIDATOEnrArboged> list = new List<BRIDATOEnrArboged>();
                BRIDATOEnrArboged[] fils = racine.fils;
                foreach (BRIDATOEnrArboged pItemBranche in fils)
                {
                    int iNbCritereOk = nbBranchesDansCritere(pItemBranche, new List<Critere>(criteres));
                    if (testNbCriteresValide(iNbCritereOk))
                    {
                        list.Add(pItemBranche);
                    }
                }
                racine.fils = list.ToArray();
            }
            return racine;
        }

        /// <summary>
        /// Returns the match count reached along this branch, starting from piNb inherited from the
        /// ancestors. If the node already satisfies the mode, its children are kept unexamined.
        /// Otherwise each child is explored and kept only when its own path satisfies the mode, and
        /// the result is the count of the last kept child, or this node's count if none is kept.
        /// Example in AND mode with criteria A and B: a node matching A counts 1, and a child
        /// matching B reaches 2 and is kept.
        /// </summary>
        private int nbBranchesDansCritere(BRIDATOEnrArboged branche, List<Critere> criteres, int piNb = 0)
        {
            int nbOk = piNb;
            foreach (Critere critere in criteres.ToArray())
            {
                if (branche.oCritarbo != null && critere.sCode == branche.oCritarbo.sCode && critere.sValeur == branche.sLibelle)
                {
                    nbOk++;
                    // Removing a matched criterion stops it from counting twice further down the
                    // same path. Each child subtree receives its own copy, so a match in one
                    // sibling does not remove it for the next.
                    criteres.Remove(critere);
                }
            }
            int resultat = nbOk;
            if (branche.fils != null && !testNbCriteresValide(nbOk))
            {
                List<BRIDATOEnrArboged> list = new List<BRIDATOEnrArboged>();
                BRIDATOEnrArboged[] fils = branche.fils;
                foreach (BRIDATOEnrArboged filsBranche in fils)
                {
                    int nbFils = nbBranchesDansCritere(filsBranche, new List<Critere>(criteres), nbOk);
                    if (testNbCriteresValide(nbFils))
                    {
                        list.Add(filsBranche);
                        resultat = nbFils;
                    }
                }
                branche.fils = list.ToArray();
            }
            return resultat;
        }

        /// <summary>
        /// In AND mode the count is compared with the total number of criteria in the field, not
        /// with the shrinking copy passed down during recursion.
        /// </summary>
        private bool testNbCriteresValide(int iNbCritereOk)
        {
            if (mode == MODECRITERE.MODE_OR && iNbCritereOk > 0)
            {
                return true;
            }
            if (mode == MODECRITERE.MODE_AND && iNbCritereOk == Enumerable.Count(criteres))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the array with the new criterion appended at the end; duplicates are not
        /// checked.
        /// </summary>
        internal void ajouteCritere(Critere critarbo)
        {
            if (criteres == null)
            {
                criteres = new Critere[0];
            }
            List<Critere> list = new List<Critere>(criteres);
            list.Add(critarbo);
            criteres = list.ToArray();
        }
    }
}
