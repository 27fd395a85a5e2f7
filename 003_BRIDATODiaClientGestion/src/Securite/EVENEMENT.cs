namespace BRIDATO.DiaClient.Gestion.Securite
{
    /// <summary>
    /// Security field entries for the EVENEMENT table. Several COL_CODE variants (assigned,
    /// creator, opener, closer, reader) are declared as separate entries, so a right can be granted
    /// on each one independently.
    /// </summary>
    public class EVENEMENT
    {
        /// <summary>
        /// Empty constructor. All members are static.
        /// </summary>
        public EVENEMENT()
        {
        }

        /// <summary>Id de l'adresse</summary>
        public static RubriqueSecurite ADR_ID = new RubriqueSecurite("EVENEMENT", "ADR_ID");

        /// <summary>Code campagne</summary>
        public static RubriqueSecurite CAMP_CODE = new RubriqueSecurite("EVENEMENT", "CAMP_CODE");

        /// <summary>Code collaborateur assigné à l'événement</summary>
        public static RubriqueSecurite COL_CODE = new RubriqueSecurite("EVENEMENT", "COL_CODE");

        /// <summary>Code collaborateur propriétaire du premier contact</summary>
        public static RubriqueSecurite COL_CODE_1ERCONTACT = new RubriqueSecurite("EVENEMENT", "COL_CODE_1ERCONTACT");

        /// <summary>Code collaborateur créateur de l'événement</summary>
        public static RubriqueSecurite COL_CODE_CREAT = new RubriqueSecurite("EVENEMENT", "COL_CODE_CREAT");

        /// <summary>Code collaborateur initial de l'événement</summary>
        public static RubriqueSecurite COL_CODE_OUVERT = new RubriqueSecurite("EVENEMENT", "COL_CODE_OUVERT");

        /// <summary>Code collaborateur ayant cloturé l'événément</summary>
        public static RubriqueSecurite COL_CODE_TERMINE = new RubriqueSecurite("EVENEMENT", "COL_CODE_TERMINE");

        /// <summary>Code collaborateur ayant lu le courrier</summary>
        public static RubriqueSecurite COL_CODE_VU = new RubriqueSecurite("EVENEMENT", "COL_CODE_VU");

        /// <summary>Id du correspondant</summary>
        public static RubriqueSecurite COR_ID = new RubriqueSecurite("EVENEMENT", "COR_ID");

        /// <summary>
        /// Like the other entries, this one is keyed by the table "EVENEMENT" and the column name
        /// written exactly as stored.
        /// </summary>
        public static RubriqueSecurite EVEPRIO_CODE = new RubriqueSecurite("EVENEMENT", "EVEPRIO_CODE");

        /// <summary>Bon de commande à partir du document</summary>
        public static RubriqueSecurite EVE_B_BDC = new RubriqueSecurite("EVENEMENT", "EVE_B_BDC");

        /// <summary>Permettre le lien avec d'autre Evènements</summary>
        public static RubriqueSecurite EVE_B_LIE = new RubriqueSecurite("EVENEMENT", "EVE_B_LIE");

        /// <summary>Date de l'évènement</summary>
        public static RubriqueSecurite EVE_DATE = new RubriqueSecurite("EVENEMENT", "EVE_DATE");

        /// <summary>Date et heure du premier contact client</summary>
        public static RubriqueSecurite EVE_DATEHEURE_1ERCONTACT = new RubriqueSecurite("EVENEMENT", "EVE_DATEHEURE_1ERCONTACT");

        /// <summary>Date et heure de création de l'événement</summary>
        public static RubriqueSecurite EVE_DATEHEURE_CREATION = new RubriqueSecurite("EVENEMENT", "EVE_DATEHEURE_CREATION");

        /// <summary>Date et heure premier ouvrant du document</summary>
        public static RubriqueSecurite EVE_DATEHEURE_OUVERT = new RubriqueSecurite("EVENEMENT", "EVE_DATEHEURE_OUVERT");

        /// <summary>Date de cloture du courrier ou de l'événément</summary>
        public static RubriqueSecurite EVE_DATE_TERMINE = new RubriqueSecurite("EVENEMENT", "EVE_DATE_TERMINE");

        /// <summary>Date lecture du courrier</summary>
        public static RubriqueSecurite EVE_DATE_VU = new RubriqueSecurite("EVENEMENT", "EVE_DATE_VU");

        /// <summary>Durée de l'évènement</summary>
        public static RubriqueSecurite EVE_DUREE = new RubriqueSecurite("EVENEMENT", "EVE_DUREE");

        /// <summary>Email en cas de réponse</summary>
        public static RubriqueSecurite EVE_EMAIL_REPONSE = new RubriqueSecurite("EVENEMENT", "EVE_EMAIL_REPONSE");

        /// <summary>Numéro de fax en cas de réponse</summary>
        public static RubriqueSecurite EVE_FAX_REPONSE = new RubriqueSecurite("EVENEMENT", "EVE_FAX_REPONSE");

        /// <summary>Numéro de GSM en cas de réponse</summary>
        public static RubriqueSecurite EVE_GSM_REPONSE = new RubriqueSecurite("EVENEMENT", "EVE_GSM_REPONSE");

        /// <summary>Heure de l'évènement</summary>
        public static RubriqueSecurite EVE_HEURE = new RubriqueSecurite("EVENEMENT", "EVE_HEURE");

        /// <summary>Heure de cloture du courrier ou de l'évènément</summary>
        public static RubriqueSecurite EVE_HEURE_TERMINE = new RubriqueSecurite("EVENEMENT", "EVE_HEURE_TERMINE");

        /// <summary>Heure lecture du courrier</summary>
        public static RubriqueSecurite EVE_HEURE_VU = new RubriqueSecurite("EVENEMENT", "EVE_HEURE_VU");

        /// <summary>ID Evénement</summary>
        public static RubriqueSecurite EVE_ID = new RubriqueSecurite("EVENEMENT", "EVE_ID");

        /// <summary>Catégorie (C)ourrier / (E)vénément / (D)ocument</summary>
        public static RubriqueSecurite EVE_I_CATEGORIE = new RubriqueSecurite("EVENEMENT", "EVE_I_CATEGORIE");

        /// <summary>Etat de l'événement 0 (vide)=Ouvert 1=Fermé 2=Annulé</summary>
        public static RubriqueSecurite EVE_I_ETAT = new RubriqueSecurite("EVENEMENT", "EVE_I_ETAT");

        /// <summary>Sens de l'envoi 0 (vide)=interne 1=envoyé 2=reçu</summary>
        public static RubriqueSecurite EVE_I_SENS = new RubriqueSecurite("EVENEMENT", "EVE_I_SENS");

        /// <summary>Description du problème</summary>
        public static RubriqueSecurite EVE_MEMO_DESCRIPTION = new RubriqueSecurite("EVENEMENT", "EVE_MEMO_DESCRIPTION");

        /// <summary>Solution appliquée</summary>
        public static RubriqueSecurite EVE_MEMO_SOLUTION = new RubriqueSecurite("EVENEMENT", "EVE_MEMO_SOLUTION");

        /// <summary>
        /// Built the same way as the entries around it: the table string "EVENEMENT" plus the
        /// column name.
        /// </summary>
        public static RubriqueSecurite EVE_M_MONTANT = new RubriqueSecurite("EVENEMENT", "EVE_M_MONTANT");

        /// <summary>Numéro de téléphone en cas de réponse</summary>
        public static RubriqueSecurite EVE_TEL_REPONSE = new RubriqueSecurite("EVENEMENT", "EVE_TEL_REPONSE");

        /// <summary>Code exercice</summary>
        public static RubriqueSecurite EXO_CODE = new RubriqueSecurite("EVENEMENT", "EXO_CODE");

        /// <summary>Code de la mission</summary>
        public static RubriqueSecurite MISS_CODE = new RubriqueSecurite("EVENEMENT", "MISS_CODE");

        /// <summary>Id de la mission</summary>
        public static RubriqueSecurite MISS_ID = new RubriqueSecurite("EVENEMENT", "MISS_ID");

        /// <summary>l'id du premier niveau dans la liste en faisant une navigation descendante</summary>
        public static RubriqueSecurite QUALIFEVE_ID_N1 = new RubriqueSecurite("EVENEMENT", "QUALIFEVE_ID_N1");

        /// <summary>l'id du deuxième niveau dans la liste en faisant une navigation descendante</summary>
        public static RubriqueSecurite QUALIFEVE_ID_N2 = new RubriqueSecurite("EVENEMENT", "QUALIFEVE_ID_N2");

        /// <summary>l'id du troisième niveau dans la liste en faisant une navigation descendante</summary>
        public static RubriqueSecurite QUALIFEVE_ID_N3 = new RubriqueSecurite("EVENEMENT", "QUALIFEVE_ID_N3");

        /// <summary>Id de la relation</summary>
        public static RubriqueSecurite REL_ID = new RubriqueSecurite("EVENEMENT", "REL_ID");
    }
}
