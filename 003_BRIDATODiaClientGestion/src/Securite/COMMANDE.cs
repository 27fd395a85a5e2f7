/*
 * Declares the security-controlled columns of the COMMANDE table as shared RubriqueSecurite
 * objects, one per field, each built from "COMMANDE" and a column string equal to its field name.
 * They are created once, in written order, before first use, and are read through the class name.
 */
namespace BRIDATO.DiaClient.Gestion.Securite
{
    public class COMMANDE
    {
        public COMMANDE() { }

        public static RubriqueSecurite CMDE_B_LETTRAGETRANSFERE = new RubriqueSecurite("COMMANDE", "CMDE_B_LETTRAGETRANSFERE");
        public static RubriqueSecurite CMDE_B_REGLE = new RubriqueSecurite("COMMANDE", "CMDE_B_REGLE");
        public static RubriqueSecurite CMDE_CHORUS_ENGAGEMENT = new RubriqueSecurite("COMMANDE", "CMDE_CHORUS_ENGAGEMENT");
        public static RubriqueSecurite CMDE_CHORUS_SERVICE = new RubriqueSecurite("COMMANDE", "CMDE_CHORUS_SERVICE");
        public static RubriqueSecurite CMDE_DATEHEURE_MODIF = new RubriqueSecurite("COMMANDE", "CMDE_DATEHEURE_MODIF");
        public static RubriqueSecurite CMDE_I_ETAT_CHORUS = new RubriqueSecurite("COMMANDE", "CMDE_I_ETAT_CHORUS");
        public static RubriqueSecurite CMDE_LETTRAGECOMPTA = new RubriqueSecurite("COMMANDE", "CMDE_LETTRAGECOMPTA");
        public static RubriqueSecurite CMDE_M_PR = new RubriqueSecurite("COMMANDE", "CMDE_M_PR");
        public static RubriqueSecurite CMDE_NUMTVA = new RubriqueSecurite("COMMANDE", "CMDE_NUMTVA");
        public static RubriqueSecurite CMDE_TIMESTP_PSYNC = new RubriqueSecurite("COMMANDE", "CMDE_TIMESTP_PSYNC");
        public static RubriqueSecurite CMDE_TYPE_VENTE = new RubriqueSecurite("COMMANDE", "CMDE_TYPE_VENTE");
        /// <summary>
        /// This entry differs from the SOC_CODE entries in ADRESSE and COLLAB only by its table
        /// string "COMMANDE", so the qualifying class decides which one a caller gets.
        /// </summary>
        public static RubriqueSecurite SOC_CODE = new RubriqueSecurite("COMMANDE", "SOC_CODE");
    }
}
