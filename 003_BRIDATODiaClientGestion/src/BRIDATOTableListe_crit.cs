/*
 * Loads the criteria rows of a batch of lists in one query and attaches them to each list's
 * champs, grouping the rows by their idLst.
 */
using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.SQL;
using System;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    [BRIDATOAttributSecuriteDiaClient(BRIDATOSecuriteDiaClient.Collaborateur, "COL_CODE")]
    internal class BRIDATOTableListe_crit : BRIDATOTable<BRIDATOEnrListe_crit>
    {
        public BRIDATOEnrListe[] RecupererListesCritere(BRIDATOEnrListe[] listes)
        {
            // Null or empty input returns an empty array without querying.
            if(listes == null || listes.Length == 0) return Array.Empty<BRIDATOEnrListe>();
            SQLSelectEnregistrements(outilSQL.construitConditionIn(listes.Select(T => T.idId), "LST_ID"));            
            var enrsCritsGp = this.enregistrements.GroupBy(T => T.idLst);
            foreach(var liste in listes)
            {
                // A list without criteria rows gets null champs, not an empty array.
                var enrsCrit = enrsCritsGp.Where(T => T.Key == liste.idId).FirstOrDefault();
                // Every "<RC>" marker is removed from each criterion's sValeur; the criterion
                // objects are changed in place, and those same objects go into champs.
                liste.champs = enrsCrit == null ? null : enrsCrit.Select(T => { T.sValeur = T.sValeur.Replace("<RC>", ""); return T; }).ToArray();
            }
            // Returns the same array it was given, with champs set on each element.
            return listes;
        }

        public BRIDATOTableListe_crit(BRIDATOBddCnx bddcnx)
            : base(bddcnx, false)
        {

        }

        // ATTENTION : Constructeur pour récupérer un fichier d'archive. L'utilisateur n'a pas à s'en servir.
        internal BRIDATOTableListe_crit(BRIDATOBddCnx bddcnx, bool barchive = false)
        : base(bddcnx, barchive)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrListe_crit);
        }

    }

}
