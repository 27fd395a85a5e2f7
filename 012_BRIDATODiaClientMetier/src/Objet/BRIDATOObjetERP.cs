using BRIDATO.Util;
using Newtonsoft.Json;

namespace BRIDATO.DiaClient.Metier.Objet
{
    /// <summary>
    /// Chaîne de connexion à une base ERP, échangée chiffrée en AES-128 (JSON de ses rubriques hors clé)
    /// </summary>
    public class ChaineCnxAES128
    {
        /// <summary>Type de serveur (ex. MYSQL, SQLSERVER)</summary>
        public string TypeBase = "";
        public string Serveur = "";
        public int Port;
        public string Base = "";
        public string Utilisateur = "";
        public string MotDePasse = "";
        /// <summary>Clé (phrase) de chiffrement de la chaîne ; jamais chiffrée avec elle</summary>
        public string Cle = "";
    }

    /// <summary>
    /// Chiffrement des chaînes de connexion ERP avec la clé de l'appelant (BRIDATOCryptographie, AES-128)
    /// </summary>
    public static class BRIDATOObjetERP
    {
        private class Rubriques
        {
            public string TypeBase, Serveur, Base, Utilisateur, MotDePasse;
            public int Port;
        }

        /// <summary>
        /// Chaîne chiffrée des rubriques de la connexion, avec sa clé ; exception sans clé
        /// </summary>
        public static string CrypterChaineConnexion(ChaineCnxAES128 chaine)
        {
            if (chaine == null)
                throw new BRIDATOException("Chaîne de connexion absente");
            if (string.IsNullOrEmpty(chaine.Cle))
                throw new BRIDATOException("Clé de chiffrement absente");
            string json = JsonConvert.SerializeObject(new Rubriques
            {
                TypeBase = chaine.TypeBase, Serveur = chaine.Serveur, Port = chaine.Port, Base = chaine.Base,
                Utilisateur = chaine.Utilisateur, MotDePasse = chaine.MotDePasse
            });
            return BRIDATOCryptographie.CryptageAES128ChaineAvecCle(json, chaine.Cle);
        }

        /// <summary>
        /// Connexion d'une chaîne de CrypterChaineConnexion, déchiffrée avec sa clé ; exception si la clé ne convient pas
        /// </summary>
        public static ChaineCnxAES128 DecrypterChaineConnexion(string chaine, string cle)
        {
            if (string.IsNullOrEmpty(chaine))
                throw new BRIDATOException("Chaîne de connexion absente");
            if (string.IsNullOrEmpty(cle))
                throw new BRIDATOException("Clé de chiffrement absente");
            Rubriques r = JsonConvert.DeserializeObject<Rubriques>(BRIDATOCryptographie.DecryptageAES128ChaineAvecCle(chaine, cle));
            return new ChaineCnxAES128
            {
                TypeBase = r.TypeBase ?? "", Serveur = r.Serveur ?? "", Port = r.Port, Base = r.Base ?? "",
                Utilisateur = r.Utilisateur ?? "", MotDePasse = r.MotDePasse ?? "", Cle = cle
            };
        }
    }
}
