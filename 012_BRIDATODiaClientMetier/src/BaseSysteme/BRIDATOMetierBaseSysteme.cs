using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using BRIDATO.BaseSysteme.Gestion.Log.Enum;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.SQL;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Metier.BaseSysteme
{
    /// <summary>
    /// Le compte système ACDSYS : compte MySQL d'administration (nom "acdsys...", tous les droits sur le serveur)
    /// qu'utilisent les sessions système des bases de gestion. Il est déclaré dans la base système
    /// (COMPTE_SYSTEME) et dans chaque base de gestion (PARAMETRE, section SYSTEME : COMPTE_SYSTEME et
    /// PASS_SYSTEME_CRYPTE, mot de passe chiffré par BRIDATOCryptographie).
    /// </summary>
    public class BRIDATOMetierBaseSysteme
    {
        public const string SectionParametre = "SYSTEME";
        public const string EntreeCompte = "COMPTE_SYSTEME";
        public const string EntreePass = "PASS_SYSTEME_CRYPTE";

        private const string CaracteresPass = "ABCDEFGHJKLMNPQRSTUVWXYZabcdefghijkmnopqrstuvwxyz23456789";

        private readonly BRIDATOBaseSystemeCnx cnx;

        public BRIDATOMetierBaseSysteme(BRIDATOBaseSystemeCnx cnx)
        {
            this.cnx = cnx ?? throw new BRIDATOException("Pas de connexion à la base système.");
        }

        /// <summary>
        /// Type de base passé par WinDev (sa valeur entière en texte, ou son nom) ; une valeur inconnue est refusée
        /// </summary>
        public static BRIDATOEnumTypeBase ConvertirTypeBaseWindevVersSharp(string iTypeBase)
        {
            string valeur = (iTypeBase ?? "").Trim();
            if (int.TryParse(valeur, NumberStyles.Integer, CultureInfo.InvariantCulture, out int entier))
            {
                if (Enum.IsDefined(typeof(BRIDATOEnumTypeBase), entier))
                    return (BRIDATOEnumTypeBase)entier;
            }
            else if (valeur.Length > 0 && Enum.TryParse(valeur, true, out BRIDATOEnumTypeBase type))
                return type;
            throw new BRIDATOException("Type de base inconnu : " + iTypeBase);
        }

        #region Compte système

        /// <summary>
        /// Vrai si la base système déclare un compte système et qu'il existe sur le serveur
        /// </summary>
        public bool ExisteCompteSyseme()
        {
            BRIDATOCompteSysteme compte = cnx.RecupererCompteSysteme();
            if (compte == null)
                return false;
            return Convert.ToInt64(cnx.litValeur("SELECT COUNT(*) FROM mysql.user WHERE User = @user", new Dictionary<string, object> { { "@user", compte.sUser } })) > 0;
        }

        /// <summary>
        /// Vrai si le compte porte un nom de compte système ("acdsys...") et ouvre une session sur le serveur
        /// </summary>
        public bool EstCompteValide(string user, string pass, string serveur)
        {
            if (!EstNomCompteSysteme(user))
                return false;
            BRIDATOBddMySQLCnx essai = new BRIDATOBddMySQLCnx();
            bool valide = essai.Connect(user, pass, serveur, "", true);
            essai.Deconnect();
            return valide;
        }

        /// <summary>
        /// Met le compte système en place sur le serveur de gestion avec le compte d'administration donné : le compte
        /// déclaré dans la base système (créé s'il n'y en a pas) reçoit son mot de passe et ses droits, puis est
        /// déclaré dans la base de gestion. Renvoie le compte rendu.
        /// </summary>
        public string MettreAJourCompteSysteme(string userDia, string passDia, string serveurDia, string baseDia)
        {
            BRIDATOCompteSysteme compte = cnx.RecupererCompteSysteme();
            bool creation = compte == null;
            if (creation)
                compte = NouveauCompte();
            DeclarerSurServeurEtGestion(compte, serveurDia, userDia, passDia, baseDia);
            if (creation)
                cnx.EnregistrerCompteSysteme(compte.sUser, compte.sPass);
            return "Compte système " + compte.sUser + (creation ? " créé" : " mis à jour") + " et déclaré dans la base " + baseDia;
        }

        /// <summary>
        /// Copie le compte système de la base système vers la base de gestion (compte créé sur son serveur avec ses
        /// droits, puis déclaré). Faux si la base système n'a pas de compte.
        /// </summary>
        public bool CopierCompteAcdsysVersDia(string serveurDia, string userGrant, string passGrant, string baseDia)
        {
            BRIDATOCompteSysteme compte = cnx.RecupererCompteSysteme();
            if (compte == null)
                return false;
            DeclarerSurServeurEtGestion(compte, serveurDia, userGrant, passGrant, baseDia);
            return true;
        }

        /// <summary>
        /// Reprend dans la base système le compte système déclaré dans la base de gestion. Faux si elle n'en déclare
        /// pas ; un compte qui n'ouvre pas de session sur le serveur de gestion est refusé.
        /// </summary>
        public bool CopierCompteAcdsysDeGestionVersBridato_systeme(string serveurDia, string userGrant, string passGrant, string baseDia)
        {
            BRIDATOBddMySQLCnx gestion = ConnexionGestion(serveurDia, userGrant, passGrant, baseDia);
            try
            {
                BRIDATOTableParametre parametres = new BRIDATOTableParametre(gestion);
                string user = parametres.RecupererParametre(SectionParametre, EntreeCompte)?.sValeur ?? "";
                string pass = BRIDATOCryptographie.BRIDATODecrypte(parametres.RecupererParametre(SectionParametre, EntreePass)?.sValeur ?? "");
                if (user.Length == 0)
                    return false;
                if (!EstCompteValide(user, pass, serveurDia))
                    throw new BRIDATOException("Le compte système " + user + " déclaré dans la base " + baseDia + " n'est pas valide.");
                cnx.EnregistrerCompteSysteme(user, pass);
                return true;
            }
            finally
            {
                gestion.Deconnect();
            }
        }

        /// <summary>
        /// Crée un nouveau compte système (nom et mot de passe neufs) sur le serveur de gestion, le déclare dans la
        /// base de gestion puis dans la base système, où il remplace le précédent (qui reste sur le serveur).
        /// </summary>
        public bool CreerDeclareCompteAcdsys(string serveurDia, string userGrant, string passGrant, string baseDia)
        {
            BRIDATOCompteSysteme compte = NouveauCompte();
            DeclarerSurServeurEtGestion(compte, serveurDia, userGrant, passGrant, baseDia);
            cnx.EnregistrerCompteSysteme(compte.sUser, compte.sPass);
            return true;
        }

        #endregion

        #region Outils

        internal static bool EstNomCompteSysteme(string user)
        {
            return user != null && Regex.IsMatch(user, "^acdsys[A-Za-z0-9_]{0,74}$", RegexOptions.IgnoreCase);
        }

        private static string Aleatoire(int longueur, string caracteres)
        {
            byte[] octets = new byte[longueur];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                rng.GetBytes(octets);
            return new string(octets.Select(o => caracteres[o % caracteres.Length]).ToArray());
        }

        private static BRIDATOCompteSysteme NouveauCompte()
        {
            return new BRIDATOCompteSysteme
            {
                sUser = "acdsys_" + Aleatoire(8, "abcdefghijkmnopqrstuvwxyz23456789"),
                sPass = Aleatoire(24, CaracteresPass)
            };
        }

        private static BRIDATOBddMySQLCnx ConnexionGestion(string serveurDia, string user, string pass, string baseDia)
        {
            if (string.IsNullOrWhiteSpace(baseDia))
                throw new BRIDATOException("La base de gestion n'est pas renseignée.");
            BRIDATOBddMySQLCnx gestion = new BRIDATOBddMySQLCnx();
            gestion.Connect(user, pass, serveurDia, baseDia);
            return gestion;
        }

        /// <summary>
        /// Crée le compte (ou lui remet son mot de passe) sur le serveur de gestion avec tous les droits, pour tout
        /// hôte et pour l'hôte d'où vient cette session (qu'un compte anonyme local ne le masque pas), puis le
        /// déclare dans les paramètres de la base de gestion
        /// </summary>
        private static void DeclarerSurServeurEtGestion(BRIDATOCompteSysteme compte, string serveurDia, string userGrant, string passGrant, string baseDia)
        {
            if (!EstNomCompteSysteme(compte.sUser))
                throw new BRIDATOException("Nom de compte système invalide : " + compte.sUser);
            if (string.IsNullOrEmpty(compte.sPass))
                throw new BRIDATOException("Le compte système " + compte.sUser + " n'a pas de mot de passe.");
            BRIDATOBddMySQLCnx gestion = ConnexionGestion(serveurDia, userGrant, passGrant, baseDia);
            try
            {
                string hoteClient = ACDSQL.enChaine(gestion.litValeur("SELECT SUBSTRING_INDEX(USER(), '@', -1)"));
                foreach (string hote in new[] { "%", hoteClient }.Where(h => Regex.IsMatch(h ?? "", @"^[A-Za-z0-9._:%-]+$")).Distinct())
                {
                    string nom = "'" + compte.sUser + "'@'" + hote + "'";
                    Dictionary<string, object> pass = new Dictionary<string, object> { { "@pass", compte.sPass } };
                    gestion.execute("CREATE USER IF NOT EXISTS " + nom + " IDENTIFIED BY @pass", pass);
                    gestion.execute("ALTER USER " + nom + " IDENTIFIED BY @pass", pass);
                    gestion.execute("GRANT ALL PRIVILEGES ON *.* TO " + nom + " WITH GRANT OPTION");
                }
                BRIDATOTableParametre parametres = new BRIDATOTableParametre(gestion);
                Parametre(parametres, EntreeCompte, compte.sUser);
                Parametre(parametres, EntreePass, BRIDATOCryptographie.BRIDATOCrypte(compte.sPass));
            }
            finally
            {
                gestion.Deconnect();
            }
        }

        private static void Parametre(BRIDATOTableParametre table, string entree, string valeur)
        {
            BRIDATOEnrParametre enr = table.RecupererParametre(SectionParametre, entree) as BRIDATOEnrParametre
                ?? new BRIDATOEnrParametre { sSection = SectionParametre, sEntree = entree, sColCode = "", sSocCode = "" };
            enr.sValeur = valeur;
            table.SauvegarderParametre(enr);
        }

        #endregion
    }
}
