namespace BRIDATO.Util
{
    /// <summary>
    /// Filtre de BRIDATOLdap.GetUsers : les critères vides ne filtrent pas
    /// </summary>
    public class BRIDATOLdapFiltre
    {
        /// <summary>Texte contenu dans le nom (cn), l'identifiant (sAMAccountName) ou l'adresse mail</summary>
        public string sRecherche = "";
        /// <summary>Nom (cn) d'un groupe dont l'utilisateur est membre</summary>
        public string sGroupe = "";
        /// <summary>Seulement les comptes associés à un utilisateur DiaClient</summary>
        public bool bAssociesSeulement;
    }

    /// <summary>Un compte utilisateur de l'annuaire</summary>
    public class BRIDATOLdapUser
    {
        public string sDistinguishedName = "";
        public string sSamAccountName = "";
        public string sNom = "";
        public string sNomFamille = "";
        public string sPrenom = "";
        public string sEmail = "";
        /// <summary>Utilisateur DiaClient associé (AssocieBRIDATOUser) : code, serveur et base ; vides sinon</summary>
        public string sCodeCollab = "";
        public string sServeur = "";
        public string sBase = "";
        public bool bAssocie;
        /// <summary>Noms (cn) des groupes dont le compte est membre</summary>
        public string[] tabGroupes = new string[0];
    }

    /// <summary>
    /// Une unité d'organisation de l'arbre (GetOUTree) : liste à plat, chaque parent avant ses enfants,
    /// la racine (domaine) au niveau 0 avec un parent vide
    /// </summary>
    public class BRIDATOLdapTreeItem
    {
        public string sDistinguishedName = "";
        public string sNom = "";
        public string sParentDN = "";
        public int iNiveau;
        public string sLdapPath = "";
    }
}
