using System;
using System.Collections.Generic;

using BRIDATO;
using BRIDATO.SQL;

using BRIDATO.DiaClient.Gestion.iSuite.Enum;
using BRIDATO.DiaClient.Gestion.Attribut;
using BRIDATO.DiaClient.Gestion.Cache.Enum;
using BRIDATO.DiaClient.Gestion.Divers.Enum;
using BRIDATO.DiaClient.Gestion.Connexion.Enum;


namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Contract for the session and connection context: where it connects, who the current
    /// collaborator is, the licence and the current client file.
    /// </summary>
    interface IACDConnexionDia
    {
        #region Proprietes

        /// <summary>
        /// Web application the session runs under. Its value set is defined in the BRIDATO
        /// library, outside this file.
        /// </summary>
        BRIDATOEnumApplicationIIS ApplicationWeb { get; }

        /// <summary>
        /// IP
        /// </summary>
        string IP { get; }

        /// <summary>
        /// CNX
        /// </summary>
        string CNX { get; }
        
        /// <summary>
        /// URL
        /// </summary>
        string Url{get; }

        /// <summary>
        /// Serveur de connexion
        /// </summary>
        string Serveur { get; }

        /// <summary>
        /// Base de connexion
        /// </summary>
        string Base { get; }

        /// <summary>
        /// Utilisateur système
        /// </summary>
        string UserSystem { get; }

        /// <summary>
        /// Mot de passe système
        /// </summary>
        string PassSystem { get; }

        /// <summary>
        /// Obtient le contexte de securité
        /// </summary>
        BRIDATOSecurite Securite { get; }

        /// <summary>
        /// Obtient le collaborateur courant
        /// </summary>
        BRIDATOEnrCollab collabEnCours { get; }

        /// <summary>
        /// Mode de connexion
        /// </summary>
        BRIDATOEnumTypeConnexion Mode { get; }

        /// <summary>
        /// Obtient le lien SQL Web user
        /// </summary>
        BRIDATOEnrWebuser_isuite webuserEnCours { get; }

        /// <summary>
        /// Obtient l'adresse de l'utilisateur
        /// </summary>
        BRIDATOEnrAdresse adresseEnCours { get; }

        /// <summary>
        /// Récupère les paramètres de session applicatif.
        /// </summary>
        BRIDATO.DiaClient.Gestion.Parametres.BRIDATOCacheParametres parametres { get; }

        /// <summary>
        /// Récupère les paramètres web de session applicatif.
        /// </summary>
        global::BRIDATO.DiaClient.Gestion.Parametres.BRIDATOCacheParametresWeb parametresWeb { get; }

        /// <summary>
        /// Licence applicative
        /// </summary>
        BRIDATOLicenceDia Licence { get; }
        #endregion


        /// <summary>
        /// Recuperation de l'id Adresse du dossier courant.
        /// </summary>
        long iAdrIdEnCours { get; }
        /// <summary>
        /// Détermine si le collaborateur courant est un collaborateur du cabinet.
        /// </summary>
        bool estUnCollaborateur { get; }
        /// <summary>
        ///  Détermine si le collaborateur courant est un client.
        /// </summary>
        bool estUnClient { get; }

        /// <summary>
        /// Détermine si le collaborateur courant est un utilisateur
        /// </summary>
        bool estUnUtilisateur { get; }

        /// <summary>
        /// Détermine si le collaborateur courant est un utilisateur administrateur
        /// </summary>
        bool estUnUtilisateurAdministrateur { get; }

        #region Automatisme et gestion de la sécurité
        //Code permettant d'attribuer une valeur automatique dans les critères d'ouvertures.
        //'si on est un compte utilisateurs on doit conserver le code employé
        /// <summary>
        /// Code de sécurité d'un collaborateur
        /// </summary>
        string CodeCollaborateurSecurite { get; }
        /// <summary>
        /// Détermine si on est un compte utilisateur
        /// </summary>
        bool estUnNomade { get; }

        /// <summary>
        /// Recuperation de la terminologie
        /// </summary>
        string RecupererTerminologie(string code, bool bpluriel = false);
        /// <summary>
        /// Reads a session variable by key. No documented result is given here for a key that is
        /// absent.
        /// </summary>
        string getVariableSession(string cle);
        /// <summary>
        /// Removes a session variable by key. Callers should not count on a later read of that key
        /// returning its old value.
        /// </summary>
        void SupprimerVariableSession(string cle);
        /// <summary>
        /// Action permettant d'ouvrir la connexion Azur du dossier défini par le paramètre.
        /// </summary>
        /// <param name="iadrid">Adresse du dossier à ouvrir</param>
        bool changeDossierCourant(long iadrid);
        /// <summary>
        /// Indique si une option web est disponible
        /// </summary>
        bool isOptionDisponible(BRIDATOEnumOptionWeb option);

        /// <summary>
        /// On va chercher la valeur du critère de la sécurité
        /// stocké dans le système.
        /// On prend la valeur de la table WebUser.UserName
        /// L'user name est le code emloyé 
        /// </summary>
        string getValeurCritereEmploye { get; }

        /// <summary>
        /// On va chercher la valeur du critère de la sécurité
        /// stocké dans le système.
        /// On prend la valeur de la table WebUser.UserName
        /// L'user name est le code emloyé 
        /// </summary>
        string getValeurCritereSalarie { get; }

        /// <summary>
        /// Retourne la connexion en base de donnée iPaie qui existe
        /// pour un dossier client donné.
        /// </summary>
        BRIDATOBddMySQLCnx RecupererConnexioniPaie(BRIDATOEnrAdresse dossier);
        /// <summary>
        /// On donne à l'utilisateur la valeur
        /// par défault
        /// </summary>
        void InitialiserEmploye();
        /// <summary>
        /// On donne a l'utilisateur la bonne valeur du critère.
        /// </summary>
        void InitialiserSalarie();
        #endregion
    }

    #region Sécurité DiaClient


    /// <summary>
    /// 09/03/2010
    /// Interface stockant les propriété de sécurité DiaClient permettant de controler l'accès 
    /// à un planning donné
    /// </summary>
    interface IACDSecuriteSociete
    {
        /// <summary>
        /// Liste des sociétés accessible par l'utilisateur
        /// </summary>
        List<String> Societes { get; }

        /// <summary>
        /// Test pour savoir si une société est accessible par l'utilisateur
        /// </summary>
        /// <param name="socCode">code de la société</param>
        /// <returns>la société est accessible</returns>
        bool SocieteAutorisee(string socCode);

        /// <summary>
        /// ajouter à la société à la liste des sociétés autorisée 
        /// </summary>
        /// <param name="socCode">code de la société</param>
        void AjouterSociete(string socCode);
    }

    /// <summary>
    /// 09/03/2010
    /// Interface stockant les propriété de sécurité DiaClient permettant de gérer les plans de classements 
    /// </summary>
    interface IACDSecuritePlanDeClassement
    {

        /// <summary>
        /// Test si le dossier parent d'un PDC est visible
        /// </summary>
        /// <param name="arbogedId">dossier PCD à vérifier</param>
        /// <param name="arbogedIdParent">dossier parent du PCD à vérifier</param>
        /// <returns>résultat du test</returns>
        bool parentDeVisible(long arbogedId, long arbogedIdParent);

        /// <summary>
        /// Test si le plan de classement est accessible par l'utilisateur
        /// </summary>
        /// <param name="arbogedId">dossier PCD à vérifier</param>
        /// <returns>le PCD est accessible</returns>
        bool planDeClassementVisible(long arbogedId);

        /// <summary>
        /// Test si le plan de classement est accessible en lecture seul par l'utilisateur
        /// </summary>
        /// <param name="arbogedId">dossier PCD à vérifier</param>
        /// <returns>le PCD est accessible en lecture seul par l'utilisateur</returns>
        bool planDeClassementLectureSeul(long arbogedId);

        /// <summary>
        /// Test si le dossier est contenu dans un sous dossier qui est securisé
        /// </summary>
        /// <param name="arbogedId">dossier PCD à vérifier</param>
        /// <returns>le PCD est contenu dans un sous dossier sécurisé</returns>
        bool planDeClassementSecurise(long arbogedId);

        /// <summary>
        /// Ajoute a la liste des dossiers autorisés
        /// </summary>
        /// <param name="arbogedId">code du plan de classement à ajouter</param>
        void ajoutePDCVisible(long arbogedId);
    }

    /// <summary>
    /// Public, unlike the two security interfaces above, which are internal to this assembly.
    /// </summary>
    public interface IACDTableFusionnable
    {
        /// <summary>
        /// Writes the blob held in the named field of the given record to fichierResultat. The flag
        /// selects whether the content is decrypted and unzipped on the way, and the return value
        /// reports success.
        /// </summary>
        bool getBlob(BRIDATOEnr societe, String snomrubrique, System.IO.FileInfo fichierResultat, bool decryptedezip);
    }
    #endregion
}
