/*
 * Names two columns of FORME_JURIDIQUE, the code and the label, as static RubriqueSecurite objects
 * keyed by the table name and the field name.
 */
namespace BRIDATO.DiaClient.Gestion.Securite
{
    public class FORME_JURIDIQUE
    {
        public FORME_JURIDIQUE()
        {
        }

        /// <summary>Code forme juridique</summary>
        public static RubriqueSecurite JUR_CODE = new RubriqueSecurite("FORME_JURIDIQUE", "JUR_CODE");

        /// <summary>Forme juridique</summary>
        public static RubriqueSecurite JUR_LIBELLE = new RubriqueSecurite("FORME_JURIDIQUE", "JUR_LIBELLE");
    }
}
