namespace BRIDATO.DiaClient.Gestion.Securite
{
    /// <summary>
    /// Security field entries for the FACTURE table. SOC_CODE here is keyed to "FACTURE" and
    /// differs from SOC_CODE_FACTURE in HONORAIRE.
    /// </summary>
    public class FACTURE
    {
        /// <summary>
        /// Empty constructor. All members are static.
        /// </summary>
        public FACTURE()
        {
        }

        /// <summary>Fait Suivre vers le modèle parent :</summary>
        public static RubriqueSecurite FACT_B_LETTRAGETRANSFERE = new RubriqueSecurite("FACTURE", "FACT_B_LETTRAGETRANSFERE");

        /// <summary>Réglement eàtablit si cocher sinon facture seule / avoir restant du</summary>
        public static RubriqueSecurite FACT_B_REGLE = new RubriqueSecurite("FACTURE", "FACT_B_REGLE");

        /// <summary>Engagement Chorus</summary>
        public static RubriqueSecurite FACT_CHORUS_ENGAGEMENT = new RubriqueSecurite("FACTURE", "FACT_CHORUS_ENGAGEMENT");

        /// <summary>Service Fait Chorus</summary>
        public static RubriqueSecurite FACT_CHORUS_SERVICE = new RubriqueSecurite("FACTURE", "FACT_CHORUS_SERVICE");

        /// <summary>Date et Heure de dernière modification de la fiche</summary>
        public static RubriqueSecurite FACT_DATEHEURE_MODIF = new RubriqueSecurite("FACTURE", "FACT_DATEHEURE_MODIF");

        /// <summary>Etat dernier transfert des données metie</summary>
        public static RubriqueSecurite FACT_I_ETAT_CHORUS = new RubriqueSecurite("FACTURE", "FACT_I_ETAT_CHORUS");

        /// <summary>Valeur du lettrage courant compta ou aide à la saisie du lettrage</summary>
        public static RubriqueSecurite FACT_LETTRAGECOMPTA = new RubriqueSecurite("FACTURE", "FACT_LETTRAGECOMPTA");

        /// <summary>Numéro de TVA Client</summary>
        public static RubriqueSecurite FACT_NUMTVA = new RubriqueSecurite("FACTURE", "FACT_NUMTVA");

        /// <summary>Timestamp PSYNC Champ obligatoire pour le bon fonctionnement de la procédure de transfert des données améliorations dans ce document prises en compte systématiquement</summary>
        public static RubriqueSecurite FACT_TIMESTP_PSYNC = new RubriqueSecurite("FACTURE", "FACT_TIMESTP_PSYNC");

        /// <summary>Type de facturation</summary>
        public static RubriqueSecurite FACT_TYPE_VENTE = new RubriqueSecurite("FACTURE", "FACT_TYPE_VENTE");

        /// <summary>Code société</summary>
        public static RubriqueSecurite SOC_CODE = new RubriqueSecurite("FACTURE", "SOC_CODE");
    }
}
