namespace BRIDATO.DiaClient.Gestion.Securite
{
    /// <summary>
    /// Security field entries for LIGNFACT. The column names mirror those in LIGNCOMMANDE with the
    /// LFACT_ prefix, keyed to the "LIGNFACT" table.
    /// </summary>
    public class LIGNFACT
    {
        /// <summary>
        /// Empty constructor. All members are static.
        /// </summary>
        public LIGNFACT()
        {
        }

        /// <summary>Numéro de compte client :</summary>
        public static RubriqueSecurite LFACT_NUMCOMPTE = new RubriqueSecurite("LIGNFACT", "LFACT_NUMCOMPTE");

        /// <summary>Numéro de compte :</summary>
        public static RubriqueSecurite LFACT_NUMCOMPTETVA = new RubriqueSecurite("LIGNFACT", "LFACT_NUMCOMPTETVA");

        /// <summary>Numéro de compte Achat :</summary>
        public static RubriqueSecurite LFACT_NUMCOMPTETVA_HA = new RubriqueSecurite("LIGNFACT", "LFACT_NUMCOMPTETVA_HA");

        /// <summary>Numéro de compte fournisseur :</summary>
        public static RubriqueSecurite LFACT_NUMCOMPTE_HA = new RubriqueSecurite("LIGNFACT", "LFACT_NUMCOMPTE_HA");

        /// <summary>Code Type Vente de cette ligne d'article</summary>
        public static RubriqueSecurite LFACT_TYPE_VENTE = new RubriqueSecurite("LIGNFACT", "LFACT_TYPE_VENTE");
    }
}
