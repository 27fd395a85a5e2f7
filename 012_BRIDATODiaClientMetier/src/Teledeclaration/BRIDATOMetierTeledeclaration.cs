/*
 * Reads, adds and removes the jedeclare and net-entreprises account of a dossier or a cabinet,
 * stored as JSON in LIAISON_EXTERNE. Each public overload turns its dossier or cabinet into a
 * Proprietaire key through Cle, which validates it. It then hands off to one private method per
 * action, all sharing Filtre to build the lookup. Passwords are encrypted with BRIDATOCrypte
 * before serialization and decrypted after deserialization, so callers only handle plain text.
 */
using System.Linq;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Metier.Entite;
using BRIDATO.Util;
using Newtonsoft.Json;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Comptes de télédéclaration (jedeclare.com, net-entreprises.fr) d'un dossier ou d'un cabinet, tenus dans
    /// LIAISON_EXTERNE : table ADRESSE (valeur = ADR_ID) ou SOCIETE (valeur = SOC_CODE), type JEDECLARE ou
    /// NET_ENTREPRISE, rubrique COMPTE, le compte en JSON dans LEXT_VALEUR_EXT avec le mot de passe chiffré.
    /// Un compte par dossier ou cabinet et par portail : un nouvel ajout remplace le précédent.
    /// </summary>
    public class BRIDATOMetierTeledeclaration
    {
        private const string Rubrique = "COMPTE";

        private readonly BRIDATOBddDiaClientCnx connexion;

        private BRIDATOBddDiaClientCnx cnx => connexion ?? throw new BRIDATOException("La connexion n'est pas ouverte");

        public BRIDATOMetierTeledeclaration(BRIDATOBddDiaClientCnx cnx)
        {
            connexion = cnx;
        }

        /// <summary>
        /// Each overload only builds the owner key; a null or empty owner throws from Cle before
        /// any database access.
        /// </summary>
        public BRIDATOEntiteCompteTeledeclaration RecupererCompte(BRIDATOEnrAdresse dossier) => Recuperer(Cle(dossier));
        public BRIDATOEntiteCompteTeledeclaration RecupererCompte(BRIDATOEnrSociete cabinet) => Recuperer(Cle(cabinet));

        public bool AjouterCompteJeDeclare(BRIDATOEnrAdresse dossier, BRIDATOEntiteCompteJeDeclare compte) => AjouterJeDeclare(Cle(dossier), compte);
        public bool AjouterCompteJeDeclare(BRIDATOEnrSociete cabinet, BRIDATOEntiteCompteJeDeclare compte) => AjouterJeDeclare(Cle(cabinet), compte);

        public bool AjouterCompteNetEntreprise(BRIDATOEnrAdresse dossier, BRIDATOEntiteCompteNetEntreprise compte) => AjouterNetEntreprise(Cle(dossier), compte);
        public bool AjouterCompteNetEntreprise(BRIDATOEnrSociete cabinet, BRIDATOEntiteCompteNetEntreprise compte) => AjouterNetEntreprise(Cle(cabinet), compte);

        public bool SupprimerCompteJeDeclare(BRIDATOEnrAdresse dossier) => Supprimer(Cle(dossier), BRIDATOEnumLiaisonExtType.JEDECLARE);
        public bool SupprimerCompteJeDeclare(BRIDATOEnrSociete cabinet) => Supprimer(Cle(cabinet), BRIDATOEnumLiaisonExtType.JEDECLARE);

        public bool SupprimerCompteNetEntreprise(BRIDATOEnrAdresse dossier) => Supprimer(Cle(dossier), BRIDATOEnumLiaisonExtType.NET_ENTREPRISE);
        public bool SupprimerCompteNetEntreprise(BRIDATOEnrSociete cabinet) => Supprimer(Cle(cabinet), BRIDATOEnumLiaisonExtType.NET_ENTREPRISE);

        /// <summary>
        /// Owner key: the LIAISON_EXTERNE table type together with the value stored for it.
        /// </summary>
        private struct Proprietaire
        {
            public BRIDATOEnumLiaisonExtTable Table;
            public string Valeur;
        }

        private static Proprietaire Cle(BRIDATOEnrAdresse dossier)
        {
            // An idId of 0 counts as no dossier.
            if (dossier == null || dossier.idId == 0)
                throw new BRIDATOException("Un dossier est obligatoire");
            // The dossier id is stored as text, so 42 becomes "42".
            return new Proprietaire { Table = BRIDATOEnumLiaisonExtTable.ADRESSE, Valeur = dossier.idId.ToString() };
        }

        private static Proprietaire Cle(BRIDATOEnrSociete cabinet)
        {
            if (cabinet == null || string.IsNullOrEmpty(cabinet.sCode))
                throw new BRIDATOException("Un cabinet est obligatoire");
            return new Proprietaire { Table = BRIDATOEnumLiaisonExtTable.SOCIETE, Valeur = cabinet.sCode };
        }

        private BRIDATOLiaisonExterneFiltre Filtre(Proprietaire p, BRIDATOEnumLiaisonExtType type)
        {
            // The owner, the portal type and the fixed rubric COMPTE together select the account
            // link.
            return new BRIDATOLiaisonExterneFiltre { typeTable = p.Table, typeLiaison = type, valeur = p.Valeur, rubriqueExterne = Rubrique };
        }

        private T Lire<T>(Proprietaire p, BRIDATOEnumLiaisonExtType type) where T : class
        {
            // ?. guards against a null result from recupLiaisons; only the first link is read.
            BRIDATOEnrLiaison_externe liaison = new BRIDATOTableLiaison_externe(cnx).recupLiaisons(Filtre(p, type))?.FirstOrDefault();
            if (liaison == null || string.IsNullOrEmpty(liaison.sValeurExt))
                return null;
            // Deserialized as stored, with the password still encrypted; Recuperer decrypts it.
            return JsonConvert.DeserializeObject<T>(liaison.sValeurExt);
        }

        private BRIDATOEntiteCompteTeledeclaration Recuperer(Proprietaire p)
        {
            BRIDATOEntiteCompteJeDeclare jd = Lire<BRIDATOEntiteCompteJeDeclare>(p, BRIDATOEnumLiaisonExtType.JEDECLARE);
            // Decrypts in place on the freshly deserialized object; either portal may be null in
            // the result when no account is stored.
            if (jd != null)
                jd.MotDePasse = BRIDATOCryptographie.BRIDATODecrypte(jd.MotDePasse);
            BRIDATOEntiteCompteNetEntreprise ne = Lire<BRIDATOEntiteCompteNetEntreprise>(p, BRIDATOEnumLiaisonExtType.NET_ENTREPRISE);
            if (ne != null)
                ne.MotDePasse = BRIDATOCryptographie.BRIDATODecrypte(ne.MotDePasse);
            return new BRIDATOEntiteCompteTeledeclaration { JeDeclare = jd, NetEntreprise = ne };
        }

        private bool AjouterJeDeclare(Proprietaire p, BRIDATOEntiteCompteJeDeclare compte)
        {
            if (compte == null || string.IsNullOrEmpty(compte.Login) || string.IsNullOrEmpty(compte.MotDePasse))
                throw new BRIDATOException("Le compte et le mot de passe jedeclare sont obligatoires");
            // A new object is built, so the caller's compte keeps its clear password and only
            // Login is copied alongside the encrypted one.
            return Enregistrer(p, BRIDATOEnumLiaisonExtType.JEDECLARE,
                new BRIDATOEntiteCompteJeDeclare { Login = compte.Login, MotDePasse = BRIDATOCryptographie.BRIDATOCrypte(compte.MotDePasse) });
        }

        /// <summary>
        /// Mot de passe net-entreprises : au moins 8 caractères dont une majuscule, une minuscule et un chiffre ;
        /// exception sinon, ou pour un régime inconnu.
        /// </summary>
        private bool AjouterNetEntreprise(Proprietaire p, BRIDATOEntiteCompteNetEntreprise compte)
        {
            if (compte == null || string.IsNullOrEmpty(compte.Nom) || string.IsNullOrEmpty(compte.Prenom))
                throw new BRIDATOException("Le nom et le prénom du déclarant net-entreprises sont obligatoires");
            // A null password becomes empty and then fails the length check below.
            string mdp = compte.MotDePasse ?? "";
            // Abcdefg1 passes; abcdefg1 fails for lack of an uppercase letter, and Abcdef1 fails
            // with only 7 characters. char.IsUpper and char.IsLower also accept accented letters.
            if (mdp.Length < 8 || !mdp.Any(char.IsUpper) || !mdp.Any(char.IsLower) || !mdp.Any(char.IsDigit))
                throw new BRIDATOException("Le mot de passe net-entreprises doit comporter au moins 8 caractères dont une majuscule, une minuscule et un chiffre");
            // Only the values declared in BRIDATOEnumRegimeNetEntreprise, 1 and 2, pass; 0 or 3
            // throw.
            if (!System.Enum.IsDefined(typeof(BRIDATOEnumRegimeNetEntreprise), compte.Regime))
                throw new BRIDATOException("Le régime net-entreprises " + (int)compte.Regime + " n'est pas autorisé");
            // Siret and ServeurDeTest are copied without any check.
            return Enregistrer(p, BRIDATOEnumLiaisonExtType.NET_ENTREPRISE, new BRIDATOEntiteCompteNetEntreprise
            {
                Siret = compte.Siret,
                Nom = compte.Nom,
                Prenom = compte.Prenom,
                MotDePasse = BRIDATOCryptographie.BRIDATOCrypte(mdp),
                Regime = compte.Regime,
                ServeurDeTest = compte.ServeurDeTest
            });
        }

        private bool Enregistrer(Proprietaire p, BRIDATOEnumLiaisonExtType type, object compteChiffre)
        {
            BRIDATOLiaisonExterneFiltre filtre = Filtre(p, type);
            // The whole entity, with its password encrypted, becomes the stored value.
            filtre.valeurExterne = JsonConvert.SerializeObject(compteChiffre);
            // The boolean from ajouteLiaison is returned as is; a false is not turned into an
            // exception.
            return new BRIDATOTableLiaison_externe(cnx).ajouteLiaison(filtre);
        }

        /// <summary>Vrai si un compte a été supprimé, faux s'il n'y en avait pas.</summary>
        private bool Supprimer(Proprietaire p, BRIDATOEnumLiaisonExtType type)
        {
            BRIDATOTableLiaison_externe table = new BRIDATOTableLiaison_externe(cnx);
            // A null lookup becomes an empty array, so the method then returns false.
            BRIDATOEnrLiaison_externe[] liaisons = table.recupLiaisons(Filtre(p, type)) ?? new BRIDATOEnrLiaison_externe[0];
            bool supprime = false;
            // Uses |=, so the result is true if any delete succeeded; every matching link is
            // removed, not only the first.
            foreach (BRIDATOEnrLiaison_externe l in liaisons.ToArray())
                supprime |= table.DeleteEnregistrement(l);
            return supprime;
        }
    }
}
