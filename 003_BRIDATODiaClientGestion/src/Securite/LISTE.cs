namespace BRIDATO.DiaClient.Gestion.Securite
{
    /// <summary>
    /// Two controlled columns of the LISTE table, its type and its label.
    /// </summary>
    public class LISTE
    {
        /// <summary>
        /// Empty constructor. All members are static.
        /// </summary>
        public LISTE()
        {
        }

        /// <summary>Type de la liste</summary>
        public static RubriqueSecurite LST_I_TYPE = new RubriqueSecurite("LISTE", "LST_I_TYPE");

        /// <summary>Libellé de la liste</summary>
        public static RubriqueSecurite LST_NOM = new RubriqueSecurite("LISTE", "LST_NOM");
    }
}
