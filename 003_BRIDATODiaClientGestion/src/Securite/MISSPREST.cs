namespace BRIDATO.DiaClient.Gestion.Securite
{
    /// <summary>
    /// Security field entries for the MISSPREST table. COL_CODE, EXO_CODE and PREST_CODE_FACTURE
    /// share their names with entries in other classes but are keyed to "MISSPREST".
    /// </summary>
    public class MISSPREST
    {
        /// <summary>
        /// Empty constructor. All members are static.
        /// </summary>
        public MISSPREST()
        {
        }

        /// <summary>Identifiant du collaborateur en charge de la prestation</summary>
        public static RubriqueSecurite COL_CODE = new RubriqueSecurite("MISSPREST", "COL_CODE");

        /// <summary>Code exercice</summary>
        public static RubriqueSecurite EXO_CODE = new RubriqueSecurite("MISSPREST", "EXO_CODE");

        /// <summary>Option de 0 à 4 : la prestation est facultative</summary>
        public static RubriqueSecurite MISSP_B_OPTION = new RubriqueSecurite("MISSPREST", "MISSP_B_OPTION");

        /// <summary>Intitulé de la prestation</summary>
        public static RubriqueSecurite MISSP_DESC = new RubriqueSecurite("MISSPREST", "MISSP_DESC");

        /// <summary>Identifiant du correspondant cabinet</summary>
        public static RubriqueSecurite MISSP_I_CABINET = new RubriqueSecurite("MISSPREST", "MISSP_I_CABINET");

        /// <summary>Identifiant du correspondant client</summary>
        public static RubriqueSecurite MISSP_I_CLIENT = new RubriqueSecurite("MISSPREST", "MISSP_I_CLIENT");

        /// <summary>l'ordre de prestation à faire le collaborateur </summary>
        public static RubriqueSecurite MISSP_I_ORDRE = new RubriqueSecurite("MISSPREST", "MISSP_I_ORDRE");

        /// <summary>Période de facturation</summary>
        public static RubriqueSecurite MISSP_I_PERIODE = new RubriqueSecurite("MISSPREST", "MISSP_I_PERIODE");

        /// <summary>Libellé</summary>
        public static RubriqueSecurite MISSP_LIBELLE = new RubriqueSecurite("MISSPREST", "MISSP_LIBELLE");

        /// <summary>Timestamp PSYNC Champ obligatoire pour le bon fonctionnement de la procédure de transfert des données améliorations dans ce document prises en compte systématiquement</summary>
        public static RubriqueSecurite MISSP_TIMESTP_PSYNC = new RubriqueSecurite("MISSPREST", "MISSP_TIMESTP_PSYNC");

        /// <summary>Code de la prestation </summary>
        public static RubriqueSecurite PREST_CODE = new RubriqueSecurite("MISSPREST", "PREST_CODE");

        /// <summary>Id de la  prestation à facturer</summary>
        public static RubriqueSecurite PREST_CODE_FACTURE = new RubriqueSecurite("MISSPREST", "PREST_CODE_FACTURE");
    }
}
