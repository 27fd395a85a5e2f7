/*
 * Table access for the access-profile entries of lists, loaded for a set of list ids in one query
 * and grouped by list.
 */
using BRIDATO.SQL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOTableProfilacc_liste : BRIDATOTable<BRIDATOEnrProfilacc_liste>
    {
        /// <summary>
        /// Retourne un dictionnaire indexé par l'identifiant de la liste, contenant les enregistrements de type profil d'accès de chaque liste.
        /// </summary>
        /// <param name="listeIds"></param>
        /// <returns></returns>
        public Dictionary<long, List<BRIDATOEnrProfilacc_liste>> RecupererProfilsAccesParListe(long[] listeIds)
        {
            // Null or empty input returns null, not an empty dictionary, so callers must check for
            // null.
            if (listeIds == null || !listeIds.Any())
            {
                return null;
            }

            // A single IN condition on LST_ID covers every requested id.
            this.SQLSelectEnregistrements(this.outilSQL.construitConditionIn(listeIds, "LST_ID"));

            var resultat = this.enregistrements;
            if (resultat == null)
            {
                return null;
            }

            // Keyed by idLst; a list id with no rows gets no key. For ids {1, 2} with rows only
            // for list 1, the dictionary has the single key 1.
            return resultat.GroupBy(S => S.idLst).ToDictionary(S => S.Key, T => T.ToList());
        }

        #region "Constructeurs/Destructeurs"
        public BRIDATOTableProfilacc_liste(BRIDATOBddCnx bddcnx) : base(bddcnx)
        {
        }

        internal BRIDATOTableProfilacc_liste(BRIDATOBddCnx bddcnx, bool barchive = false) : base(bddcnx, barchive)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrProfilacc_liste);
        }
        #endregion
    }
}
