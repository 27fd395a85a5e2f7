using System;
using System.Collections.Generic;
using System.Linq;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion.GED.Filtre
{
    /// <summary>
    /// Filtre GED sur des plans de classement : les documents rangés dans les plans donnés (et dans leurs
    /// sous-plans quand bincluresousrubrique est mis), et l'arborescence réduite aux branches qui y mènent.
    /// </summary>
    [Serializable]
    public class BRIDATOGedFiltrePlanDeClassement
    {
        /// <summary>
        /// Un plan du filtre (ARBOGED_ID) et l'inclusion de ses sous-plans
        /// </summary>
        [Serializable]
        public class BRIDATOGedFiltreArboGed
        {
            public long arbogedId;

            public bool bincluresousrubrique;

            public BRIDATOGedFiltreArboGed(long arbogedId, bool bincluresousrubrique)
            {
                this.arbogedId = arbogedId;
                this.bincluresousrubrique = bincluresousrubrique;
            }
        }

        /// <summary>
        /// Plans du filtre ; null tant qu'aucun n'est ajouté (pas de filtre)
        /// </summary>
        public BRIDATOGedFiltreArboGed[] arbogedIdsFiltre;

        public BRIDATOGedFiltrePlanDeClassement()
        {
        }

        public void ajouteArbogedId(long arbogedId, bool bincluresousrubrique)
        {
            List<BRIDATOGedFiltreArboGed> liste = arbogedIdsFiltre == null ? new List<BRIDATOGedFiltreArboGed>() : new List<BRIDATOGedFiltreArboGed>(arbogedIdsFiltre);
            liste.Add(new BRIDATOGedFiltreArboGed(arbogedId, bincluresousrubrique));
            arbogedIdsFiltre = liste.ToArray();
        }

        private BRIDATOGedFiltreArboGed trouve(long arbogedId)
        {
            // Un plan ajouté deux fois vaut avec ses sous-plans si l'un des ajouts les inclut
            return arbogedIdsFiltre.Where(T => T.arbogedId == arbogedId).OrderByDescending(T => T.bincluresousrubrique).FirstOrDefault();
        }

        /// <summary>
        /// " AND DOC_ARBO_ADR.ARBOGED_ID IN (...)" : les plans du filtre et, pour ceux qui les incluent, tous
        /// leurs descendants (lus dans ARBOGED) ; "" sans plan
        /// </summary>
        internal string getConditionSQL(BRIDATOBddCnx cnx)
        {
            if (arbogedIdsFiltre == null || arbogedIdsFiltre.Length == 0)
            {
                return "";
            }
            BRIDATOChaineSQL chaineSQL = new BRIDATOChaineSQL(cnx);
            HashSet<long> ids = new HashSet<long>(arbogedIdsFiltre.Select(T => T.arbogedId));
            long[] aDescendre = arbogedIdsFiltre.Where(T => T.bincluresousrubrique).Select(T => T.arbogedId).Distinct().ToArray();
            if (aDescendre.Length > 0)
            {
                BRIDATOTableArboged tableArboged = new BRIDATOTableArboged(cnx) { bRecuperesLesValeursDesTablesLies = false };
                while (aDescendre.Length > 0)
                {
                    tableArboged.SQLSelectEnregistrements(chaineSQL.construitConditionIn(aDescendre, "ARBOGED.ARBOGED_ID_PARENT"));
                    // Un plan déjà retenu n'est pas redescendu (protège d'un cycle de parenté)
                    aDescendre = tableArboged.enregistrements.Select(T => T.idId).Where(ids.Add).ToArray();
                }
            }
            return " AND " + chaineSQL.construitConditionIn(ids.ToArray(), "DOC_ARBO_ADR.ARBOGED_ID");
        }

        /// <summary>
        /// Comme les autres filtres : " Plan de classement=12 ou 15 (et sous-plans),"
        /// </summary>
        internal string calculLibelle()
        {
            if (arbogedIdsFiltre == null || arbogedIdsFiltre.Length == 0)
            {
                return "";
            }
            return " Plan de classement=" + string.Join(" ou ", arbogedIdsFiltre.Select(T => T.arbogedId.ToString() + (T.bincluresousrubrique ? " (et sous-plans)" : ""))) + ",";
        }

        /// <summary>
        /// Garde les branches qui mènent à un plan du filtre : un plan du filtre garde tous ses fils s'il inclut
        /// ses sous-plans, sinon seulement ceux qui mènent eux-mêmes au filtre. La racine est toujours rendue.
        /// </summary>
        internal BRIDATOGedRacine filtreArborescence(BRIDATOGedRacine racine)
        {
            if (arbogedIdsFiltre == null || arbogedIdsFiltre.Length == 0)
            {
                return racine;
            }
            BRIDATOGedFiltreArboGed filtreRacine = trouve(racine.idId);
            if (filtreRacine == null || !filtreRacine.bincluresousrubrique)
            {
                racine.fils = filtreFils(racine.fils);
            }
            return racine;
        }

        private BRIDATOEnrArboged[] filtreFils(BRIDATOEnrArboged[] fils)
        {
            if (fils == null)
            {
                return null;
            }
            List<BRIDATOEnrArboged> gardes = new List<BRIDATOEnrArboged>();
            foreach (BRIDATOEnrArboged branche in fils)
            {
                BRIDATOGedFiltreArboGed filtre = trouve(branche.idId);
                if (filtre != null && filtre.bincluresousrubrique)
                {
                    gardes.Add(branche);
                    continue;
                }
                BRIDATOEnrArboged[] filsGardes = filtreFils(branche.fils);
                branche.fils = filsGardes != null && filsGardes.Length > 0 ? filsGardes : null;
                if (filtre != null || branche.fils != null)
                {
                    gardes.Add(branche);
                }
            }
            return gardes.ToArray();
        }
    }
}
