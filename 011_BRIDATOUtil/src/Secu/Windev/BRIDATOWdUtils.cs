// Sérialisation des réglages écrits par l'hôte WinDev (ancien format de LOCALISATION.LOCALIS_STRUCT).
// La sérialisation binaire propre au runtime WinDev n'est pas disponible ici : elle est remplacée par celle
// du projet, du JSON (Newtonsoft.Json) en UTF-8 : les champs et propriétés publics de l'objet, par leur nom
// (par exemple sNomPartage, sUser, sPass pour un partage UNC).
// Un réglage sérialisé par le vrai runtime WinDev ne se relit donc pas avec cette classe.
using System.Text;
using Newtonsoft.Json;

namespace BRIDATO.Secu.Windev
{
    /// <summary>
    /// Sérialisation des réglages de l'hôte WinDev, en JSON UTF-8
    /// </summary>
    public static class BRIDATOWdUtils
    {
        /// <summary>
        /// Objet relu depuis les octets de BinarySerialise ; exception si ce n'en sont pas
        /// </summary>
        public static T BinaryDeserialise<T>(byte[] octets)
        {
            return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(octets));
        }

        /// <summary>
        /// Octets (JSON UTF-8) des champs et propriétés publics de l'objet
        /// </summary>
        public static byte[] BinarySerialise(object objet)
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(objet));
        }
    }
}
