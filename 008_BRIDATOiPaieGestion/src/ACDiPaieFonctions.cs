/*
 * Picks one theoretical-hours entry for an activity on a given day number. It searches the
 * supplied array in three tiers and returns the first match of the first tier that has one, or
 * null when every tier is empty.
 */
using System.Linq;

using BRIDATO.SQL;

using BRIDATO.Util;

namespace BRIDATO.iPaie.Gestion
{
    public static class ACDiPaieFonctions
    {

        public static BRIDATOEnrHeures_theorique trouveHeureTheorique(BRIDATOEnrHeures_theorique[] heurethoriques, int inbjour, BRIDATOEnrActivite activite)
        {
            BRIDATOEnrHeures_theorique[] longheures;
            longheures = heurethoriques.Where(T => T.idAct == activite.idId && T.iJour == inbjour).ToArray();
            if (longheures.Length == 0)
            {
                if  (activite.oEtablissement != null)
                {
                    // Second tier, only when the activity has an establishment: rows with idAct 0
                    // for that establishment code. A null establishment goes straight to the last
                    // tier.
                    longheures = heurethoriques.Where(T => T.sEtabCode == activite.oEtablissement.sCode && T.idAct == 0 && T.iJour == inbjour).ToArray();
                }
                if (longheures.Length == 0)
                {
                    longheures = heurethoriques.Where(T => T.sEtabCode == "" && T.idAct == 0 && T.iJour == inbjour).ToArray();
                }
    
            }
            if (longheures.Length != 0)
            {
                return longheures.First();
            }
            return null;
        }

    }
}
