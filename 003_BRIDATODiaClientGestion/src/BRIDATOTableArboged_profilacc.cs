using System;
using System.Collections.Generic;
using System.Linq;
using BRIDATO.SQL;

namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Table ARBOGED_PROFILACC, et sécurité des plans de classement d'un collaborateur par ses profils d'accès
    /// (BRIDATOTableArboged.chargeSecuriteUtilisateurEnCours). Un plan de classement sans ligne est ouvert à tous ;
    /// un plan de classement qui a des lignes est sécurisé : seuls les profils listés le voient, en lecture seule
    /// si aucun d'eux n'a l'écriture. Un parent masqué n'est montré (en lecture seule) que comme chemin vers un
    /// plan de classement accordé.
    /// </summary>
    internal class BRIDATOTableArboged_profilacc : BRIDATOTable<BRIDATOEnrArboged_profilacc>, IACDSecuritePlanDeClassement
    {
        /// <summary>
        /// Plans de classement écartés de l'arborescence (leur parent n'est pas visible)
        /// </summary>
        public HashSet<long> arbogedIdsNonVisible = new HashSet<long>();

        /// <summary>Plans de classement qui ont au moins une ligne de profil</summary>
        private HashSet<long> arbogedIdsSecurises = new HashSet<long>();
        /// <summary>Plans de classement accordés à un profil du collaborateur, ou montrés comme chemin</summary>
        private HashSet<long> arbogedIdsAccordes = new HashSet<long>();
        /// <summary>Plans de classement accordés en écriture à un profil du collaborateur</summary>
        private HashSet<long> arbogedIdsEcriture = new HashSet<long>();

        /// <summary>
        /// Lit les droits de tous les profils, puis retient ceux des profils donnés (ceux du collaborateur)
        /// </summary>
        public void initialiseSecurite(BRIDATOEnrProfilacc_arbo[] profils)
        {
            HashSet<string> codes = new HashSet<string>((profils ?? new BRIDATOEnrProfilacc_arbo[0]).Select(T => T.sCode), StringComparer.OrdinalIgnoreCase);
            arbogedIdsNonVisible.Clear();
            arbogedIdsSecurises.Clear();
            arbogedIdsAccordes.Clear();
            arbogedIdsEcriture.Clear();
            SQLSelectEnregistrements();
            foreach (BRIDATOEnrArboged_profilacc droit in enregistrements)
            {
                arbogedIdsSecurises.Add(droit.idArboged);
                if (codes.Contains(droit.sProfilaccCode))
                {
                    arbogedIdsAccordes.Add(droit.idArboged);
                    if (!droit.bLectureSeule)
                        arbogedIdsEcriture.Add(droit.idArboged);
                }
            }
        }

        public bool planDeClassementVisible(long arbogedId)
        {
            if (arbogedIdsNonVisible.Contains(arbogedId))
                return false;
            return !arbogedIdsSecurises.Contains(arbogedId) || arbogedIdsAccordes.Contains(arbogedId);
        }

        /// <summary>
        /// Le parent (masqué) est montré quand le plan de classement lui-même est accordé ou déjà montré comme chemin
        /// </summary>
        public bool parentDeVisible(long arbogedId, long arbogedIdParent)
        {
            return arbogedIdsAccordes.Contains(arbogedId);
        }

        public bool planDeClassementLectureSeul(long arbogedId)
        {
            return arbogedIdsSecurises.Contains(arbogedId) && !arbogedIdsEcriture.Contains(arbogedId);
        }

        public bool planDeClassementSecurise(long arbogedId)
        {
            return arbogedIdsSecurises.Contains(arbogedId);
        }

        /// <summary>
        /// Montre un plan de classement comme chemin vers un plan de classement accordé
        /// </summary>
        public void ajoutePDCVisible(long arbogedId)
        {
            arbogedIdsAccordes.Add(arbogedId);
            arbogedIdsNonVisible.Remove(arbogedId);
        }

        public BRIDATOTableArboged_profilacc(BRIDATOBddCnx bddcnx) : base(bddcnx, false)
        {
        }

        internal BRIDATOTableArboged_profilacc(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrArboged_profilacc);
        }
    }
}
