namespace BRIDATO.DiaClient.Gestion.Securite
{
    /// <summary>
    /// Security field entries for LIGNCOMMANDE. The column names mirror those in LIGNFACT with the
    /// LCMDE_ prefix, but the two sets are separate entries tied to different tables.
    /// </summary>
    public class LIGNCOMMANDE
    {
        /// <summary>
        /// Empty constructor. All members are static.
        /// </summary>
        public LIGNCOMMANDE()
        {
        }

        /// <summary>Montant TVA Ligne Facture facturé à l'euro près</summary>
        public static RubriqueSecurite LCMDE_M_PR = new RubriqueSecurite("LIGNCOMMANDE", "LCMDE_M_PR ");

        /// <summary>Numéro de compte client :</summary>
        public static RubriqueSecurite LCMDE_NUMCOMPTE = new RubriqueSecurite("LIGNCOMMANDE", "LCMDE_NUMCOMPTE");

        /// <summary>Numéro de compte :</summary>
        public static RubriqueSecurite LCMDE_NUMCOMPTETVA = new RubriqueSecurite("LIGNCOMMANDE", "LCMDE_NUMCOMPTETVA");

        /// <summary>Numéro de compte Achat :</summary>
        public static RubriqueSecurite LCMDE_NUMCOMPTETVA_HA = new RubriqueSecurite("LIGNCOMMANDE", "LCMDE_NUMCOMPTETVA_HA");

        /// <summary>Numéro de compte fournisseur :</summary>
        public static RubriqueSecurite LCMDE_NUMCOMPTE_HA = new RubriqueSecurite("LIGNCOMMANDE", "LCMDE_NUMCOMPTE_HA");

        /// <summary>Code Type Vente de cette ligne d'article</summary>
        public static RubriqueSecurite LCMDE_TYPE_VENTE = new RubriqueSecurite("LIGNCOMMANDE", "LCMDE_TYPE_VENTE");
    }
}
