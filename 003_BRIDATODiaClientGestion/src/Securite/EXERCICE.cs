/*
 * Lists the EXERCICE table's columns as RubriqueSecurite objects, one public static field each.
 * Each is built from the table name and, as the column string, the field's own exact name.
 */
namespace BRIDATO.DiaClient.Gestion.Securite
{
    /// <summary>
    /// All eight fields are static and the class keeps no instance state, so code reads them
    /// through the class name. Their initializers run in written order before the first access.
    /// </summary>
    public class EXERCICE
    {
        /// <summary>
        /// Empty constructor: an instance adds nothing, since every field belongs to the type
        /// itself.
        /// </summary>
        public EXERCICE()
        {
        }

        /// <summary>Exercice modifiable (structure)</summary>
        public static RubriqueSecurite EXO_B_CHAMPS = new RubriqueSecurite("EXERCICE", "EXO_B_CHAMPS");

        /// <summary>Exercice cloturé</summary>
        public static RubriqueSecurite EXO_B_CLOTURE = new RubriqueSecurite("EXERCICE", "EXO_B_CLOTURE");

        /// <summary>Exercice en cours</summary>
        public static RubriqueSecurite EXO_B_COURANT = new RubriqueSecurite("EXERCICE", "EXO_B_COURANT");

        /// <summary>Code Exercice</summary>
        public static RubriqueSecurite EXO_CODE = new RubriqueSecurite("EXERCICE", "EXO_CODE");

        /// <summary>Code de l'Exercice précédent</summary>
        public static RubriqueSecurite EXO_CODE_PRECEDENT = new RubriqueSecurite("EXERCICE", "EXO_CODE_PRECEDENT");

        /// <summary>Date de cloture</summary>
        public static RubriqueSecurite EXO_DATE_CLOTURE = new RubriqueSecurite("EXERCICE", "EXO_DATE_CLOTURE");

        /// <summary>Premier jour de l'Exercice</summary>
        public static RubriqueSecurite EXO_DATE_DEB = new RubriqueSecurite("EXERCICE", "EXO_DATE_DEB");

        /// <summary>Dernier jour de l'Exercice</summary>
        public static RubriqueSecurite EXO_DATE_FIN = new RubriqueSecurite("EXERCICE", "EXO_DATE_FIN");
    }
}
