using System;
using System.Linq;
using ProxyWdl;
using Xunit;

namespace BRIDATO.Tests.Administration
{
    /// <summary>
    /// Annuaire LDAP (slapd local de scripts/ldap, schéma BRIDATO) par ProxyLdap, sous ou=Tests ; le compte de
    /// service est l'administrateur de l'annuaire
    /// </summary>
    public class LdapTests : IDisposable
    {
        private const string Domaine = "dc=bridato,dc=local";
        private const string Admin = "cn=admin," + Domaine;
        /// <summary>
        /// Every fixture entry lives below this unit, so one recursive delete of it in Nettoyer
        /// removes them all.
        /// </summary>
        private const string Tests = "ou=Tests," + Domaine;
        /// <summary>
        /// The account that belongs to both groups; it is the target of the attribute, association
        /// and group checks.
        /// </summary>
        private const string Dupont = "cn=Jean Dupont,ou=Paris," + Tests;
        /// <summary>
        /// The session user's login is stored as sAMAccountName of the Session entry. That lets
        /// ProxyLdap find the current user's account in L1, and makes GetUsers list it next to
        /// jdupont and mmartin in L5.
        /// </summary>
        private static readonly string Moi = Environment.UserName;
        /// <summary>
        /// File where ProxyLdap keeps the service account after SetLoginAdmin; L2 checks that it
        /// exists, what it holds and that later proxies reuse it.
        /// </summary>
        private readonly string fichierCompte = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "bridato_ldap_tests", "compte.txt");

        public LdapTests()
        {
            // ProxyLdap reads the server and the account-file location from these variables, so
            // they must be set before any proxy is built in a test.
            Environment.SetEnvironmentVariable("BRIDATO_LDAP_SERVEUR", "127.0.0.1");
            Environment.SetEnvironmentVariable("BRIDATO_LDAP_COMPTE", fichierCompte);
            // Removing the file ensures no service account carries over from an earlier test; L2
            // depends on starting with none.
            if (System.IO.File.Exists(fichierCompte))
                System.IO.File.Delete(fichierCompte);
            // Clears leftovers from an aborted run; otherwise ldapadd would hit existing entries,
            // exit non-zero and fail the assertion in Ldap.
            Nettoyer();
            // Parents come before children in the LDIF because ldapadd creates entries in order.
            // Dupont is in both groups, mmartin only in Paie and Session in none, which is what
            // IsDomainAdmin and the group filters rely on.
            Ldap("ldapadd", $@"dn: {Tests}
objectClass: organizationalUnit
ou: Tests

dn: ou=Paris,{Tests}
objectClass: organizationalUnit
ou: Paris

dn: ou=Compta,ou=Paris,{Tests}
objectClass: organizationalUnit
ou: Compta

dn: ou=Lyon,{Tests}
objectClass: organizationalUnit
ou: Lyon

dn: {Dupont}
objectClass: inetOrgPerson
objectClass: bridatoCompte
cn: Jean Dupont
sn: Dupont
givenName: Jean
mail: jean.dupont@bridato.local
sAMAccountName: jdupont

dn: cn=Marie Martin,ou=Lyon,{Tests}
objectClass: inetOrgPerson
objectClass: bridatoCompte
cn: Marie Martin
sn: Martin
sAMAccountName: mmartin

dn: cn=Session,{Tests}
objectClass: inetOrgPerson
objectClass: bridatoCompte
cn: Session
sn: Session
sAMAccountName: {Moi}

dn: cn=Domain Admins,{Tests}
objectClass: groupOfNames
cn: Domain Admins
member: {Dupont}

dn: cn=Paie,{Tests}
objectClass: groupOfNames
cn: Paie
member: {Dupont}
member: cn=Marie Martin,ou=Lyon,{Tests}
");
        }

        public void Dispose()
        {
            // Removes the fixture and any cn=BRIDATO entry created by InstallBRIDATOLdap, then
            // unsets the account-file variable so no later proxy picks it up.
            Nettoyer();
            Environment.SetEnvironmentVariable("BRIDATO_LDAP_COMPTE", null);
        }

        private static void Nettoyer()
        {
            // -r deletes the whole subtree and -c continues past errors, so a missing tree on the
            // first run does no harm; ldapdelete exit codes are never checked.
            Ldap("ldapdelete", Tests, "-r", "-c");
            // The entry InstallBRIDATOLdap creates in L2; deleting it makes VerifBRIDATOLdap start
            // false in each test.
            Ldap("ldapdelete", "cn=BRIDATO," + Domaine, "-c");
        }

        /// <summary>ldapadd / ldapdelete (ldap-utils) avec le compte administrateur ; l'entrée sur stdin</summary>
        private static void Ldap(string outil, string entree, params string[] options)
        {
            // Builds one command line with a simple bind to the loopback server as Admin; extra
            // options such as -r or -c are appended at the end.
            System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo(outil,
                "-x -H ldap://127.0.0.1/ -D " + Admin.Replace(" ", "") + " -w bridato " + string.Join(" ", options))
            { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
            using (System.Diagnostics.Process p = System.Diagnostics.Process.Start(psi))
            {
                // The LDIF is normalized to LF line ends, and a trailing newline closes the last
                // record.
                p.StandardInput.Write(entree.Replace("\r\n", "\n") + "\n");
                // Closing stdin marks the end of input; without it the tool keeps waiting for more
                // entries.
                p.StandardInput.Close();
                // Both pipes are drained before WaitForExit so a full buffer cannot block the
                // child process; stderr becomes the assertion message.
                string erreur = p.StandardError.ReadToEnd();
                p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                // Only ldapadd failures fail the test; ldapdelete is expected to report errors
                // when entries are absent.
                if (outil == "ldapadd")
                    Assert.True(p.ExitCode == 0, erreur);
            }
        }

        /// <summary>
        /// With avecCompte false, L3 can check the refusal without a service account. The base is
        /// narrowed to ou=Tests so lookups see only fixture entries.
        /// </summary>
        private ProxyLdap Proxy(bool avecCompte = true)
        {
            ProxyLdap p = new ProxyLdap();
            if (avecCompte)
                Assert.True(p.SetLoginAdmin(Admin, "bridato"), p.errDernierMessageErreur);
            p.CurrentLdapPath = "LDAP://127.0.0.1/" + Tests;
            return p;
        }

        [Fact]
        public void L1_contexte_annuaire_et_session()
        {
            // A proxy without a service account still reads the directory context from the server
            // variable alone.
            ProxyLdap p = new ProxyLdap();
            Assert.True(p.IsLDAPAvailable);
            Assert.True(p.IsConnected);
            Assert.Equal(Domaine, p.DomainDN);
            Assert.Equal("bridato.local", p.Domain);
            Assert.Equal("cn=Subschema", p.SchemaDN);
            Assert.Equal("LDAP://127.0.0.1/" + Domaine, p.CurrentLdapPath);
            // Machine and user names come from the local session, not from the directory.
            Assert.Equal(Environment.MachineName, p.CurrentMachineName);
            Assert.Equal(Moi, p.CurrentUserName);
            // le compte de l'utilisateur de la session : trouvé, pas administrateur, pas associé
            Assert.Equal("cn=Session," + Tests, p.CurrentUserDN);
            Assert.False(p.IsAdmin);
            Assert.False(p.IsSSOActive);
            Assert.True(p.SetLoginAdmin(Admin, "bridato"), p.errDernierMessageErreur);
            Assert.True(p.AssocieBRIDATOUser("cn=Session," + Tests, "ADMIN", "secret", "127.0.0.1", "bridato_test"), p.errDernierMessageErreur);
            Assert.True(p.IsSSOActive);

            // la base des recherches limite les recherches suivantes
            p.CurrentLdapPath = "LDAP://127.0.0.1/ou=Lyon," + Tests;
            // jdupont sits under ou=Paris, outside the new base, so the lookup returns an empty
            // string instead of failing.
            Assert.Equal("", p.GetDistinguishedName("jdupont"));
            Assert.Equal("cn=Marie Martin,ou=Lyon," + Tests, p.GetDistinguishedName("mmartin"));

            // Loopback port 1 has no listener, so a proxy built afterwards reports the directory
            // as unreachable; the constructor resets the variable for the next test.
            Environment.SetEnvironmentVariable("BRIDATO_LDAP_SERVEUR", "127.0.0.1:1");
            ProxyLdap absent = new ProxyLdap();
            Assert.False(absent.IsLDAPAvailable);
            Assert.False(absent.IsConnected);
        }

        [Fact]
        public void L2_compte_de_service_installation_et_verification()
        {
            ProxyLdap p = new ProxyLdap();
            // Before SetLoginAdmin, neither verification nor installation can proceed.
            Assert.False(p.VerifBRIDATOLdap());
            Assert.Equal("Aucun compte de service LDAP (SetLoginAdmin)", p.errDernierMessageErreur);
            Assert.False(p.InstallBRIDATOLdap());
            // A wrong password and an unknown bind DN both fail, and neither writes the account
            // file, as the check below confirms.
            Assert.False(p.SetLoginAdmin(Admin, "faux"));
            Assert.StartsWith("Le compte de service " + Admin + " est refusé", p.errDernierMessageErreur);
            Assert.False(p.SetLoginAdmin("inconnu", "x"));
            Assert.False(System.IO.File.Exists(fichierCompte));

            Assert.True(p.SetLoginAdmin(Admin, "bridato"), p.errDernierMessageErreur);
            // A valid account still fails verification until InstallBRIDATOLdap creates the
            // cn=BRIDATO entry.
            Assert.False(p.VerifBRIDATOLdap());
            Assert.Equal("Sécurité étendue BRIDATO non installée (cn=BRIDATO," + Domaine + " absent)", p.errDernierMessageErreur);
            Assert.True(p.InstallBRIDATOLdap(), p.errDernierMessageErreur);
            Assert.True(p.VerifBRIDATOLdap(), p.errDernierMessageErreur);
            // Installing again over an existing installation still returns true.
            Assert.True(p.InstallBRIDATOLdap(), p.errDernierMessageErreur);

            // le compte enregistré sert aux proxys suivants, jusqu'à sa désactivation
            Assert.DoesNotContain("bridato", System.IO.File.ReadAllLines(fichierCompte)[1]);
            // The saved file, whose second line must not hold the typed password, lets a brand-new
            // proxy verify without calling SetLoginAdmin.
            Assert.True(new ProxyLdap().VerifBRIDATOLdap());
            // DisableLoginAdmin withdraws the account for this proxy and for proxies created
            // afterwards, and leaves no error message.
            p.DisableLoginAdmin();
            Assert.Equal("", p.errDernierMessageErreur);
            Assert.False(p.VerifBRIDATOLdap());
            Assert.False(new ProxyLdap().VerifBRIDATOLdap());
        }

        [Fact]
        public void L3_association_utilisateur_et_administrateur_du_domaine()
        {
            ProxyLdap sansCompte = Proxy(false);
            // Association needs a service account; without one it fails with the same message as
            // verification in L2.
            Assert.False(sansCompte.AssocieBRIDATOUser(Dupont, "JD", "secret", "127.0.0.1", "bridato_test"));
            Assert.Equal("Aucun compte de service LDAP (SetLoginAdmin)", sansCompte.errDernierMessageErreur);

            ProxyLdap p = Proxy();
            Assert.True(p.AssocieBRIDATOUser(Dupont, "JD", "secret", "127.0.0.1", "bridato_test"), p.errDernierMessageErreur);
            // The three association attributes are read in turn and joined, so code, server and
            // base are compared in one assertion.
            Assert.Equal("JD|127.0.0.1|bridato_test", string.Join("|", new[] { "bridatoCodeCollab", "bridatoServeur", "bridatoBase" }.Select(a => p.GetFirstPropertyByDN(Dupont, a))));
            // The password is stored encrypted; BRIDATODecrypte returns the clear value given at
            // association.
            Assert.Equal("secret", BRIDATO.Util.BRIDATOCryptographie.BRIDATODecrypte(p.GetFirstPropertyByDN(Dupont, "bridatoMotDePasse")));
            // An empty collaborator code is refused.
            Assert.False(p.AssocieBRIDATOUser(Dupont, "", "x", "", ""));
            // Dissociation removes the attributes: the first value reads as an empty string and
            // the value list is empty, not null.
            Assert.True(p.DissocieBRIDATOUser(Dupont), p.errDernierMessageErreur);
            Assert.Equal("", p.GetFirstPropertyByDN(Dupont, "bridatoCodeCollab"));
            Assert.Empty(p.GetPropertyByDN(Dupont, "bridatoMotDePasse"));

            // IsDomainAdmin resolves the login and checks membership in Domain Admins; an unknown
            // login gives false without setting an error.
            Assert.True(p.IsDomainAdmin("jdupont"), p.errDernierMessageErreur);
            Assert.False(p.IsDomainAdmin("mmartin"));
            Assert.False(p.IsDomainAdmin("inconnu"));
            Assert.Equal("", p.errDernierMessageErreur);
        }

        [Fact]
        public void L4_lecture_et_ecriture_des_attributs()
        {
            ProxyLdap p = Proxy();
            // GetDistinguishedName maps a login to its DN and returns an empty string when nothing
            // matches.
            Assert.Equal(Dupont, p.GetDistinguishedName("jdupont"));
            Assert.Equal("", p.GetDistinguishedName("inconnu"));
            Assert.Equal("jean.dupont@bridato.local", p.GetFirstPropertyByDN(Dupont, "mail"));
            Assert.Equal("Martin", p.GetFirstProperty("(sAMAccountName=mmartin)", "sn"));
            // Multi-valued attributes come back in their stored order.
            Assert.Equal(new[] { "inetOrgPerson", "bridatoCompte" }, p.GetPropertyByDN(Dupont, "objectClass"));

            // Setting an empty value later removes the attribute, so reading it yields an empty
            // array.
            Assert.True(p.SetPropertyByDN(Dupont, "telephoneNumber", "0102030405"), p.errDernierMessageErreur);
            Assert.Equal(new[] { "0102030405" }, p.GetProperty("(sAMAccountName=jdupont)", "telephoneNumber"));
            Assert.True(p.SetProperty("(sAMAccountName=mmartin)", "mail", "marie@bridato.local"), p.errDernierMessageErreur);
            Assert.Equal("marie@bridato.local", p.GetFirstPropertyByDN("cn=Marie Martin,ou=Lyon," + Tests, "mail"));
            Assert.True(p.SetPropertyByDN(Dupont, "telephoneNumber", ""));
            Assert.Empty(p.GetPropertyByDN(Dupont, "telephoneNumber"));
            // A filter that matches nobody makes SetProperty return false.
            Assert.False(p.SetProperty("(sAMAccountName=inconnu)", "mail", "x"));

            // entrée absente, attribut hors schéma : erreur rendue au programme hôte
            Assert.Null(p.GetPropertyByDN("cn=Personne," + Tests, "mail"));
            Assert.NotEqual("", p.errDernierMessageErreur);
            Assert.False(p.SetPropertyByDN(Dupont, "attributInconnu", "x"));
            Assert.NotEqual("", p.errDernierMessageErreur);
        }

        [Fact]
        public void L5_utilisateurs_groupes_et_arbre_des_unites()
        {
            ProxyLdap p = Proxy();
            // Associating mmartin gives L5 exactly one associated user to filter on.
            Assert.True(p.AssocieBRIDATOUser("cn=Marie Martin,ou=Lyon," + Tests, "MM", "x", "127.0.0.1", "bridato_test"));
            BRIDATO.Util.BRIDATOLdapUser[] tous = p.GetUsers(new BRIDATO.Util.BRIDATOLdapFiltre());
            // GetUsers returns every account under the base, Session included, sorted by login
            // without regard to case.
            Assert.Equal(new[] { "jdupont", "mmartin", Moi }.OrderBy(s => s, StringComparer.OrdinalIgnoreCase), tous.Select(u => u.sSamAccountName));
            BRIDATO.Util.BRIDATOLdapUser dupont = tous.Single(u => u.sSamAccountName == "jdupont");
            // bAssocie is False because Dupont is not associated in this test.
            Assert.Equal(Dupont + "|Jean Dupont|Jean|Dupont|jean.dupont@bridato.local|False", string.Join("|", dupont.sDistinguishedName, dupont.sNom, dupont.sPrenom, dupont.sNomFamille, dupont.sEmail, dupont.bAssocie));
            // Group names come back as cn values, not as DNs.
            Assert.Equal(new[] { "Domain Admins", "Paie" }, dupont.tabGroupes);
            Assert.Equal("MM|127.0.0.1|bridato_test", string.Join("|", tous.Where(u => u.bAssocie).Select(u => u.sCodeCollab + "|" + u.sServeur + "|" + u.sBase)));

            // sRecherche matches regardless of case: DUP finds only jdupont.
            Assert.Equal(new[] { "jdupont" }, p.GetUsers(new BRIDATO.Util.BRIDATOLdapFiltre { sRecherche = "DUP" }).Select(u => u.sSamAccountName));
            Assert.Equal(new[] { "jdupont", "mmartin" }, p.GetUsers(new BRIDATO.Util.BRIDATOLdapFiltre { sGroupe = "Paie" }).Select(u => u.sSamAccountName));
            Assert.Equal(new[] { "mmartin" }, p.GetUsers(new BRIDATO.Util.BRIDATOLdapFiltre { bAssociesSeulement = true }).Select(u => u.sSamAccountName));

            // The base is level 0 with an empty parent. Lyon and Paris are level 1, in name order.
            // Compta is level 2, with ou=Paris as parent.
            Assert.Equal(new[] { "0 " + Tests + " ", "1 Lyon " + Tests, "1 Paris " + Tests, "2 Compta ou=Paris," + Tests },
                p.GetOUTree().Select(i => i.iNiveau + " " + i.sNom + " " + i.sParentDN));
        }

        [Fact]
        public void Filtre_qui_ne_trouve_personne_et_caracteres_speciaux()
        {
            ProxyLdap p = Proxy();
            // Filter metacharacters in sRecherche are escaped, so this text matches nothing
            // instead of widening the filter.
            Assert.Empty(p.GetUsers(new BRIDATO.Util.BRIDATOLdapFiltre { sRecherche = "Dupont*)(cn=*" }));
            Assert.Empty(p.GetUsers(new BRIDATO.Util.BRIDATOLdapFiltre { sGroupe = "Inconnus" }));
            // No entry matches both terms; GetFirstProperty returns an empty string, not null.
            Assert.Equal("", p.GetFirstProperty("(&(sn=Dupont)(givenName=Marie))", "mail"));
            Assert.False(p.SetProperty("(sAMAccountName=personne)", "mail", "x"));

            // valeurs accentuées et caractères réservés échappés dans le filtre (RFC 4515)
            Assert.True(p.SetPropertyByDN(Dupont, "description", "Élève (stagiaire) *"), p.errDernierMessageErreur);
            // Login lookup ignores case.
            Assert.Equal(Dupont, p.GetDistinguishedName("JDUPONT"));
            // Parentheses and the star written as hex escapes match the literal characters stored
            // in description.
            Assert.Equal("jdupont", p.GetFirstProperty(@"(|(description=Élève \28stagiaire\29 \2a)(cn=Personne))", "sAMAccountName"));
            // The lower-case pattern still finds the value stored with a capital accented letter.
            Assert.Equal("jdupont", p.GetFirstProperty("(&(description=él*ve*)(!(sn=Martin)))", "sAMAccountName"));

            // filtre mal formé : erreur rendue au programme hôte
            Assert.Null(p.GetProperty("(sn=Dupont", "mail"));
            // An unbalanced filter makes GetProperty return null and leaves a message.
            Assert.NotEqual("", p.errDernierMessageErreur);
        }
    }
}
