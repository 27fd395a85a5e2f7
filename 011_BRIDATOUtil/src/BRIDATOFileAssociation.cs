using System;
using System.Runtime.InteropServices;
using System.Text;

namespace BRIDATO.Util
{
    /// <summary>
    /// Outils de fichiers : associations de types de fichiers et de protocoles (registre Windows)
    /// </summary>
    public static partial class BRIDATOFile
    {
        /// <summary>
        /// Chaîne d'association demandée (valeurs de l'énumération ASSOCSTR de l'API Windows)
        /// </summary>
        public enum AssocStr
        {
            /// <summary>Chemin de l'exécutable associé</summary>
            Executable = 2
        }

        [DllImport("shlwapi.dll", CharSet = CharSet.Unicode, EntryPoint = "AssocQueryStringW")]
        private static extern uint AssocQueryString(uint flags, AssocStr str, string pszAssoc, string pszExtra, StringBuilder pszOut, ref uint pcchOut);

        private const uint ASSOCF_NONE = 0;
        private const uint S_OK = 0;
        private const uint S_FALSE = 1;

        /// <summary>
        /// Valeur de l'association (par exemple l'exécutable) d'une extension (".docx") ou d'un
        /// protocole ("ms-word") ; chaîne vide si rien n'est associé, ou hors de Windows où
        /// l'API d'association n'existe pas
        /// </summary>
        public static string RecupererAssociation(AssocStr association, string extensionOuProtocole)
        {
            if (string.IsNullOrEmpty(extensionOuProtocole))
                return string.Empty;
            try
            {
                uint longueur = 0;
                // Premier appel : longueur nécessaire (caractère nul compris)
                uint retour = AssocQueryString(ASSOCF_NONE, association, extensionOuProtocole, null, null, ref longueur);
                if (retour != S_FALSE || longueur == 0)
                    return string.Empty;
                StringBuilder valeur = new StringBuilder((int)longueur);
                retour = AssocQueryString(ASSOCF_NONE, association, extensionOuProtocole, null, valeur, ref longueur);
                return retour == S_OK ? valeur.ToString() : string.Empty;
            }
            catch (DllNotFoundException)
            {
                return string.Empty;
            }
            catch (EntryPointNotFoundException)
            {
                return string.Empty;
            }
        }
    }
}
