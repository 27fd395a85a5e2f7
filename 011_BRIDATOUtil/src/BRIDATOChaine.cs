using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace BRIDATO.Util
{
    /// <summary>
    /// Outils de chaînes : booléens, descriptions d'énumérations, contrôles et nettoyages
    /// </summary>
    public static class BRIDATOChaine
    {
        private const string ALPHANUMERIQUE = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        /// <summary>
        /// Vrai pour un nombre non nul ou "true"/"vrai"/"oui"/"o"/"yes"/"y" (casse ignorée) ; faux sinon, vide et null compris
        /// </summary>
        public static bool ConvertirEnBooleen(this string valeur)
        {
            string v = (valeur ?? "").Trim().ToLowerInvariant();
            if (double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out double nombre))
                return nombre != 0;
            return v == "true" || v == "vrai" || v == "oui" || v == "o" || v == "yes" || v == "y";
        }

        /// <summary>
        /// Description (DescriptionAttribute) d'une valeur d'énumération, sinon son nom
        /// </summary>
        public static string getEnumDescription(this Enum valeur)
        {
            if (valeur == null)
                return "";
            DescriptionAttribute description = valeur.GetType().GetField(valeur.ToString())?.GetCustomAttribute<DescriptionAttribute>();
            return description != null ? description.Description : valeur.ToString();
        }

        /// <summary>
        /// Descriptions des valeurs d'une énumération de drapeaux présentes dans valeur, séparées par ", "
        /// </summary>
        public static string getEnumDescriptions(Type typeEnum, int valeur)
        {
            Enum exacte = (Enum)Enum.ToObject(typeEnum, valeur);
            if (Enum.IsDefined(typeEnum, exacte))
                return getEnumDescription(exacte);
            return string.Join(", ", Enum.GetValues(typeEnum).Cast<Enum>()
                .Where(e => Convert.ToInt64(e) != 0 && (valeur & Convert.ToInt64(e)) == Convert.ToInt64(e))
                .Select(e => getEnumDescription(e)));
        }

        /// <summary>
        /// Valeur d'énumération dont la description (ou le nom) vaut le texte, casse ignorée ; default(T) sinon
        /// </summary>
        public static T GetEnumValueFromDescription<T>(string description) where T : struct, Enum
        {
            return Enum.GetValues(typeof(T)).Cast<T>().FirstOrDefault(e =>
                string.Equals(getEnumDescription(e), description, StringComparison.OrdinalIgnoreCase)
                || string.Equals(e.ToString(), description, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Chaîne aléatoire (générateur cryptographique) de lettres et chiffres, de la longueur donnée
        /// </summary>
        public static string genereChaineAlleatoire(int longueur)
        {
            StringBuilder chaine = new StringBuilder(longueur);
            byte[] octet = new byte[1];
            using (RandomNumberGenerator alea = RandomNumberGenerator.Create())
                while (chaine.Length < longueur)
                {
                    alea.GetBytes(octet);
                    if (octet[0] < 248) // 248 = 4 x 62 : pas de biais
                        chaine.Append(ALPHANUMERIQUE[octet[0] % ALPHANUMERIQUE.Length]);
                }
            return chaine.ToString();
        }

        /// <summary>
        /// Code collaborateur utilisable dans un nom de vue : tout caractère hors A-Z, a-z, 0-9 et _ devient _
        /// </summary>
        public static string ValiderCodeCollaborateurPourVueBdd(string code)
        {
            return Regex.Replace(code ?? "", "[^A-Za-z0-9_]", "_");
        }

        /// <summary>
        /// Texte protégé pour un littéral SQL entre apostrophes d'un LIKE : \ et ' sont échappés
        /// </summary>
        public static string valideCharacteres(string texte)
        {
            return (texte ?? "").Replace("\\", "\\\\\\\\").Replace("'", "''");
        }

        /// <summary>
        /// Vrai si la chaîne a la forme d'une adresse e-mail (texte@domaine.ext, sans espace)
        /// </summary>
        public static bool isValidEmail(string email)
        {
            return !string.IsNullOrEmpty(email) && Regex.IsMatch(email.Trim(), @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        /// <summary>
        /// Code pays ISO (2 lettres majuscules) en tête d'un IBAN ; "" si l'IBAN n'en a pas
        /// </summary>
        public static string getPaysFromIban(string iban)
        {
            string s = (iban ?? "").Trim().ToUpperInvariant();
            return Regex.IsMatch(s, "^[A-Z]{2}") ? s.Substring(0, 2) : "";
        }

        /// <summary>
        /// Couleur WinDev (entier 0xBBGGRR, comme RGB(r, g, b) = r + 256 g + 65536 b) vers "#RRGGBB" ;
        /// null si la chaîne est vide, non numérique ou négative (couleur transparente ou non définie)
        /// </summary>
        public static string ConvertirCouleurWindevVersHexadecimal(this string couleur)
        {
            if (!long.TryParse((couleur ?? "").Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out long valeur) || valeur < 0)
                return null;
            long r = valeur & 0xFF, g = (valeur >> 8) & 0xFF, b = (valeur >> 16) & 0xFF;
            return string.Format(CultureInfo.InvariantCulture, "#{0:X2}{1:X2}{2:X2}", r, g, b);
        }

        /// <summary>
        /// Chaîne dont la première lettre est mise en majuscule, le reste inchangé ; null et "" rendus tels quels
        /// </summary>
        public static string FirstLetterToUpper(this string texte)
        {
            if (string.IsNullOrEmpty(texte))
                return texte;
            return char.ToUpperInvariant(texte[0]) + texte.Substring(1);
        }

        /// <summary>
        /// Vrai si l'adresse IP (ou "localhost") désigne ce poste : boucle locale (127.x.x.x, ::1) ou adresse d'une de ses
        /// interfaces réseau ; faux pour toute autre adresse et pour un texte qui n'est pas une adresse IP
        /// </summary>
        public static bool IsLocalIpAddress(this string adresse)
        {
            string texte = (adresse ?? "").Trim();
            if (string.Equals(texte, "localhost", StringComparison.OrdinalIgnoreCase))
                return true;
            if (!System.Net.IPAddress.TryParse(texte, out System.Net.IPAddress ip))
                return false;
            if (ip.IsIPv4MappedToIPv6)
                ip = ip.MapToIPv4();
            if (System.Net.IPAddress.IsLoopback(ip))
                return true;
            try
            {
                return System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces()
                    .SelectMany(i => i.GetIPProperties().UnicastAddresses)
                    .Any(u => u.Address.Equals(ip));
            }
            catch (Exception)
            {
                // Interfaces illisibles : l'adresse n'est pas reconnue comme locale
                return false;
            }
        }
    }
}
