using System;
using System.Collections.Concurrent;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Gestion.Connexion.Enum;
using BRIDATO.DiaClient.Gestion.iSuite.Enum;
using BRIDATO.DiaClient.Gestion.Parametres;
using BRIDATO.SQL;
using BRIDATO.Util;
using MySqlConnector;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Session DiaClient sur la base de gestion : connexion MySQL, collaborateur connecté, dossier client courant,
    /// paramètres, sécurité et licence. La licence est calculée à l'ouverture : une base neuve est en période
    /// d'évaluation, une clé invalide est refusée.
    /// </summary>
    public class BRIDATOBddDiaClientCnx : BRIDATOBddMySQLCnx, IACDConnexionDia
    {
        private string motDePasse;
        private bool bCreationVueSecurite = true;
        private BRIDATOSecurite securite;
        private BRIDATOCacheParametres cacheParametres;
        private BRIDATOCacheParametresWeb cacheParametresWeb;
        private readonly ConcurrentDictionary<string, string> variablesSession = new ConcurrentDictionary<string, string>();

        public BRIDATOBddDiaClientCnx()
        {
        }

        /// <summary>
        /// Session système : serveur, base et compte système utilisés par ConnectSystem
        /// </summary>
        public BRIDATOBddDiaClientCnx(string serveur, string sBase, string user, string pass)
        {
            Serveur = serveur;
            Base = sBase;
            UserSystem = user;
            PassSystem = pass;
        }

        #region Connexion

        /// <summary>Reconnexion automatique quand la connexion au serveur est perdue</summary>
        public bool bgereReconnection { get; set; }

        /// <summary>Gestion du mode maintenance de la base à la connexion</summary>
        public bool GestionModeMaintenance { get; set; } = true;

        /// <summary>Les vues de sécurité du collaborateur ne sont pas créées à la connexion</summary>
        public void desactiveCreationVueSecurité()
        {
            bCreationVueSecurite = false;
        }

        /// <summary>
        /// Session d'un collaborateur : connexion MySQL avec le compte donné ; le collaborateur connecté est celui
        /// dont le code est le compte (aucun s'il n'existe pas)
        /// </summary>
        public override bool Connect(string user, string pass, string serveur, string database, bool bSansException = false)
        {
            if (!base.Connect(user, pass, serveur, database, bSansException))
                return false;
            Serveur = serveur;
            Base = database;
            motDePasse = pass;
            // sans compte système donné, les connexions annexes (serveur de blobs...) prennent celui de la session
            if (string.IsNullOrEmpty(UserSystem))
            {
                UserSystem = user;
                PassSystem = pass;
            }
            return OuvrirSession(BRIDATOEnumTypeConnexion.Collaborateur, user, bSansException);
        }

        /// <summary>
        /// Session système avec le serveur, la base et le compte donnés au constructeur
        /// </summary>
        public void ConnectSystem()
        {
            base.Connect(UserSystem, PassSystem, Serveur, Base);
            motDePasse = PassSystem;
            OuvrirSession(BRIDATOEnumTypeConnexion.System, null, false);
        }

        private bool OuvrirSession(BRIDATOEnumTypeConnexion mode, string codeCollaborateur, bool bSansException)
        {
            try
            {
                Mode = mode;
                adresseEnCours = null;
                cacheParametres = null;
                cacheParametresWeb = null;
                securite = null;
                collabEnCours = mode == BRIDATOEnumTypeConnexion.Collaborateur ? new BRIDATOTableCollab(this).RecupererCollaborateur(codeCollaborateur, false) : null;
                Licence = new BRIDATOLicenceDia(this);
                CodeCollaborateurSecurite = "";
                if (collabEnCours != null && bCreationVueSecurite)
                {
                    // vues de sécurité du collaborateur connecté (v_adresse_CODE, v_collab_CODE), créées si absentes
                    CodeCollaborateurSecurite = BRIDATOChaine.ValiderCodeCollaborateurPourVueBdd(collabEnCours.sCode);
                    Securite.CreerVuesSecurite();
                }
                return true;
            }
            catch (Exception e)
            {
                err_DernierMsgErreur = e.Message;
                base.Deconnect();
                if (bSansException)
                    return false;
                throw;
            }
        }

        /// <summary>
        /// Commande sur la session ; avec bgereReconnection, une connexion perdue est rouverte avant
        /// </summary>
        internal override System.Data.Common.DbCommand creeCommande(string sql, System.Collections.Generic.IDictionary<string, object> parametres = null)
        {
            if (bgereReconnection && connexion != null && connexion.State != System.Data.ConnectionState.Open)
            {
                connexion.Close();
                connexion.Open();
            }
            return base.creeCommande(sql, parametres);
        }

        /// <summary>Envoie les informations de l'installation (licence, compteurs) à l'espace client</summary>
        public void majInfoDiaEspaceClient()
        {
            new BRIDATOMetierEspaceClient(this).MettreAJourInstallation();
        }

        /// <summary>Vide les connexions du pool en attente de réutilisation</summary>
        public void SupprimerConnexionEnAttente()
        {
            MySqlConnection.ClearAllPools();
        }

        #endregion

        #region Contexte de la session (IACDConnexionDia)

        public string Serveur { get; private set; }
        public string Base { get; private set; }
        public string UserSystem { get; private set; }
        public string PassSystem { get; private set; }
        public BRIDATOEnumTypeConnexion Mode { get; private set; }
        public BRIDATOEnrCollab collabEnCours { get; private set; }
        public BRIDATOEnrAdresse adresseEnCours { get; private set; }
        public BRIDATOLicenceDia Licence { get; private set; }
        public string CodeCollaborateurSecurite { get; private set; } = "";

        /// <summary>Application web de la session : aucune pour le programme hôte</summary>
        public BRIDATOEnumApplicationIIS ApplicationWeb => BRIDATOEnumApplicationIIS.AUCUNE;
        public string IP => "";
        public string CNX => Base;
        public string Url => "";
        /// <summary>Utilisateur web : aucun pour une session collaborateur ou système</summary>
        public BRIDATOEnrWebuser_isuite webuserEnCours => null;

        public long iAdrIdEnCours => adresseEnCours?.idId ?? 0;
        public bool estUnCollaborateur => Mode == BRIDATOEnumTypeConnexion.Collaborateur && collabEnCours != null;
        public bool estUnClient => Mode == BRIDATOEnumTypeConnexion.Client;
        public bool estUnUtilisateur => Mode == BRIDATOEnumTypeConnexion.Utilisateur;
        public bool estUnUtilisateurAdministrateur => false;
        public bool estUnNomade => false;
        public string getValeurCritereEmploye => "";
        public string getValeurCritereSalarie => "";

        public BRIDATOSecurite Securite => securite ??= new BRIDATOSecurite(this);
        public BRIDATOCacheParametres parametres => cacheParametres ??= new BRIDATOCacheParametres(this);
        public BRIDATOCacheParametresWeb parametresWeb => cacheParametresWeb ??= new BRIDATOCacheParametresWeb(this);

        /// <summary>
        /// Change de dossier client courant ; les options web de la licence sont recalculées pour lui.
        /// Faux si le dossier n'existe pas (le dossier courant ne change pas).
        /// </summary>
        public bool changeDossierCourant(long iadrid)
        {
            BRIDATOEnrAdresse dossier = new BRIDATOTableAdresse(this).getDossier(iadrid, false);
            if (dossier == null)
                return false;
            adresseEnCours = dossier;
            Licence?.CalculOptionWeb();
            return true;
        }

        public bool isOptionDisponible(BRIDATOEnumOptionWeb option)
        {
            return Licence != null && Licence.isOptionDisponible(option);
        }

        public string getVariableSession(string cle)
        {
            return variablesSession.TryGetValue(cle, out string valeur) ? valeur : "";
        }

        public void SupprimerVariableSession(string cle)
        {
            variablesSession.TryRemove(cle, out _);
        }

        /// <summary>
        /// Connexion à la base de paie (paie_code) du dossier, null si elle n'existe pas
        /// </summary>
        public BRIDATOBddMySQLCnx RecupererConnexioniPaie(BRIDATOEnrAdresse dossier)
        {
            if (dossier == null)
                return null;
            BRIDATOBddMySQLCnx paie = new BRIDATOBddMySQLCnx();
            return paie.Connect(user, motDePasse, host + ":" + port, "paie_" + dossier.sCode.ToLowerInvariant(), true) ? paie : null;
        }

        public BRIDATOBddMySQLCnx GetConnexionPaieAdresseEnCours()
        {
            return RecupererConnexioniPaie(adresseEnCours);
        }

        /// <summary>Critère employé d'un utilisateur web : sans objet hors session web</summary>
        public void InitialiserEmploye()
        {
        }

        /// <summary>Critère salarié d'un utilisateur web : sans objet hors session web</summary>
        public void InitialiserSalarie()
        {
        }

        public string RecupererTerminologie(string code, bool bpluriel = false)
        {
            return code;
        }

        #endregion
    }
}
