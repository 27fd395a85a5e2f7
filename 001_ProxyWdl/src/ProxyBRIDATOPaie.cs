using System;
using System.Linq;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Metier;
using BRIDATO.DiaClient.Metier.BridatoPaie;
using BRIDATO.DiaClient.Metier.BridatoPaie.Securite;
using BRIDATO.PaieExpert;
using BRIDATO.PaieExpert.Metier;
using BRIDATO.SQL;

namespace ProxyWdl
{
    /// <summary>
    /// Payroll operations for the current file, cnx.adresseEnCours. errmsg holds a short message
    /// for the user, and errDernierMessageErreur holds the detail.
    /// </summary>
    public class ProxyBRIDATOPaie : ProxyMetier
    {
        /// <summary>
        /// Permet de gerer des fonctionnalités de création et mise à jour du dossier paie
        /// </summary>
        private BRIDATOMetierPaieExpert metierpaie;

        /// <summary>
        /// Pour tous les acces à la base en mode maintenance, SQL, acces sans contrainte de validité.
        /// </summary>
        private BRIDATOOutilsMySql outilMysql;
        private BRIDATOMetierPptBord metierPptBord;
        public string errmsg = "";
        /// <summary>
        /// Constructeur avec un Proxy CNX
        /// </summary>
        /// <param name="proxyCnx"></param>
        /// <param name="maintenanceUser">login du param cs_xxx.parametre_envconf_int['CONNEXIONSERVEUR']</param>
        /// <param name="maintenancePass">password de param cs_xxx.parametre_envconf_int['CONNEXIONSERVEUR']</param>
        public ProxyBRIDATOPaie(ProxyCnx proxyCnx, string maintenanceUser, string maintenancePass): base(proxyCnx)
        {
            InitProxy(maintenanceUser, maintenancePass);
        }

        /// <summary>
        /// Constructeur avec les éléments de login
        /// </summary>
        /// <param name="psUser"></param>
        /// <param name="psPass"></param>
        /// <param name="psServeur"></param>
        /// <param name="psBase"></param>
        public ProxyBRIDATOPaie(string psUser, string psPass, string psServeur, string psBase )
        {
            // When the connection fails, outilMysql and metierPptBord stay null.
            if (!Connect(psUser, psPass, psServeur, psBase))
            {
                errmsg = "Connexion impossible";
                return;
            }
            // Here the login credentials are also used as the maintenance credentials for the
            // MySQL tool.
            InitProxy(psUser, psPass);
        }

        /// <summary>
        /// Initialise les proxy spécifiques
        /// </summary>
        /// <param name="maintenanceUser">login du param cs_xxx.parametre_envconf_int['CONNEXIONSERVEUR']</param>
        /// <param name="maintenancePass">password de param cs_xxx.parametre_envconf_int['CONNEXIONSERVEUR']</param>
        private void InitProxy(string maintenanceUser, string maintenancePass)
        {
            outilMysql = new BRIDATOOutilsMySql(maintenanceUser, maintenancePass, cnx.Serveur);
            metierPptBord = new BRIDATOMetierPptBord(cnx);
        }

        #region Gestion acdpaie pour le dossier en cours
        /// <summary>
        /// Creation ou mise à jour du dossier paie bridato Paie en fonction d'un adrid (paie_xxxx)
        /// Creation des tables one shot, de toutes les procs stock
        /// Export des codes historique (codes de la base BRIDATOPaie)
        /// </summary>
        /// <returns></returns>
        public bool creeMajDossierBRIDATOPaie(string periode="")
        {
            try
            {
                // The business object's constructor does the creation or update, so success means
                // it did not throw. An empty period is passed through as is.
                metierpaie = new BRIDATO.PaieExpert.Metier.BRIDATOMetierPaieExpert(cnx,periode);
                return (metierpaie != null);
            }
            catch (Exception e)
            {
                errDernierMessageErreur = e.ToString();
                // e.ToString() puts the stack trace into the user message as well.
                errmsg = $"Erreur lors de la création ou de la mise à jour de la base paie_{cnx.adresseEnCours?.sCode} : "+e.ToString();
                

            }
            return false;
        }

        /// <summary>
        /// Supprime le paie_dossier / dsn_dossier du mySql et pp_tbord de navision
        /// </summary>
        /// <returns></returns>
        public bool supprimeDossierBRIDATOPaie()
        {
            try
            {
                if (cnx.adresseEnCours == null)
                {
                    errmsg = "Un dossier est obligatoire";
                    return false;
                }

                if (outilMysql == null)
                {
                    errmsg = "une connexion maintenance est necessaire pour cette action";
                    return false;
                }

                // The databases are only dropped when a payroll connection exists for the current
                // file. Otherwise this step is skipped and the cleanup below still runs.
                BRIDATOBddMySQLCnx connexionPaieAComparer = cnx.GetConnexionPaieAdresseEnCours();

                if (connexionPaieAComparer != null)
                {
                    // Drops the payroll database, then the DSN database, both through the same
                    // connection.
                    outilMysql.SuppressionBase(
                        BasesBridatoPaie.FournirNomBasePaie(cnx.adresseEnCours),
                        connexionPaieAComparer);
                    outilMysql.SuppressionBase(
                        BasesBridatoPaie.FournirNomBaseDsn(cnx.adresseEnCours),
                        connexionPaieAComparer);
                }

                // On efface desormais l'avancement du dossier
                BRIDATOMetierPaieSuperviseur ms=new BRIDATOMetierPaieSuperviseur(cnx);
                // Progress is cleared even when no database was dropped.
                ms.EffacerAvancementDossier(cnx.iAdrIdEnCours);
                

                // Origin 3 selects the payroll entry. Only the first matching row is deleted.
                BRIDATOEnrPp_tbord[] pp_oResult = recuperePP_Tbord(3);
                if (pp_oResult.Count() > 0)
                {
                    metierPptBord.SupprimePp_tbord(pp_oResult[0].idId);
                }
                return true;

            }
            catch (Exception e)
            {
                errDernierMessageErreur = e.ToString();
                errmsg = "Erreur lors de la suppresion de la base paie_dossier";
            }
            return false;
        }

        /// <summary>
        /// Permet de verifier si le dossier est valide, si la base paie_xxxx existe 
        /// et si il y a une entrée dans la table de navision pp_tbord avec pp=3 otype=5 ojetid=xxxx
        /// </summary>
        /// <returns></returns>
        public bool isDossierBRIDATOPaieValide()
        {
            try
            {
                if (cnx.adresseEnCours == null)
                {
                    errmsg = "Un dossier est obligatoire";
                    return false;
                }

                if (outilMysql == null)
                {
                    errmsg = "une connexion maintenance est necessaire pour cette action";
                    return false;
                }

                // Checks for the database named "paie_" plus the file code, while deletion takes
                // its names from BasesBridatoPaie.
                if (!outilMysql.IsBaseExiste("paie_" + cnx.adresseEnCours.sCode))
                {
                    errmsg = "Le dossier paie " + cnx.adresseEnCours.sCode + " n'existe pas";
                    return false;
                }

                // A file counts as valid only if both the database and a pp_tbord row exist.
                BRIDATOEnrPp_tbord[] pp_oResult = recuperePP_Tbord(3);
                if (pp_oResult.Count() == 0)
                {
                    errmsg = "Le dossier acdpaie "+cnx.adresseEnCours.sCode+" n'a pas d'entrée dans pp_tbord.";
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                errDernierMessageErreur = e.ToString();
                // This message reads adresseEnCours again inside the catch.
                errmsg = "Le dossier " + cnx.adresseEnCours.sCode + " n'est pas valide.";
            }
            return false;
        }

        private BRIDATOEnrPp_tbord[] recuperePP_Tbord(int origine)
        {
            // Filter by example: a single record with only the file id and the origin set.
            BRIDATOEnrPp_tbord[] pp_oFiltre = new BRIDATOEnrPp_tbord[1];
            pp_oFiltre[0] = new BRIDATOEnrPp_tbord();
            pp_oFiltre[0].idAdr = cnx.adresseEnCours.idId;
            pp_oFiltre[0].iOrigine = origine;
            return metierPptBord.recupPp_tbord(pp_oFiltre);
        }

        #region Gerer la sécurité des Profils en cache
        /// <summary>
        /// Recupére tous les infos des profils de la base de securite_dossier
        /// </summary>
        /// <returns></returns>
        public BRIDATOObjetProfil[] RecupererProfils()
        {
            errmsg = "";
            errDernierMessageErreur = "";
            try
            {
                // A static call that does not use this proxy's connection.
                return BRIDATOMetierSecurite.RecupererProfils().ToArray();
            }
            catch (Exception e)
            {
                errmsg = "Erreur lors de la récuperation des profils de sécurité.";
                errDernierMessageErreur = e.Message;
            }
            return null;
        }

        /// <summary>
        /// Recupere le profild d'accès
        /// </summary>
        /// <returns></returns>
        public BRIDATOObjetProfil RecupererProfilAcces()
        {
            errmsg = "";
            errDernierMessageErreur = "";
            try
            {
                BRIDATOMetierSecurite _metierSecurite = new BRIDATOMetierSecurite(cnx);
                return _metierSecurite.RecupererProfilDossierCourant();
            }
            catch (Exception e)
            {
                errmsg = "Erreur lors de la récuperation du profil d'accès.";
                errDernierMessageErreur = e.Message;
            }
            return null;
        }

        #endregion


        #endregion


        #region Implementation ProxyMetier


        /// <summary>
        /// Déconnecte et libère les proxy métier.
        /// </summary>
        public override void Quit()
        {
            // The base Quit runs first. Then the maintenance connection is disposed and set to
            // null, so a second Quit skips it.
            base.Quit();
            if(outilMysql!=null)
            {
                outilMysql.Dispose();
                outilMysql = null;
            }
        }

        /// <summary>
        /// Nettoie les ressources utilisées par ce proxy.
        /// </summary>
        public override void Dispose()
        {
            // Dispose only calls Quit, so calling both is harmless.
            Quit();
        }
        #endregion
    }
}
