/*
 * Decides which classification-plan nodes, identified by arboged id, a connection may see. A
 * constructor computes the list of visible ids once, according to the connection mode, and later
 * queries are answered by lookup in that list; ajoutePDCVisible can extend it. Every node is
 * reported read-only, and none is reported as secured.
 */
using BRIDATO.SQL;
using System.Collections.Generic;
using System.Linq;

namespace BRIDATO.DiaClient.Gestion
{
    internal class BRIDATOSecuritePlanDeClassementClient : IACDSecuritePlanDeClassement
    {
        /// <summary>
        /// Null means no restriction: it stays null when the connection mode is neither Client nor
        /// Utilisateur, and every id then counts as visible.
        /// </summary>
        private List<long> _planDeClassementVisible;

        public BRIDATOSecuritePlanDeClassementClient(BRIDATOBddCnx cnx, BRIDATOEnrArboged[] enrArbogeds)
        {
            // The connection must implement IACDConnexionDia, or the cast throws.
            IACDConnexionDia connexion = (IACDConnexionDia)cnx;
            // In Client mode, the list holds the ids that the document table marks as diffusable
            // for the current address, plus the given nodes flagged bDiffusable, with duplicates
            // removed.
            if (connexion.Mode == BRIDATOEnumTypeConnexion.Client)
            {
                _planDeClassementVisible = new List<long>(new BRIDATOTableDoc_arbo_adr(cnx).recupPlanDeClassementDiffusable(connexion.adresseEnCours.idId, null, false));
                _planDeClassementVisible = _planDeClassementVisible.Concat(from T in enrArbogeds
                                                                           where T.bDiffusable
                                                                           select T.idId).ToList();
                _planDeClassementVisible = _planDeClassementVisible.Distinct().ToList();
            }
            else if (connexion.Mode == BRIDATOEnumTypeConnexion.Utilisateur)
            {
                BRIDATOTableWebuser_arboged tableWebuserArboged = new BRIDATOTableWebuser_arboged(cnx);
                // In Utilisateur mode, the list holds the ids authorised for the current web user
                // at the current address.
                _planDeClassementVisible = new List<long>(tableWebuserArboged.recupPlanDeClassementAutorise(connexion.webuserEnCours.idId, connexion.adresseEnCours.idId));
            }
        }

        /// <summary>
        /// Ignores the connection mode and loads the ids authorised for the given web user at the
        /// current address.
        /// </summary>
        public BRIDATOSecuritePlanDeClassementClient(BRIDATOBddCnx cnx, long webUserId)
        {
            IACDConnexionDia connexion = (IACDConnexionDia)cnx;
            BRIDATOTableWebuser_arboged tableWebuserArboged = new BRIDATOTableWebuser_arboged(cnx);
            _planDeClassementVisible = new List<long>(tableWebuserArboged.recupPlanDeClassementAutorise(webUserId, connexion.adresseEnCours.idId));
        }

        public bool planDeClassementVisible(long arbogedId)
        {
            if (_planDeClassementVisible == null)
            {
                return true;
            }
            return _planDeClassementVisible.Contains(arbogedId);
        }

        public bool planDeClassementLectureSeul(long arbogedId)
        {
            return true;
        }

        public bool planDeClassementSecurise(long arbogedId)
        {
            return false;
        }

        /// <summary>
        /// The parent id is not used; the answer depends only on the node itself.
        /// </summary>
        public bool parentDeVisible(long arbogedId, long arbogedIdParent)
        {
            return planDeClassementVisible(arbogedId);
        }

        /// <summary>
        /// Appends the id only when it is not already visible, which avoids duplicates; when the
        /// list is null every id already counts as visible, so nothing is added.
        /// </summary>
        public void ajoutePDCVisible(long arbogedId)
        {
            if (!planDeClassementVisible(arbogedId))
            {
                _planDeClassementVisible.Add(arbogedId);
            }
        }
    }
}
