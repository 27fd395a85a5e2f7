/*
 * Reads LISTE rows as BRIDATOEnrListe records and completes each result with its criteria through
 * a BRIDATOTableListe_crit that shares the same connection. RecupererListes with a collaborator
 * code first selects that collaborator's private lists and all public lists for the given
 * components. It then drops the public lists whose access profiles do not match the
 * collaborator's. Every read fills the inherited enregistrements before criteria are attached.
 */
using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.SQL;
using BRIDATO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace BRIDATO.DiaClient.Gestion
{
    [BRIDATOAttributSecuriteDiaClient(BRIDATOSecuriteDiaClient.Collaborateur, "COL_CODE")]
    internal class BRIDATOTableListe : BRIDATOTable<BRIDATOEnrListe>
    {
        
        private BRIDATOTableListe_crit tableListeCrit;

        /// <summary>
        /// Created on first use with this table's cnx and reused by later calls.
        /// </summary>
        private BRIDATOTableListe_crit TableListeCrit
        {
            get
            {
                if (tableListeCrit == null)
                {
                    tableListeCrit = new BRIDATOTableListe_crit(cnx);
                }
                return tableListeCrit;
            }
        }

        public BRIDATOEnrListe RecupererListe(long lstId)
        {
            SQLSelectEnregistrements($"LST_ID = {lstId}");
            // Criteria are loaded for every selected row, then the first row is returned; the
            // result is null when no row has this id.
            if (premierEnregistrementExist())
            {
                TableListeCrit.RecupererListesCritere(enregistrements);
                return enregistrements[0];
            }
            return null;
        }

        /// <summary>
        /// Récupère les listes du collaborateur et sécurise sur le code collaborateur
        /// </summary>
        public BRIDATOEnrListe[] RecupererListes(string sColCode, BRIDATOEnumListesComposant[] composants)
        {
            // Builds ((LISTE.COL_CODE = <quoted code> AND LST_I_TYPE = Prive) OR (LST_I_TYPE =
            // Publique)) AND <IN on LST_I_COMPOSANT>: the collaborator's own private lists plus
            // every public list, limited to the given components. composants must not be null,
            // since Select throws on null.
            StringBuilder where = new StringBuilder("(");
            where.AppendFormat("(LISTE.COL_CODE = {0} AND LST_I_TYPE = {1}) ",
                                this.outilSQL.Quote(sColCode),
                                (int)BRIDATOEnumListeType.Prive);
            where.AppendFormat("OR (LST_I_TYPE ={0})) ",
                                (int)BRIDATOEnumListeType.Publique);
            where.AppendFormat("AND {0}",
                                this.outilSQL.construitConditionIn(composants.Select(T => (long)T).ToArray(), "LST_I_COMPOSANT"));
            // On récupère toutes les listes du collaborateur en fonction de la où on est        
            SQLSelectEnregistrements(where.ToString());
            // When no row is selected the result is null, whereas an empty result after filtering
            // comes back from RecupererListesCritere as an empty array.
            if (!enregistrements.Any()) return null;

            // On recupère les profils d'accés du collaborateur            
            BRIDATOTableProfilacc_collab tableProfilAccCollab = new BRIDATOTableProfilacc_collab(cnx);
            var enrProfilAccArbo = tableProfilAccCollab.RecupererProfilsAccesCollaborateur(
                        BRIDATOChaine.ValiderCodeCollaborateurPourVueBdd(sColCode), null);

            // On récupère les profiles d'acces de chaque liste
            var idLsts = enregistrements.Select(T => T.idId).ToArray();
            var tableProfilAccListe = new BRIDATOTableProfilacc_liste(cnx);
            // Maps each list id to its access-profile rows; a list with no entry has no profile
            // restriction.
            var dicProfilAccListes = tableProfilAccListe.RecupererProfilsAccesParListe(idLsts);

            List<BRIDATOEnrListe> lstsFiltrees = new List<BRIDATOEnrListe>();
            // On ne garde que les listes où le profilAcces du collaborateur correpond            
            foreach (var liste in enregistrements)
            {
                bool bGarderListe = false;
                bool bListeSelection = (liste.iType == (int)BRIDATOEnumListeType.Publique);
                // A collaborator with no access profiles keeps every selected list.
                if (enrProfilAccArbo.Length == 0)
                {
                    bGarderListe = true;
                }
                else if (bListeSelection)
                {                    
                    // A public list that has profiles is kept when any of its profile codes equals
                    // any of the collaborator's profile codes; list profiles {A,B} and
                    // collaborator profile {B} keep it.
                    if (dicProfilAccListes.TryGetValue(liste.idId, out List<BRIDATOEnrProfilacc_liste> enrProfilAccListes))
                    {
                        bGarderListe = enrProfilAccListes.Any(S => enrProfilAccArbo.Any(Z => Z.sCode == S.sProfilaccCode));
                    }
                    else
                    {
                        // A public list without profile rows is open to everyone.
                        bGarderListe = true;
                    }
                }
                else
                {
                    // Les type liste (critaire) ne sont pas sécurisé par profil d'accés
                    bGarderListe = true;
                }
                if (bGarderListe)
                {
                    lstsFiltrees.Add(liste);                    
                }
            }
            // Criteria are fetched only for the lists that passed the filter.
            return TableListeCrit.RecupererListesCritere(lstsFiltrees.ToArray());
        }
            

        public BRIDATOEnrListe[] RecupererListes(BRIDATOEnumListesComposant composant)
        {
            // There is no owner or profile filter here: every list of the component is returned
            // with its criteria.
            SQLSelectEnregistrements(String.Format("LST_I_COMPOSANT = {0}", (int)composant));
            return TableListeCrit.RecupererListesCritere(enregistrements);
        }

        public BRIDATOTableListe(BRIDATOBddCnx bddcnx)
            : base(bddcnx, false)
        {

        }

        // ATTENTION : Constructeur pour récupérer un fichier d'archive. L'utilisateur n'a pas à s'en servir.
        internal BRIDATOTableListe(BRIDATOBddCnx bddcnx, bool barchive = false)
        : base(bddcnx, barchive)
        {
        }

        protected override Type getTypeEnregistrement()
        {
            return typeof(BRIDATOEnrListe);
        }

    }

}
