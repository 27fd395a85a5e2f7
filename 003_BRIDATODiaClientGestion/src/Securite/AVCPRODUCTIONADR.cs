/*
 * Declares four RubriqueSecurite entries for the table "AVCPRODUCTIONADR", each column string
 * matching its field name. The runtime builds them once, in written order, before first use, and
 * callers read them through the class name.
 */
namespace BRIDATO.DiaClient.Gestion.Securite
{
    public class AVCPRODUCTIONADR
    {
        public AVCPRODUCTIONADR() { }

        public static RubriqueSecurite AVCPRODADR_DATE_REAL_FORCE = new RubriqueSecurite("AVCPRODUCTIONADR", "AVCPRODADR_DATE_REAL_FORCE");
        public static RubriqueSecurite AVCPRODADR_DATE_VALID = new RubriqueSecurite("AVCPRODUCTIONADR", "AVCPRODADR_DATE_VALID");
        public static RubriqueSecurite AVCPRODADR_I_ETAT = new RubriqueSecurite("AVCPRODUCTIONADR", "AVCPRODADR_I_ETAT");
        public static RubriqueSecurite AVCPRODADR_M_REAL_FORCE = new RubriqueSecurite("AVCPRODUCTIONADR", "AVCPRODADR_M_REAL_FORCE");
    }
}
