using BRIDATO.DiaClient;
using BRIDATO.Util;
using System;

namespace ProxyWdl
{
    /// <summary>
    /// Thin wrapper over BRIDATOLdap. Each method clears errDernierMessageErreur first, and on an
    /// exception stores its message and returns false, an empty string or null instead of throwing.
    /// </summary>
    public class ProxyLdap : ProxyBRIDATOLog
    {

        #region Accès Active Directory

        /// <summary>
        /// One directory access object per proxy. All properties read from it, and CurrentLdapPath
        /// writes to it, so setting the path affects later calls on this instance.
        /// </summary>
        private readonly BRIDATOLdap _ldap = new BRIDATOLdap();

        #endregion Accès Active Directory

        #region Constructor
        public ProxyLdap() { }
        #endregion


        #region Propriétés publiques
        public string CurrentUserName
        {
            get { return _ldap.CurrentUserName; }
        }
        public string CurrentUserDN
        {
            get { return _ldap.CurrentUserDN; }
        }
        public string CurrentMachineName
        {
            get { return _ldap.CurrentMachineName; }
        }
        public bool IsLDAPAvailable
        {
            get { return _ldap.IsLDAPAvailable; }
        }
        public bool IsConnected
        {
            get { return _ldap.IsConnected; }
        }
        public string Domain
        {
            get { return _ldap.Domain; }
        }
        public string DomainDN
        {
            get { return _ldap.DomainDN; }
        }
        public string SchemaDN
        {
            get { return _ldap.SchemaDN; }
        }
        public bool IsAdmin
        {
            get { return _ldap.IsAdmin; }
        }
        public bool IsSSOActive
        {
            get { return _ldap.IsSSOActive; }
        }
        public string CurrentLdapPath
        {
            get { return _ldap.CurrentLdapPath; }
            set { _ldap.CurrentLdapPath = value; }
        }
        
        #endregion

        #region Méthodes publiques
       
        /// <summary>
        /// Méthode pour vérifier l'accès au compte de service LDAP
        /// ainsi que la présence de la sécurité étendue et des proprités personnalisées
        /// </summary>
        public bool VerifBRIDATOLdap()
        {
            // Cleared on every call, so the message only reflects the most recent method.
            errDernierMessageErreur = string.Empty;

            try
            {
                return _ldap.VerifBRIDATOLdap();
            }
            catch( Exception exc )
            {
                errDernierMessageErreur = exc.Message;
                return false;
            }
        }

        /// <summary>
        /// Installe la gestion de sécurité étendue et crée les propriétés personnalisées pour le schema.
        /// </summary>
        public bool InstallBRIDATOLdap()
        {
            errDernierMessageErreur = string.Empty;

            try
            {
                return _ldap.InstallBRIDATOLdap();
            }
            catch( Exception exc )
            {
                errDernierMessageErreur = exc.Message;
                return false;
            }
        }
        /// <summary>
        /// Returns nothing. Success can only be checked by errDernierMessageErreur still being
        /// empty.
        /// </summary>
        public void DisableLoginAdmin()
        {
            errDernierMessageErreur = string.Empty;

            try
            {
                _ldap.DisableLoginAdmin();
            }
            catch( Exception exc )
            {
                errDernierMessageErreur = exc.Message;
            }
        }
        /// <summary>
        /// The name and password are passed straight through without checks.
        /// </summary>
        public bool SetLoginAdmin( string name, string pass )
        {
            errDernierMessageErreur = string.Empty;

            try
            {
                return _ldap.SetLoginAdmin( name, pass );
            }
            catch( Exception exc )
            {
                errDernierMessageErreur = exc.Message;

                return false;
            }
        }

        /// <summary>
        /// Méthode pour vérifier si l'utilisateur indiqué appartient
        /// au groupe Administrateurs d'Active Directory.
        /// </summary>
        /// <param name="samaccountname">identifiant du compte à vérifier</param>
        /// <returns>true si le compte est membre du groupe, false s'il n'est pas membre ou en cas d'erreur</returns>
        public bool IsDomainAdmin( string samaccountname )
        {
            errDernierMessageErreur = string.Empty;

            try
            {
                return _ldap.IsDomainAdmin( samaccountname );
            }
            catch( Exception exc )
            {
                errDernierMessageErreur = exc.Message;

                return false;
            }
        }

        /// <summary>
        /// Associe un compte Active Directory à un compte utilisateur Diaclient 
        /// </summary>
        /// <param name="distinguishedName">nom unique du compte AD</param>
        /// <param name="codeCollab">Identifiant du compte utilisateur dans Diaclient</param>
        /// <param name="password">Mot de passe du compte utilisateur dans Diaclient</param>
        /// <param name="serveur">Serveur SQL du compte</param>
        /// <param name="database">Database du compte</param>
        public bool AssocieBRIDATOUser( string distinguishedName, string codeCollab, string password, string serveur, string database )
        {
            errDernierMessageErreur = string.Empty;

            try
            {
                return _ldap.AssocieBRIDATOUser( distinguishedName, codeCollab, password, serveur, database );
            }
            catch( Exception exc )
            {
                errDernierMessageErreur = exc.Message;
                return false;
            }
        }
        /// <summary>
        /// Removes the link made by AssocieBRIDATOUser for the given distinguished name.
        /// </summary>
        public bool DissocieBRIDATOUser( string distinguishedName )
        {
            errDernierMessageErreur = string.Empty;

            try
            {
                return _ldap.DissocieBRIDATOUser( distinguishedName );
            }
            catch( Exception exc )
            {
                errDernierMessageErreur = exc.Message;
                return false;
            }
        }
        /// <summary>
        /// An error gives an empty string, so an empty result may mean either not found or failure.
        /// </summary>
        public string GetDistinguishedName( string samaccountname )
        {
            errDernierMessageErreur = string.Empty;

            try
            {
                return _ldap.GetDistinguishedName( samaccountname );
            }
            catch( Exception exc )
            {
                errDernierMessageErreur = exc.Message;

                return string.Empty;
            }
        }
        public string GetFirstPropertyByDN( string distinguishedName, string property )
        {
            errDernierMessageErreur = string.Empty;

            try
            {
                return _ldap.GetFirstPropertyByDN( distinguishedName, property );
            }
            catch( Exception exc )
            {
                errDernierMessageErreur = exc.Message;

                return string.Empty;
            }
        }
        /// <summary>
        /// The array versions return null on error, unlike the single-value versions, which return
        /// an empty string.
        /// </summary>
        public string[] GetPropertyByDN( string distinguishedName, string property )
        {
            errDernierMessageErreur = string.Empty;

            try
            {
                return _ldap.GetPropertyByDN( distinguishedName, property );
            }
            catch( Exception exc )
            {
                errDernierMessageErreur = exc.Message;

                return null;
            }
        }
        public string GetFirstProperty( string filter, string property )
        {
            errDernierMessageErreur = string.Empty;

            try
            {
                return _ldap.GetFirstProperty( filter, property );
            }
            catch( Exception exc )
            {
                errDernierMessageErreur = exc.Message;

                return string.Empty;
            }
        }
        public string[] GetProperty( string filter, string property )
        {
            errDernierMessageErreur = string.Empty;

            try
            {
                return _ldap.GetProperty( filter, property );
            }
            catch( Exception exc )
            {
                errDernierMessageErreur = exc.Message;

                return null;
            }
        }
        /// <summary>
        /// Wraps the single value in a one-element array, which is the form the directory call
        /// takes.
        /// </summary>
        public bool SetPropertyByDN( string distinguishedName, string property, string value )
        {
            errDernierMessageErreur = string.Empty;

            try
            {
                return _ldap.SetPropertyByDN( distinguishedName, property, new string[]{ value } );
            }
            catch( Exception exc )
            {
                errDernierMessageErreur = exc.Message;

                return false;
            }
        }
        public bool SetProperty( string filter, string property, string value )
        {
            errDernierMessageErreur = string.Empty;

            try
            {
                return _ldap.SetProperty( filter, property, new string[]{ value } );
            }
            catch( Exception exc )
            {
                errDernierMessageErreur = exc.Message;

                return false;
            }
        }
        /// <summary>
        /// Méthode pour récupérer la liste des objets AD de type User (ou Groupes)
        /// </summary>
        /// <param name="filtre">Filtre de recherche sur les objets à retourner</param>
        public BRIDATOLdapUser[] GetUsers( BRIDATOLdapFiltre filtre )
        {
            errDernierMessageErreur = string.Empty;

            try
            {
                return _ldap.GetUsers( filtre );
            }
            catch( Exception exc )
            {
                errDernierMessageErreur = exc.Message;
                return null;
            }
        }
        /// <summary>
        /// Tree of the organizational units. Returns null on error.
        /// </summary>
        public BRIDATOLdapTreeItem[] GetOUTree()
        {
            errDernierMessageErreur = string.Empty;

            try
            {
                return _ldap.GetOUTree();
            }
            catch( Exception exc )
            {
                errDernierMessageErreur = exc.Message;

                return null;
            }
        } 
       
        #endregion
    }
}
