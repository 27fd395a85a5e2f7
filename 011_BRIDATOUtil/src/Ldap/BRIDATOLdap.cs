using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace BRIDATO.Util
{
    /// <summary>
    /// Annuaire LDAP (Active Directory, ou OpenLDAP avec le schéma BRIDATO) par le client LDAP v3 BRIDATOLdapConnexion :
    /// contexte de la session, compte de service, extension BRIDATO (attributs bridatoCodeCollab, bridatoMotDePasse,
    /// bridatoServeur, bridatoBase de la classe auxiliaire bridatoCompte, et le conteneur cn=BRIDATO du domaine),
    /// association d'un compte de l'annuaire à un utilisateur DiaClient, lecture et écriture d'attributs, parcours
    /// des utilisateurs et des unités d'organisation.
    /// Serveur : le réglage BRIDATO_LDAP_SERVEUR (variable d'environnement, "hote" ou "hote:port") ; vide, le domaine
    /// de la session Windows (USERDNSDOMAIN), sinon localhost. Compte de service : SetLoginAdmin le vérifie et l'enregistre
    /// (mot de passe chiffré) dans le fichier BRIDATO_LDAP_COMPTE (par défaut BRIDATO/ldap_compte.txt des données
    /// locales de l'utilisateur) ; sans lui, l'annuaire est lu avec la session courante (anonyme hors Windows).
    /// </summary>
    public class BRIDATOLdap
    {
        public const string GroupeAdministrateurs = "Domain Admins";
        public const string ConteneurBRIDATO = "BRIDATO";
        public const string ClasseBRIDATO = "bridatoCompte";
        public static readonly string[] AttributsBRIDATO = { "bridatoCodeCollab", "bridatoMotDePasse", "bridatoServeur", "bridatoBase" };

        private readonly string serveur;
        private string compteDN;
        private string comptePass;
        private string domainDN;
        private string schemaDN;
        private string ldapPath;

        public BRIDATOLdap()
        {
            serveur = (Environment.GetEnvironmentVariable("BRIDATO_LDAP_SERVEUR") ?? "").Trim();
            LireCompteService();
        }

        #region Réglages

        private static string FichierCompte
        {
            get
            {
                string fichier = Environment.GetEnvironmentVariable("BRIDATO_LDAP_COMPTE");
                return string.IsNullOrEmpty(fichier)
                    ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BRIDATO", "ldap_compte.txt")
                    : fichier;
            }
        }

        private void LireCompteService()
        {
            compteDN = null;
            comptePass = null;
            if (!File.Exists(FichierCompte))
                return;
            string[] lignes = File.ReadAllLines(FichierCompte, Encoding.UTF8);
            if (lignes.Length >= 2 && lignes[0] != "")
            {
                compteDN = lignes[0];
                comptePass = BRIDATOCryptographie.BRIDATODecrypte(lignes[1]);
            }
        }

        /// <summary>Préfixe des chemins : LDAP://serveur/ (LDAP:// sans serveur)</summary>
        private string Prefixe => "LDAP://" + (serveur == "" ? "" : serveur + "/");

        private string Chemin(string dn) => Prefixe + (dn ?? "");

        /// <summary>DN d'un chemin LDAP://serveur/dn (ou LDAP://dn)</summary>
        private string DNDuChemin(string chemin)
        {
            if (string.IsNullOrEmpty(chemin))
                return "";
            int debut = chemin.IndexOf("://", StringComparison.Ordinal);
            string reste = debut < 0 ? chemin : chemin.Substring(debut + 3);
            if (serveur != "" || reste.IndexOf('=') < 0 || reste.IndexOf('/') >= 0 && reste.IndexOf('/') < reste.IndexOf('='))
            {
                int barre = reste.IndexOf('/');
                reste = barre < 0 ? "" : reste.Substring(barre + 1);
            }
            return reste;
        }

        private string Hote
        {
            get
            {
                string hote = serveur != "" ? serveur : Environment.GetEnvironmentVariable("USERDNSDOMAIN") ?? "";
                return hote == "" ? "localhost" : hote;
            }
        }

        /// <summary>Connexion à l'annuaire, liée avec ce compte, sinon le compte de service, sinon anonyme</summary>
        private BRIDATOLdapConnexion Connexion(string user = null, string pass = null)
        {
            if (user == null && compteDN != null)
            {
                user = compteDN;
                pass = comptePass;
            }
            string hote = Hote;
            int port = 389;
            int deuxPoints = hote.LastIndexOf(':');
            if (deuxPoints > 0 && int.TryParse(hote.Substring(deuxPoints + 1), out int p))
            {
                port = p;
                hote = hote.Substring(0, deuxPoints);
            }
            BRIDATOLdapConnexion connexion = new BRIDATOLdapConnexion(hote, port);
            try
            {
                if (user != null)
                    connexion.Lier(user, pass);
                return connexion;
            }
            catch
            {
                connexion.Dispose();
                throw;
            }
        }

        private List<BRIDATOLdapEntree> Rechercher(string baseDN, string filtre, BRIDATOLdapPortee portee, params string[] attributs)
        {
            using (BRIDATOLdapConnexion connexion = Connexion())
                return connexion.Chercher(baseDN, portee, filtre, attributs);
        }

        private BRIDATOLdapEntree RechercherUne(string baseDN, string filtre, BRIDATOLdapPortee portee, params string[] attributs)
        {
            return Rechercher(baseDN, filtre, portee, attributs).FirstOrDefault();
        }

        /// <summary>Valeur échappée pour un filtre LDAP (RFC 4515)</summary>
        public static string EchapperFiltre(string valeur)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in valeur ?? "")
            {
                switch (c)
                {
                    case '\\': sb.Append("\\5c"); break;
                    case '*': sb.Append("\\2a"); break;
                    case '(': sb.Append("\\28"); break;
                    case ')': sb.Append("\\29"); break;
                    case '\0': sb.Append("\\00"); break;
                    default: sb.Append(c); break;
                }
            }
            return sb.ToString();
        }

        /// <summary>RootDSE : contexte de nommage et sous-schéma</summary>
        private void LireRootDSE()
        {
            if (domainDN != null)
                return;
            BRIDATOLdapEntree r = RechercherUne("", "(objectClass=*)", BRIDATOLdapPortee.Base, "defaultNamingContext", "namingContexts", "subschemaSubentry", "schemaNamingContext")
                ?? throw new InvalidOperationException("Annuaire LDAP introuvable");
            domainDN = r.Premiere("defaultNamingContext") ?? r.Premiere("namingContexts") ?? "";
            schemaDN = r.Premiere("schemaNamingContext") ?? r.Premiere("subschemaSubentry") ?? "";
        }

        #endregion

        #region L1 Contexte

        public string CurrentUserName => Environment.UserName;

        /// <summary>DN du compte de l'annuaire de l'utilisateur de la session ("" s'il n'en a pas)</summary>
        public string CurrentUserDN => GetDistinguishedName(CurrentUserName);

        public string CurrentMachineName => Environment.MachineName;

        /// <summary>L'annuaire répond-il (RootDSE lisible) ?</summary>
        public bool IsLDAPAvailable
        {
            get
            {
                try
                {
                    LireRootDSE();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>La session (compte de service, ou session courante) lit-elle la racine du domaine ?</summary>
        public bool IsConnected
        {
            get
            {
                try
                {
                    LireRootDSE();
                    return RechercherUne(domainDN, "(objectClass=*)", BRIDATOLdapPortee.Base, "1.1") != null;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>Nom DNS du domaine, d'après ses composants dc= (dc=bridato,dc=local : bridato.local)</summary>
        public string Domain
        {
            get
            {
                return string.Join(".", DomainDN.Split(',').Select(p => p.Trim())
                    .Where(p => p.StartsWith("dc=", StringComparison.OrdinalIgnoreCase)).Select(p => p.Substring(3)));
            }
        }

        public string DomainDN
        {
            get
            {
                LireRootDSE();
                return domainDN;
            }
        }

        public string SchemaDN
        {
            get
            {
                LireRootDSE();
                return schemaDN;
            }
        }

        /// <summary>L'utilisateur de la session est-il administrateur du domaine ?</summary>
        public bool IsAdmin => IsDomainAdmin(CurrentUserName);

        /// <summary>Authentification unique : le compte de l'utilisateur de la session est associé à un utilisateur DiaClient</summary>
        public bool IsSSOActive
        {
            get
            {
                string dn = CurrentUserDN;
                return dn != "" && GetFirstPropertyByDN(dn, "bridatoCodeCollab") != "";
            }
        }

        /// <summary>Base des recherches (LDAP://serveur/dn), par défaut la racine du domaine</summary>
        public string CurrentLdapPath
        {
            get { return ldapPath ?? Chemin(DomainDN); }
            set { ldapPath = string.IsNullOrEmpty(value) ? null : value; }
        }

        private string BaseRecherche => DNDuChemin(CurrentLdapPath);

        #endregion

        #region L2 Extension BRIDATO et compte de service

        private void ExigerCompteService()
        {
            if (compteDN == null)
                throw new InvalidOperationException("Aucun compte de service LDAP (SetLoginAdmin)");
        }

        /// <summary>Attributs et classe BRIDATO absents du schéma de l'annuaire</summary>
        private List<string> SchemaManquant()
        {
            List<string> manquants = new List<string>(AttributsBRIDATO);
            manquants.Add(ClasseBRIDATO);
            BRIDATOLdapEntree r = RechercherUne(SchemaDN, "(objectClass=*)", BRIDATOLdapPortee.Base, "attributeTypes", "objectClasses");
            if (r != null)
            {
                IEnumerable<string> definitions = r.Valeurs("attributeTypes").Concat(r.Valeurs("objectClasses"));
                foreach (string definition in definitions)
                    manquants.RemoveAll(n => definition.IndexOf("NAME '" + n + "'", StringComparison.OrdinalIgnoreCase) >= 0);
            }
            // Active Directory : une entrée par attribut dans le conteneur du schéma
            if (manquants.Count > 0 && !SchemaDN.StartsWith("cn=Subschema", StringComparison.OrdinalIgnoreCase))
                manquants.RemoveAll(n => ExisteFiltre(SchemaDN, "(lDAPDisplayName=" + EchapperFiltre(n) + ")", BRIDATOLdapPortee.UnNiveau));
            return manquants;
        }

        private bool ExisteFiltre(string dn, string filtre, BRIDATOLdapPortee portee)
        {
            try
            {
                return RechercherUne(dn, filtre, portee, "1.1") != null;
            }
            catch (BRIDATOLdapException e) when (e.Code == BRIDATOLdapException.PasDObjet)
            {
                return false;
            }
        }

        private string DNConteneur => "cn=" + ConteneurBRIDATO + "," + DomainDN;

        /// <summary>
        /// Compte de service enregistré et accepté par l'annuaire, schéma BRIDATO présent et sécurité étendue
        /// (conteneur cn=BRIDATO) installée ; sinon une erreur dit ce qui manque
        /// </summary>
        public bool VerifBRIDATOLdap()
        {
            ExigerCompteService();
            VerifierLiaison(compteDN, comptePass);
            List<string> manquants = SchemaManquant();
            if (manquants.Count > 0)
                throw new InvalidOperationException("Schéma de l'annuaire incomplet : " + string.Join(", ", manquants));
            if (!ExisteFiltre(DNConteneur, "(objectClass=*)", BRIDATOLdapPortee.Base))
                throw new InvalidOperationException("Sécurité étendue BRIDATO non installée (" + DNConteneur + " absent)");
            return true;
        }

        /// <summary>
        /// Installe la sécurité étendue (conteneur cn=BRIDATO du domaine) avec le compte de service. Le schéma
        /// (attributs BRIDATO) doit déjà être dans l'annuaire : un schéma OpenLDAP ne s'étend pas par une session
        /// LDAP ordinaire (scripts/ldap l'installe) ; erreur s'il manque.
        /// </summary>
        public bool InstallBRIDATOLdap()
        {
            ExigerCompteService();
            List<string> manquants = SchemaManquant();
            if (manquants.Count > 0)
                throw new InvalidOperationException("Le schéma de l'annuaire n'a pas les définitions BRIDATO : " + string.Join(", ", manquants));
            if (!ExisteFiltre(DNConteneur, "(objectClass=*)", BRIDATOLdapPortee.Base))
            {
                using (BRIDATOLdapConnexion connexion = Connexion())
                    connexion.Ajouter(DNConteneur, new Dictionary<string, string[]>
                    {
                        ["objectClass"] = new[] { "applicationProcess" },
                        ["cn"] = new[] { ConteneurBRIDATO },
                        ["description"] = new[] { "Sécurité étendue BRIDATO" }
                    });
            }
            return true;
        }

        /// <summary>DN d'un compte : le nom s'il est déjà un DN, sinon le compte de ce sAMAccountName</summary>
        private string DNCompte(string nom)
        {
            if (nom.IndexOf('=') > 0)
                return nom;
            string dn = GetDistinguishedName(nom);
            if (dn == "")
                throw new InvalidOperationException("Compte " + nom + " introuvable dans l'annuaire");
            return dn;
        }

        /// <summary>Erreur si l'annuaire refuse la liaison avec ce compte</summary>
        private void VerifierLiaison(string dn, string pass)
        {
            if (string.IsNullOrEmpty(pass))
                throw new InvalidOperationException("Mot de passe obligatoire pour le compte de service");
            LireRootDSE();
            try
            {
                using (BRIDATOLdapConnexion connexion = Connexion(dn, pass))
                    connexion.Chercher(domainDN, BRIDATOLdapPortee.Base, "(objectClass=*)", "1.1");
            }
            catch (BRIDATOLdapException e)
            {
                throw new InvalidOperationException("Le compte de service " + dn + " est refusé par l'annuaire : " + e.Message);
            }
        }

        /// <summary>Vérifie le compte de service (identifiant ou DN) auprès de l'annuaire, puis l'enregistre</summary>
        public bool SetLoginAdmin(string name, string pass)
        {
            if (string.IsNullOrWhiteSpace(name))
                throw new ArgumentException("Nom du compte de service obligatoire");
            string dn = DNCompte(name.Trim());
            VerifierLiaison(dn, pass);
            Directory.CreateDirectory(Path.GetDirectoryName(FichierCompte));
            File.WriteAllLines(FichierCompte, new[] { dn, BRIDATOCryptographie.BRIDATOCrypte(pass) }, new UTF8Encoding(false));
            compteDN = dn;
            comptePass = pass;
            return true;
        }

        /// <summary>Oublie le compte de service enregistré</summary>
        public void DisableLoginAdmin()
        {
            if (File.Exists(FichierCompte))
                File.Delete(FichierCompte);
            compteDN = null;
            comptePass = null;
        }

        #endregion

        #region L3 Association et administrateurs

        /// <summary>Membre (direct) du groupe des administrateurs du domaine ? Faux pour un compte inconnu</summary>
        public bool IsDomainAdmin(string samaccountname)
        {
            string dn = GetDistinguishedName(samaccountname);
            if (dn == "")
                return false;
            return Groupes(dn).Contains(GroupeAdministrateurs, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>Noms (cn) des groupes dont le DN est membre</summary>
        private string[] Groupes(string dn)
        {
            return Rechercher(DomainDN, "(&(|(objectClass=groupOfNames)(objectClass=group))(member=" + EchapperFiltre(dn) + "))", BRIDATOLdapPortee.SousArbre, "cn")
                .Select(r => r.Premiere("cn") ?? "").OrderBy(c => c, StringComparer.Ordinal).ToArray();
        }

        /// <summary>
        /// Associe le compte de l'annuaire à l'utilisateur DiaClient : code, mot de passe (chiffré), serveur SQL et
        /// base dans les attributs BRIDATO du compte (classe auxiliaire bridatoCompte ajoutée) ; compte de service requis
        /// </summary>
        public bool AssocieBRIDATOUser(string distinguishedName, string codeCollab, string password, string serveur, string database)
        {
            ExigerCompteService();
            if (string.IsNullOrWhiteSpace(distinguishedName) || string.IsNullOrWhiteSpace(codeCollab))
                throw new ArgumentException("Le compte de l'annuaire et le code de l'utilisateur sont obligatoires");
            using (BRIDATOLdapConnexion connexion = Connexion())
            {
                BRIDATOLdapEntree compte = connexion.Chercher(distinguishedName, BRIDATOLdapPortee.Base, "(objectClass=*)", "objectClass").First();
                List<BRIDATOLdapModification> modifications = new List<BRIDATOLdapModification>();
                if (!compte.Valeurs("objectClass").Contains(ClasseBRIDATO, StringComparer.OrdinalIgnoreCase))
                    modifications.Add(new BRIDATOLdapModification { Operation = BRIDATOLdapModification.Ajout, Attribut = "objectClass", Valeurs = new[] { ClasseBRIDATO } });
                modifications.Add(Remplacer("bridatoCodeCollab", codeCollab.Trim()));
                modifications.Add(Remplacer("bridatoMotDePasse", BRIDATOCryptographie.BRIDATOCrypte(password ?? "")));
                modifications.Add(Remplacer("bridatoServeur", serveur ?? ""));
                modifications.Add(Remplacer("bridatoBase", database ?? ""));
                connexion.Modifier(distinguishedName, modifications);
            }
            return true;
        }

        /// <summary>Retire l'association : les attributs BRIDATO du compte sont effacés ; compte de service requis</summary>
        public bool DissocieBRIDATOUser(string distinguishedName)
        {
            ExigerCompteService();
            using (BRIDATOLdapConnexion connexion = Connexion())
                connexion.Modifier(distinguishedName, AttributsBRIDATO.Select(a => Remplacer(a)));
            return true;
        }

        /// <summary>Remplacement des valeurs de l'attribut (les vides ignorées ; aucune : l'attribut est effacé)</summary>
        private static BRIDATOLdapModification Remplacer(string attribut, params string[] valeurs)
        {
            return new BRIDATOLdapModification
            {
                Operation = BRIDATOLdapModification.Remplacement,
                Attribut = attribut,
                Valeurs = (valeurs ?? new string[0]).Where(v => !string.IsNullOrEmpty(v)).ToArray()
            };
        }

        #endregion

        #region L4 Attributs

        /// <summary>DN du compte de ce sAMAccountName sous la base des recherches ("" s'il n'existe pas)</summary>
        public string GetDistinguishedName(string samaccountname)
        {
            if (string.IsNullOrWhiteSpace(samaccountname))
                return "";
            BRIDATOLdapEntree r = Chercher("(sAMAccountName=" + EchapperFiltre(samaccountname.Trim()) + ")", "1.1");
            return r == null ? "" : r.DN;
        }

        private BRIDATOLdapEntree Chercher(string filtre, params string[] attributs)
        {
            return RechercherUne(BaseRecherche, filtre, BRIDATOLdapPortee.SousArbre, attributs);
        }

        public string GetFirstPropertyByDN(string distinguishedName, string property)
        {
            return GetPropertyByDN(distinguishedName, property).FirstOrDefault() ?? "";
        }

        /// <summary>Valeurs de l'attribut de l'entrée (aucune si elle ne l'a pas) ; erreur si l'entrée n'existe pas</summary>
        public string[] GetPropertyByDN(string distinguishedName, string property)
        {
            BRIDATOLdapEntree r = RechercherUne(distinguishedName, "(objectClass=*)", BRIDATOLdapPortee.Base, property);
            return r == null ? new string[0] : r.Valeurs(property);
        }

        public string GetFirstProperty(string filter, string property)
        {
            return GetProperty(filter, property).FirstOrDefault() ?? "";
        }

        /// <summary>Valeurs de l'attribut de la première entrée du filtre sous la base des recherches</summary>
        public string[] GetProperty(string filter, string property)
        {
            BRIDATOLdapEntree r = Chercher(filter, property);
            return r == null ? new string[0] : r.Valeurs(property);
        }

        /// <summary>Remplace les valeurs de l'attribut de l'entrée (aucune valeur : l'attribut est effacé)</summary>
        public bool SetPropertyByDN(string distinguishedName, string property, string[] values)
        {
            using (BRIDATOLdapConnexion connexion = Connexion())
                connexion.Modifier(distinguishedName, new[] { Remplacer(property, values) });
            return true;
        }

        /// <summary>Comme SetPropertyByDN, sur la première entrée du filtre ; faux si aucune entrée ne correspond</summary>
        public bool SetProperty(string filter, string property, string[] values)
        {
            BRIDATOLdapEntree r = Chercher(filter, "1.1");
            return r != null && SetPropertyByDN(r.DN, property, values);
        }

        #endregion

        #region L5 Parcours

        /// <summary>Comptes utilisateurs (sAMAccountName renseigné) sous la base des recherches, triés par identifiant</summary>
        public BRIDATOLdapUser[] GetUsers(BRIDATOLdapFiltre filtre)
        {
            filtre = filtre ?? new BRIDATOLdapFiltre();
            StringBuilder f = new StringBuilder("(&(sAMAccountName=*)");
            if (!string.IsNullOrWhiteSpace(filtre.sRecherche))
            {
                string t = EchapperFiltre(filtre.sRecherche.Trim());
                f.Append("(|(cn=*" + t + "*)(sAMAccountName=*" + t + "*)(mail=*" + t + "*))");
            }
            if (filtre.bAssociesSeulement)
                f.Append("(bridatoCodeCollab=*)");
            f.Append(")");
            string[] attributs = { "sAMAccountName", "cn", "sn", "givenName", "mail", "bridatoCodeCollab", "bridatoServeur", "bridatoBase" };
            List<BRIDATOLdapUser> utilisateurs = new List<BRIDATOLdapUser>();
            {
                foreach (BRIDATOLdapEntree r in Rechercher(BaseRecherche, f.ToString(), BRIDATOLdapPortee.SousArbre, attributs))
                {
                    BRIDATOLdapUser u = new BRIDATOLdapUser
                    {
                        sDistinguishedName = r.DN,
                        sSamAccountName = r.Premiere("sAMAccountName") ?? "",
                        sNom = r.Premiere("cn") ?? "",
                        sNomFamille = r.Premiere("sn") ?? "",
                        sPrenom = r.Premiere("givenName") ?? "",
                        sEmail = r.Premiere("mail") ?? "",
                        sCodeCollab = r.Premiere("bridatoCodeCollab") ?? "",
                        sServeur = r.Premiere("bridatoServeur") ?? "",
                        sBase = r.Premiere("bridatoBase") ?? ""
                    };
                    u.bAssocie = u.sCodeCollab != "";
                    u.tabGroupes = Groupes(u.sDistinguishedName);
                    utilisateurs.Add(u);
                }
            }
            if (!string.IsNullOrWhiteSpace(filtre.sGroupe))
                utilisateurs.RemoveAll(u => !u.tabGroupes.Contains(filtre.sGroupe.Trim(), StringComparer.OrdinalIgnoreCase));
            return utilisateurs.OrderBy(u => u.sSamAccountName, StringComparer.OrdinalIgnoreCase).ToArray();
        }

        /// <summary>
        /// Arbre des unités d'organisation sous la base des recherches : la base au niveau 0, puis chaque unité
        /// suivie de ses sous-unités (par nom)
        /// </summary>
        public BRIDATOLdapTreeItem[] GetOUTree()
        {
            string racineDN = BaseRecherche;
            List<BRIDATOLdapTreeItem> arbre = new List<BRIDATOLdapTreeItem>
            {
                new BRIDATOLdapTreeItem { sDistinguishedName = racineDN, sNom = Domain != "" && racineDN == DomainDN ? Domain : racineDN, iNiveau = 0, sLdapPath = Chemin(racineDN) }
            };
            AjouterUnites(arbre, racineDN, 1);
            return arbre.ToArray();
        }

        private void AjouterUnites(List<BRIDATOLdapTreeItem> arbre, string parentDN, int niveau)
        {
            List<BRIDATOLdapTreeItem> enfants = new List<BRIDATOLdapTreeItem>();
            {
                foreach (BRIDATOLdapEntree r in Rechercher(parentDN, "(objectClass=organizationalUnit)", BRIDATOLdapPortee.UnNiveau, "ou"))
                {
                    string dn = r.DN;
                    enfants.Add(new BRIDATOLdapTreeItem { sDistinguishedName = dn, sNom = r.Premiere("ou") ?? dn, sParentDN = parentDN, iNiveau = niveau, sLdapPath = Chemin(dn) });
                }
            }
            foreach (BRIDATOLdapTreeItem enfant in enfants.OrderBy(e => e.sNom, StringComparer.OrdinalIgnoreCase))
            {
                arbre.Add(enfant);
                AjouterUnites(arbre, enfant.sDistinguishedName, niveau + 1);
            }
        }

        #endregion
    }
}
