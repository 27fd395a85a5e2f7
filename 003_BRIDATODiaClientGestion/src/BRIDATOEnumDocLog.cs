namespace BRIDATO.DiaClient.Gestion
{
    /// <summary>
    /// Valeur des événements de document et des traces associées gérées par la couche BRIDATO.
    /// </summary>
    public enum BRIDATOEnumDocLog
    {
        /// <summary>
        /// Archivage.
        /// </summary>
        _EVE_ARCHIVE = 1,

        /// <summary>
        /// Modification d'un attribut ou des contenus.
        /// </summary>
        _EVE_MODIF = 2,

        /// <summary>
        /// Impression.
        /// </summary>
        _EVE_IMPRIME = 3,

        /// <summary>
        /// Envoi par fax.
        /// </summary>
        _EVE_FAX = 4,

        /// <summary>
        /// Envoi par mail.
        /// </summary>
        _EVE_MAIL = 5,

        /// <summary>
        /// Création.
        /// </summary>
        _EVE_CREATION = 6,

        /// <summary>
        /// Restauration.
        /// </summary>
        _EVE_RESTAURATION = 7,

        /// <summary>
        /// Publication d'un document client.
        /// </summary>
        _EVE_PUBLIE = 8,

        /// <summary>
        /// Diffusion d'un document client.
        /// </summary>
        _EVE_DIFUS = 9,

        /// <summary>
        /// Envoi par Nomad.
        /// </summary>
        _EVE_NOMAD = 10,

        /// <summary>
        /// Validation.
        /// </summary>
        _EVE_VALID = 11,

        /// <summary>
        /// Annulation de validation
        /// </summary>
        _EVE_ANNULE_VALID = 12,

        /// <summary>
        /// Mise à jour des chemins.
        /// </summary>
        _EVE_INDEX = 13,

        /// <summary>
        /// Signature électronique.
        /// </summary>
        _EVE_SIGNER = 14,

        /// <summary>
        /// Contre signature électronique.
        /// </summary>
        _EVE_CONTRE_SIGNER = 15,

        /// <summary>
        /// Mail automatique.
        /// </summary>
        _EVE_MAIL_AUTO = 16,

        /// <summary>
        /// Nouvelle version d'un document.
        /// </summary>
        _EVE_NOUVELLE_VERSION = 17,

        /// <summary>
        /// Certification d'un document.
        /// </summary>
        _EVE_CERTIFIER = 18,

        /// <summary>
        /// Création d'un enregistrement de type IGED.
        /// </summary>
        _EVE_IGED = 19
    }
}
