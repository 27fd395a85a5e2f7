/*
 * Email template identifiers grouped by audience rather than by value. Explicit numbers mix with
 * implicit ones, and each implicit member takes the value of the line above it, in source order,
 * plus one.
 */
namespace BRIDATO.DiaClient.Gestion
{
    public enum BRIDATOEnumModeleEmail
    {
        _SEND_MAIL_EVENEMENT = 1,
        _SEND_MAIL_DOCUMENT,
        /// <summary>
        /// Skips 3, so _SEND_MAIL_DOSSIER becomes 5.
        /// </summary>
        _SEND_MAIL_FACTURE = 4,
        _SEND_MAIL_DOSSIER,

        _COLLAB_RESET_MDP = 20,
        _COLLAB_LINK_SOCIAL = 27,
        _COLLAB_SECOND_FACTOR = 30,

        _DOSSIER_NEW_ACCOUNT = 24,
        /// <summary>
        /// Implicit, so its value is 25, one after _DOSSIER_NEW_ACCOUNT.
        /// </summary>
        _DOSSIER_RESET_MDP,        
        _DOSSIER_LINK_SOCIAL = 28,
        _DOSSIER_SECOND_FACTOR = 31,

        _USER_NEW_ACCOUNT = 22,        
        _USER_NEW_ADR = 8,
        _USER_RESET_MDP = 21,
        _USER_LINK_SOCIAL = 26,
        _USER_SECOND_FACTOR = 29,

        _IPAIE_ACCEPT_EVENEMENT_BALERT = 16,
        /// <summary>
        /// Implicit values 17, 18 and 19 follow the 16 above them.
        /// </summary>
        _IPAIE_VALIDATION_PERIODE_ALERT,
        _IPAIE_NEW_EMPLOYEE_ALERT,
        _IPAIE_NEW_EMPLOYEE_SORTIE_ALERT,

        _SALARIE_NEW_ACCOUNT = 23,
        _SALARIE_NEW_ADR = 10,
        _SALARIE_NEW_DOC_DIFFUSE = 11,
        _SALARIE_NEW_EVENEMENT,
        _SALARIE_ACCEPT_EVENEMENT,
        _SALARIE_REJECT_EVENEMENT,
        _SALARIE_MODIFY_EVENEMENT,

        _IMAP_USE_SERVICE = 32,//32
        _IMAP_RECEIVED_MAIL_DOCUMENT,//33
        _IMAP_MAIL_RETURN_ERROR,//34

        /// <summary>
        /// Implicit 35, following _IMAP_MAIL_RETURN_ERROR at 34.
        /// </summary>
        PA_MANDAT_DELEGATION,
        PA_ADHESION_CONFIRMATION = 36,

        /// <summary>
        /// 43 sits above the block that restarts at 37, and the alert members below end at 42, so
        /// no two values collide.
        /// </summary>
        PA_ADHESION_CLOTURATION = 43,

        _ALERTE_IA_80 = 37,
        _ALERTE_IA_100,

        _ALERTE_IA_80_GRATUIT,
        _ALERTE_IA_100_GRATUIT,

        _ALERTE_IA_80_GRATUIT_FORFAIT_DEFAUT,
        _ALERTE_IA_100_GRATUIT_FORFAIT_DEFAUT
    }
}
