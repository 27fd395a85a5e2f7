using System;
using System.IO;
using System.Linq;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Webhooks sortants : configurations (table WEBHOOK_CONFIG : entité, action, URL, secret, message, logo) et file
    /// d'attente (WEBHOOK_ATTENTE) remplie par des triggers MySQL. Chaque trigger ajoute, pour la ligne insérée,
    /// modifiée ou supprimée d'une entité suivie, une entrée par configuration active de cette entité et de cette
    /// action ; l'envoi des entrées vers les URL se fait ailleurs.
    /// </summary>
    public class BRIDATOMetierWebhook
    {
        /// <summary>Préfixe des triggers posés par CreerTriggers</summary>
        public const string PREFIXE_TRIGGER = "TRG_WEBHOOK_";

        private readonly BRIDATOBddDiaClientCnx cnx;

        public BRIDATOMetierWebhook(BRIDATOBddDiaClientCnx cnx)
        {
            this.cnx = cnx ?? throw new BRIDATOException("La connexion n'est pas ouverte");
        }

        #region Configurations

        /// <summary>Toutes les configurations, par nom</summary>
        public BRIDATOEnrWebhook_config[] RecupererConfigurations()
        {
            return new BRIDATOTableWebhook_config(cnx).SelectEnregistrements("", "", "WEBHOOK_CONFIG.WHC_NOM");
        }

        /// <summary>Configuration d'identifiant donné, null si elle n'existe pas</summary>
        public BRIDATOEnrWebhook_config RecupererConfiguration(long wconfigId)
        {
            return new BRIDATOTableWebhook_config(cnx).SelectUnEnregistrement(wconfigId);
        }

        /// <summary>
        /// Enregistre la configuration (création, ou mise à jour d'une configuration lue) après contrôle : nom, URL
        /// http(s), entité et action connues, ni même nom ni même URL pour la même entité et la même action qu'une
        /// autre configuration. Une configuration sans état est créée active.
        /// </summary>
        public BRIDATOEnrWebhook_config AjouterConfiguration(BRIDATOEnrWebhook_config wconfig)
        {
            if (wconfig == null)
                throw new BRIDATOException("Aucune configuration de webhook à enregistrer");
            if (string.IsNullOrWhiteSpace(wconfig.sNom))
                throw new BRIDATOException("Le nom du webhook est obligatoire");
            if (!Uri.TryCreate(wconfig.sUrl.Trim(), UriKind.Absolute, out Uri url) || (url.Scheme != Uri.UriSchemeHttp && url.Scheme != Uri.UriSchemeHttps))
                throw new BRIDATOException("L'URL du webhook \"" + wconfig.sUrl + "\" n'est pas une adresse http(s) valide");
            if (!Enum.IsDefined(typeof(BRIDATOEnumWebhookEvenement), wconfig.iEntity))
                throw new BRIDATOException("Entité de webhook inconnue : " + wconfig.iEntity);
            if (!Enum.IsDefined(typeof(BRIDATOEnumWebhookAction), wconfig.iAction))
                throw new BRIDATOException("Action de webhook inconnue : " + wconfig.iAction);
            if (!Enum.IsDefined(typeof(BRIDATOEnumWebhookEtat), wconfig.iEtat))
                wconfig.iEtat = (int)BRIDATOEnumWebhookEtat.Active;
            wconfig.sNom = wconfig.sNom.Trim();
            wconfig.sUrl = wconfig.sUrl.Trim();

            BRIDATOTableWebhook_config table = new BRIDATOTableWebhook_config(cnx);
            BRIDATOEnrWebhook_config doublon = table.EnregistrementEstUnique(wconfig);
            if (doublon != null)
                throw new BRIDATOException(doublon.sNom == wconfig.sNom
                    ? "Un webhook nommé \"" + wconfig.sNom + "\" existe déjà"
                    : "Le webhook \"" + doublon.sNom + "\" envoie déjà cette entité et cette action à la même URL");
            return table.SauvegardeEnregistrement(wconfig);
        }

        /// <summary>Supprime la configuration et sa file d'attente ; faux si elle n'existe pas</summary>
        public bool SupprimerConfiguration(long wconfigId)
        {
            new BRIDATOTableWebhook_attente(cnx).SupprimerParConfigId(wconfigId);
            return new BRIDATOTableWebhook_config(cnx).DeleteEnregistrement(wconfigId);
        }

        /// <summary>Active ou désactive la configuration ; renvoie la configuration, null si elle n'existe pas</summary>
        public BRIDATOEnrWebhook_config ActiverConfiguration(long wconfigId, bool active)
        {
            BRIDATOTableWebhook_config table = new BRIDATOTableWebhook_config(cnx);
            BRIDATOEnrWebhook_config config = table.SelectUnEnregistrement(wconfigId);
            if (config == null)
                return null;
            config.iEtat = (int)(active ? BRIDATOEnumWebhookEtat.Active : BRIDATOEnumWebhookEtat.NonActive);
            return table.SauvegardeEnregistrement(config);
        }

        #endregion

        #region Logo

        /// <summary>
        /// Logo de la configuration copié dans un fichier temporaire (extension d'après son contenu), null sans logo
        /// </summary>
        public FileInfo RecupererImageConfiguration(long wconfigId)
        {
            byte[] image = new BRIDATOTableWebhook_config(cnx).RecupererImage(wconfigId);
            if (image == null || image.Length == 0)
                return null;
            FileInfo fichier = BRIDATOFile.getFichierTemporaire(ExtensionImage(image));
            File.WriteAllBytes(fichier.FullName, image);
            fichier.Refresh();
            return fichier;
        }

        /// <summary>Enregistre le fichier comme logo de la configuration ; faux si la configuration n'existe pas</summary>
        public bool AjouterImageConfiguration(long wconfigId, FileInfo fichier)
        {
            if (fichier == null || !fichier.Exists)
                throw new BRIDATOException("Le fichier image n'existe pas");
            return new BRIDATOTableWebhook_config(cnx).AjouterImage(wconfigId, File.ReadAllBytes(fichier.FullName));
        }

        public void SupprimerImageConfiguration(long wconfigId)
        {
            new BRIDATOTableWebhook_config(cnx).SupprimerImage(wconfigId);
        }

        private static string ExtensionImage(byte[] image)
        {
            bool commence(params byte[] signature) => image.Length >= signature.Length && signature.Select((b, i) => image[i] == b).All(x => x);
            if (commence(0x89, 0x50, 0x4E, 0x47)) return ".png";
            if (commence(0xFF, 0xD8, 0xFF)) return ".jpg";
            if (commence(0x47, 0x49, 0x46, 0x38)) return ".gif";
            if (commence(0x42, 0x4D)) return ".bmp";
            if (commence(0x00, 0x00, 0x01, 0x00)) return ".ico";
            return ".img";
        }

        #endregion

        #region File d'attente et triggers

        /// <summary>Vide la file d'attente de la configuration</summary>
        public bool SupprimerWebhookAttente(long wconfigId)
        {
            return new BRIDATOTableWebhook_attente(cnx).SupprimerParConfigId(wconfigId);
        }

        /// <summary>Nombre d'entrées en attente pour la configuration</summary>
        public int NombreWebhookAttente(long wconfigId)
        {
            return new BRIDATOTableWebhook_attente(cnx).RecupererParConfigId(wconfigId).Length;
        }

        /// <summary>
        /// (Re)crée les triggers AFTER INSERT / UPDATE / DELETE des tables suivies (le nom de table est la description
        /// de BRIDATOEnumWebhookEvenement) : chacun ajoute à WEBHOOK_ATTENTE l'identifiant de la ligne pour chaque
        /// configuration active de l'entité et de l'action. Les configurations sont lues à l'exécution du trigger :
        /// une configuration ajoutée ou désactivée plus tard est prise en compte sans recréer les triggers.
        /// </summary>
        public void CreerTriggers()
        {
            foreach (BRIDATOEnumWebhookEvenement entite in Enum.GetValues(typeof(BRIDATOEnumWebhookEvenement)))
            {
                string table = BRIDATOChaine.getEnumDescription(entite);
                string cle = CleDeTable(entite);
                foreach (BRIDATOEnumWebhookAction action in Enum.GetValues(typeof(BRIDATOEnumWebhookAction)))
                {
                    string evenement = action == BRIDATOEnumWebhookAction.Inserer ? "INSERT" : action == BRIDATOEnumWebhookAction.Modifier ? "UPDATE" : "DELETE";
                    string ligne = action == BRIDATOEnumWebhookAction.Supprimer ? "OLD" : "NEW";
                    string nom = PREFIXE_TRIGGER + table.ToUpperInvariant() + "_" + evenement;
                    cnx.execute("DROP TRIGGER IF EXISTS `" + nom + "`");
                    cnx.execute("CREATE TRIGGER `" + nom + "` AFTER " + evenement + " ON `" + table + "` FOR EACH ROW "
                        + "INSERT INTO WEBHOOK_ATTENTE (WHA_CONFIG_ID, WHA_TABLE_ID) SELECT WHC_ID, " + ligne + "." + cle
                        + " FROM WEBHOOK_CONFIG WHERE WHC_I_ENTITY = " + (int)entite + " AND WHC_I_ACTION = " + (int)action
                        + " AND WHC_I_ETAT = " + (int)BRIDATOEnumWebhookEtat.Active);
                }
            }
        }

        /// <summary>Clé primaire de la table de l'entité</summary>
        private static string CleDeTable(BRIDATOEnumWebhookEvenement entite)
        {
            switch (entite)
            {
                case BRIDATOEnumWebhookEvenement.DocumentGED: return "DAA_ID";
                case BRIDATOEnumWebhookEvenement.Adresse: return "ADR_ID";
                case BRIDATOEnumWebhookEvenement.Correspondant: return "COR_ID";
                default: throw new BRIDATOException("Entité de webhook sans table : " + entite);
            }
        }

        #endregion
    }
}
