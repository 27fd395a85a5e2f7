namespace BRIDATO.DiaClient.Gestion.Securite
{
    /// <summary>
    /// Security field entries for the DOCUMENT table. Names such as COL_CODE or CAMP_CODE also
    /// appear in other classes, and the "DOCUMENT" table string is what keeps them distinct.
    /// </summary>
    public class DOCUMENT
    {
        /// <summary>
        /// Empty constructor. All entries are static and are reached through the class name.
        /// </summary>
        public DOCUMENT()
        {
        }

        /// <summary>Code campagne</summary>
        public static RubriqueSecurite CAMP_CODE = new RubriqueSecurite("DOCUMENT", "CAMP_CODE");

        /// <summary>Code chrono géré</summary>
        public static RubriqueSecurite CHRONOGED_CODE = new RubriqueSecurite("DOCUMENT", "CHRONOGED_CODE");

        /// <summary>Code collaborateur</summary>
        public static RubriqueSecurite COL_CODE = new RubriqueSecurite("DOCUMENT", "COL_CODE");

        /// <summary>Code collaborateur ayant validé le document</summary>
        public static RubriqueSecurite COL_CODE_VALID = new RubriqueSecurite("DOCUMENT", "COL_CODE_VALID");

        /// <summary>Identifiant de la description du backoffice</summary>
        public static RubriqueSecurite DOCBACK_ID = new RubriqueSecurite("DOCUMENT", "DOCBACK_ID");

        /// <summary>Document diffusable</summary>
        public static RubriqueSecurite DOC_B_DIFFUSABLE = new RubriqueSecurite("DOCUMENT", "DOC_B_DIFFUSABLE");

        /// <summary>Document nomade</summary>
        public static RubriqueSecurite DOC_B_NOMADE = new RubriqueSecurite("DOCUMENT", "DOC_B_NOMADE");

        /// <summary>Versionning (Historisation) même en cas de modif des informations de la fiche</summary>
        public static RubriqueSecurite DOC_B_VERSIONNING = new RubriqueSecurite("DOCUMENT", "DOC_B_VERSIONNING");

        /// <summary>Chrono</summary>
        public static RubriqueSecurite DOC_CHRONO = new RubriqueSecurite("DOCUMENT", "DOC_CHRONO");

        /// <summary>Description sur la page dock</summary>
        public static RubriqueSecurite DOC_DOCKBACK_INFOPAGE = new RubriqueSecurite("DOCUMENT", "DOC_DOCKBACK_INFOPAGE");

        /// <summary>Heure de modification document</summary>
        public static RubriqueSecurite DOC_HEURE_MODIF = new RubriqueSecurite("DOCUMENT", "DOC_HEURE_MODIF");

        /// <summary>Index du document (energie fulltext importante avec OCR)</summary>
        public static RubriqueSecurite DOC_I_INDEXE = new RubriqueSecurite("DOCUMENT", "DOC_I_INDEXE");

        /// <summary>Taille du fichier original du document</summary>
        public static RubriqueSecurite DOC_I_TAILLE = new RubriqueSecurite("DOCUMENT", "DOC_I_TAILLE");

        /// <summary>En attente de traitement</summary>
        public static RubriqueSecurite DOC_I_TRAITEMENT = new RubriqueSecurite("DOCUMENT", "DOC_I_TRAITEMENT");

        /// <summary>Signature et Apostille Electronique</summary>
        public static RubriqueSecurite DOC_I_TYPE_SIGNATURE = new RubriqueSecurite("DOCUMENT", "DOC_I_TYPE_SIGNATURE");

        /// <summary>Note</summary>
        public static RubriqueSecurite DOC_MEMO = new RubriqueSecurite("DOCUMENT", "DOC_MEMO");

        /// <summary>Note</summary>
        public static RubriqueSecurite DOC_MEMO_COMMENT = new RubriqueSecurite("DOCUMENT", "DOC_MEMO_COMMENT");

        /// <summary>Note</summary>
        public static RubriqueSecurite DOC_MEMO_MOTSCLEF = new RubriqueSecurite("DOCUMENT", "DOC_MEMO_MOTSCLEF");

        /// <summary>Note</summary>
        public static RubriqueSecurite DOC_MEMO_SUJET = new RubriqueSecurite("DOCUMENT", "DOC_MEMO_SUJET");

        /// <summary>Montant 1</summary>
        public static RubriqueSecurite DOC_M_CHIFFRE1 = new RubriqueSecurite("DOCUMENT", "DOC_M_CHIFFRE1");

        /// <summary>Document signé archivé au niveau 1</summary>
        public static RubriqueSecurite DOC_NIVEAU_I_ARCHIVE = new RubriqueSecurite("DOCUMENT", "DOC_NIVEAU_I_ARCHIVE");

        /// <summary>Nom (champ de recherche sans accent)</summary>
        public static RubriqueSecurite DOC_NOM = new RubriqueSecurite("DOCUMENT", "DOC_NOM");

        /// <summary>Nom du fichier original du document</summary>
        public static RubriqueSecurite DOC_NOMFIC_ORIGINE = new RubriqueSecurite("DOCUMENT", "DOC_NOMFIC_ORIGINE");

        /// <summary>Objet qui a généré le document</summary>
        public static RubriqueSecurite DOC_ORIGINE = new RubriqueSecurite("DOCUMENT", "DOC_ORIGINE");

        /// <summary>Type de dossier</summary>
        public static RubriqueSecurite DOC_TYPE = new RubriqueSecurite("DOCUMENT", "DOC_TYPE");
    }
}
