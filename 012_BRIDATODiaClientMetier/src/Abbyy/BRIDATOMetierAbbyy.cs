using System;
using System.Globalization;
using BRIDATO.DiaClient.Gestion;
using BRIDATO.DiaClient.Gestion.Connexion.Enum;
using BRIDATO.DiaClient.Metier.Entite;
using BRIDATO.Util;

namespace BRIDATO.DiaClient.Metier
{
    /// <summary>
    /// Certificats et compteur de pages du moteur OCR Abbyy, tenus dans PARAMETRE (section ABBYY : CERTIFICAT,
    /// DATE_INIT, COMPTEUR, COMPTEUR_TOTAL). Le plafond de pages est celui que la licence accorde par l'option
    /// Abbyy+ (_OPTION_ABBYYPLUS, nombre d'unités du pack) ; sans cette option il est de 0. Un incrément qui
    /// dépasserait le plafond est refusé et le compteur ne redescend jamais (une réinitialisation le garde).
    /// </summary>
    public class BRIDATOMetierAbbyy
    {
        public const string Section = "ABBYY";
        private const string CleCertificat = "CERTIFICAT";
        private const string CleDate = "DATE_INIT";
        private const string CleCompteur = "COMPTEUR";
        private const string CleTotal = "COMPTEUR_TOTAL";

        private readonly BRIDATOBddDiaClientCnx connexion;

        private BRIDATOBddDiaClientCnx cnx => connexion ?? throw new BRIDATOException("La connexion n'est pas ouverte");

        public BRIDATOMetierAbbyy(BRIDATOBddDiaClientCnx cnx)
        {
            connexion = cnx;
        }

        /// <summary>
        /// Crée le certificat de la base s'il n'existe pas (compteurs à 0) ; s'il existe, il est gardé avec ses
        /// compteurs. avecMajEspaceClient : les données d'installation sont ensuite poussées vers l'espace client.
        /// </summary>
        public void InitialisationCertificats(bool avecMajEspaceClient)
        {
            if (string.IsNullOrEmpty(Lire(CleCertificat)))
            {
                cnx.parametres.setParam(Section, CleCompteur, "0");
                if (string.IsNullOrEmpty(Lire(CleTotal)))
                    cnx.parametres.setParam(Section, CleTotal, "0");
                cnx.parametres.setParam(Section, CleDate, DateTime.Now.ToString("yyyyMMdd", CultureInfo.InvariantCulture));
                cnx.parametres.setParam(Section, CleCertificat, Guid.NewGuid().ToString("N").ToUpperInvariant());
            }
            if (avecMajEspaceClient)
                new BRIDATOMetierEspaceClient(cnx).MettreAJourInstallation();
        }

        /// <summary>
        /// Le certificat et son compteur ; exception si les certificats ne sont pas initialisés.
        /// </summary>
        public BRIDATOEntiteCertificatAbbyy LireCertificatCompteur()
        {
            string id = Lire(CleCertificat);
            if (string.IsNullOrEmpty(id))
                throw new BRIDATOException("Les certificats Abbyy ne sont pas initialisés");
            return new BRIDATOEntiteCertificatAbbyy
            {
                Identifiant = id,
                DateInitialisation = Lire(CleDate),
                Compteur = LireNombre(CleCompteur),
                Limite = RecupererLimiteCompteur(0)
            };
        }

        /// <summary>
        /// Ajoute valeur pages (strictement positive) au compteur et au total ; exception, sans rien changer, si
        /// le compteur dépasserait le plafond de la licence.
        /// </summary>
        public BRIDATOEntiteCertificatAbbyy IncrementerCertificatCompteur(long valeur)
        {
            if (valeur <= 0)
                throw new BRIDATOException("L'incrément du compteur doit être positif");
            BRIDATOEntiteCertificatAbbyy certificat = LireCertificatCompteur();
            if (certificat.Compteur + valeur > certificat.Limite)
                throw new BRIDATOException("Limite de pages OCR atteinte : " + certificat.Compteur + " + " + valeur + " dépasse " + certificat.Limite);
            certificat.Compteur += valeur;
            cnx.parametres.setParam(Section, CleCompteur, certificat.Compteur.ToString(CultureInfo.InvariantCulture));
            cnx.parametres.setParam(Section, CleTotal, (LireNombre(CleTotal) + valeur).ToString(CultureInfo.InvariantCulture));
            return certificat;
        }

        /// <summary>
        /// Pages comptées depuis la première initialisation ; exception si les certificats ne sont pas initialisés.
        /// </summary>
        public long RecupererCompteurTotal()
        {
            LireCertificatCompteur();
            return LireNombre(CleTotal);
        }

        /// <summary>
        /// Plafond de pages : 0 pour le plafond général, 11 ou 12 pour celui des versions 11 et 12 du moteur ; le
        /// pack Abbyy+ de la licence vaut pour toutes. Exception pour une autre version.
        /// </summary>
        public long RecupererLimiteCompteur(int versionMoteur)
        {
            if (versionMoteur != 0 && versionMoteur != 11 && versionMoteur != 12)
                throw new BRIDATOException("Version du moteur Abbyy inconnue : " + versionMoteur);
            BRIDATOLicenceDia licence = cnx.Licence;
            if (licence == null || !licence.isOptionDisponible(BRIDATOEnumOption._OPTION_ABBYYPLUS))
                return 0;
            return Math.Max(0, licence.RecupererOptionNbUnit(BRIDATOEnumOption._OPTION_ABBYYPLUS));
        }

        private string Lire(string cle)
        {
            return cnx.parametres.getParam(Section, cle, true) ?? "";
        }

        private long LireNombre(string cle)
        {
            return long.TryParse(Lire(cle), NumberStyles.Integer, CultureInfo.InvariantCulture, out long n) ? n : 0;
        }
    }
}
