namespace BRIDATO.DiaClient.Gestion.Securite
{
    /// <summary>
    /// Security field entries for the MISSION table. COL_CODE and PREST_CODE_FACTURE also exist in
    /// MISSPREST and other classes, and the "MISSION" table string keeps the entries here distinct
    /// from those.
    /// </summary>
    public class MISSION
    {
        /// <summary>
        /// Empty constructor. Every member is static, so creating an instance adds nothing.
        /// </summary>
        public MISSION()
        {
        }

        /// <summary>Collaborateur référent de la mission </summary>
        public static RubriqueSecurite COL_CODE = new RubriqueSecurite("MISSION", "COL_CODE");

        /// <summary>Code de la liste 1</summary>
        public static RubriqueSecurite MISSLST_CODE_1 = new RubriqueSecurite("MISSION", "MISSLST_CODE_1");

        /// <summary>Code de la liste 2</summary>
        public static RubriqueSecurite MISSLST_CODE_2 = new RubriqueSecurite("MISSION", "MISSLST_CODE_2");

        /// <summary>Code de la liste 3</summary>
        public static RubriqueSecurite MISSLST_CODE_3 = new RubriqueSecurite("MISSION", "MISSLST_CODE_3");

        /// <summary>Mission premier niveau d'un regroupement de mission </summary>
        public static RubriqueSecurite MISS_B_REGROUP = new RubriqueSecurite("MISSION", "MISS_B_REGROUP");

        /// <summary>Code de la mission </summary>
        public static RubriqueSecurite MISS_CODE = new RubriqueSecurite("MISSION", "MISS_CODE");

        /// <summary>Date début </summary>
        public static RubriqueSecurite MISS_DATE_DEB = new RubriqueSecurite("MISSION", "MISS_DATE_DEB");

        /// <summary>la date de fin de mission</summary>
        public static RubriqueSecurite MISS_DATE_FIN = new RubriqueSecurite("MISSION", "MISS_DATE_FIN");

        /// <summary>la date de fin du cycle de la mission</summary>
        public static RubriqueSecurite MISS_DATE_TERMINE = new RubriqueSecurite("MISSION", "MISS_DATE_TERMINE");

        /// <summary>Etat courant de la mission (Ouvert, terminé, Annulé..)</summary>
        public static RubriqueSecurite MISS_I_ETAT = new RubriqueSecurite("MISSION", "MISS_I_ETAT");

        /// <summary>l'ordre des missions à générer les collaborateurs </summary>
        public static RubriqueSecurite MISS_I_ORDRE = new RubriqueSecurite("MISSION", "MISS_I_ORDRE");

        /// <summary>Type </summary>
        public static RubriqueSecurite MISS_I_TYPE = new RubriqueSecurite("MISSION", "MISS_I_TYPE");

        /// <summary>Libellé de la mission </summary>
        public static RubriqueSecurite MISS_LIBELLE = new RubriqueSecurite("MISSION", "MISS_LIBELLE");

        /// <summary>note de la mission</summary>
        public static RubriqueSecurite MISS_MEMO = new RubriqueSecurite("MISSION", "MISS_MEMO");

        /// <summary>texte d'information</summary>
        public static RubriqueSecurite MISS_TEXTE1 = new RubriqueSecurite("MISSION", "MISS_TEXTE1");

        /// <summary>texte d'information</summary>
        public static RubriqueSecurite MISS_TEXTE2 = new RubriqueSecurite("MISSION", "MISS_TEXTE2");

        /// <summary>Timestamp PSYNC Champ obligatoire pour le bon fonctionnement de la procédure de transfert des données améliorations dans ce document prises en compte systématiquement</summary>
        public static RubriqueSecurite MISS_TIMESTP_PSYNC = new RubriqueSecurite("MISSION", "MISS_TIMESTP_PSYNC");

        /// <summary>Code de la prestation à facturer</summary>
        public static RubriqueSecurite PREST_CODE_FACTURE = new RubriqueSecurite("MISSION", "PREST_CODE_FACTURE");
    }
}
