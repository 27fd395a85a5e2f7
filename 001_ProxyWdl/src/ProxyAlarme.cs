/*
 * Counts the current collaborator's unread alarms through a BRIDATOMetierCollab object. Unlike the
 * sibling proxies it has no errmsg: failures go to errDernierMessageErreur, and a failed
 * credential connection returns silently without building the metier object.
 */
using BRIDATO.DiaClient.Metier;
using System;

namespace ProxyWdl
{
   
    using System;
  
    using BRIDATO.DiaClient.Metier;

    public class ProxyAlarme : ProxyMetier
    {
        private BRIDATOMetierCollab _metierCollaborateur;
        public ProxyAlarme(ProxyCnx proxyCnx) : base(proxyCnx)
        {
            InitProxy();
        }

        public ProxyAlarme(string psUser, string psPass, string psServeur, string psBase)
        {
            if (!Connect(psUser, psPass, psServeur, psBase))
            {
                return;
            }
            InitProxy();
        }

        private void InitProxy()
        {
            _metierCollaborateur = new BRIDATOMetierCollab(cnx);
        }

       /// <summary>
       /// Récupérer le nombre d'alarme non lu
       /// </summary>
       /// <returns>En cas d'erreur  errDernierMessageErreur sera remplie et le retour sera zéro</returns>
       public int getNbAlarme()
       {
            errDernierMessageErreur = "";
            try
            {
                // The collaborator code comes from cnx.collabEnCours, so the count follows
                // whichever collaborator the connection holds as current.
                return _metierCollaborateur.getNbAlarme(cnx.collabEnCours.sCode);
            }
            catch (Exception ex)
            {
                errDernierMessageErreur = ex.Message;
                // Returns 0 on error, the same as having no unread alarm; check
                // errDernierMessageErreur to tell them apart.
                return 0;
            }
       }
    }
}
