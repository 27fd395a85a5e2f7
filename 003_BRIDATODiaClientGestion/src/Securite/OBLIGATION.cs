namespace BRIDATO.DiaClient.Gestion.Securite
{
    /// <summary>
    /// Security field entries for the OBLIGATION table, keyed by the table name "OBLIGATION" and
    /// the column name.
    /// </summary>
    public class OBLIGATION
    {
        /// <summary>
        /// Empty constructor. All members are static.
        /// </summary>
        public OBLIGATION()
        {
        }

        /// <summary>Code dernier utilisateur ayant modifié la fiche</summary>
        public static RubriqueSecurite COL_CODE_MODIF = new RubriqueSecurite("OBLIGATION", "COL_CODE_MODIF");

        /// <summary>Commentaire public</summary>
        public static RubriqueSecurite OBLIG_COMMENTAIRE = new RubriqueSecurite("OBLIGATION", "OBLIG_COMMENTAIRE");

        /// <summary>Date et heure de dernière modification de la fiche</summary>
        public static RubriqueSecurite OBLIG_DATEHEURE_MODIF = new RubriqueSecurite("OBLIGATION", "OBLIG_DATEHEURE_MODIF");

        /// <summary>Libellé de l'obligation</summary>
        public static RubriqueSecurite OBLIG_LIBELLE = new RubriqueSecurite("OBLIGATION", "OBLIG_LIBELLE");

        /// <summary>
        /// PREST_CODE is keyed to "OBLIGATION" here and is a separate entry from PREST_CODE in
        /// MISSPREST.
        /// </summary>
        public static RubriqueSecurite PREST_CODE = new RubriqueSecurite("OBLIGATION", "PREST_CODE");
    }
}
