namespace BRIDATO.DiaClient.Gestion.Securite
{
    /// <summary>
    /// Only three columns of ECRITURE are listed here. Each one pairs the table name "ECRITURE"
    /// with its column name.
    /// </summary>
    public class ECRITURE
    {
        /// <summary>
        /// Empty constructor. The class exposes only static entries.
        /// </summary>
        public ECRITURE()
        {
        }

        /// <summary>Numéro de la pièce dans l'écriture (facilite les sépartions sur les comptes de 5 chiffres)</summary>
        public static RubriqueSecurite ECR_NUMPIECE = new RubriqueSecurite("ECRITURE", "ECR_NUMPIECE");

        /// <summary>Code TVA associé à la prestation (remplace le code calculé sur le prestation)</summary>
        public static RubriqueSecurite TVAPREST_CODE = new RubriqueSecurite("ECRITURE", "TVAPREST_CODE");

        /// <summary>Code TVA régime associé à la prestation (remplace le code TVA régime calculé sur le prestation)</summary>
        public static RubriqueSecurite TVAPREST_CODE_REG = new RubriqueSecurite("ECRITURE", "TVAPREST_CODE_REG");
    }
}
