namespace BRIDATO.DiaClient.Gestion.Securite
{
    /// <summary>
    /// Security field entries for the PLANNING table. ADR_ID and COL_CODE_MODIF share their names
    /// with entries in EVENEMENT and CORRESP, but the "PLANNING" table string makes them distinct.
    /// </summary>
    public class PLANNING
    {
        /// <summary>
        /// Empty constructor. All members are static.
        /// </summary>
        public PLANNING()
        {
        }

        /// <summary>Id de l'adresse</summary>
        public static RubriqueSecurite ADR_ID = new RubriqueSecurite("PLANNING", "ADR_ID");

        /// <summary>
        /// Like the other entries, this one is keyed by the table "PLANNING" and the column name as
        /// stored.
        /// </summary>
        public static RubriqueSecurite CATEG_CODE = new RubriqueSecurite("PLANNING", "CATEG_CODE");

        /// <summary>Code collaborateur créateur</summary>
        public static RubriqueSecurite COL_CODE_CREATEUR = new RubriqueSecurite("PLANNING", "COL_CODE_CREATEUR");

        /// <summary>
        /// This COL_CODE_MODIF is a separate entry from the one in CORRESP and OBLIGATION because
        /// its table string is "PLANNING".
        /// </summary>
        public static RubriqueSecurite COL_CODE_MODIF = new RubriqueSecurite("PLANNING", "COL_CODE_MODIF");

        /// <summary>RDV cofirmé</summary>
        public static RubriqueSecurite PLA_B_CONFIRME = new RubriqueSecurite("PLANNING", "PLA_B_CONFIRME");

        /// <summary>Déclaration temps collab. effectué depuis le RDV dans SPHERES PAIE </summary>
        public static RubriqueSecurite PLA_B_ENVOYE_DANS_PAIE = new RubriqueSecurite("PLANNING", "PLA_B_ENVOYE_DANS_PAIE");

        /// <summary>le RDV privé</summary>
        public static RubriqueSecurite PLA_B_PRIVE = new RubriqueSecurite("PLANNING", "PLA_B_PRIVE");

        /// <summary>Date Heure de la dernière fois que le RDV a été modifié</summary>
        public static RubriqueSecurite PLA_DATEHEURE_MODIF = new RubriqueSecurite("PLANNING", "PLA_DATEHEURE_MODIF");

        /// <summary>la date de creation d'enregistrement</summary>
        public static RubriqueSecurite PLA_DATE_CREATION = new RubriqueSecurite("PLANNING", "PLA_DATE_CREATION");

        /// <summary>la date de debut de l'enregistrement</summary>
        public static RubriqueSecurite PLA_DATE_DEB = new RubriqueSecurite("PLANNING", "PLA_DATE_DEB");

        /// <summary>la date de fin de l'enregistrement</summary>
        public static RubriqueSecurite PLA_DATE_FIN = new RubriqueSecurite("PLANNING", "PLA_DATE_FIN");

        /// <summary>la durée en minutes de l'enregistrement</summary>
        public static RubriqueSecurite PLA_DUREE = new RubriqueSecurite("PLANNING", "PLA_DUREE");

        /// <summary>Heure de création du RDV</summary>
        public static RubriqueSecurite PLA_HEURE_CREATION = new RubriqueSecurite("PLANNING", "PLA_HEURE_CREATION");

        /// <summary>l'heure de debut de l'enregistrement</summary>
        public static RubriqueSecurite PLA_HEURE_DEB = new RubriqueSecurite("PLANNING", "PLA_HEURE_DEB");

        /// <summary>l'heurede fin de l'enregistrement</summary>
        public static RubriqueSecurite PLA_HEURE_FIN = new RubriqueSecurite("PLANNING", "PLA_HEURE_FIN");

        /// <summary>l'id de l'enregistrement</summary>
        public static RubriqueSecurite PLA_ID = new RubriqueSecurite("PLANNING", "PLA_ID");

        /// <summary>le lieu de la rencontre</summary>
        public static RubriqueSecurite PLA_LIEU = new RubriqueSecurite("PLANNING", "PLA_LIEU");

        /// <summary>le mémo pour l'enregistrement</summary>
        public static RubriqueSecurite PLA_MEMO = new RubriqueSecurite("PLANNING", "PLA_MEMO");

        /// <summary>
        /// Built the same way as the neighbouring entries: the table "PLANNING" plus the column
        /// name.
        /// </summary>
        public static RubriqueSecurite PLA_OBJET = new RubriqueSecurite("PLANNING", "PLA_OBJET");

        /// <summary>le code tache </summary>
        public static RubriqueSecurite TACHE_CODE = new RubriqueSecurite("PLANNING", "TACHE_CODE");
    }
}
