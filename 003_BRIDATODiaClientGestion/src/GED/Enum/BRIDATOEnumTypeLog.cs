/*
 * Document event types with explicit values 1 to 24, so 0 names no member and inserting a member
 * never shifts the others. All members but one carry a French Description label.
 */
using System;
using System.ComponentModel;

namespace BRIDATO.DiaClient.Gestion.GED.Enum
{
    public enum BRIDATOEnumTypeLog
    {
        [Description("Archivé")]
        EVE_ARCHIVE = 1,
        [Description("Modifié")]
        EVE_MODIF = 2,
        [Description("Imprimé")]
        EVE_IMPRIME = 3,
        [Description("Faxé")]
        EVE_FAX = 4,
        [Description("Envoyé par mail")]
        EVE_MAIL = 5,
        [Description("Produit")]
        EVE_CREATION = 6,
        [Description("Restauré")]
        EVE_RESTAURATION = 7,
        [Description("Publié")]
        EVE_PUBLIE = 8,
        [Description("Rendu diffusable")]
        EVE_DIFUS = 9,
        [Description("Transféré")]
        EVE_NOMAD = 10,
        [Description("Validé")]
        EVE_VALID = 11,
        [Description("Dévalidé")]
        EVE_ANNULE_VALID = 12,
        [Description("Indexé")]
        EVE_INDEX = 13,
        [Description("Signé et scellé")]
        EVE_SIGNER = 14,
        [Description("Contre signé")]
        EVE_CONTRE_SIGNER = 15,
        [Description("Envoyé par mail automatiquement")]
        EVE_MAIL_AUTO = 16,
        /// <summary>
        /// This member has no Description attribute, so code reading labels through reflection
        /// finds none for value 17.
        /// </summary>
        EVE_NOUVELLE_VERSION = 17,
        [Description("Scellé")]
        EVE_CERTIFIER = 18,
        [Description("Consulté i-Ged")]
        EVE_IGED = 19,
        [Description("Envoi de facture par mail")]
        EVE_MAIL_FACTURE = 20,
        /// <summary>
        /// This member has the same label as EVE_ARCHIVE (1), so the label alone cannot tell the
        /// two events apart; compare the enum value instead.
        /// </summary>
        [Description("Archivé")]
        EVE_GEDARCHIVE = 21,
        [Description("Désarchivé")]
        EVE_GEDDESARCHIVE = 22,
        [Description("Envoyé en scellement")]
        EVE_SCELLEMENT_ENVOYE = 23,
        [Description("Envoyé en signature")]
        EVE_SIGNATURE_ENVOYE = 24
    }
}
