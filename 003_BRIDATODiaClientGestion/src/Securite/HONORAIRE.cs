namespace BRIDATO.DiaClient.Gestion.Securite
{
    /// <summary>
    /// Holds a single controlled column of the HONORAIRE table.
    /// </summary>
    public class HONORAIRE
    {
        /// <summary>
        /// Empty constructor. All members are static.
        /// </summary>
        public HONORAIRE()
        {
        }

        /// <summary>Code de la société tenue par le client à facturer :</summary>
        public static RubriqueSecurite SOC_CODE_FACTURE = new RubriqueSecurite("HONORAIRE", "SOC_CODE_FACTURE");
    }
}
